using System;

namespace IxlaVel.Gaming.Engine.Ads
{
	/// <summary>
	/// The ad providers of one screen, as '_'-joined network names; "none" shows nothing.
	/// </summary>
	[Serializable]
	public class AdsPlacement
	{
		/// <summary>
		/// Providers for the first ad of the day, used once while IsShowFirstTimeAd is set.
		/// </summary>
		public string AdFirstTime = "none";
		/// <summary>
		/// Providers tried when the shown ad fails.
		/// </summary>
		public string AdFail = "none";
		/// <summary>
		/// Providers of the screen's full-screen ad.
		/// </summary>
		public string AdFull = "none";
		public bool IsShowFirstTimeAd;
		/// <summary>
		/// MoreGame shows a network's more-apps wall instead of its full-screen ad.
		/// </summary>
		public AdsSubServices SubType = AdsSubServices.FullScreen;
	}
}
