/*
 * Central game-state singleton. It holds the game's constants, per-run fields and lane speeds, and
 * registers for named notifications on NotificationCentre in Awake. When saved progress loads,
 * UserPrefrenceLoaded migrates older progress through UpdateVersion and imports any legacy
 * PlayerPrefs keys into PGS.Me.PlayerProgress, then saves. OnEnable and OnDisable hook the daily
 * ad check onto AdsManager.AllAdsInitialized. The remaining methods are helpers for leaderboard
 * text, lane speeds looked up by x position (the TruckPosition values), sound playback and alert
 * dialogs.
 */
using UnityEngine;
using System;
using System.Text;
using P31RestKit;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Common;
using IxlaVel.Gaming.Engine.Json;
using IxlaVel.Gaming.Engine.Util;

public class GS : Singleton<GS>
{
	/// <summary>
	/// Numbering starts at 1, so IDifficulty yields 1 to 10 rather than 0 to 9.
	/// </summary>
	public enum Difficulty { One = 1, Two, Three, Four, Five, Six, Seven, Eight, Nine, Ten };
	/// <summary>
	/// The comma-separated frame list climbs to frame 7 and then steps back to frame 1, so the
	/// animation plays forward and then in reverse.
	/// </summary>
	public const string LOADING_ANIMATION = "logo0001.png,logo0002.png,logo0003.png,logo0004.png,logo0005.png,logo0006.png,logo0007.png,logo0006.png,logo0005.png,logo0004.png,logo0003.png,logo0002.png,logo0001.png";
	/// <summary>
	/// UserPrefrenceLoaded compares this with the saved AppVersion, and UpdateVersion then writes
	/// it back. Raising it re-runs the migration for any save stored under an older value.
	/// </summary>
	public const float APPLICATION_VERSION = 3.902f;
	public const string MORE_GAMES = "https://store.example/";
	
	public const int NITRO_COST = 100;
	public const int SHIELD_COST = 200;
	public const int HEALTH_COST = 300;
	
	public const int BRUKE_CAVE = 5000;
    public const int ANNA_KORNA = 10000;
    public const int LILLY_HOOK = 15000;
    public const int NATASHA = 15000;
	
	public const int BLUE_FIRE = 0;
    public const int ZONKER = 1000;
    public const int DRAGON_SWORD = 1500;
    public const int BULL_DOG = 2500;
    public const int RED_OPTIMUS = 5000;
	
	
	
	
	[HideInInspector] public int Distance = 0;
	[HideInInspector] public float TopSpeed = 0;
	
	[HideInInspector] public int CarPos;
	
	[HideInInspector] public GUIContent GuiCont;
	[HideInInspector] public Rect RectArea;
	
	[HideInInspector] public GameObject MileStone;
	[HideInInspector] public GameObject MainTruck;
	[HideInInspector] public int GamePlayed = 0;
	
	[HideInInspector] private string[] highscore;
	
	[HideInInspector] public readonly string[] GameEndMessage = new string[] { 
		"Cops caught you even\nbefore starting the engine.",
		"Just a warm up run.\nYou can do better.",
		"Good run!\nCops really had a hard time.",
		"Hell of a ride!\nYou made Cops taste the dirt."
	};
	
	
	[HideInInspector] public string NextScene = string.Empty;
	
	[HideInInspector] public Difficulty DifficultyLevel = Difficulty.One;
	public const int SIZE = 8;
	
	public const int PLAYER_MAX_LIFE = 4;
	/// <summary>
	/// Starts equal to PLAYER_MAX_LIFE.
	/// </summary>
	[HideInInspector] public int MaxLife = 4;
	
	[HideInInspector] public Vector3[] VectorPoints = new Vector3[8];
	[HideInInspector] public Vector3[] VectorPosition = new Vector3[8];
	
	[HideInInspector] public int TotalPlayerEnvironment = 5;
	
