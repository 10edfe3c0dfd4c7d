/*
 * Holds the player's saved state in public fields for XML serialization: currency, help flags,
 * purchase and unlock flags, vehicle choice, audio settings, local leaderboards and achievement
 * counters. InAppManager sets the purchase and unlock flags. The constructor applies SetDefaults,
 * so a new profile starts with 500 coins and ads on, and of the unlock flags only ChangUnlocked
 * and BlueFireUnlocked are set.
 */
using System.Xml.Serialization;
using IxlaVel.Gaming.Engine.Leaderboard;

/// <summary>
/// XmlInclude lets XmlSerializer handle the leaderboard and achievement types reachable from the
/// fields below.
/// </summary>
[XmlInclude(typeof(Achievements)), XmlInclude(typeof(Leaderboards)), XmlInclude(typeof(Leaderboard)), XmlInclude(typeof(Score)), XmlInclude(typeof(Achievement))]
[System.SerializableAttribute()]
public class PlayerPreferance {
	//Game info
	public float AppVersion;
	
	//Game prefs
	public float Coins;
	public float CollectedCoins;
	
	public bool IsFirstTimeLogin;
	public bool IsAleradyRated;
	
	public bool IsShowHelp;
	public bool IsObstacleHelp;
	public bool IsHelpPowerGiven;
	public bool IsJumpHelp;
	public bool IsControlHelp;
	public bool IsFinalHelpText;
	
	/// <summary>
	/// Purchased flags record what was bought and the matching Unlocked flags record what is
	/// playable; a purchase in InAppManager sets both.
	/// </summary>
	public bool IsShowAds;
	public bool AnnaPurchased;
	public bool BrukePurchased;
	public bool LilyPurchased;
	public bool PurchasedCombo;
	
	public string PlayerName;
	public string DailyOneTimeAd;
	public bool ChangUnlocked;
	public bool AnnaUnlocked;
	public bool BrukeUnlocked;
	public bool LilyUnlocked;
	public bool NatashaUnlocked;
	
	public int PlayerNumber;
	public bool BlueFireUnlocked;
	public bool ZonkerUnlocked;
	public bool DragonSwordUnlocked;
	public bool BullDogUnlocked;
	public bool RedOptimusUnlocked;
	public int TruckNumber;
	public int LastTruckNumber;
	
	public bool IsSFX;
	public bool IsMusic;
	
	public float SFXVolume;
	public float MusicVolume;

	// Leaderboard and Achievement
	public Leaderboards LocalLeaderboards;
	public Achievements LocalAchievements;
	public Missions LocalMissions;
	
	public ControlStyle Controls = ControlStyle.Accelerometer;//default
	
	/// <summary>
	/// Being private, this field is neither written nor read by XmlSerializer.
	/// </summary>
	private bool isReset = false;
	
	/// <summary>
	/// Counters for achievement progress come first, followed by three groups of five achievement
	/// flags, all cleared by SetDefaults.
	/// </summary>
	public float A_MilesRan = 0.0f;
	public int A_SpikesAvoided = 0;
	public int A_TrainsJumped = 0;
	public int A_NitrosUsed = 0;
	public int A_ShieldsUsed = 0;
	public int A_RepairsUsed = 0;
	
	public bool A_100Miles = false;
	public bool A_5Spikes = false;
	public bool A_10Trains = false;
	public bool A_10Nitros = false;
	public bool A_10Clear = false;
	
	public bool A_200Miles = false;
	public bool A_10Spikes = false;
	public bool A_15Trains = false;
	public bool A_10Shields = false;
	public bool A_20Clear = false;
	
	public bool A_300Miles = false;
	public bool A_20Spikes = false;
	public bool A_25Trains = false;
	public bool A_10Repairs = false;
	public bool A_30Clear = false;
	
	/// <summary>
	/// XmlSerializer needs this parameterless constructor. Because it fills in defaults before the
	/// saved values are read, a field missing from an older save keeps its default.
	/// </summary>
	public PlayerPreferance() {
		SetDefaults();
	}
	
	/// <summary>
	/// Resets only audio, help prompts, vehicle choice and controls; coins, purchases and unlocks
	/// are left untouched.
	/// </summary>
	public void ResetSttings() {
		IsSFX = true;
		SFXVolume = 0.4f;
		IsMusic = true;
		MusicVolume = 0.3f;
		IsShowHelp = true;
		IsObstacleHelp = true;
		IsJumpHelp = true;
		IsHelpPowerGiven = false;
		IsControlHelp = true;
		IsFinalHelpText = true;
		PlayerNumber = 0;
		TruckNumber = 0;
		LastTruckNumber = 0;
		Controls = ControlStyle.Accelerometer;//default
	}
	
	/// <summary>
	/// Replaces all three collections with new instances, dropping the local scores, achievements
	/// and missions held before.
	/// </summary>
	public void ResetLeaderbords() {
		LocalLeaderboards = new Leaderboards();
		LocalAchievements = new Achievements();
		LocalMissions = new Missions();
	}
	
	/// <summary>
	/// Full reset that runs the two partial resets first and then restores everything else,
	/// purchases included. Calling it on an existing profile therefore clears bought items until a
	/// restore grants them again.
	/// </summary>
	public void SetDefaults() {
		ResetSttings();
		ResetLeaderbords();
		
		//Game info
		AppVersion = 3.902f;
		
		//Game prefs
		IsFirstTimeLogin = true;
		IsAleradyRated = false;
		Coins = 500.000f;
		CollectedCoins = 0;
		IsShowAds = true;
		
		DailyOneTimeAd = "01-Jan-2014 12:00:00";
		
		AnnaPurchased = false;
		BrukePurchased = false;
		LilyPurchased = false;
		PurchasedCombo = false;
		ChangUnlocked = true;
		AnnaUnlocked = false;
		BrukeUnlocked = false;
		LilyUnlocked = false;
		NatashaUnlocked = false;
		
		PlayerNumber = 0;
		BlueFireUnlocked = true;
		ZonkerUnlocked = false;
		DragonSwordUnlocked = false;
		BullDogUnlocked = false;
		RedOptimusUnlocked = false;
		
		A_MilesRan = 0.0f;
		A_SpikesAvoided = 0;
		A_TrainsJumped = 0;
		A_NitrosUsed = 0;
		A_ShieldsUsed = 0;
		A_RepairsUsed = 0;
		
		A_100Miles = false;
		A_5Spikes = false;
		A_10Trains = false;
		A_10Nitros = false;
		A_10Clear = false;
		
		A_200Miles = false;
		A_10Spikes = false;
		A_15Trains = false;
		A_10Shields = false;
		A_20Clear = false;
		
		A_300Miles = false;
		A_20Spikes = false;
		A_25Trains = false;
		A_10Repairs = false;
		A_30Clear = false;
	}
}
