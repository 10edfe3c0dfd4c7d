using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Enum for the sub services available.
    /// </summary>
    public enum AdsSubServices
    {     
		/// <summary>
		/// Representing MoreGame services.
		/// </summary>
		MoreGame = 0,
		/// <summary>
		/// Representing FullScreen services.
		/// </summary>
        FullScreen = 1
    }
}