	/// <summary>
	/// These are the default lane speeds. DifficultyChange raises only the two right lanes and
	/// never lowers them again, so the left lanes always keep these values.
	/// </summary>
	[HideInInspector] int rightInnerVehicleSpeed = 60;
	[HideInInspector] int rightOuterVehicleSpeed = 80;
	[HideInInspector] int leftInnerVehicleSpeed = 35;
	[HideInInspector] int leftOuterVehicleSpeed = 45;



	[HideInInspector] public int IDifficulty {
		get {
			return (int)DifficultyLevel;
		}
	}

	private static string strDeviceDetails;
	
	/// <summary>
	/// Me is assigned before the observers register. Each registered name matches a method of this
	/// class.
	/// </summary>
	void Awake() {
		GS.Me = this;
		SingletonAuto<NotificationCentre>.Me.AddObserver( this, "DifficultyChange" );
		SingletonAuto<NotificationCentre>.Me.AddObserver( this, "Share" );
		SingletonAuto<NotificationCentre>.Me.AddObserver( this, "UserPrefrenceLoaded" );
		SingletonAuto<NotificationCentre>.Me.AddObserver( this, "ShowLeaderboard" );
		SingletonAuto<NotificationCentre>.Me.AddObserver( this, "LoadDefaultData" );
	}
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handler to a single copy, because
	/// a C# event would otherwise gain another copy on every re-enable.
	/// </summary>
	void OnEnable() {
		AdsManager.AllAdsInitialized += ShowDialyOneTimeAd;
	}
	
	void OnDisable() {
		AdsManager.AllAdsInitialized -= ShowDialyOneTimeAd;
	}
	
	/// <summary>
	/// Posted by PGS when no progress could be loaded for the profile: it starts from defaults.
	/// </summary>
	void LoadDefaultData() {
		// Only replaces the in-memory progress. Nothing is saved here.
		PGS.Me.PlayerProgress = new PlayerPreferance();
	}
	
	void UserPrefrenceLoaded() {
		MyDebug.Log("User Preferance Loaded");
		// Migration runs first, so the login handling below works on the migrated object.
		if( PGS.Me.PlayerProgress.AppVersion < GS.APPLICATION_VERSION ) {
			UpdateVersion();
		} 
		
		// The status check ignores case because of ToLower. The first-time flag is cleared once
		// the profile reports "login".
		if( PGS.Me.Profile.Status.ToLower() == "login" && PGS.Me.PlayerProgress.IsFirstTimeLogin ) {
			PGS.Me.PlayerProgress.IsFirstTimeLogin = false;
		}
		
		// NatashaUnlocked is recomputed on every load, so logging out locks it again. Legacy data
		// is imported only when the "MusicValue" key exists. UpdatePlayerPrefsData ends with
		// DeleteAll, which removes that key, so later loads skip the import.
		if( PGS.Me.Profile.Status.ToLower() == "login" ) {
			PGS.Me.PlayerProgress.NatashaUnlocked = true;
			
			if( PlayerPrefs.HasKey( "MusicValue" ) ) {
				UpdatePlayerPrefsData();
			}
		} else {
			PGS.Me.PlayerProgress.NatashaUnlocked = false;
		}
		
		// Saves on every load, whether or not anything changed.
		PGS.Me.SavePlayerPreferences();
	} 
	
	/// <summary>
	/// Saved 2.0 becomes Accelerometer with +500 coins. Exactly 3.01 becomes Swipe with +500 coins.
	/// Saved 3.5 only has its version stamped.
	/// </summary>
	void UpdateVersion() {
		if( PGS.Me.PlayerProgress.AppVersion <= 2.2f ) {
			PGS.Me.PlayerProgress.Controls = ControlStyle.Accelerometer;
		}
		
		if( PGS.Me.PlayerProgress.AppVersion == 3.01f ) {
			PGS.Me.PlayerProgress.Controls = ControlStyle.Swipe;
		}
		
		if( PGS.Me.PlayerProgress.AppVersion < 3.1f ) {
			PGS.Me.PlayerProgress.Coins += 500;
		}
		
		// Stamping the current version stops these rules from applying again on the next load.
		PGS.Me.PlayerProgress.AppVersion = GS.APPLICATION_VERSION;
	}
	
