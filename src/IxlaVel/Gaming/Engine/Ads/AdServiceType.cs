using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Enum for the advertising services provider.
    /// </summary>
    public enum AdServiceType
    {
		/// <summary>
		/// Currently Ads from service provider as "JSonBasedXMLString" is available.
		/// </summary>
        JSonBasedXMLString = 0x00,
    }
}
