using System;

namespace IxlaVel.Gaming.Engine.Ads
{    
    /// <summary>
    /// An Enum for the advertising status.
    /// </summary>
    public enum AdsStatus
    {
		/// <summary>
		/// Representing Ads off statu.
		/// </summary>
		Off = 0,
        /// <summary>
        /// Representing Ads development mode.
        /// </summary>
		Development = 1,
		/// <summary>
		/// Representing live mode.
		/// </summary>
        Live = 2
    }    
}