	void UpdatePlayerPrefsData() {
		MyDebug.Log("Version Update 2.3 to 3.0 Starts");
		
		int unlockedPlayer = PlayerPrefs.GetInt( "UnlockPlayer", 0 );
		
		MyDebug.Log("Unlocked Player is: " + unlockedPlayer);
		
		// A legacy count of 1 unlocks Bruke, 2 adds Anna and 3 adds Lily. A count of 0 or any
		// other value leaves the flags untouched.
		switch( unlockedPlayer ) {
		case 1: PGS.Me.PlayerProgress.BrukeUnlocked = true; 						break;
		case 2: PGS.Me.PlayerProgress.BrukeUnlocked = PGS.Me.PlayerProgress.AnnaUnlocked = true; 			break;
		case 3: PGS.Me.PlayerProgress.BrukeUnlocked = PGS.Me.PlayerProgress.AnnaUnlocked = PGS.Me.PlayerProgress.LilyUnlocked = true; 		break;
		}
		
		PGS.Me.PlayerProgress.PlayerNumber = PlayerPrefs.GetInt( "SelectedPlayer", 0 );
		MyDebug.Log("Current Selected Player: " + PGS.Me.PlayerProgress.PlayerNumber);
		
		PGS.Me.PlayerProgress.MusicVolume = PlayerPrefs.GetFloat( "MusicValue", 0.5f );
		MyDebug.Log("Music Volume: " + PGS.Me.PlayerProgress.MusicVolume);
		
		PGS.Me.PlayerProgress.SFXVolume = PlayerPrefs.GetFloat( "SoundValue", 1f );
		MyDebug.Log("SFX Volume: " + PGS.Me.PlayerProgress.SFXVolume);
		
		// Legacy switches are stored as 1 or 0. The defaults apply when a key is absent.
		PGS.Me.PlayerProgress.IsSFX = ( PlayerPrefs.GetInt( "FXSoundOnOff", 1 ) == 1 ) ? true : false;
		MyDebug.Log("SFX is On?: " + PGS.Me.PlayerProgress.IsSFX);
		
		PGS.Me.PlayerProgress.IsMusic = ( PlayerPrefs.GetInt( "MusicSoundOnOff", 1 ) == 1 ) ? true : false;
		MyDebug.Log("Music is On?: " + PGS.Me.PlayerProgress.IsMusic);
		
		// This flag is inverted: a RemoveAds value of 1 means ads are hidden.
		PGS.Me.PlayerProgress.IsShowAds = ( PlayerPrefs.GetInt( "RemoveAds", 0 ) == 1 ) ? false : true;
		MyDebug.Log("Show Ads: " + PGS.Me.PlayerProgress.IsShowAds);
		
		// UnlockPlayer1 maps to Anna, 2 to Bruke and 3 to Lily. That order differs from the count
		// cascade above.
		PGS.Me.PlayerProgress.AnnaPurchased = ( PlayerPrefs.GetInt( "UnlockPlayer1", 0 ) == 1 ) ? true : false;
		MyDebug.Log("Anna Korna Purchased: " + PGS.Me.PlayerProgress.AnnaPurchased);
		
		PGS.Me.PlayerProgress.BrukePurchased = ( PlayerPrefs.GetInt( "UnlockPlayer2", 0 ) == 1 ) ? true : false;
		MyDebug.Log("Bruke Cave Purchsed: " + PGS.Me.PlayerProgress.BrukePurchased);
		
		PGS.Me.PlayerProgress.LilyPurchased = ( PlayerPrefs.GetInt( "UnlockPlayer3", 0 ) == 1 ) ? true : false;
		MyDebug.Log("Lily Hook Purchased: " + PGS.Me.PlayerProgress.LilyPurchased);
		
		PGS.Me.PlayerProgress.PurchasedCombo = ( PlayerPrefs.GetInt( "StoreCombo", 0 ) == 1 ) ? true : false;
		MyDebug.Log("Combo Purchased: " + PGS.Me.PlayerProgress.PurchasedCombo);
		
		// These checks run after the cascade, so a purchase can add an unlock but never remove
		// one.
		if( PGS.Me.PlayerProgress.AnnaPurchased ) {
			PGS.Me.PlayerProgress.AnnaUnlocked = true;
		} 
		
		if( PGS.Me.PlayerProgress.BrukePurchased ) {
			PGS.Me.PlayerProgress.BrukeUnlocked = true;
		}
		
		if( PGS.Me.PlayerProgress.LilyPurchased ) {
			PGS.Me.PlayerProgress.LilyUnlocked = true;
		} 
		
		// The combo sets all six character flags and turns ads off, whatever RemoveAds said.
		if( PGS.Me.PlayerProgress.PurchasedCombo ) {
			PGS.Me.PlayerProgress.AnnaUnlocked = 
				PGS.Me.PlayerProgress.AnnaPurchased = 
					PGS.Me.PlayerProgress.BrukeUnlocked = 
					PGS.Me.PlayerProgress.BrukePurchased = 
					PGS.Me.PlayerProgress.LilyUnlocked = 
					PGS.Me.PlayerProgress.LilyPurchased = true;
			PGS.Me.PlayerProgress.IsShowAds = false;
		}
		
		// GetInt returns 0 for a missing key, so the loop is then skipped. Legacy entries use
		// 1-based keys, PlayerName1 and PlayerScore1 up to N.
		int totalStoredScore = PlayerPrefs.GetInt("TotalPlayer");
		
		if( totalStoredScore != 0 ) {
			for( int i = 0; i < totalStoredScore; i++ ) {
				string player = PlayerPrefs.GetString( "PlayerName" + ( i + 1 ) );
				float score = PlayerPrefs.GetFloat( "PlayerScore" + ( i + 1 ) );
				PGS.Me.PlayerProgress.LocalLeaderboards.Report( "cmt2highscores", player, score );
			}
		}
		
		MyDebug.Log("Deleteing Player Pref Keys");
		// Wipes every PlayerPrefs key, not only the legacy ones, so it must come after all the
		// reads above.
		PlayerPrefs.DeleteAll();
		MyDebug.Log("Player Pref Keys Deleted");
		
		MyDebug.Log("Version Update to 3.0 compelet");
	}
	
