// Stand-in for the AdColony video ads plugin: a plain ad network whose configured zones have a video or not, as
// AdNetworks.Fill says. A shown video raises OnVideoStarted, OnV4VCResult with the zone's reward when the zone is a
// V4VC zone (AdNetworks.SetV4VCZone), then OnVideoFinished. Each call is recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public static event Action OnVideoStarted;
	public static event Action<bool> OnVideoFinished;
	public static event Action<bool, string, int> OnV4VCResult;
	public static event Action<bool, string> OnAdAvailabilityChange;

	static bool configured;
	static readonly List<string> zones = new List<string>();

	/// <summary>Starts the network with its zones; each zone that gets a video reports OnAdAvailabilityChange(true, zone).</summary>
	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Player.Record("AdColony Configure(" + appVersion + ", " + appId + ", " + string.Join(" ", zoneIds) + "): " + (AdNetworks.Fill ? "videos ready" : "no videos"));
		configured = true;
		zones.Clear();
		zones.AddRange(zoneIds);
		if (AdNetworks.Fill)
		{
			foreach (string zone in zoneIds)
			{
				OnAdAvailabilityChange?.Invoke(true, zone);
			}
		}
	}

	/// <summary>"unknown" before Configure, "invalid" for a zone not configured, else "active" with a video ready or "loading".</summary>
	public static string StatusForZone(string zoneId)
	{
		if (!configured)
		{
			return "unknown";
		}
		if (!zones.Contains(zoneId))
		{
			return "invalid";
		}
		return AdNetworks.Fill ? "active" : "loading";
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return configured && zones.Contains(zoneId) && AdNetworks.Fill;
	}

	/// <summary>Plays the zone's video to the end; false, and nothing is shown, when none is available.</summary>
	public static bool ShowVideoAd(string zoneId)
	{
		bool available = IsVideoAvailable(zoneId);
		Player.Record("AdColony ShowVideoAd(" + zoneId + "): " + (available ? "shown" : "not available"));
		if (!available)
		{
			return false;
		}
		OnVideoStarted?.Invoke();
		KeyValuePair<string, int> reward;
		if (AdNetworks.TryGetV4VCReward(zoneId, out reward))
		{
			OnV4VCResult?.Invoke(true, reward.Key, reward.Value);
		}
		OnVideoFinished?.Invoke(true);
		return true;
	}

	internal static void Reset()
	{
		configured = false;
		zones.Clear();
		OnVideoStarted = null;
		OnVideoFinished = null;
		OnV4VCResult = null;
		OnAdAvailabilityChange = null;
	}
}
