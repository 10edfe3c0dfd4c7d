// Stand-in for the Prime31 Flurry plugin (Android): FlurryAnalytics records each session start and event; FlurryAds is a
// plain ad network that fills a request or not, as AdNetworks.Fill says, and raises FlurryAndroidManager's events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool initializeAds)
		{
			Player.Record("Flurry startSession(" + apiKey + ", " + initializeAds + ")");
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			Player.Record("Flurry event " + eventName + " " + AnalyticsText.Params(parameters));
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			Player.Record("Flurry event " + eventName + " " + AnalyticsText.Params(parameters) + (isTimed ? " timed" : string.Empty));
		}
	}

	public enum FlurryAdPlacement
	{
		FullScreen
	}

	public static class FlurryAds
	{
		public static void enableAds(bool enableTestAds)
		{
			Player.Record("Flurry enableAds(" + enableTestAds + ")");
		}

		/// <summary>Asks whether an ad is ready for the space: adAvailableForSpaceEvent or adNotAvailableForSpaceEvent.</summary>
		public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement adSize, long timeout)
		{
			Player.Record("Flurry checkIfAdIsAvailable(" + adSpace + "): " + (AdNetworks.Fill ? "available" : "not available"));
			if (AdNetworks.Fill)
			{
				FlurryAndroidManager.RaiseAdAvailableForSpace(adSpace);
			}
			else
			{
				FlurryAndroidManager.RaiseAdNotAvailableForSpace(adSpace);
			}
		}

		/// <summary>Shows an ad in the space: it opens and the player closes it (onAdOpenedEvent, onAdClosedEvent), or it fails to arrive.</summary>
		public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
		{
			Player.Record("Flurry displayAd(" + adSpace + "): " + (AdNetworks.Fill ? "shown" : "no ad"));
			if (AdNetworks.Fill)
			{
				FlurryAndroidManager.RaiseOnAdOpened(adSpace);
				FlurryAndroidManager.RaiseOnAdClosed(adSpace);
			}
			else
			{
				FlurryAndroidManager.RaiseSpaceDidFailToReceiveAd(adSpace);
			}
		}

		/// <summary>Loads an ad for the space: spaceDidReceiveAdEvent or spaceDidFailToReceiveAdEvent.</summary>
		public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
		{
			Player.Record("Flurry fetchAdsForSpace(" + adSpace + "): " + (AdNetworks.Fill ? "received" : "no ad"));
			if (AdNetworks.Fill)
			{
				FlurryAndroidManager.RaiseSpaceDidReceiveAd(adSpace);
			}
			else
			{
				FlurryAndroidManager.RaiseSpaceDidFailToReceiveAd(adSpace);
			}
		}
	}

	/// <summary>Flurry's ad callbacks; each carries the ad space.</summary>
	public static class FlurryAndroidManager
	{
		public static event Action<string> adAvailableForSpaceEvent;
		public static event Action<string> adNotAvailableForSpaceEvent;
		public static event Action<string> onAdClosedEvent;
		public static event Action<string> onApplicationExitEvent;
		public static event Action<string> onRenderFailedEvent;
		public static event Action<string> spaceDidFailToReceiveAdEvent;
		public static event Action<string> spaceDidReceiveAdEvent;
		public static event Action<string> onAdClickedEvent;
		public static event Action<string> onAdOpenedEvent;
		public static event Action<string> onVideoCompletedEvent;

		internal static void RaiseAdAvailableForSpace(string adSpace) { adAvailableForSpaceEvent?.Invoke(adSpace); }
		internal static void RaiseAdNotAvailableForSpace(string adSpace) { adNotAvailableForSpaceEvent?.Invoke(adSpace); }
		internal static void RaiseOnAdOpened(string adSpace) { onAdOpenedEvent?.Invoke(adSpace); }
		internal static void RaiseOnAdClosed(string adSpace) { onAdClosedEvent?.Invoke(adSpace); }
		internal static void RaiseSpaceDidReceiveAd(string adSpace) { spaceDidReceiveAdEvent?.Invoke(adSpace); }
		internal static void RaiseSpaceDidFailToReceiveAd(string adSpace) { spaceDidFailToReceiveAdEvent?.Invoke(adSpace); }

		internal static void Reset()
		{
			adAvailableForSpaceEvent = null;
			adNotAvailableForSpaceEvent = null;
			onAdClosedEvent = null;
			onApplicationExitEvent = null;
			onRenderFailedEvent = null;
			spaceDidFailToReceiveAdEvent = null;
			spaceDidReceiveAdEvent = null;
			onAdClickedEvent = null;
			onAdOpenedEvent = null;
			onVideoCompletedEvent = null;
		}
	}
}