	/// <summary>
	/// Example: a stored time of 10:00 yesterday checked at 11:00 UTC today gives 25 hours, so the
	/// full-screen main-menu ad shows and the time is renewed. At 24 hours or less, the first-time
	/// flag is cleared instead.
	/// </summary>
	void ShowDialyOneTimeAd() {
		MyDebug.Log("Trying to daily one time ads");
		DateTime dailyOneAdTime = DateTime.Parse( PGS.Me.PlayerProgress.DailyOneTimeAd );
		TimeSpan ts = DateTime.UtcNow - dailyOneAdTime;
		if( ts.TotalHours > 24 ) {
			AdsManager.Me.MainMenuAd.IsShowFirstTimeAd = true;
			AdsManager.Me.ShowAds( AdsPlaceArea.MainMenu, AdsType.FullScreen );
			
			// This format has to stay readable by DateTime.Parse above.
			PGS.Me.PlayerProgress.DailyOneTimeAd = DateTime.UtcNow.ToString( "dd-MMM-yyyy HH:mm:ss" );
			MyDebug.Log("Getting One time Daily Ads");
			PGS.Me.SavePlayerPreferences();
		} else {
			AdsManager.Me.MainMenuAd.IsShowFirstTimeAd = false;
			MyDebug.Log("Daily one time ads show before this start");
		}
	}
	
