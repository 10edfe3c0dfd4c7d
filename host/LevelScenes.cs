// The run's scenes (mountain, jungle, dry, city, night) and the prefabs they load: a placeholder for every object, tag,
// child and Resources path PlayerTruck, ResourcesLoad, OtherObstacles, VFX and the cameras read, with the components
// and Inspector values they read. Boxes are sized so that the truck meets what lies in its lane.
using System;
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Host
{
	public static class LevelScenes
	{
		/// <summary>
		/// Each name becomes one registered scene, and every one of them is built by the same
		/// BuildLevel.
		/// </summary>
		static readonly string[] levels = { "mountain", "jungle", "dry", "city", "night" };
		/// <summary>
		/// BuildLevel gives each of these names its own AudioSource child under "sounds", so adding
		/// a name here adds one more source to every level.
		/// </summary>
		public static readonly string[] Sounds = { "Barrel_Collision", "Box_Collision", "Busted_Speech", "Car_Crash_Burn", "Car_Horn", "Mine_Activation", "Mine_Blast_Burn", "Nitros_Activation", "Police_Siren_Loop", "Power_Collect", "Robber_Arrest", "Shield_Activation", "Skid", "Spikes", "Truck_Loop", "Truck_Jump" };
		/// <summary>
		/// Every player truck gets each of these as a one-second clip. Trucks then sets "wheel" to
		/// loop and gives "jump" its height curve.
		/// </summary>
		static readonly string[] truckClips = { "wheel", "jump", "balance_1", "balance_2", "skid_1", "skid_2", "mineblast", "fallDown", "carCollision", "roadBlockCollide", "RTurn", "LTrun", "BackLook" };
		static readonly string[] environment = { "0_Env_Huts", "1_Env_Huts", "2_Env_Huts", "3_Env_MountainHut", "Env_HouseRamp", "Env_WareHouse", "Env_PlaneCrash", "A_Env_Horse", "B_Env_Horse", "0_CarCrash", "Env_Factory1", "Env_Factory2", "Env_WaterTankWindMild", "Env_Camels", "Env_WoodLog", "Env_Balloon" };
		static readonly string[] explosions = { "Barrel_Explosion", "dustSpark", "PoliceTruck_Particle", "TrafficCarVehicle_Particle", "TrafficTruckVehicle_Particle", "Train_Particle", "MineExplosion" };

		/// <summary>
		/// Each prefab is a builder delegate handed to Player.CreateAsset and stored under its
		/// Resources path by Prefab. The only direct Resources entries are the burned truck
		/// materials.
		/// </summary>
		public static void Register()
		{
			foreach (string level in levels)
			{
				// This per-iteration copy gives each registered lambda its own level name.
				string name = level;
				Player.RegisterScene(name, () => BuildLevel(name));
			}
			// This makes six trucks, Player_Truck_00 to Player_Truck_05.
			for (int i = 0; i <= 5; i++) Trucks(i);
			// Cars are 1.5 high and 4 long, lower than the truck's 3-high box and its 6-high jump.
			for (int i = 1; i <= 6; i++) Vehicle("Vehicle_Car" + i, "tagGameOverCar", new Vector3(2, 1.5f, 4));
			foreach (string truck in new[] { "Vehicle_GarbageTruck", "Vehicle_OilTruck", "Vehicle_Truck", "Vehicle_WoodLogTruck" })
				Vehicle(truck, "tagGameOverTruck", new Vector3(2.5f, 3, 9));
			// These five props share one 2.5 by 2 by 2 box. Only the container, tagged like a
			// truck, crashes the run.
			Prop("0_BunchTyre", "tagAnimTyreBunch");
			Prop("0_Barrel", "tagAnimBarrel");
			Prop("0_Oil_Barrel", "tagAnimBarrel");
			Prop("1_CartoonBox", "tagAnimBox");
			Prop("1_RoadBlock", "tagAnimRoadBlock");
			Prop("0_Container", "tagGameOverTruck");
			for (int i = 1; i <= 4; i++) CopTruck("3_CopTruckRoadBlock" + i);
			Weapon("SpikeStrip", "tagSpikeStrip");
			Weapon("Laser_Mine", "tagGameOverMine");
			Crossing("TrainCrossing");
			Crossing("TrainCrossing2");
			// Pack k holds coins[k] coins 6 apart. DollorPack03 has 18 coins, running from z 0 to
			// z -102.
			int[] coins = { 4, 8, 12, 18 };
			for (int i = 0; i < coins.Length; i++) Dollars(i, coins[i]);
			foreach (string env in environment) Prefab("Prefabs/Environment/" + env, () => Scenes.Obj(env));
			foreach (string fx in explosions) Prefab("Prefabs/Explosion/" + fx, () => Drawn(Scenes.Obj(fx)));
			Prefab("Prefabs/Setup/Sphere", () => Scenes.Obj("Sphere").AddComponent<SphereAdd>().gameObject);
			Prefab("Prefabs/Setup/MediumDiffCollider", () => Box("MediumDiffCollider", null, new Vector3(40, 10, 2), "tagMediumDiff"));
			Prefab("Prefabs/LifePower/CollectEffect", () => Drawn(Scenes.Obj("CollectEffect")).AddComponent<CollectEffect>().gameObject);
			Prefab("Prefabs/MissionPopUp", () =>
			{
				GameObject popUp = Scenes.Obj("MissionPopUp");
				MissionPopUp script = popUp.AddComponent<MissionPopUp>();
				script.Icon = Drawn(Scenes.Obj("Icon", popUp)).renderer;
				script.MissionText = Scenes.Obj("Text", popUp).AddComponent<TextMesh>();
				return popUp;
			});
		}

		/// <summary>
		/// The builder is wrapped by Player.CreateAsset, and the result is stored under the path
		/// that later Resources lookups use.
		/// </summary>
		static void Prefab(string path, Func<GameObject> build)
		{
			Resources.Register(path, Player.CreateAsset(build));
		}

		/// <summary>
		/// This adds a MeshRenderer so that go.renderer is not null. Solid, the hidden particle,
		/// and Game.Tap's use of renderer bounds all depend on it.
		/// </summary>
		static GameObject Drawn(GameObject go)
		{
			go.AddComponent<MeshRenderer>();
			return go;
		}

		static GameObject Animated(GameObject go, params string[] clips)
		{
			Animation animation = go.AddComponent<Animation>();
			// "Take 001" gets a 2-second clip and every other name a 1-second clip. The clip name
			// is also its key in the Animation.
			foreach (string clip in clips) animation.AddClip(new AnimationClip(clip, clip == "Take 001" ? 2f : 1f), clip);
			return go;
		}

		/// <summary>A trigger box with a tag, sitting on the road.</summary>
		static GameObject Box(string name, GameObject parent, Vector3 size, string tag)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.tag = tag;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = size;
			// Raising the centre by half the height puts the box's bottom at local y 0. A size.y
			// of 2 gives a centre at 1, spanning 0 to 2. Weapon moves its centre back to zero.
			box.center = new Vector3(0, size.y / 2, 0);
			return go;
		}

		/// <summary>Two materials: a hit vehicle gets its first material's look on the second.</summary>
		static GameObject Solid(GameObject go)
		{
			// Both material slots hold new placeholder materials, so there is always a second slot
			// to receive the first one's look.
			Drawn(go).renderer.sharedMaterials = new[] { new Material((Shader)null), new Material((Shader)null) };
			return go;
		}

		/// <summary>The player's truck, with the child paths, effects and clips PlayerTruck reads.</summary>
		static void Trucks(int number)
		{
			// The "00" format pads to two digits, so 3 gives Player_Truck_03 in the prefab name,
			// the child names and the burned-material paths.
			string model = "Player_Truck_" + number.ToString("00");
			Prefab("Prefabs/Player_Trucks/" + model, () =>
			{
				GameObject truck = Animated(Scenes.Obj(model), truckClips);
				truck.animation["wheel"].wrapMode = WrapMode.Loop;
				// The jump lifts the truck 6 above the road for half its second: over cars, trucks and the trains' wagons (4 high).
				truck.animation.GetClip("jump").SetCurve("", typeof(Transform), "localPosition.y",
					new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 6), new Keyframe(0.75f, 6), new Keyframe(1, 0)));
				// The box spans y 0 to 3 and is 6 long. The kinematic Rigidbody gives Unity's
				// trigger events the body they need against the static trigger boxes.
				BoxCollider box = truck.AddComponent<BoxCollider>();
				box.size = new Vector3(3, 3, 6);
				box.center = new Vector3(0, 1.5f, 0);
				truck.AddComponent<Rigidbody>().isKinematic = true;
				foreach (string part in new[] { "RigCar_body", "RigCar_wheel_back", "RigCar_wheel_front" })
					Drawn(Scenes.Obj(model, Scenes.Obj(part, truck)));
				// This finds the back wheel by name, so it must run after the rig parts above
				// exist.
				Scenes.Obj("skidmarks", truck.transform.Find("RigCar_wheel_back").gameObject);
				Drawn(Scenes.Obj("FXMagnet", truck));
				PlayerTruck script = truck.AddComponent<PlayerTruck>();
				script.Nitro1 = Drawn(Scenes.Obj("Nitro1", truck)).AddComponent<NosEffect>().gameObject;
				script.Nitro2 = Drawn(Scenes.Obj("Nitro2", truck)).AddComponent<NosEffect>().gameObject;
				script.FXPowerUse = Drawn(Scenes.Obj("FXPowerUse", truck)).AddComponent<FXAnimation>().gameObject;
				script.FXMagnetPower = Drawn(Scenes.Obj("FXMagnetPower", truck)).AddComponent<FXAnimation>().gameObject;
				script.TruckShield = Drawn(Scenes.Obj("TruckShield", truck));
				script.HeadLightGroup = Scenes.Obj("HeadLightGroup", truck);
				script.PlayerTrail = Scenes.Obj("PlayerTrail", truck).AddComponent<TrailRenderer>();
				return truck;
			});
			// The burned materials are registered for each truck model. Their names, with the
			// _body and _tyre suffixes, match the registration path.
			Resources.Register("Props/Monster_Truck/Materials/Burned/" + model + "_body", new Material((Shader)null) { name = model + "_body" });
			Resources.Register("Props/Monster_Truck/Materials/Burned/" + model + "_tyre", new Material((Shader)null) { name = model + "_tyre" });
		}

		static void Vehicle(string name, string tag, Vector3 size)
		{
			Prefab("Prefabs/TrafficVehicle/" + name, () =>
			{
				// Traffic vehicles are tagged trigger boxes with two materials. AudioSource,
				// CollidorSettings and TrafficVehicle are added in that order.
				GameObject vehicle = Solid(Box(name, null, size, tag));
				vehicle.AddComponent<AudioSource>();
				vehicle.AddComponent<CollidorSettings>();
				vehicle.AddComponent<TrafficVehicle>();
				return vehicle;
			});
		}

		/// <summary>A road obstacle ResourcesLoad renames "_Obstacles": removed behind the truck, collider on near it.
		/// The container crashes like a truck.</summary>
		static void Prop(string name, string tag)
		{
			Prefab("Prefabs/Obstacles/" + name, () =>
			{
				GameObject prop = Box(name, null, new Vector3(2.5f, 2, 2), tag);
				// The container gets two material slots like a traffic vehicle. Other props get a
				// single renderer.
				if (tag == "tagGameOverTruck") Solid(prop); else Drawn(prop);
				prop.AddComponent<ObstaclesRemove>();
				prop.AddComponent<CollidorSettings>();
				return prop;
			});
		}

		/// <summary>A police truck road block: the collider's parent plays "hit" and holds the three crash cameras at child 1.</summary>
		static void CopTruck(string name)
		{
			Prefab("Prefabs/Obstacles/" + name, () =>
			{
				// The root has no collider of its own. The collider sits two levels down, on
				// Cop_Truck (4 by 3 by 8), which has its own CollidorSettings.
				GameObject block = Scenes.Obj(name);
				block.AddComponent<ObstaclesRemove>();
				block.AddComponent<CollidorSettings>();
				GameObject police = Animated(Scenes.Obj("PoliceTruck", block), "hit");
				GameObject cop = Drawn(Box("Cop_Truck", police, new Vector3(4, 3, 8), "tagGameOverPolice"));
				cop.AddComponent<CollidorSettings>();
				// The particle child is drawn but starts with its renderer off.
				Drawn(Scenes.Obj("PoliceTruck_Particle", cop)).renderer.enabled = false;
				GameObject cameras = Scenes.Obj("Cameras", police);
				for (int i = 0; i < 3; i++) CrashCamera("CrashCamera" + i, cameras);
				Scenes.Obj("ExplosionCameraPolishTruck", block);
				Scenes.Obj("ExplosionCameraPolishTruck1", block);
				return block;
			});
		}

		static void CrashCamera(string name, GameObject parent)
		{
			GameObject cam = Scenes.Obj(name, parent);
			// Crash cameras have depth 1 and start inactive.
			cam.AddComponent<Camera>().depth = 1;
			cam.AddComponent<GrayscaleEffect>();
			cam.SetActive(false);
		}

		/// <summary>What the chopper drops: it falls to the road, then arms.</summary>
		static void Weapon(string name, string tag)
		{
			Prefab("Prefabs/Obstacles/" + name, () =>
			{
				GameObject weapon = Animated(Box(name, null, new Vector3(6, 2, 2), tag), "arm");
				// Setting the centre to zero undoes Box's raised centre, so the 6 by 2 by 2 box
				// spans y -1 to 1 around the weapon's origin.
				weapon.GetComponent<BoxCollider>().center = Vector3.zero;
				weapon.AddComponent<Chopper_Weapons>();
				weapon.AddComponent<ObstaclesRemove>();
				return weapon;
			});
		}

		/// <summary>A level crossing: barriers in front and behind, and a long train that comes across from the left.</summary>
		static void Crossing(string name)
		{
			Prefab("Prefabs/Obstacles/" + name, () =>
			{
				GameObject crossing = Scenes.Obj(name);
				crossing.AddComponent<ObstaclesRemove>();
				Animated(Scenes.Obj("Crossing_front", crossing), "open");
				Animated(Scenes.Obj("Crossing_back", crossing), "open");
				// The two barrier triggers are 20 wide and 3 high, 12 units in front of and behind
				// the crossing, tagged tagCF and tagCB.
				Box("Crossing_front_streep", crossing, new Vector3(20, 3, 1), "tagCF").transform.localPosition = new Vector3(0, 0, 12);
				Box("Crossing_back_street", crossing, new Vector3(20, 3, 1), "tagCB").transform.localPosition = new Vector3(0, 0, -12);
				GameObject train = Scenes.Obj("Train", crossing);
				// The train starts 150 units to the crossing's left.
				train.transform.localPosition = new Vector3(-150, 0, 0);
				train.AddComponent<AudioSource>();
				train.AddComponent<TrainMoving>();
				for (int i = 1; i <= 2; i++)
					Box("GameOverCollider" + i, train, new Vector3(50, 4, 4), "tagGameOverTrain").transform.localPosition = new Vector3(50 * i - 75, 0, 0);
				// Of the crossing's direct children, only the two barrier triggers have colliders
				// and names starting "Crossing_". The animated barriers and the train are skipped.
				foreach (Transform part in crossing.transform)
					if (part.name.StartsWith("Crossing_") && part.GetComponent<Collider>() != null) part.gameObject.AddComponent<CollidorSettings>();
				// The train's only children are the two game-over colliders, so each of them gets
				// CollidorSettings.
				foreach (Transform wagon in train.transform) wagon.gameObject.AddComponent<CollidorSettings>();
				return crossing;
			});
		}

		/// <summary>A coin pack: one coin every 6 units along the lane.</summary>
		static void Dollars(int pack, int coins)
		{
			Prefab("Prefabs/Dollor/DollorPack" + pack.ToString("00"), () =>
			{
				GameObject dollars = Scenes.Obj("DollorPack" + pack.ToString("00"));
				dollars.AddComponent<CoinEffects>();
				for (int i = 0; i < coins; i++)
					Animated(Drawn(Box("Coin" + i, dollars, new Vector3(1.5f, 2, 1.5f), "tagCurrencyOneDollor")), "spin").transform.localPosition = new Vector3(0, 0, -6 * i);
				return dollars;
			});
		}

		static GameObject Ui(string name, GameObject parent, float x, float y, float width = 1.2f, float height = 1.2f)
		{
			GameObject go = Drawn(Scenes.Obj(name, parent));
			go.transform.localPosition = new Vector3(x, y, 0);
			go.transform.localScale = new Vector3(width, height, 1);
			return go;
		}

		static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go.AddComponent<TextMesh>();
		}

		/// <summary>
		/// The Button gets the notification name it sends and the GUI camera it is shown through.
		/// </summary>
		static void Tappable(GameObject go, string notification, Camera gui)
		{
			Button button = go.AddComponent<Button>();
			button.NotificationName = notification;
			button.GUICamera = gui;
		}

		static AudioSource Sound(string name, GameObject parent)
		{
			return Scenes.Obj(name, parent).AddComponent<AudioSource>();
		}

		static void BuildLevel(string level)
		{
			Camera main = Scenes.Cam("Main Camera", "MainCamera");
			main.transform.position = new Vector3(0, 6, 0);
			// The main camera sits 6 above the origin, turned to face -z and tilted 16 degrees
			// down.
			main.transform.eulerAngles = new Vector3(16, 180, 0);
			main.gameObject.AddComponent<FadeInFadeOut>().enabled = false;
			Camera gui = Scenes.Cam("GUICam", "Untagged");
			gui.orthographic = true;
			// Depth 10 puts the GUI camera above the crash cameras' depth 1. Game.Tap uses the
			// highest-depth camera that sees an object, so HUD taps go through this camera.
			gui.depth = 10;
			gui.transform.position = new Vector3(0, 1000, 90);
			GameObject look = Scenes.Obj("LookTo");
			look.AddComponent<LookTo>();
			// SmoothFollow is given the LookTo object as its Looker.
			Scenes.Obj("Follower").AddComponent<SmoothFollow>().Looker = look;
			Scenes.Obj("00_MainCame_Police_Light");
			foreach (string crash in new[] { "ExplosionCameraCar", "ExplosionCameraTruck" })
			{
				GameObject cams = Scenes.Obj(crash);
				// This makes ExplosionCameraCar0 to 2 and ExplosionCameraTruck0 to 2, three under
				// each group.
				for (int i = 0; i < 3; i++) CrashCamera(crash + i, cams);
			}
			Animated(Scenes.Obj("Police_Start_Anim"), "Take 001");
			GameObject end = Scenes.Obj("EndAnimation");
			GameObject police = Animated(Scenes.Obj("Police_End_Anim", end), "chase");
			Scenes.Obj("police car_2", police);
			Scenes.Obj("police car_3", police);
			foreach (string anim in new[] { "0_Barrel_Anim", "1_CartoonBox_Anim", "0_TyreBunch_Anim", "1_RoadBlock_Anim" })
				Animated(Scenes.Obj(anim), "break");

			GameObject sound = Scenes.Obj("SoundController");
			_SFXController sfx = sound.AddComponent<_SFXController>();
			sfx.SFX = new[] { Sound("Click", sound), Sound("Power", sound), Sound("Coin", sound) };
			sound.AddComponent<_BGSoundController>().BGSound = Sound("BGMusic", sound);
			GameObject sounds = Scenes.Obj("sounds", sound);
			foreach (string name in Sounds) Sound(name, sounds);

			GameObject road = Scenes.Obj("Road");
			road.AddComponent<RemoveRoad>();
			// The road is built inactive and handed to ResourcesLoad as its Road.
			road.SetActive(false);
			GameObject scripts = Scenes.Obj("00_ScriptObject_SS");
			ResourcesLoad spawner = scripts.AddComponent<ResourcesLoad>();
			spawner.Road = road;
			spawner.PoliceRadio = new AudioSource[4];
			// The four police radio sources are children of the script object, named PoliceRadio0
			// to PoliceRadio3.
			for (int i = 0; i < 4; i++) spawner.PoliceRadio[i] = Sound("PoliceRadio" + i, scripts);
			scripts.AddComponent<AddTrainCorssing>();
			scripts.AddComponent<Add_Player_Truck>();
			GameObject chopper = Scenes.Obj("ChopperParent", Scenes.Obj("GamePlayPrefeb"));
			chopper.AddComponent<AudioSource>();
			chopper.AddComponent<Chopper>().ChopperLight = Scenes.Obj("ChopperLight", chopper);

			BuildGui(gui);
		}

		/// <summary>The HUD, pause menu, tutorials, busted and score screens, built at the origin and then moved where only
		/// the GUI camera sees them.</summary>
		static void BuildGui(Camera gui)
		{
			GameObject hud = Scenes.Obj("GamePlay_UI");
			string[] powers = { "01_Health", "02_Shield", "03_Nitro", "04_2x", "05_Magnet" };
			for (int i = 0; i < powers.Length; i++)
			{
				// Powers 0 to 2 sit at x -8 and powers 3 and 4 at x 8. Their y is 3.5 - 1.5 × (i
				// mod 3), so 3.5, 2 and 0.5 on the left, then 3.5 and 2 on the right. Only the
				// left three get a CostText.
				GameObject power = Ui(powers[i], hud, i < 3 ? -8 : 8, 3.5f - 1.5f * (i % 3));
				if (i < 3) Text("CostText", power);
			}
			Ui("07_PauseButton", hud, 8, 4.3f);
			GameObject menu = Scenes.Obj("08_PauseMenu", hud);
			Ui("01_Resume", menu, 0, 2, 3);
			Ui("02_Restart", menu, 0, 0, 3);
			Ui("03_MainMenu", menu, 0, -2, 3);
			Tappable(Ui("11_Sound", menu, 4, -2), "SoundButton", gui);
			Text("Text", Scenes.Obj("09_Coins", hud), -4, 4.5f);
			Text("Text", Scenes.Obj("10_Distance", hud), 0, 4.5f);

			GameObject help = Scenes.Obj("HelpUI");
			foreach (string panel in new[] { "01_Coin", "02_Health", "03_Shield", "04_Nitro", "05_2x", "06_Magnet", "08_TapContinue", "09_JumpHelp", "10_SwipeHelp", "12_FinalHelp" })
				Ui(panel, help, 0, 0);
			Animated(Ui("10_TiltHelp", help, 0, 0), "helpTilt");
			// These four panels get a TextMesh holding their own name, so Game.Show lists them
			// while they are active.
			foreach (string panel in new[] { "09_JumpHelp", "10_SwipeHelp", "10_TiltHelp", "12_FinalHelp" })
				help.transform.Find(panel).gameObject.AddComponent<TextMesh>().text = panel;
			GameObject obstacleHelp = Scenes.Obj("11_ObsteclesHelp", help);
			Ui("00_Image", obstacleHelp, 0, 0);
			TextMesh obstacleText = Text("01_Text", obstacleHelp);
			// The obstacle help text gets a renderer of its own as well as its TextMesh.
			obstacleText.gameObject.AddComponent<MeshRenderer>();
			obstacleText.text = "11_ObsteclesHelp";

			GameObject busted = Scenes.Obj("Gameplay_BustedScreen");
			Animated(Ui("Busted", busted, 0, 1, 6, 2), "busted");
			// The background alone is placed at z 101, farther from the GUI camera's z 90 than the
			// screens at 100 and the popup at 99.
			Ui("00_BG", Scenes.Obj("UIGamePlay"), 0, 0, 20, 12).transform.position = new Vector3(0, 1000, 101);

			GameObject scoreUi = Scenes.Obj("Gameplay_ScoreUI");
			GameObject submit = Scenes.Obj("_submitScore", scoreUi);
			Text("01_PlayerName", submit, 0, 3);
			Text("03_Score", submit, 0, 1);
			Text("05_Coins", submit, 0, 0);
			Scenes.Obj("10_Submit2CashPlay", submit);
			GameObject buttons = Scenes.Obj("09_ButtoonGroup", submit);
			Tappable(Ui("RestartButton", buttons, -4, -3, 2.5f), "Restart", gui);
			Tappable(Ui("MainMenuButton", buttons, 0, -3, 2.5f), "MainMenu", gui);
			Tappable(Ui("HighScoreButton", buttons, 4, -3, 2.5f), "HighScore", gui);
			GameObject top = Scenes.Obj("_topScore", scoreUi);
			Text("02_PlayerName", top, -2, 2);
			Text("03_Score", top, 2, 2);
			Tappable(Ui("04_GameCenter", top, 4, -3, 2.5f), "ShowLeaderboard", gui);
			Tappable(Ui("05_Restart", top, -4, -3, 2.5f), "Restart", gui);
			Tappable(Ui("06_MainMenu", top, 0, -3, 2.5f), "MainMenu", gui);

			GameObject messages = Scenes.Obj("Gameplay_Message");
			foreach (string message in new[] { "_2xCoinCollected", "_healthImproved", "_healthNotRequire", "_magnetCollected", "_nitroNotAvailable", "_notEnoughCoin", "_shieldNotAvailable" })
				Ui("Text", Scenes.Obj(message, messages), 0, 0, 4, 1).AddComponent<TextMesh>().text = message;
			// Zoom_Fade goes on the seven message groups, the only children of messages.
			foreach (Transform message in messages.transform) message.gameObject.AddComponent<Zoom_Fade>();

			GameObject popup = Ui("_popupCheckInternet", null, 0, 0, 8, 5);
			Text("_checkInternetPopupMsg", popup);
			// The popup's scale of 8 by 5 makes this button 2.4 by 1 in the world. Its local y of
			// -0.3 puts it 1.5 below the popup's centre.
			Tappable(Ui("OkButton", popup, 0, -0.3f, 0.3f, 0.2f), "ICFailedOk", gui);
			foreach (GameObject screen in new[] { hud, help, busted, scoreUi, messages, popup })
				screen.transform.position = new Vector3(0, 1000, screen == popup ? 99 : 100);
		}
	}
}
