// Stand-in for the Prime31 Chartboost plugin (Android): a plain ad network that caches an ad per location or not, as
// AdNetworks.Fill says, shows a cached one, and raises ChartboostAndroidManager's events as the network does. Each call is recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		static readonly HashSet<string> cachedInterstitials = new HashSet<string>();
		static readonly HashSet<string> cachedMoreApps = new HashSet<string>();

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			Player.Record("Chartboost init(" + appId + ", " + appSignature + ", " + shouldRequestInterstitialsInFirstSession + ")");
		}

		public static void setImpressionsUseActivities(bool impressionsUseActivities)
		{
			Player.Record("Chartboost setImpressionsUseActivities(" + impressionsUseActivities + ")");
		}

		/// <summary>Loads an interstitial for the location: didCacheInterstitialEvent, or didFailToCacheInterstitialEvent.</summary>
		public static void cacheInterstitial(string location)
		{
			Player.Record("Chartboost cacheInterstitial(" + location + "): " + (AdNetworks.Fill ? "cached" : NoAd));
			if (AdNetworks.Fill)
			{
				cachedInterstitials.Add(location);
				ChartboostAndroidManager.RaiseDidCacheInterstitial(location);
			}
			else
			{
				ChartboostAndroidManager.RaiseDidFailToCacheInterstitial(location, NoAd);
			}
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cachedInterstitials.Contains(location);
		}

		/// <summary>Shows an interstitial for the location, which the player closes: didFinishInterstitialEvent. One not cached is loaded first.</summary>
		public static void showInterstitial(string location)
		{
			bool shown = cachedInterstitials.Remove(location) || AdNetworks.Fill;
			Player.Record("Chartboost showInterstitial(" + location + "): " + (shown ? "shown" : NoAd));
			if (shown)
			{
				ChartboostAndroidManager.RaiseDidFinishInterstitial(location, Closed);
			}
			else
			{
				ChartboostAndroidManager.RaiseDidFailToCacheInterstitial(location, NoAd);
			}
		}

		/// <summary>Loads the more-apps page for the location: didCacheMoreAppsEvent, or didFailToCacheMoreAppsEvent.</summary>
		public static void cacheMoreApps(string location)
		{
			Player.Record("Chartboost cacheMoreApps(" + location + "): " + (AdNetworks.Fill ? "cached" : NoAd));
			if (AdNetworks.Fill)
			{
				cachedMoreApps.Add(location);
				ChartboostAndroidManager.RaiseDidCacheMoreApps(location);
			}
			else
			{
				ChartboostAndroidManager.RaiseDidFailToCacheMoreApps(location, NoAd);
			}
		}

		public static bool hasCachedMoreApps(string location)
		{
			return cachedMoreApps.Contains(location);
		}

		/// <summary>Shows the more-apps page for the location, which the player closes: didFinishMoreAppsEvent. One not cached is loaded first.</summary>
		public static void showMoreApps(string location)
		{
			bool shown = cachedMoreApps.Remove(location) || AdNetworks.Fill;
			Player.Record("Chartboost showMoreApps(" + location + "): " + (shown ? "shown" : NoAd));
			if (shown)
			{
				ChartboostAndroidManager.RaiseDidFinishMoreApps(location, Closed);
			}
			else
			{
				ChartboostAndroidManager.RaiseDidFailToCacheMoreApps(location, NoAd);
			}
		}

		/// <summary>Loads a rewarded video for the location: didCacheRewardedVideoEvent, or didFailToLoadRewardedVideoEvent.</summary>
		public static void cacheRewardedVideo(string location)
		{
			Player.Record("Chartboost cacheRewardedVideo(" + location + "): " + (AdNetworks.Fill ? "cached" : NoAd));
			if (AdNetworks.Fill)
			{
				ChartboostAndroidManager.RaiseDidCacheRewardedVideo(location);
			}
			else
			{
				ChartboostAndroidManager.RaiseDidFailToLoadRewardedVideo(location, NoAd);
			}
		}

		// Chartboost's error when no ad fills the request, and its reason when the player closes an ad.
		const string NoAd = "NO_AD_FOUND";
		const string Closed = "close";

		internal static void Reset()
		{
			cachedInterstitials.Clear();
			cachedMoreApps.Clear();
		}
	}

	/// <summary>Chartboost's callbacks; each carries the location, and failures and finishes also the error or reason.</summary>
	public static class ChartboostAndroidManager
	{
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string, string> didFinishInterstitialEvent;
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFailToCacheMoreAppsEvent;
		public static event Action<string, string> didFinishMoreAppsEvent;
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<string, string> didFailToLoadRewardedVideoEvent;
		public static event Action<string, string> didFinishRewardedVideoEvent;
		public static event Action<int> didCompleteRewardedVideoEvent;
		public static event Action<string> didFailToLoadUrlEvent;

		internal static void RaiseDidCacheInterstitial(string location) { didCacheInterstitialEvent?.Invoke(location); }
		internal static void RaiseDidFailToCacheInterstitial(string location, string error) { didFailToCacheInterstitialEvent?.Invoke(location, error); }
		internal static void RaiseDidFinishInterstitial(string location, string reason) { didFinishInterstitialEvent?.Invoke(location, reason); }
		internal static void RaiseDidCacheMoreApps(string location) { didCacheMoreAppsEvent?.Invoke(location); }
		internal static void RaiseDidFailToCacheMoreApps(string location, string error) { didFailToCacheMoreAppsEvent?.Invoke(location, error); }
		internal static void RaiseDidFinishMoreApps(string location, string reason) { didFinishMoreAppsEvent?.Invoke(location, reason); }
		internal static void RaiseDidCacheRewardedVideo(string location) { didCacheRewardedVideoEvent?.Invoke(location); }
		internal static void RaiseDidFailToLoadRewardedVideo(string location, string error) { didFailToLoadRewardedVideoEvent?.Invoke(location, error); }

		internal static void Reset()
		{
			didCacheInterstitialEvent = null;
			didFailToCacheInterstitialEvent = null;
			didFinishInterstitialEvent = null;
			didCacheMoreAppsEvent = null;
			didFailToCacheMoreAppsEvent = null;
			didFinishMoreAppsEvent = null;
			didCacheRewardedVideoEvent = null;
			didFailToLoadRewardedVideoEvent = null;
			didFinishRewardedVideoEvent = null;
			didCompleteRewardedVideoEvent = null;
			didFailToLoadUrlEvent = null;
		}
	}
}