	public void AskForSupport( ButtonEventArgs args ) {
		PGS.Me.SendFeedback();
	}
	
	private string leaderboard;
	private string shareText;
	/// <summary>
	/// Does nothing when offline. The text embeds the top score from GetHighScore.
	/// </summary>
	void Share( ButtonEventArgs args ) {
		if( GameEngine.IsInternetConnection() ) {
			leaderboard = "cmt2highscores";
			shareText = "escaped " + GS.Me.GetHighScore( leaderboard ) + " miles";
			
			PGS.Me.SYNONORShare.Share(
				"Whoa! I've just "+ shareText +" in #CrazyMonsterTruckEscape To beat me, start racing TODAY.",
				PGS.Me.ApplicationURL,
				"http://a572.phobos.apple.com/us/r30/Purple3/v4/cf/cd/71/cfcd7184-8991-f039-279b-33010d49f3ed/mzl.lvkxragg.png"
			);
		}	
	}
	
	void ShowLeaderboard( ButtonEventArgs args ) {
	}
	
	/// <summary>
	/// The second entry from GetScores holds the newline-separated scores, and the first line is
	/// returned. For example, "1200\n900" gives "1200". The result is empty when fewer than two
	/// entries come back.
	/// </summary>
	public string GetHighScore( string leaderboard ) {
		string highScore = string.Empty;
		
		highscore = new string[] { string.Empty, string.Empty };
		PGS.Me.PlayerProgress.LocalLeaderboards.GetScores( leaderboard, out highscore );
		
		if( highscore.Length > 1 ) {
			highScore = highscore[1].Split( '\n' )[0];
		} 
		
		return highScore;
	}
	
	/// <summary>
	/// Expects GetScores to return at least two entries: names first, scores second.
	/// </summary>
	public void DisplayHighScore( TextMesh playerName, TextMesh score, string leaderboard ) {
		highscore = new string[] { string.Empty, string.Empty };
		PGS.Me.PlayerProgress.LocalLeaderboards.GetScores( leaderboard, out highscore );
		
		playerName.text = highscore[0];
		score.text = highscore[1];
		
		MyDebug.Log( highscore[0] + "\n\n" + highscore[1] );
	}
	
	/// <summary>
	/// The reset comes first, and the LoadXML definitions then repopulate leaderboards,
	/// achievements and missions before the save.
	/// </summary>
	public void ResetScore() {
		PGS.Me.PlayerProgress.ResetLeaderbords();
		PGS.Me.PlayerProgress.LocalLeaderboards.Add( LoadXML.LeaderBoardsInfo );
		PGS.Me.PlayerProgress.LocalAchievements.Add( LoadXML.AchievementsInfo );
		PGS.Me.PlayerProgress.LocalMissions.Add( LoadXML.MissionInfo );
		PGS.Me.SavePlayerPreferences();
	}
	
	public void ResetSettings() {
		PGS.Me.PlayerProgress.ResetSttings();
		PGS.Me.SavePlayerPreferences();
	}
	
	public void ResetGame() {
		PGS.Me.PlayerProgress.SetDefaults();
		PGS.Me.SavePlayerPreferences();
	}
	
	/// <summary>
	/// Level 4 sets the right lanes to 100 and 120, and level 10 to 110 and 130. Every other level
	/// leaves the current values, including an earlier raise.
	/// </summary>
	public void DifficultyChange() {
		if( GS.Me.IDifficulty == 4 ) {
			rightInnerVehicleSpeed = 100;
			rightOuterVehicleSpeed = 120;
		} else if( GS.Me.IDifficulty == 10 ) {
			rightInnerVehicleSpeed = 110;
			rightOuterVehicleSpeed = 130;
		}
	}
	
