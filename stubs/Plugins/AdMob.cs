// Stand-in for the Prime31 AdMob plugin (Android): a plain ad network that fills a request or not, as AdNetworks.Fill
// says, and raises AdMobAndroidManager's events in the order the network raises them. Each call is recorded.
using System;
using UnityEngine;

namespace Prime31
{
	public enum AdMobAndroidAd
	{
		smartBanner
	}

	public enum AdMobAdPlacement
	{
		BottomCenter
	}

	public static class AdMobAndroid
	{
		static bool interstitialReady;

		/// <summary>Loads a banner and shows it at the placement: receivedAdEvent, or failedToReceiveAdEvent.</summary>
		public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
		{
			Player.Record("AdMob createBanner(" + adUnitId + ", " + type + ", " + placement + "): " + (AdNetworks.Fill ? "received" : "no fill"));
			if (AdNetworks.Fill)
			{
				AdMobAndroidManager.RaiseReceivedAd();
			}
			else
			{
				AdMobAndroidManager.RaiseFailedToReceiveAd("No fill");
			}
		}

		public static void hideBanner(bool shouldHide)
		{
			Player.Record("AdMob hideBanner(" + shouldHide + ")");
		}

		/// <summary>Loads an interstitial: interstitialReceivedAdEvent (it is then ready), or interstitialFailedToReceiveAdEvent.</summary>
		public static void requestInterstital(string adUnitId)
		{
			Player.Record("AdMob requestInterstital(" + adUnitId + "): " + (AdNetworks.Fill ? "received" : "no fill"));
			if (AdNetworks.Fill)
			{
				interstitialReady = true;
				AdMobAndroidManager.RaiseInterstitialReceivedAd();
			}
			else
			{
				AdMobAndroidManager.RaiseInterstitialFailedToReceiveAd("No fill");
			}
		}

		public static bool isInterstitalReady()
		{
			return interstitialReady;
		}

		/// <summary>Shows the loaded interstitial, which the player then closes: interstitialPresentingScreenEvent, interstitialDismissingScreenEvent. Nothing without one.</summary>
		public static void displayInterstital()
		{
			Player.Record("AdMob displayInterstital: " + (interstitialReady ? "shown" : "none loaded"));
			if (!interstitialReady)
			{
				return;
			}
			interstitialReady = false;
			AdMobAndroidManager.RaiseInterstitialPresentingScreen();
			AdMobAndroidManager.RaiseInterstitialDismissingScreen();
		}

		internal static void Reset()
		{
			interstitialReady = false;
		}
	}

	/// <summary>AdMob's callbacks for the banner and for the interstitial; the failures carry the error.</summary>
	public static class AdMobAndroidManager
	{
		public static event Action dismissingScreenEvent;
		public static event Action<string> failedToReceiveAdEvent;
		public static event Action leavingApplicationEvent;
		public static event Action presentingScreenEvent;
		public static event Action receivedAdEvent;
		public static event Action interstitialDismissingScreenEvent;
		public static event Action<string> interstitialFailedToReceiveAdEvent;
		public static event Action interstitialLeavingApplicationEvent;
		public static event Action interstitialPresentingScreenEvent;
		public static event Action interstitialReceivedAdEvent;

		internal static void RaiseReceivedAd() { receivedAdEvent?.Invoke(); }
		internal static void RaiseFailedToReceiveAd(string error) { failedToReceiveAdEvent?.Invoke(error); }
		internal static void RaiseInterstitialReceivedAd() { interstitialReceivedAdEvent?.Invoke(); }
		internal static void RaiseInterstitialFailedToReceiveAd(string error) { interstitialFailedToReceiveAdEvent?.Invoke(error); }
		internal static void RaiseInterstitialPresentingScreen() { interstitialPresentingScreenEvent?.Invoke(); }
		internal static void RaiseInterstitialDismissingScreen() { interstitialDismissingScreenEvent?.Invoke(); }

		internal static void Reset()
		{
			dismissingScreenEvent = null;
			failedToReceiveAdEvent = null;
			leavingApplicationEvent = null;
			presentingScreenEvent = null;
			receivedAdEvent = null;
			interstitialDismissingScreenEvent = null;
			interstitialFailedToReceiveAdEvent = null;
			interstitialLeavingApplicationEvent = null;
			interstitialPresentingScreenEvent = null;
			interstitialReceivedAdEvent = null;
		}
	}
}
