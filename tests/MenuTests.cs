/*
 * Plays the main menu through the host's mainmenu scene and checks each screen's layer, texts and
 * button states, and the progress it saves. StartMenu restarts the game, offline unless asked
 * otherwise. It waits out the intro, registers empty level scenes and clears the records, so
 * calling it again mid-test checks what was saved. The tap and swipe helpers wait a few frames
 * after each gesture so the layer has changed before the next assertion; the text and state
 * helpers look objects up by name.
 */
using System;
using System.Linq;
using Host;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>The main menu through the host's mainmenu scene: taps, swipes and what each screen shows and saves.</summary>
	public class MenuTests : TestGame
	{
		/// <summary>
		/// P reads PGS.Me on every access, so it follows the progress reloaded by a restart.
		/// </summary>
		static PlayerPreferance P { get { return PGS.Me.PlayerProgress; } }
		static string Layer { get { return GameEngine.CurrentLayer; } }

		/// <summary>Starts (online as a guest that is not asked to log in) and waits in the menu until its intro is over.</summary>
		void StartMenu(bool online = false)
		{
			Start(online);
			PGS.Me.IsAskLogin = false;
			RunTo("mainmenu");
			// Online starts wait 600 frames to get past the settings re-read.
			Player.Frames(online ? 600 : 100);
			// The levels are the run's scenes: here each is an empty level with the replay button a video run removes.
			foreach (string level in new[] { "mountain", "jungle", "dry", "city", "night" })
				Player.RegisterScene(level, () => Scenes.Obj("PlayAgain").AddComponent<OnOffPlayButton>());
			// Cleared so that each test sees only the records of its own taps.
			Player.Records.Clear();
		}

		static void Tap(params string[] names)
		{
			foreach (string name in names)
			{
				// A tap that hits nothing fails the test with the widget's name rather than
				// carrying on in the wrong screen.
				Assert.True(Game.Tap(name), "cannot tap " + name);
				Player.Frames(2);
			}
		}

		static void Swipe(string direction)
		{
			Game.Swipe(direction);
			// 60 frames let the swipe settle before the selection is read.
			Player.Frames(60);
		}

		static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
		/// <summary>
		/// GameObject.Find returns only active objects, so this is false both for hidden objects
		/// and for absent ones.
		/// </summary>
		static bool Active(string name) { return GameObject.Find(name) != null; }
		static bool Disabled(string name) { return GameObject.Find(name).GetComponent<Button>().IsDisabled; }

		[Fact]
		public void DummySceneGoesToMenuAtStartAndToTheChosenLevelWithLevelEvent()
		{
			Start();
			RunTo("DummyScene");
			RunTo("mainmenu");
			Player.Frames(1);
			// The start's move from DummyScene to the menu logs no Level event; only a chosen
			// level logs one.
			Assert.DoesNotContain(Player.Records, r => r.Contains("event Level"));

			// With sound effects off, the DummyScene's audio must be muted on the way to the
			// level.
			P.IsSFX = false;
			GS.Me.NextScene = "jungle";
			Player.RegisterScene("jungle", () => { });
			((MainMenuUI)UnityEngine.Object.FindObjectOfType(typeof(MainMenuUI))).StartGame();
			RunTo("DummyScene");
			// Taken while DummyScene is loaded; the check after the level loads reads it through
			// this reference.
			AudioSource sound = GameObject.Find("DummyScene").audio;
			RunTo("jungle");
			Assert.True(sound.mute);
			Assert.Contains("Flurry event Level {Played=jungle}", Player.Records);
			Assert.Contains("UnityAnalytics event Level {Played=jungle}", Player.Records);
		}

		[Fact]
		public void FiveMissionsGrantOneCharacterPerMenuLoadAndAreSaved()
		{
			StartMenu();
			// Two full sets of five missions are completed, plus a third set of four.
			P.A_100Miles = P.A_5Spikes = P.A_10Trains = P.A_10Nitros = P.A_10Clear = true;
			P.A_200Miles = P.A_10Spikes = P.A_15Trains = P.A_10Shields = P.A_20Clear = true;
			P.A_300Miles = P.A_20Spikes = P.A_25Trains = P.A_10Repairs = true;
			PGS.Me.SavePlayerPreferences();

			// Each menu load grants at most one character. The first grants Bruke, which sets
			// PlayerNumber to 1, and the second grants Anna. The third set has only four missions
			// done, so Lily stays locked.
			StartMenu();
			Assert.True(P.BrukeUnlocked && P.BrukePurchased);
			Assert.False(P.AnnaUnlocked);
			Assert.Equal(1, P.PlayerNumber);

			StartMenu();
			Assert.True(P.BrukeUnlocked && P.AnnaUnlocked && P.AnnaPurchased);
			Assert.Equal(2, P.PlayerNumber);
			StartMenu();
			Assert.False(P.LilyUnlocked);
		}

		[Fact]
		public void PlaySelectsCharacterAndTruckAndRunsTheLevel()
		{
			StartMenu();
			Tap("PlayButton");
			Assert.Equal("PlayerSelection", Layer);
			// Swiping left moves to character 1. Bruke Cave is locked, so Next is disabled and
			// tapping it keeps the selection screen.
			Swipe("left");
			Assert.Equal(1, P.PlayerNumber);
			Assert.Equal("Unlock Bruke Cave for 5000 Coins", Text("UnlockPlayerText"));
			Assert.True(Disabled("NextButton"));
			Tap("NextButton");
			Assert.Equal("PlayerSelection", Layer);

			Swipe("right");
			Tap("NextButton");
			Assert.Equal("TruckSelection", Layer);
			Assert.False(Active("NextButton"));
			Swipe("left");
			Assert.Equal(1, P.TruckNumber);
			Assert.Equal("Unlock Zonker for 1000 Coins", Text("UnlockTruckText"));
			// Zonker is locked, so Run stays in the menu. Offline, the video offer answers with
			// the network alert.
			Tap("RunButton");
			Assert.Equal("mainmenu", Application.loadedLevelName);
			Tap("WatchVideoButton");
			Assert.Equal("Oops! | There is a network problem | [Close]", EtceteraAndroid.OpenAlert.ToString());

			// Back on truck 0, Run starts mountain, the level for character 0.
			Swipe("right");
			Tap("RunButton");
			RunTo("mountain");
			Assert.Equal("mountain", GS.Me.NextScene);
			Assert.Equal(0, P.TruckNumber);
		}

		[Fact]
		public void TheProfileOverlayHoldsTheMenuButtonsAndGivesThemBackAsTheSelectionSetsThem()
		{
			StartMenu();
			Tap("ProfileButton", "PlayButton");
			Assert.Equal("Profile", Layer);
			Tap("08_CloseButton", "PlayButton");
			Assert.Equal("PlayerSelection", Layer);
			// Four swipes from character 0 reach Natasha, number 4.
			for (int i = 0; i < 4; i++) Swipe("left");
			Tap("GetNatasha", "RunButton");
			Assert.Equal("Profile", Layer);
			Tap("08_CloseButton");
			// After the profile closes, Run stays disabled for the locked character and the back
			// button works again.
			Assert.True(Disabled("RunButton"));
			Assert.False(Disabled("BackPlayers"));
		}

		[Theory]
		[InlineData(1, "jungle")]
		[InlineData(2, "dry")]
		[InlineData(3, "city")]
		[InlineData(4, "night")]
		public void EachCharacterRunsItsLevelAndNatashaHerOwnTruck(int player, string level)
		{
			StartMenu();
			P.BrukeUnlocked = P.AnnaUnlocked = P.LilyUnlocked = P.NatashaUnlocked = P.BullDogUnlocked = true;
			P.PlayerNumber = player;
			P.TruckNumber = 3;
			Tap("PlayButton");
			// Natasha has no truck screen, so only the other characters tap Next.
			if (player < 4) Tap("NextButton");
			Tap("RunButton");
			RunTo(level);
			// Natasha's run switches to truck 5 and keeps the chosen 3 as LastTruckNumber. The
			// other characters run truck 3 and leave LastTruckNumber at 0.
			Assert.Equal(player == 4 ? 5 : 3, P.TruckNumber);
			Assert.Equal(player == 4 ? 3 : 0, P.LastTruckNumber);
		}

		[Fact]
		public void CoinUnlockChecksThePriceAndOpensTheStoreWhenShort()
		{
			StartMenu();
			// One coin short of Bruke Cave's 5000 price, the unlock fails, opens the store and
			// logs a failed Store event.
			P.Coins = 4999;
			Tap("PlayButton");
			Swipe("left");
			Tap("GetBrukeCave");
			Assert.Equal("Store", Layer);
			Assert.Equal(4999f, P.Coins);
			Assert.False(P.BrukeUnlocked);
			Assert.Contains("Flurry event Store {Bruke Cave=Failed, Failed=Bruke Cave}", Player.Records);

			Tap("BackStore");
			Assert.Equal("PlayerSelection", Layer);
			// With exactly the price, the unlock succeeds, leaves 0 coins and is still in place
			// after a restart.
			P.Coins = 5000;
			Tap("GetBrukeCave");
			Assert.Equal("Congrates..\n\nSuccessfully purchased \"Jungle Run\"", Text("InternetMsgText"));
			Tap("OKButton");
			Assert.Equal("PlayerSelection", Layer);
			Assert.False(Disabled("NextButton"));
			Assert.False(Active("GetBrukeCave"));

			StartMenu();
			Assert.True(P.BrukeUnlocked && P.BrukePurchased);
			Assert.Equal(0f, P.Coins);
		}

		[Fact]
		public void StoreOpenedFromTheTruckScreenReturnsToTheTruckScreenAlone()
		{
			StartMenu();
			// Zonker costs 1000, so 999 coins open the store. Back then returns to the truck
			// screen without the character screen's common UI.
			P.Coins = 999;
			Tap("PlayButton", "NextButton");
			Swipe("left");
			Tap("GetZonker");
			Assert.Equal("Store", Layer);
			Tap("BackStore");
			Assert.Equal("TruckSelection", Layer);
			Assert.False(Active("CommonUIPlayers"));

			P.Coins = 1000;
			Tap("GetZonker", "OKButton");
			Assert.True(P.ZonkerUnlocked);
			// The truck unlock enables Run and spends all 1000 coins.
			Assert.False(Disabled("RunButton"));
			Assert.Equal(0f, P.Coins);
		}

		[Fact]
		public void StorePurchaseAndRestoreGoThroughInAppManagerAndShowItsAnswer()
		{
			StartMenu(true);
			// Online, billing cancels the coin pack purchase and the menu shows the failure in its
			// message box. OK returns to the store.
			Tap("StoreButton", "CoinPack02Button");
			Assert.Contains("GoogleIAB purchaseProduct(com.cmtescape.coinpack2): User canceled. (response: 1:User Canceled)", Player.Records);
			Assert.Equal("Sorry!\n\nPurchase has been failed!\nTry Again...", Text("InternetMsgText"));
			Assert.True(Active("InternetCausImage"));
			Tap("OKButton");
			Assert.Equal("Store", Layer);

			Tap("RestoreButton");
			// Restore waits for the billing answer. With nothing owned, the coins stay at the
			// starting 500.
			Player.Frames(150);
			Assert.Equal("Sorry!\n\nThere are nothing to Restore", Text("InternetMsgText"));
			Assert.Equal(500f, P.Coins);
		}

		[Fact]
		public void HelpPagesStepWithTheirDots()
		{
			StartMenu();
			Tap("HelpButton");
			Assert.Equal("Help", Layer);
			// The current page's dot is scaled to 0.3 and the other dots to 0.18.
			Assert.Equal(0.3f, GameObject.Find("HelpDot1").transform.localScale.x);
			Swipe("left");
			Assert.Equal(0.3f, GameObject.Find("HelpDot2").transform.localScale.x);
			Assert.Equal(0.18f, GameObject.Find("HelpDot1").transform.localScale.x);
		}

		[Fact]
		public void HighScoresRefuseGuestsAndShowLoggedInPlayersThreeBoardsUntilReset()
		{
			StartMenu();
			Tap("HighScoreButton");
			Assert.Equal("Oops...!\n\nGuest user can't have access\nto High Score and Leaderboard", Text("InternetMsgText"));
			Tap("OKButton");
			Assert.Equal("MainMenu", Layer);

			// A status of "LOGIN" lets the player in. The three local boards then show their top
			// scores on the first line of each text.
			PGS.Me.Profile.Status = "LOGIN";
			P.LocalLeaderboards.Report("cmt2highscores", "Ann", 42);
			P.LocalLeaderboards.Report("cmt2CollectedCoins", "Ann", 300);
			P.LocalLeaderboards.Report("cmt2CoinsInOneRun", "Ann", 75);
			Tap("HighScoreButton");
			Assert.Equal("HighScore", Layer);
			Assert.Equal(new[] { "42", "300", "75" }, new[] { "DistanceText", "TCCoinText", "SRCoinText" }.Select(t => Text(t).Split('\n')[0]));
			Assert.StartsWith("Ann", Text("PlayernameSRCoin"));

			// Proceeding clears the boards, both on screen and in the saved high scores read after
			// a restart.
			Tap("ResetScoresButton");
			Assert.Equal("Are you Sure ?\n\nDo you want to reset highscores ?", Text("PopUpResetText"));
			Tap("ProceedButton");
			Assert.Equal("HighScore", Layer);
			Assert.Equal("", Text("DistanceText"));
			StartMenu();
			Assert.Equal("", GS.Me.GetHighScore("cmt2highscores"));
		}

		[Fact]
		public void SettingsAreSavedAndResetSettingsRestoresDefaults()
		{
			StartMenu();
			// These taps turn off effects and music, set both sliders and pick swipe control. The
			// mute reaches both the menu sound and the background music.
			Tap("SettingButton", "FXButton", "MusicButton", "FXSlider", "MusicSlider", "SwipeButton");
			Assert.True(Active("FXOffLine") && Active("MusicOffLine"));
			Assert.True(GameObject.Find("MenuAnimSound").audio.mute);
			Assert.True(GameObject.Find("SoundManager").GetComponent<_BGSoundController>().BGSound.mute);
			Tap("BackSettings");

			StartMenu();
			Assert.False(P.IsSFX || P.IsMusic);
			Assert.Equal(new[] { 0.5f, 0.5f }, new[] { P.SFXVolume, P.MusicVolume });
			Assert.Equal(ControlStyle.Swipe, P.Controls);

			P.PlayerNumber = 2;
			Tap("SettingButton", "TiltButton");
			Assert.Equal(ControlStyle.Accelerometer, P.Controls);
			// Cancel leaves the settings alone. Proceed turns sound and music back on, restores
			// volumes of 0.4 and 0.3, and resets the player number to 0.
			Tap("ResetSettingsButton", "CancelButton");
			Assert.False(P.IsSFX);
			Tap("ResetSettingsButton", "ProceedButton");
			Assert.Equal("Settings", Layer);
			StartMenu();
			Assert.True(P.IsSFX && P.IsMusic);
			Assert.Equal(new[] { 0.4f, 0.3f }, new[] { P.SFXVolume, P.MusicVolume });
			Assert.Equal(0, P.PlayerNumber);
		}

		[Fact]
		public void MissionsShowTheCharactersFiveMissions()
		{
			StartMenu();
			P.A_100Miles = true;
			// Character 0's first mission is done, so its icon is coloured while the second icon
			// is still grey.
			Tap("PlayButton", "MissionButton");
			Assert.Equal("Mission", Layer);
			Assert.Equal("Run for 100 miles.", Text("MissionText0"));
			Assert.Equal("Clean run for 10 miles.", Text("MissionText4"));
			Assert.Equal("Mission1Icon0", GameObject.Find("MissionIcon0").renderer.material.mainTexture.name);
			Assert.Equal("Mission1IconGrey1", GameObject.Find("MissionIcon1").renderer.material.mainTexture.name);
		}

		[Fact]
		public void MoreGamesOpensTheWebViewOnlineAndShareAndSupportMailAreSent()
		{
			StartMenu(true);
			Tap("MoreGamesButton");
			Assert.Contains("Etcetera web view: https://store.garvizo.com/", Player.Records);

			PGS.Me.Profile.Status = "LOGIN";
			P.LocalLeaderboards.Report("cmt2highscores", "Ann", 42);
			// The share text carries the reported 42 miles, and the support mail is sent once,
			// with the device model.
			Tap("HighScoreButton", "ShareButton", "BackHighScore", "SettingButton", "SupportButton");
			Assert.Contains(Player.Records, r => r.StartsWith("SocialShare: Whoa! I've just escaped 42 miles in #CrazyMonsterTruckEscape"));
			Assert.Single(Player.Records, r => r.StartsWith("Etcetera e-mail composer: to support@") && r.Contains("Model: "));
		}

		[Fact]
		public void WatchVideoOnALockedTruckGivesOneFreeRun()
		{
			StartMenu(true);
			Tap("PlayButton", "NextButton");
			// Truck 1, Zonker, is locked: Run is disabled, and the video gives one run without
			// unlocking the truck.
			Swipe("left");
			Assert.True(Disabled("RunButton"));
			Tap("WatchVideoButton");
			RunTo("mountain");
			Assert.Contains("Flurry event Free Play Count {Truck=Zonker}", Player.Records);
			Assert.True(PGS.Me.IsFromVideoAd);
			// Two frames into the level, the replay button registered with each level is gone.
			Player.Frames(2);
			Assert.False(Active("PlayAgain"));
			Assert.False(P.ZonkerUnlocked);
		}

		[Fact]
		public void BackLeavesEveryScreen()
		{
			StartMenu();
			PGS.Me.Profile.Status = "LOGIN";
			// Each pair opens a screen and leaves it with its back button, which must return to
			// the main menu with Play visible. The LOGIN status lets the high score screen open.
			foreach (string[] screen in new[]
			{
				new[] { "PlayButton", "BackPlayers" }, new[] { "HelpButton", "BackHelp" }, new[] { "SettingButton", "BackSettings" },
				new[] { "StoreButton", "BackStore" }, new[] { "HighScoreButton", "BackHighScore" },
			})
			{
				Tap(screen);
				Assert.Equal("MainMenu", Layer);
				Assert.True(Active("PlayButton"));
			}
			// The mission and truck screens go back to character selection, which shows Missions
			// but neither Run nor the video offer.
			Tap("PlayButton", "MissionButton", "BackMission");
			Assert.Equal("PlayerSelection", Layer);
			Tap("NextButton", "BackTrucks");
			Assert.Equal("PlayerSelection", Layer);
			Assert.True(Active("MissionButton") && !Active("RunButton") && !Active("WatchVideoButton"));
		}

		[Fact]
		public void MessageBoxClosesOnOkAndCashPlayErrorDoesNothing()
		{
			StartMenu();
			// CashPlayError changes nothing on screen.
			NotificationCentre.Me.PostNotification(null, "CashPlayError");
			Player.Frames(2);
			Assert.Equal("MainMenu", Layer);
			// Offline, More Games shows the internet message instead of opening the web view.
			Tap("MoreGamesButton");
			Assert.Equal("MsgBox", Layer);
			Assert.Equal("Oops!\n\nInternet connection is not available", Text("InternetMsgText"));
			PopUpEffect popup = GameObject.Find("PopupInternetCheck").GetComponent<PopUpEffect>();
			// Zooming out for 30 frames shrinks the popup to a scale of 0.3, while the menu
			// buttons stay hidden.
			popup.IsZoomOut = true;
			Player.Frames(30);
			Assert.Equal(0.3f, popup.transform.localScale.x, 0.01f);
			Assert.False(Active("PlayButton"));
			Assert.DoesNotContain(Player.Records, r => r.Contains("web view"));
			// OK closes the popup and brings the main menu back, with no error logged.
			Tap("OKButton");
			Assert.Equal("MainMenu", Layer);
			Assert.True(Active("PlayButton") && !Active("PopupInternetCheck"));
			Assert.Empty(Player.Errors);
		}
	}
}