	/// <summary>
	/// Matches x exactly against the TruckPosition values: positive x is a left lane, negative x a
	/// right lane. For example, -2.3 gives 60 by default or 100 at level 4. Any other x returns 0.
	/// </summary>
	public float TrafficVehicleSpeed( float posX ) {
		float vehicleSpeed = 0;
		
		if( posX == 2.3f ) {
			vehicleSpeed = leftInnerVehicleSpeed; 	// TRUCK_POS_LEFT_INNER
		} else if( posX == 6.6f ) {
			vehicleSpeed = leftOuterVehicleSpeed; 	// TRUCK_POS_LEFT_OUTER
		} else if( posX == -2.3f ) {
			vehicleSpeed = rightInnerVehicleSpeed; 	// TRUCK_POS_RIGHT_INNER
		} else if( posX == -6.6f ) {
			vehicleSpeed = rightOuterVehicleSpeed; 	// TRUCK_POS_RIGHT_OUTER
		} 
		
		return vehicleSpeed;
	}
	
	/// <summary>
	/// Uses the same exact x matches as TrafficVehicleSpeed. Any other x returns an empty string.
	/// </summary>
	public string GetVehiclePosition( float posX ) {
		string position = string.Empty;
		
		if( posX == 2.3f ) {
			position = "LeftInner"; 	// TRUCK_POS_LEFT_INNER
		} else if( posX == 6.6f ) {
			position = "LeftOuter"; 	// TRUCK_POS_LEFT_OUTER
		} else if( posX == -2.3f ) {
			position = "RightInner"; 	// TRUCK_POS_RIGHT_INNER
		} else if( posX == -6.6f ) {
			position = "RightOuter"; 	// TRUCK_POS_RIGHT_OUTER
		} 
		
		return position;
	}
	
	/// <summary>
	/// Shuffles in place, walking down from the last index. The integer Random.Range excludes its
	/// upper bound, so j falls in 0 to i-1 and an element never swaps with itself.
	/// </summary>
	public void ShuffleArray( string[] arr ) {
		for( int i = arr.Length - 1; i > 0; i-- ) {
			int j = UnityEngine.Random.Range( 0, i );
			string tmp = arr[i];
			arr[i] = arr[j];
			arr[j] = tmp;
		}
	}
	
	/// <summary>
	/// Does not restart a sound that is already playing.
	/// </summary>
	public void PlaySound( AudioSource sound ) {
		if ( !sound.isPlaying ) {
			sound.Play();
		}
	}
	
	public void PauseSound( AudioSource sound ) {
		sound.Pause();
	}
	
	public void StopSound( AudioSource sound ) {
		sound.Stop();
	}
	
	/// <summary>
	/// True only when ads are still shown and all three characters are unlocked.
	/// </summary>
	public bool CheckAllPackage() {
		if( PGS.Me.PlayerProgress.IsShowAds && PGS.Me.PlayerProgress.BrukeUnlocked && PGS.Me.PlayerProgress.AnnaUnlocked && PGS.Me.PlayerProgress.LilyUnlocked ) {
			return true;
		} 
		
		return false;
	}
	
	public void ShowMessage( string title, string message ) {
		ShowMessage( title, message, new string[]{ "Close" } );
	}
	
	/// <summary>
	/// A missing title falls back to the application name, and null or empty buttons become a
	/// single "Close". Two or more buttons show only the first two.
	/// </summary>
	public void ShowMessage( string title, string message, string[] buttons ) {
		if( string.IsNullOrEmpty( title ) ) {
			title = PGS.Me.ApplicationName;
		} 
		
		if( buttons == null || buttons.Length <= 0 ) {
			buttons = new string[] { "Close" };
		}
		
		
		if( buttons.Length == 1 ) {
			EtceteraAndroid.showAlert( title, message, buttons[0] );
		} else if( buttons.Length >= 2 ) {
			EtceteraAndroid.showAlert( title, message, buttons[0], buttons[1] );
		}
	}
	
	void FBLikeCompliHand( string error, object result ) {
	}
}
