using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Enum for the advertising type.
    /// </summary>
    public enum AdsType
    {
		/// <summary>
		/// Represent Fullscreen advertising.
		/// </summary>
		FullScreen = 0x00,
		/// <summary>
		/// Represent Banner advertising.
		/// </summary>
        Banner = 0x01
    }
}
