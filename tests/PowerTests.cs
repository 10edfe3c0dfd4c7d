/*
 * Checks the coin-bought powers (nitro, shield, repair), the powers that road props give, the
 * local leaderboards and records screens, character missions, the first-run tutorials and the
 * review prompt, each by driving a real level scene. Most tests start through RunGame.Run, clear
 * the road with EmptyRoad, then place prefabs ahead of the truck and step frames until a state is
 * reached. Power pickups are read from the analytics lines the player records. Persistence is
 * checked by calling Start again and reading the progress once DummyScene loads.
 */
using System.IO;
using System.Linq;
using Host;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>The run's power-ups, scores, achievements, tutorials and review reward, through the host's level scenes.</summary>
	public class PowerTests : RunGame
	{
		/// <summary>
		/// Saved progress of the current profile; each test reads coins, counters and flags through
		/// it.
		/// </summary>
		static PlayerPreferance P { get { return PGS.Me.PlayerProgress; } }

		/// <summary>Nothing more spawns and the traffic is gone, so only what a test places is met.</summary>
		static void EmptyRoad()
		{
			// Cancelling every invoke on the spawner stops the repeating traffic and obstacle
			// spawns, so later hits come only from placed prefabs.
			GameObject.Find("00_ScriptObject_SS").GetComponent<ResourcesLoad>().CancelInvoke();
			// Traffic already spawned at the start of the run is removed too, or it could hit the
			// truck during a timed check.
			foreach (TrafficVehicle car in Object.FindObjectsOfType(typeof(TrafficVehicle))) Object.Destroy(car.gameObject);
		}

		/// <summary>
		/// Fails the test at once when the named object cannot be tapped, instead of going on in
		/// the wrong screen state.
		/// </summary>
		static void Tap(string name) { Assert.True(Game.Tap(name), "cannot tap " + name); }
		/// <summary>
		/// Reads the power icon's shader cut-off. The tests expect 0 just after a power starts,
		/// about 0.5 halfway, and 1.01 when the power is ready again.
		/// </summary>
		static float Fill(string icon) { return GameObject.Find("GamePlay_UI/" + icon).renderer.material.GetFloat("_CutOff"); }
		static bool Shown(string message) { return GameObject.Find("Gameplay_Message/" + message) != null; }

		/// <summary>Meets a prop in the lane; the power it gave, as the analytics name it, or null.</summary>
		string Prop(string prefab = "Prefabs/Obstacles/0_Barrel")
		{
			// Records are cleared first so only the pickup from this prop is found.
			Player.Records.Clear();
			Place(prefab, 20);
			Player.Frames(30);
			// Only the first pickup line is used. A prop gives at most one power here, and the 30
			// frames let the truck reach a prop placed 20 ahead.
			string got = Player.Records.FirstOrDefault(r => r.StartsWith("Flurry event Power Ups {Get="));
			// The prefix up to "{Get=" is 28 characters, so a line ending "{Get=Coin Magnet}"
			// yields "Coin Magnet" once the closing brace is trimmed.
			return got == null ? null : got.Substring(28).TrimEnd('}');
		}

		/// <summary>Meets props until one gives the power, and lets its icon come in.</summary>
		void PowerFromProps(string power)
		{
			// Up to 30 props are met, since each gives a random power. If none matches, the loop
			// ends quietly and the next assertion fails.
			for (int i = 0; i < 30 && Prop() != power; i++) { }
			// Waits up to 60 frames for the power to become active. Any power other than the
			// magnet is taken to be the 2x multiplier.
			Assert.True(Player.RunUntil(() => power == "Coin Magnet" ? PlayerTruck.MagnetStatusInfo == MagnetStatus.Active : PlayerTruck.CoinXStatusInfo == CoinMultiplierStatus.X2, 60), power);
		}

		void HitACar()
		{
			// The car is placed 40 ahead in the truck's lane so the two meet.
			Place("Prefabs/TrafficVehicle/Vehicle_Car2", 40);
			int health = PlayerTruck.Health;
			// Exactly one point of health must be lost, measured from the value before the hit.
			Assert.True(Player.RunUntil(() => PlayerTruck.Health == health - 1, 60));
			// 150 more frames let the crash camera and recovery finish, so callers go on from
			// normal driving.
			Player.Frames(150);
		}

		static void PopUp(string text, string icon)
		{
			// The mission pop-up is a spawned clone. The test waits for it to appear, checks its
			// text and icon texture, then waits up to 600 frames for it to leave so the next
			// pop-up can be told apart.
			Assert.True(Player.RunUntil(() => GameObject.Find("MissionPopUp(Clone)") != null, 100), text);
			Assert.Equal(text, Text("MissionPopUp(Clone)/Text"));
			Assert.Equal(icon, GameObject.Find("MissionPopUp(Clone)/Icon").renderer.material.mainTexture.name);
			Assert.True(Player.RunUntil(() => GameObject.Find("MissionPopUp(Clone)") == null, 600));
		}

		static string[] Board(string name)
		{
			string[] scores;
			// The local board gives its entries through an out array. The tests compare it with a
			// name and value pair, or two empty strings for a guest.
			P.LocalLeaderboards.GetScores(name, out scores);
			return scores;
		}

		void Bust()
		{
			// A laser mine takes all remaining health, so the run ends and the score screen
			// appears within 800 frames.
			Place("Prefabs/Obstacles/Laser_Mine", 40);
			Assert.True(Player.RunUntil(() => GameObject.Find("Gameplay_ScoreUI/_submitScore") != null, 800));
		}

		[Fact]
		public void NitroCostsAHundredCoinsDoublesTheSpeedForTenSecondsAndIsRefusedWhenCoinsAreShort()
		{
			// 150 coins cover one nitro at 100 and leave 50, which is too few for a second.
			Run(prepare: p => p.Coins = 150);
			EmptyRoad();
			Tap("03_Nitro");
			Assert.Equal(50f, P.Coins);
			// Nitro doubles the normal speed of 80 to 160.
			Assert.Equal(160, PlayerTruck.TruckCurrentSpeed);
			Assert.Equal(1, P.A_NitrosUsed);
			Assert.Contains("UnityAnalytics event Coins {Spent=Nitors}", Player.Records);
			Player.Frames(248);
			// After 248 frames the icon is half refilled, so the whole nitro lasts close to 496
			// frames.
			Assert.Equal(0.5, Fill("03_Nitro"), 0.01);
			Player.Frames(245);
			Assert.Equal(NitroStatus.Running, PlayerTruck.NitroStatusInfo);
			// Nitro must still be running at frame 493 and end within the next 10 frames, after
			// which the speed drops back to 80.
			Assert.True(Player.RunUntil(() => PlayerTruck.NitroStatusInfo == NitroStatus.Deactive, 10));
			Assert.Equal(80, PlayerTruck.TruckCurrentSpeed);
			Assert.Equal(1.01f, Fill("03_Nitro"));

			Tap("03_Nitro");
			Assert.True(Shown("_notEnoughCoin"));
			Player.Frames(50);
			// The not-enough-coins message fades out. After 50 frames its alpha is near 0.75.
			Assert.Equal(0.75f, GameObject.Find("Gameplay_Message/_notEnoughCoin").GetComponent<Zoom_Fade>().alpha, 0.02f);
			// A restart loads the saved progress again, which shows the refused nitro left the 50
			// coins untouched.
			Start();
			RunTo("DummyScene");
			Assert.Equal(50f, P.Coins);
		}

		[Fact]
		public void ShieldCostsTwoHundredCoinsAndKeepsHitsOffForTenSecondsWhileNitroWaits()
		{
			// 300 coins minus the shield's 200 leaves 100, which is too few for a second shield.
			Run(prepare: p => p.Coins = 300);
			EmptyRoad();
			Tap("02_Shield");
			Assert.Equal(100f, P.Coins);
			Assert.NotNull(GameObject.Find("Player_Truck/TruckShield"));
			Assert.Contains("UnityAnalytics event Coins {Spent=Shield}", Player.Records);
			Tap("03_Nitro");
			// Nitro is refused while the shield runs, with its own message rather than the coins
			// message.
			Assert.True(Shown("_nitroNotAvailable"));
			Place("Prefabs/TrafficVehicle/Vehicle_Car2", 40);
			Player.Frames(60);
			// A car hit under the shield leaves all four health points.
			Assert.Equal(4, PlayerTruck.Health);
			Player.Frames(430);
			Assert.Equal(ShieldStatus.Running, PlayerTruck.ShieldStatusInfo);
			// The shield object is removed between about frame 490 and frame 510 of the power.
			Assert.True(Player.RunUntil(() => GameObject.Find("Player_Truck/TruckShield") == null, 20));
			Assert.Equal(1.01f, Fill("02_Shield"));
			// With the shield gone, the next car costs one health point.
			HitACar();
			Assert.Equal(3, PlayerTruck.Health);
			Tap("02_Shield");
			Assert.True(Shown("_notEnoughCoin"));
			Start();
			RunTo("DummyScene");
			Assert.Equal(100f, P.Coins);
			Assert.Equal(1, P.A_ShieldsUsed);
		}

		[Fact]
		public void RepairCostsThreeHundredCoinsAndMendsOneHitOnlyWhenHurt()
		{
			// Exactly 300 coins pay for one repair and leave 0, so the second attempt is refused.
			Run(prepare: p => p.Coins = 300);
			EmptyRoad();
			Tap("01_Health");
			// Repair at full health is refused with its own message and costs nothing.
			Assert.True(Shown("_healthNotRequire"));
			HitACar();
			// One hit out of four health fills the repair icon to 0.25.
			Assert.Equal(0.25f, Fill("01_Health"));
			Tap("01_Health");
			Assert.Equal(4, PlayerTruck.Health);
			Assert.Equal(0f, Fill("01_Health"));
			Assert.True(Shown("_healthImproved"));
			Assert.Contains("Flurry event Power Ups {Used=Health Boost}", Player.Records);

			// 100 frames pass first so the second car meets a truck that is no longer recovering
			// from the first crash.
			Player.Frames(100);
			HitACar();
			Tap("01_Health");
			Assert.True(Shown("_notEnoughCoin"));
			Assert.Equal(3, PlayerTruck.Health);
			Start();
			RunTo("DummyScene");
			Assert.Equal(0f, P.Coins);
			Assert.Equal(1, P.A_RepairsUsed);
		}

		[Theory]
		[InlineData("Prefabs/Obstacles/0_Barrel")]
		[InlineData("Prefabs/Obstacles/1_CartoonBox")]
		[InlineData("Prefabs/Obstacles/0_BunchTyre")]
		[InlineData("Prefabs/Obstacles/1_RoadBlock")]
		[InlineData("Prefabs/Obstacles/TrainCrossing")]
		public void PropsGiveARandomPowerTheFirstEverA2xOrMagnetThenTenCoinsToo(string prop)
		{
			// With the help flag cleared, the first prop must give a 2x multiplier or a magnet.
			// Later props pick from the full random set.
			Run(prepare: p => p.IsHelpPowerGiven = false);
			EmptyRoad();
			Player.Records.Clear();
			// Place names digit-prefixed prefabs "_Obstacles" itself. This line also names the
			// train crossing "TrainCrossing", since the prop lookup goes by these names.
			Place(prop, 20).name = prop.EndsWith("Crossing") ? "TrainCrossing" : "_Obstacles";
			Assert.True(Player.RunUntil(() => GameObject.Find("CollectEffect(Clone)") != null, 30));
			// The collect effect is tinted green, red 72 of 255, when a power is collected.
			Assert.Equal(new Color(72 / 255f, 1, 0), GameObject.Find("CollectEffect(Clone)").renderer.material.GetColor("_EmisColor"));
			Assert.Contains(Player.Records, r => r == "Flurry event Power Ups {Get=Coin 2x Multiplier}" || r == "Flurry event Power Ups {Get=Coin Magnet}");
			Assert.True(P.IsHelpPowerGiven);
			float coins = P.Coins;
			string got = null;
			// Keeps meeting props until one gives the ten free coins. There are at most 30 tries.
			for (int i = 0; i < 30 && got != "10 Free Coins"; i++) got = Prop();
			Assert.Equal("10 Free Coins", got);
			Assert.Equal(coins + 10, P.Coins);
			// None of the prop kinds may log an error while it is hit.
			Assert.Empty(Player.Errors);
		}

		[Theory]
		[InlineData("Coin 2x Multiplier", "04_2x", 0f)]
		[InlineData("Coin Magnet", "05_Magnet", 4.3f)]
		public void APropPowerWorksForTenSecondsAsItsIconEmptiesAndAHitEndsIt(string power, string icon, float lane)
		{
			Run();
			EmptyRoad();
			PowerFromProps(power);
			// A fresh power starts with an empty icon.
			Assert.Equal(0f, Fill(icon));
			float coins = P.Coins;
			GameObject pack = Place("Prefabs/Dollor/DollorPack00", 30);
			pack.transform.position += new Vector3(lane, 0, 0);
			Player.Frames(40);
			// Every coin of the pack has been taken when it has no children left.
			Assert.Equal(0, pack.transform.childCount);
			// Pack 00 holds four coins. The 2x power doubles them to the 8 checked here.
			if (lane == 0) Assert.Equal(coins + 8, P.Coins);
			Player.Frames(210);
			// 250 frames into the power, the icon is about half full.
			Assert.Equal(0.5, Fill(icon), 0.05);

			HitACar();
			// A car hit ends both powers at once.
			Assert.Equal(MagnetStatus.Deactive, PlayerTruck.MagnetStatusInfo);
			Assert.Equal(CoinMultiplierStatus.X1, PlayerTruck.CoinXStatusInfo);
			pack = Place("Prefabs/Dollor/DollorPack00", 30);
			pack.transform.position += new Vector3(lane, 0, 0);
			Player.Frames(40);
			// With no power, only a pack in the lane is collected. The side-placed magnet pack
			// stays whole.
			Assert.Equal(lane == 0, pack.transform.childCount == 0);
			PowerFromProps(power);
			Assert.Equal(0f, Fill(icon));
			Player.Frames(250);
			Assert.Equal(0.5, Fill(icon), 0.05);
		}

		[Fact]
		public void ALoggedInPlayersRunGoesOnTheLocalBoardsAndTheRecordsScreens()
		{
			// A logged-in status and a name are set before the level loads, so the run counts as a
			// logged-in player's.
			Run(prepare: p =>
			{
				PGS.Me.Profile.Status = "login";
				PGS.Me.Profile.FirstName = "Ann";
				PGS.Me.Profile.LastName = "Lee";
			});
			EmptyRoad();
			Place("Prefabs/Dollor/DollorPack00", 30);
			Player.Frames(40);
			Bust();
			// The score screen shows "N miles". The number alone is what the high-score board
			// stores.
			string miles = Text("_submitScore/03_Score").Replace(" miles", "");
			Assert.Equal(new[] { "Ann Lee", miles }, Board("cmt2highscores"));
			// The single pack 00 collected without a power gives 4 coins for the coins-in-one-run
			// board.
			Assert.Equal(new[] { "Ann Lee", "4" }, Board("cmt2CoinsInOneRun"));
			Assert.Equal(new[] { "Ann Lee", P.CollectedCoins.ToString() }, Board("cmt2CollectedCoins"));
			Tap("HighScoreButton");
			Assert.Equal("HighScore", GameEngine.CurrentLayer);
			Assert.Equal("Ann Lee", Text("_topScore/02_PlayerName"));
			Assert.Equal(miles, Text("_topScore/03_Score"));
			Tap("06_MainMenu");
			RunTo("mainmenu");

			// Second part: after a restart, the main menu's records screen shows the saved
			// distance and coins.
			Start();
			PGS.Me.IsAskLogin = false;
			RunTo("mainmenu");
			Player.Frames(100);
			// The status is set again after the restart, before the menu's button is tapped.
			PGS.Me.Profile.Status = "login";
			Tap("HighScoreButton");
			Player.Frames(2);
			Assert.Equal(new[] { miles, "4" }, new[] { Text("DistanceText"), Text("SRCoinText") });
		}

		[Fact]
		public void AGuestsRunIsNotReportedAndTheHighScoreViewIsRefused()
		{
			Run();
			Bust();
			// A guest's bust writes nothing, so the high-score board stays as two empty strings.
			Assert.Equal(new[] { "", "" }, Board("cmt2highscores"));
			Tap("HighScoreButton");
			Assert.Equal("Oops...!\n\nGuest user can't have access\nto High Score and Leaderboard", Text("_checkInternetPopupMsg"));
			Assert.Null(GameObject.Find("Gameplay_ScoreUI/_topScore"));
			Tap("OkButton");
			Assert.Null(GameObject.Find("_popupCheckInternet"));
			// The refusal popup closes, but the layer stays "HighScore" rather than opening the
			// top-score view.
			Assert.Equal("HighScore", GameEngine.CurrentLayer);
		}

		[Fact]
		public void FirstCharactersMissionsInOneRunEachPopUpAreSavedAndGrantBruke()
		{
			// Each counter is one short of its mission target: 95 of 100 miles, 4 of 5 spikes, 9
			// of 10 trains and 9 of 10 nitros. One more event in this run completes each one.
			Run(prepare: p =>
			{
				p.A_MilesRan = 95;
				p.A_SpikesAvoided = 4;
				p.A_TrainsJumped = 9;
				p.A_NitrosUsed = 9;
			});
			EmptyRoad();
			// Z of -18600 reads as about 10.04 miles (18600 × 0.00054), which completes the clean
			// 10-mile mission with no hit.
			truck.transform.position = new Vector3(X, 0, -18600);
			PopUp("Clean run for 10 miles.", "Mission1Icon4");

			// The strip sits in the outer lane at x -6.6, away from the truck, so passing it
			// counts as avoided.
			Place("Prefabs/Obstacles/SpikeStrip", 30).transform.position = new Vector3(-6.6f, 0, Z - 30);
			PopUp("Avoid 5 spike strips.", "Mission1Icon2");

			PlayerTruck.IsTrainChopper = true;
			Player.Frames(1);
			// Setting the flag and stepping one frame lets the crossing spawn. It is then moved 40
			// ahead with its train on the road.
			GameObject crossing = AddTrainCorssing.TrainCrossing;
			crossing.transform.position = new Vector3(0, 0, Z - 40);
			crossing.transform.Find("Train").localPosition = Vector3.zero;
			// The upward swipe jumps the train. The health check after the pop-up shows the jump
			// took no damage.
			Game.Swipe("up");
			PopUp("Jump over 10 trains.", "Mission1Icon1");
			Assert.Equal(4, PlayerTruck.Health);

			Tap("03_Nitro");
			PopUp("Use Nitro power 10 times.", "Mission1Icon3");
			// The bust ends the run. Its miles are added to the saved 95, which completes the
			// 100-mile mission.
			Place("Prefabs/Obstacles/Laser_Mine", 40);
			PopUp("Run for 100 miles.", "Mission1Icon0");

			Start();
			PGS.Me.IsAskLogin = false;
			RunTo("mainmenu");
			Player.Frames(100);
			// After all five missions of the first character, the next character is both unlocked
			// and owned, and PlayerNumber is 1.
			Assert.True(P.BrukeUnlocked && P.BrukePurchased);
			Assert.Equal(1, P.PlayerNumber);
			Assert.Equal(10, P.A_TrainsJumped);
			Tap("PlayButton");
			Game.Swipe("right");
			Player.Frames(60);
			Tap("MissionButton");
			// Each of the five mission slots in the menu shows its first-set icon by index.
			for (int i = 0; i < 5; i++)
				Assert.Equal("Mission1Icon" + i, GameObject.Find("MissionIcon" + i).renderer.material.mainTexture.name);
		}

		[Fact]
		public void TheTenthShieldAndRepairPopUpWithTheirOwnMissionSetsIcons()
		{
			// 500 coins pay for one shield at 200 and one repair at 300. Both use counters start
			// at 9, so each use is the tenth.
			Run(prepare: p =>
			{
				p.Coins = 500;
				p.A_ShieldsUsed = 9;
				p.A_RepairsUsed = 9;
			});
			EmptyRoad();
			Tap("02_Shield");
			PopUp("Use Shield power 10 times.", "Mission2Icon3");
			// The repair is only possible after a hit, so the shield must end first or the car
			// would not damage the truck.
			Assert.True(Player.RunUntil(() => PlayerTruck.ShieldStatusInfo != ShieldStatus.Running, 500));
			HitACar();
			Tap("01_Health");
			PopUp("Use Health power 10 times.", "Mission3Icon3");
		}

		[Fact]
		public void AFirstRunShowsEachTutorialOnceAndSavesItsFlag()
		{
			// Start is called directly instead of Run, so the saved tutorial flags keep their
			// first-run values.
			Start();
			PGS.Me.IsAskLogin = false;
			RunTo("mainmenu");
			Player.Frames(100);
			// The menu's buttons are tapped in order with 20 frames between them to reach the
			// mountain level as a player would.
			foreach (string button in new[] { "PlayButton", "NextButton", "RunButton" })
			{
				Tap(button);
				Player.Frames(20);
			}
			RunTo("mountain");
			truck = GameObject.Find("Player_Truck");

			// The first help page clears IsShowHelp when it opens and pauses the game until "tap
			// to continue".
			Assert.True(Player.RunUntil(() => !P.IsShowHelp, 600));
			Assert.True(GameEngine.IsPaused);
			Assert.Equal(3.25f, GameObject.Find("HelpUI/01_Coin").transform.localPosition.y, 0.01f);
			// The continue button is tapped only once its scale animation has reached 1.
			Assert.True(Player.RunUntil(() => GameObject.Find("HelpUI/08_TapContinue").transform.localScale.x == 1, 100));
			Player.Frames(5);
			Tap("08_TapContinue");
			Assert.False(GameEngine.IsPaused);
			Assert.Null(GameObject.Find("HelpUI/01_Coin"));

			Assert.True(Player.RunUntil(() => GameObject.Find("HelpUI/09_JumpHelp") != null, 600));
			// The jump tutorial slows time to 0.2 until the player swipes up, then restores 1.
			Assert.Equal(0.2f, Time.timeScale);
			Game.Swipe("up");
			Assert.True(Player.RunUntil(() => !P.IsJumpHelp, 200));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(4, PlayerTruck.Health);

			Assert.True(Player.RunUntil(() => GameObject.Find("HelpUI/10_TiltHelp") != null, 100));
			Assert.False(P.IsControlHelp);
			// The obstacle help appears up to 1500 frames later, pauses the game and closes on a
			// tap on its image.
			Assert.True(Player.RunUntil(() => GameObject.Find("11_ObsteclesHelp") != null, 1500));
			Assert.True(GameEngine.IsPaused);
			Player.Frames(10);
			Tap("11_ObsteclesHelp/00_Image");
			Assert.False(GameEngine.IsPaused);
			Assert.Null(GameObject.Find("11_ObsteclesHelp"));

			Assert.True(Player.RunUntil(() => GameObject.Find("HelpUI/12_FinalHelp") != null, 300));
			Assert.NotEqual("Base", GameEngine.CurrentLayer);
			// The final help text holds the layer away from "Base" and closes by itself within 400
			// frames.
			Assert.True(Player.RunUntil(() => GameEngine.CurrentLayer == "Base", 400));
			Assert.Null(GameObject.Find("HelpUI/12_FinalHelp"));

			Start();
			RunTo("DummyScene");
			// After a restart every tutorial flag is still false, so none is shown again.
			Assert.False(P.IsShowHelp || P.IsJumpHelp || P.IsControlHelp || P.IsObstacleHelp || P.IsFinalHelpText);
		}

		[Fact]
		public void TheFourthRunOfFiveToTenMilesAsksForAReviewThatPays200CoinsOnOk()
		{
			Run();
			EmptyRoad();
			// GamePlayed of 3 makes this bust the fourth game.
			GS.Me.GamePlayed = 3;
			// Z of -10000 is 5.4 miles, inside the five to ten mile range that asks for a review.
			truck.transform.position = new Vector3(X, 0, -10000);
			Player.Frames(5);
			Bust();
			// The prompt resets the game counter to 0.
			Assert.Equal(0, GS.Me.GamePlayed);
			Assert.Equal(new[] { "OK", "Cancel" }, EtceteraAndroid.OpenAlert.Buttons);
			float coins = P.Coins;
			// Answering OK pays 200 coins and marks the game as rated.
			Game.Run("alert OK", TextWriter.Null);
			Assert.Equal(coins + 200, P.Coins);
			Assert.True(P.IsAleradyRated);
		}
	}
}
