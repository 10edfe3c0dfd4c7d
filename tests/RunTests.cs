/*
 * Starts runs the way the main menu does and checks driving, steering, traffic, hazards, crashes,
 * trains, choppers, busting, pausing and sound. RunGame.Run prepares the saved progress, loads the
 * level and waits until the intro is over. Its truck, X, Z, Place, Sound and Text helpers are
 * shared with the power tests. The truck drives toward negative Z, so Place puts things at a lower
 * Z to set them in its path. Results are read from scene objects, the truck's static status fields
 * and the player's record and error lists.
 */
using System.IO;
using System.Linq;
using Host;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>A run started as the menu starts it, and what the tests read of it.</summary>
	public abstract class RunGame : TestGame
	{
		/// <summary>
		/// Set by Run once the level is loaded, and used by X, Z and Place.
		/// </summary>
		protected GameObject truck;

		/// <summary>Starts as a returning guest (tutorials seen) and loads the level with the settings the menu's run
		/// button makes, as DummyScene then does; returns once the intro is over. prepare changes the saved progress first.</summary>
		protected void Run(string level = "mountain", int player = 0, int model = 0, ControlStyle controls = ControlStyle.Swipe, bool online = false, System.Action<PlayerPreferance> prepare = null)
		{
			Start(online);
			PGS.Me.IsAskLogin = false;
			RunTo("DummyScene");
			PlayerPreferance p = PGS.Me.PlayerProgress;
			// Every tutorial flag is cleared and the help power is marked given, so a run starts
			// as a returning player's with no pauses or fixed first prop.
			p.IsShowHelp = p.IsObstacleHelp = p.IsJumpHelp = p.IsControlHelp = p.IsFinalHelpText = false;
			p.IsHelpPowerGiven = true;
			p.PlayerNumber = player;
			p.TruckNumber = model;
			p.Controls = controls;
			// prepare runs after these defaults, so a test can override any of them, such as coins
			// or counters.
			if (prepare != null) prepare(p);
			// The dummy-scene flag and next scene are set as the menu's run button sets them
			// before the level loads.
			MainMenuUI.IsDummyScene = true;
			GS.Me.NextScene = level;
			Application.LoadLevel(level);
			RunTo(level);
			// Waits up to 200 frames for the police intro to end, and prints the log when it
			// doesn't.
			Assert.True(Player.RunUntil(() => GameObject.Find("Police_Start_Anim") == null, 200), Log.ToString());
			Assert.Equal("Base", GameEngine.CurrentLayer);
			truck = GameObject.Find("Player_Truck");
		}

		protected float X { get { return truck.transform.position.x; } }
		protected float Z { get { return truck.transform.position.z; } }

		/// <summary>A prefab placed in the truck's lane, ahead of it; road obstacles named as ResourcesLoad names them.</summary>
		protected GameObject Place(string prefab, float ahead)
		{
			// The prefab is set in the truck's current lane at x, `ahead` units further along the
			// road at Z minus ahead.
			var go = (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(X, 0, Z - ahead), Quaternion.identity);
			// Files whose names start with a digit are road obstacles, which get the "_Obstacles"
			// name the game's obstacle handling looks for.
			if (char.IsDigit(Path.GetFileName(prefab)[0])) go.name = "_Obstacles";
			return go;
		}

		protected static AudioSource Sound(string name) { return GameObject.Find("sounds/" + name).audio; }
		/// <summary>
		/// Reads the text of a TextMesh found by scene path. It throws if the object or component
		/// is missing.
		/// </summary>
		protected static string Text(string path) { return GameObject.Find(path).GetComponent<TextMesh>().text; }
	}

	public class RunTests : RunGame
	{

		[Theory]
		[InlineData("mountain", 0, 0)]
		[InlineData("jungle", 1, 2)]
		[InlineData("dry", 2, 3)]
		[InlineData("city", 3, 4)]
		[InlineData("night", 4, 5)]
		public void RunStartsWithTheChosenTruckAndDrivesOnASpawningRoad(string level, int player, int model)
		{
			Run(level, player, model);
			Player.Frames(1);
			Assert.Equal(new Color(1, 1, 1, FadeInFadeOut.alpha), GUI.color);
			Assert.Same(GS.Me.MainTruck, truck);
			// The truck body's child is named after the model with two digits, so model 5 gives
			// "Player_Truck_05".
			Assert.NotNull(GameObject.Find("Player_Truck/RigCar_body/Player_Truck_" + model.ToString("00")));
			float z = Z;
			Player.Frames(150);
			// The truck should have moved 240 units in 150 frames, at 80 units per 50 frames,
			// within one unit.
			Assert.Equal(z - 80 * 3, Z, 1f);
			// The distance display is -Z × 0.00054 to two places. At Z -10000 that reads "5.40".
			Assert.Equal((-Z * 0.00054f).ToString("f2"), Text("GamePlay_UI/10_Distance/Text"));
			Assert.NotEmpty(Object.FindObjectsOfType(typeof(TrafficVehicle)));
			Assert.NotNull(GameObject.Find("Road(Clone)"));
			// Only the night level has the chopper light.
			Assert.Equal(level == "night", GameObject.Find("GamePlayPrefeb/ChopperParent/ChopperLight") != null);
			Assert.Empty(Player.Errors);
		}

		[Fact]
		public void SwipesChangeLanesUnderSwipeControlsAndTiltDoesNot()
		{
			Run(controls: ControlStyle.Swipe);
			Game.Swipe("left");
			Player.Frames(50);
			// The truck starts in the 2.3 lane. A left swipe moves it to 6.6, and two right swipes
			// move it to -2.3.
			Assert.Equal(6.6f, X, 0.1f);
			Game.Swipe("right");
			Game.Swipe("right");
			Player.Frames(50);
			Assert.Equal(-2.3f, X, 0.1f);
			// Tilt must not move the truck under swipe control.
			Game.Run("tilt 0.3", TextWriter.Null);
			Player.Frames(10);
			Assert.Equal(-2.3f, X, 0.1f);
		}

		[Fact]
		public void TiltSteersBothWaysUnderTiltControlsAndSwipesDoNot()
		{
			Run(controls: ControlStyle.Accelerometer);
			Game.Run("tilt 0.3", TextWriter.Null);
			Player.Frames(10);
			float right = X;
			// A 0.3 tilt moves the truck more than 2 units toward lower X within 10 frames. A -0.3
			// tilt then moves it more than 2 units back.
			Assert.True(right < 2.3f - 2, "tilted right, x " + right);
			Game.Run("tilt -0.3", TextWriter.Null);
			Player.Frames(10);
			Assert.True(X > right + 2, "tilted left, x " + X);
			Game.Run("tilt 0", TextWriter.Null);
			Game.Swipe("left");
			// Under tilt control a swipe leaves the lane index unchanged.
			Assert.Equal(1, GS.Me.CarPos);
		}

		[Fact]
		public void TrafficTakesTheFourLanesInTurn()
		{
			Run();
			// Each message adds one vehicle, so seven adds plus the run's own traffic are
			// collected.
			for (int i = 0; i < 7; i++) GameObject.Find("00_ScriptObject_SS").SendMessage("AddTrafficeVehical");
			float[] lanes = Object.FindObjectsOfType(typeof(TrafficVehicle)).Select(v => ((TrafficVehicle)v).transform.position.x).ToArray();
			// Every four vehicles next to each other in the found list cover the four lane
			// positions once each.
			for (int i = 0; i + 4 <= lanes.Length; i++)
				Assert.Equal(new[] { -6.6f, -2.3f, 2.3f, 6.6f }, lanes.Skip(i).Take(4).OrderBy(x => x));
		}

		[Fact]
		public void UpwardSwipeJumpsWithItsSound()
		{
			Run();
			Game.Swipe("up");
			Assert.True(truck.animation.IsPlaying("jump"));
			Player.Frames(30);
			Assert.True(Sound("Truck_Jump").isPlaying);
			// The jump does not change lanes.
			Assert.Equal(2.3f, X, 0.1f);
		}

		[Fact]
		public void CoinsInTheLaneAreCountedAndSavedWhenTheAppGoesToTheBackground()
		{
			Run();
			float coins = PGS.Me.PlayerProgress.Coins;
			Place("Prefabs/Dollor/DollorPack01", 30);
			Player.Frames(60);
			// Pack 01 holds 8 coins without a power. The HUD shows the count with no decimals.
			Assert.Equal(coins + 8, PGS.Me.PlayerProgress.Coins);
			Assert.Equal((coins + 8).ToString("f0"), Text("GamePlay_UI/09_Coins/Text"));
			Assert.True(GameObject.Find("SoundController/Coin").audio.isPlaying);

			// Pausing the app must save the coins, which the restart then reads back.
			Game.Run("pause", TextWriter.Null);
			Start();
			RunTo("DummyScene");
			Assert.Equal(coins + 8, PGS.Me.PlayerProgress.Coins);
		}

		[Theory]
		[InlineData("mountain", "Prefabs/TrafficVehicle/Vehicle_Car3", 3)]
		[InlineData("mountain", "Prefabs/TrafficVehicle/Vehicle_OilTruck", 3)]
		[InlineData("mountain", "Prefabs/Obstacles/0_Container", 3)]
		[InlineData("dry", "Prefabs/Obstacles/3_CopTruckRoadBlock2", 3)]
		[InlineData("city", "Prefabs/Obstacles/SpikeStrip", 3)]
		[InlineData("mountain", "Prefabs/Obstacles/1_RoadBlock", 4)]
		[InlineData("night", "Prefabs/Obstacles/1_RoadBlock", 3)]
		[InlineData("jungle", "Prefabs/Obstacles/Laser_Mine", 0)]
		public void HazardInTheLaneCostsHealthAndTheTruckDrivesOn(string level, string prefab, int health)
		{
			Run(level, level == "night" ? 4 : 0, level == "night" ? 5 : 0);
			Place(prefab, 40);
			Player.Frames(60);
			Assert.Equal(health, PlayerTruck.Health);
			// 150 more frames without further loss show the hazard hit only once.
			Player.Frames(150);
			Assert.Equal(health, PlayerTruck.Health);
			Assert.Equal(health == 0, PlayerTruck.IsGameOver);
			Assert.Empty(Player.Errors);
			if (health == 0) return;
			Assert.False(PlayerTruck.IsCarCollision);
			Assert.Equal(1f, Time.timeScale);
			float z = Z;
			Player.Frames(5);
			// After a non-fatal hit the truck is back at full speed, 8 units in 5 frames.
			Assert.Equal(z - 8, Z, 0.1f);
		}

		[Fact]
		public void CarCrashCutsToTheCrashCameraThenRecoversInvulnerableForAWhile()
		{
			Run();
			Place("Prefabs/TrafficVehicle/Vehicle_Car2", 40);
			Assert.True(Player.RunUntil(() => PlayerTruck.Health == 3, 60));
			Assert.True(PlayerTruck.IsCarCollision);
			// The main camera is switched off while the crash camera shows the hit.
			Assert.Null(GameObject.Find("Main Camera"));
			Assert.NotNull(GameObject.Find("ExplosionCameraCar/ExplosionCameraCar0"));
			float z = Z;
			Player.Frames(70);
			// The truck stands still for at least 70 frames, and moves again with the main camera
			// back by frame 80.
			Assert.Equal(z, Z);
			Player.Frames(10);
			Assert.NotNull(GameObject.Find("Main Camera"));
			Assert.False(PlayerTruck.IsCarCollision);
			Assert.True(Z < z);

			Place("Prefabs/TrafficVehicle/Vehicle_Car2", 40);
			bool hidden = false;
			// A second car is met during the recovery. The body must flicker off in at least one
			// of 40 frames and health stays at 3.
			for (int i = 0; i < 40; i++)
			{
				Player.Frames(1);
				hidden |= !truck.transform.Find("RigCar_body/Player_Truck_00").renderer.enabled;
			}
			Assert.True(hidden);
			Assert.Equal(3, PlayerTruck.Health);
			Assert.Empty(Player.Errors);
		}

		[Fact]
		public void PassingTheMarkerBringsTrainsAndATrainAcrossTheRoadEndsTheRun()
		{
			Run();
			// The difficulty marker is moved 20 ahead so passing it turns train and chopper
			// spawning on.
			GameObject.Find("MediumDiffCollider(Clone)").transform.position = new Vector3(0, 0, Z - 20);
			Player.Frames(20);
			Assert.True(PlayerTruck.IsTrainChopper);
			GameObject crossing = AddTrainCorssing.TrainCrossing;
			// The crossing appears about 2500 ahead, within 40.
			Assert.Equal(Z - 2500, crossing.transform.position.z, 40f);

			// The crossing is moved 60 ahead with its train on the road, so the truck drives into
			// it.
			crossing.transform.position = new Vector3(0, 0, Z - 60);
			crossing.transform.Find("Train").localPosition = Vector3.zero;
			Assert.True(Player.RunUntil(() => PlayerTruck.Health == 0, 60));
			Assert.True(PlayerTruck.IsHitTrain);
			// The hit train leaves the truck's body material named as the plain body material.
			Assert.Equal("Player_Truck_00_body", GameObject.Find("Player_Truck/RigCar_body/Player_Truck_00").renderer.material.name);
			Assert.Empty(Player.Errors);
		}

		[Fact]
		public void ChopperDropsAWeaponThatCostsHealth()
		{
			Run();
			// The flag turns chopper attacks on so the sent message spawns a chopper.
			PlayerTruck.IsTrainChopper = true;
			GameObject.Find("00_ScriptObject_SS").SendMessage("AddChopper");
			GameObject weapon = null;
			// The chopper drops either a spike strip or a mine. The wait ends on whichever is
			// found first.
			Assert.True(Player.RunUntil(() => (weapon = GameObject.FindWithTag("tagSpikeStrip") ?? GameObject.FindWithTag("tagGameOverMine")) != null, 400));
			Assert.True(weapon.transform.position.z < Z - 200);
			// The dropped weapon is moved into the truck's lane and left at its height and
			// distance.
			weapon.transform.position = new Vector3(X, weapon.transform.position.y, weapon.transform.position.z);
			Assert.True(Player.RunUntil(() => PlayerTruck.Health < 4, 300));
			// A spike strip costs one point and a mine costs all four.
			Assert.Equal(weapon.CompareTag("tagSpikeStrip") ? 3 : 0, PlayerTruck.Health);
			Assert.Empty(Player.Errors);
		}

		[Fact]
		public void LastHealthBustsToTheScoreScreenAndMainMenuLeavesWithItsAd()
		{
			Run(controls: ControlStyle.Accelerometer, online: true);
			Player.Frames(50);
			Player.Records.Clear();
			Place("Prefabs/Obstacles/Laser_Mine", 40);
			Assert.True(Player.RunUntil(() => PlayerTruck.IsGameOver, 60));
			string miles = Text("GamePlay_UI/10_Distance/Text");
			// Tilting after the game is over must not turn the truck.
			Game.Run("tilt 0.3", TextWriter.Null);
			Player.Frames(5);
			Assert.Equal(0, truck.transform.eulerAngles.y);
			Assert.True(Player.RunUntil(() => GameObject.Find("Gameplay_BustedScreen") != null, 400));
			Assert.True(Sound("Busted_Speech").isPlaying);
			Assert.True(Player.RunUntil(() => GameObject.Find("Gameplay_ScoreUI/_submitScore") != null, 300));
			Assert.Equal("HighScore", GameEngine.CurrentLayer);
			Assert.Equal(GS.Me.GameEndMessage[0], Text("_submitScore/01_PlayerName"));
			Assert.Equal(miles + " miles", Text("_submitScore/03_Score"));
			// The score screen shows the total saved coins with " coins".
			Assert.Equal(PGS.Me.PlayerProgress.Coins + " coins", Text("_submitScore/05_Coins"));
			Assert.Contains(Player.Records, r => r.Contains("Game Over"));
			Assert.Empty(Player.Errors);

			Player.Records.Clear();
			Assert.True(Game.Tap("MainMenuButton"));
			Assert.Contains(Player.Records, r => r.Contains("Main Menu"));
			// Main menu clears the dummy-scene flag that Run set. The restart then shows the run's
			// miles added to the saved miles, which started at 0.
			Assert.False(MainMenuUI.IsDummyScene);
			RunTo("DummyScene");
			Start();
			RunTo("DummyScene");
			Assert.Equal(float.Parse(miles), PGS.Me.PlayerProgress.A_MilesRan);
		}

		[Fact]
		public void PauseStopsTheRunResumeGoesOnRestartStartsAgainWithoutTrains()
		{
			Run("jungle", 1, 1);
			Assert.True(Game.Tap("07_PauseButton"));
			Assert.Equal("PauseMenu", GameEngine.CurrentLayer);
			float z = Z;
			Player.Frames(20);
			// The paused truck does not move in 20 frames, and moves again 5 frames after resume.
			Assert.Equal(z, Z);
			Game.Tap("01_Resume");
			Assert.Equal("Base", GameEngine.CurrentLayer);
			Player.Frames(5);
			Assert.True(Z < z);

			// The train flag is set before restart so the next load can show it was cleared.
			PlayerTruck.IsTrainChopper = true;
			Game.Tap("07_PauseButton");
			Game.Tap("02_Restart");
			Assert.True(MainMenuUI.IsDummyScene);
			Assert.Equal("jungle", GS.Me.NextScene);
			RunTo("DummyScene");
			// DummyScene does not load the next level here, so the test loads it by the name
			// restart stored.
			Application.LoadLevel(GS.Me.NextScene);
			RunTo("jungle");
			Player.Frames(2);
			Assert.False(PlayerTruck.IsTrainChopper);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void SoundButtonMutesTheRunAndSetsItBack()
		{
			Run();
			Game.Tap("07_PauseButton");
			Game.Tap("11_Sound");
			Assert.False(PlayerTruck.IsSound);
			// The sound button clears the truck's sound flag and both saved music and effects
			// flags, and mutes every level sound and the music. A second tap restores all of them.
			Assert.False(PGS.Me.PlayerProgress.IsMusic || PGS.Me.PlayerProgress.IsSFX);
			Assert.All(LevelScenes.Sounds, name => Assert.True(Sound(name).mute));
			Assert.True(GameObject.Find("SoundController/BGMusic").audio.mute);
			Game.Tap("11_Sound");
			Assert.True(PlayerTruck.IsSound && PGS.Me.PlayerProgress.IsMusic && PGS.Me.PlayerProgress.IsSFX);
			Assert.All(LevelScenes.Sounds, name => Assert.False(Sound(name).mute));
			Assert.False(GameObject.Find("SoundController/BGMusic").audio.mute);
		}
	}
}
