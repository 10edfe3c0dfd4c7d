// Stand-in settings for the ad network stand-ins (AdMob, Chartboost, AdColony, Flurry Ads), and the reset that puts every
// plugin stand-in back to its first state between tests.
using System.Collections.Generic;

public static class AdNetworks
{
	/// <summary>Whether the ad networks fill the requests they get. One setting for all networks; true by default.</summary>
	public static bool Fill = true;

	static readonly Dictionary<string, KeyValuePair<string, int>> v4vcZones = new Dictionary<string, KeyValuePair<string, int>>();

	/// <summary>
	/// Makes an AdColony zone a V4VC (rewarded) zone, as the network's dashboard would: each video completed there
	/// rewards amount of rewardName. No zone is one by default.
	/// </summary>
	public static void SetV4VCZone(string zoneId, string rewardName, int amount)
	{
		v4vcZones[zoneId] = new KeyValuePair<string, int>(rewardName, amount);
	}

	internal static bool TryGetV4VCReward(string zoneId, out KeyValuePair<string, int> reward)
	{
		return v4vcZones.TryGetValue(zoneId, out reward);
	}

	internal static void Reset()
	{
		Fill = true;
		v4vcZones.Clear();
	}
}

public static class PluginStandIns
{
	/// <summary>
	/// Puts every plugin stand-in back to its first state: settings, open dialogs, caches, ownership, sign-in, and the
	/// handlers subscribed to their events. Call it together with Player.Reset.
	/// </summary>
	public static void Reset()
	{
		AdNetworks.Reset();
		EtceteraAndroid.Reset();
		EtceteraAndroidManager.Reset();
		GoogleIAB.Reset();
		GoogleIABManager.Reset();
		AdColony.Reset();
		Prime31.AdMobAndroid.Reset();
		Prime31.AdMobAndroidManager.Reset();
		Prime31.ChartboostAndroid.Reset();
		Prime31.ChartboostAndroidManager.Reset();
		Prime31.FlurryAndroidManager.Reset();
		Prime31.FacebookAndroid.Reset();
		Prime31.FacebookManager.Reset();
	}
}
