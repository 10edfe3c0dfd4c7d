// The menu's scene builders: DummyScene (the wait between the menu and a level) and mainmenu (MainMenuUI with every
// screen it opens, and ProfileMainMenu on "ProfileCamera"). Screens seen by CamMain lie around the origin; the character
// and truck cards at x 100 (CamSelection), the help pages at x 200 (CamHelp), the profile overlay at x -100.
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace Host
{
	public static class MenuScenes
	{
		/// <summary>
		/// A name's position here is its card index, so index 0 is the character whose buy button
		/// is hidden and index 4 the one whose button opens the profile.
		/// </summary>
		static readonly string[] Players = { "Chang", "BrukeCave", "AnnaKorna", "LilyHook", "Natasha" };
		static readonly string[] Trucks = { "BlueFire", "Zonker", "DragonSword", "BullDog", "RedOptimus" };

		public static void Register()
		{
			// Only these two scene names are registered here, each to its own builder.
			Player.RegisterScene("DummyScene", BuildDummy);
			Player.RegisterScene("mainmenu", BuildMainMenu);
		}

		static void BuildDummy()
		{
			Scenes.Cam("Main Camera", "MainCamera");
			GameObject dummy = Scenes.Obj("DummyScene");
			// The DummyScene object holds an AudioSource next to dummyScene.
			dummy.AddComponent<AudioSource>();
			dummy.AddComponent<dummyScene>();
		}

		/// <summary>A blank box (MeshRenderer, a unit cube) at a local position and scale.</summary>
		static GameObject Box(string name, GameObject parent, float x, float y, float width = 1f, float height = 1f)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.AddComponent<MeshRenderer>();
			go.transform.localPosition = new Vector3(x, y, 0);
			go.transform.localScale = new Vector3(width, height, 1);
			return go;
		}

		static GameObject Btn(string name, GameObject parent, float x, float y, string notification, string data, Camera gui = null)
		{
			// All menu buttons are 1.6 by 0.8. The GUI camera is set only where a caller passes
			// one, as Cards does with CamSelection.
			GameObject go = Box(name, parent, x, y, 1.6f, 0.8f);
			Button button = go.AddComponent<Button>();
			button.NotificationName = notification;
			button.Data = data;
			button.GUICamera = gui;
			return go;
		}

		static TextMesh Text(string name, GameObject parent, float x, float y)
		{
			GameObject go = Scenes.Obj(name, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go.AddComponent<TextMesh>();
		}

		static Camera OrthoCam(string name, string tag, float x, float size, float depth)
		{
			Camera cam = Scenes.Cam(name, tag);
			cam.orthographic = true;
			cam.orthographicSize = size;
			cam.depth = depth;
			// The camera's x decides which screens it shows: 0 for CamMain, 100 for CamSelection,
			// 200 for CamHelp and -100 for ProfileCamera. All of them sit at z -10.
			cam.transform.position = new Vector3(x, 0, -10);
			return cam;
		}

		static Texture2D[] Textures(string name, int count)
		{
			var all = new Texture2D[count];
			// These are 1 by 1 textures named with a suffix, so "Mission1Icon" with a count of 5
			// gives Mission1Icon0 to Mission1Icon4.
			for (int i = 0; i < count; i++) all[i] = new Texture2D(1, 1) { name = name + i };
			return all;
		}

		static Material Mat(string name)
		{
			return new Material((Shader)null) { name = name };
		}

		/// <summary>Five cards in a group: each with a named colour material, SelZoom, a "_lock" child and a buy button under it.</summary>
		static Transform[] Cards(GameObject group, string[] names, string prefix, Camera cam, out Transform[] buy)
		{
			var cards = new Transform[names.Length];
			buy = new Transform[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// All five cards share position 0,0 inside their group. Each gets its material
				// from the prefix and index, for example uiMatPlayer_02.
				GameObject card = Box(names[i], group, 0, 0, 4.7f, 3f);
				card.renderer.material = Mat(prefix + "_0" + i);
				card.AddComponent<SelZoom>();
				Box("_lock", card, 0.3f, 0.3f, 0.15f, 0.2f).AddComponent<LockIconBlinking>();
				buy[i] = Btn("Get" + names[i], card, 0, -0.35f, "IAPPurchase", names[i], cam).transform;
				// The scale set here replaces the 1.6 by 0.8 that Btn gives. On a 4.7 by 3 card
				// the button ends up about 1.41 by 0.45 in the world.
				buy[i].localScale = new Vector3(0.3f, 0.15f, 1);
				cards[i] = card.transform;
			}
			return cards;
		}

		static void BuildMainMenu()
		{
			for (int i = 0; i < 5; i++)
			{
				// The player grey materials are numbered 00 to 04 and the truck ones 01 to 05.
				// They are registered every time this scene is built.
				Resources.Register("MainMenuUI/Materials/PlayerSelection/uiMatPlayerBW_0" + i, Mat("uiMatPlayerBW_0" + i));
				Resources.Register("MainMenuUI/Materials/TrucksSelection/uiMatTruckBW_0" + (i + 1), Mat("uiMatTruckBW_0" + (i + 1)));
			}
			Camera camMain = OrthoCam("CamMain", "MainCamera", 0, 5, 0);
			// CamMain gets an Animation with no clips of its own.
			camMain.gameObject.AddComponent<Animation>();
			Camera camSelection = OrthoCam("CamSelection", "Untagged", 100, 2.5f, 1);
			Camera camHelp = OrthoCam("CamHelp", "Untagged", 200, 3, 1);

			GameObject sound = Scenes.Obj("SoundManager");
			// Both SFX sources and the background music source are all on the SoundManager object
			// itself.
			sound.AddComponent<_SFXController>().SFX = new[] { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() };
			sound.AddComponent<_BGSoundController>().BGSound = sound.AddComponent<AudioSource>();

			// The profile overlay and its camera are built before MainMenuUI exists.
			BuildProfile();

			GameObject root = Scenes.Obj("MainMenuUI");
			MainMenuUI ui = root.AddComponent<MainMenuUI>();
			ui.CamMain = camMain;
			ui.CamSelection = camSelection;
			ui.CamHelp = camHelp;
			ui.SceneLight = Scenes.Obj("SceneLight");
			ui.SceneLight.AddComponent<Light>();
			ui.MenuAnimSound = Scenes.Obj("MenuAnimSound");
			ui.MenuAnimSound.AddComponent<AudioSource>();

			ui.Coins = Scenes.Obj("Coins");
			ui.CoinValue = Text("CoinValue", ui.Coins, 7, 4.2f);
			ui.CashPlayText = Scenes.Obj("CashPlayText");

			// The main menu: the intro animation, Play in the middle, the other screens along the bottom.
			ui.MainMenu = Scenes.Obj("MainMenu");
			// The menu's intro clip is one second long.
			ui.MainMenu.AddComponent<Animation>().AddClip(new AnimationClip("MainMenuIntro", 1f), "MainMenuIntro");
			Btn("PlayButton", ui.MainMenu, 0, 0, "PlayWindow", "");
			Btn("HelpButton", ui.MainMenu, -6, -4, "HelpWindow", "");
			Btn("HighScoreButton", ui.MainMenu, -3, -4, "HighScoreWindow", "");
			Btn("SettingButton", ui.MainMenu, 0, -4, "SettingWindow", "");
			Btn("StoreButton", ui.MainMenu, 3, -4, "StoreWindow", "");
			Btn("MoreGamesButton", ui.MainMenu, 6, -4, "MoreGames", "");
			ui.ProfileButton = Btn("ProfileButton", ui.MainMenu, -7, 4, "ShowProfile", "");

			// Character and truck selection: the cards (CamSelection) and their controls (CamMain).
			ui.SelectionPlayer = Scenes.Obj("SelectionPlayer");
			ui.PlayerGroup = Scenes.Obj("PlayerGroup", ui.SelectionPlayer).transform;
			ui.PlayerGroup.position = new Vector3(100, 0, 0);
			ui.TPlayersSeleWindows = Cards(ui.PlayerGroup.gameObject, Players, "uiMatPlayer", camSelection, out ui.TPlayersGetButoon);
			// The first character's buy button is hidden. The fifth's is changed from IAPPurchase
			// to ShowProfile, but keeps its character name as Data.
			ui.TPlayersGetButoon[0].gameObject.SetActive(false);
			ui.TPlayersGetButoon[4].GetComponent<Button>().NotificationName = "ShowProfile";
			ui.CommonUIPlayers = Scenes.Obj("CommonUIPlayers");
			Btn("BackPlayers", ui.CommonUIPlayers, -7, -4, "BackButton", "PlayerSelection");
			ui.NextButton = Btn("NextButton", ui.CommonUIPlayers, 7, -4, "PlayerSlectionNext", "");
			ui.UnlockPlayerText = Text("UnlockPlayerText", ui.CommonUIPlayers, 0, -3.2f);
			// The mission and run buttons have no parent. The run button is among those turned off
			// at the end.
			ui.MissionButton = Btn("MissionButton", null, 0, 4, "OpenMissions", "");
			ui.RunButton = Btn("RunButton", null, 7, -4, "TruckSelectiontRun", "");

			ui.SelectionTruck = Scenes.Obj("SelectionTruck");
			ui.TruckGroup = Scenes.Obj("TruckGroup", ui.SelectionTruck).transform;
			ui.TruckGroup.position = new Vector3(100, 0, 0);
			ui.TSeleAvaiTrucks = Cards(ui.TruckGroup.gameObject, Trucks, "uiMatTruck", camSelection, out ui.TTruckGetButoon);
			ui.CommonUITrucks = Scenes.Obj("CommonUITrucks");
			Btn("BackTrucks", ui.CommonUITrucks, -7, -4, "BackButton", "TruckSelection");
			ui.UnlockTruckText = Text("UnlockTruckText", ui.CommonUITrucks, 0, -3.2f);
			ui.WatchVideoButton = Btn("WatchVideoButton", ui.CommonUITrucks, 3, -4, "WatchVideo", "");
			// VideoIcon sits 0.8 above the watch-video button's centre, in the button's local
			// units.
			Box("VideoIcon", ui.WatchVideoButton, 0, 0.8f, 0.3f, 0.3f).AddComponent<ZoomInZoomOut>();

			// Missions of the characters 0-2.
			ui.MissionScreen = Scenes.Obj("MissionScreen");
			ui.MissionIcons = new Renderer[5];
			ui.MissionTexts = new TextMesh[5];
			for (int i = 0; i < 5; i++)
			{
				// The five rows step down by 1.4 from y 3, to 1.6, 0.2, -1.2 and -2.6. Icons are
				// at x -5 with their texts at x -4.
				ui.MissionIcons[i] = Box("MissionIcon" + i, ui.MissionScreen, -5, 3 - 1.4f * i, 0.8f, 0.8f).renderer;
				ui.MissionTexts[i] = Text("MissionText" + i, ui.MissionScreen, -4, 3 - 1.4f * i);
			}
			ui.Mission1IconTextures = Textures("Mission1Icon", 5);
			ui.Mission2IconTextures = Textures("Mission2Icon", 5);
			ui.Mission3IconTextures = Textures("Mission3Icon", 5);
			ui.Mission1IconTexturesGrey = Textures("Mission1IconGrey", 5);
			ui.Mission2IconTexturesGrey = Textures("Mission2IconGrey", 5);
			ui.Mission3IconTexturesGrey = Textures("Mission3IconGrey", 5);
			Btn("BackMission", ui.MissionScreen, -7, -4, "BackButton", "Mission");

			// Settings: sound switches with their off lines, the volume bars (knobs start at the bars' left ends), controls, resets.
			ui.Settings = Scenes.Obj("Settings");
			Btn("FXButton", ui.Settings, -6, 2, "SoundOnOff", "FX");
			// The off line has the same position and width as the sound button but is only 0.1
			// high, a bar across it.
			ui.TFXSoundOffLine = Box("FXOffLine", ui.Settings, -6, 2, 1.6f, 0.1f).transform;
			ui.TFXSoundSlider = Box("FXSlider", ui.Settings, 1, 2, 6, 0.3f).transform;
			// The bar is 6 wide centred on x 1, so it spans -2 to 4. The knob at x -2 is at its
			// left end.
			ui.TFXSoundKnob = Box("FXKnob", ui.Settings, -2, 2, 0.4f, 0.6f).transform;
			Btn("MusicButton", ui.Settings, -6, 0, "SoundOnOff", "Music");
			ui.TMusicOffLine = Box("MusicOffLine", ui.Settings, -6, 0, 1.6f, 0.1f).transform;
			ui.TMusicSlider = Box("MusicSlider", ui.Settings, 1, 0, 6, 0.3f).transform;
			ui.TMusicKnob = Box("MusicKnob", ui.Settings, -2, 0, 0.4f, 0.6f).transform;
			Btn("SwipeButton", ui.Settings, -2.75f, -2, "ChangeControl", "Swipe");
			Btn("TiltButton", ui.Settings, 0.78f, -2, "ChangeControl", "Tilt");
			// The tick starts below the Tilt button's x of 0.78.
			ui.ControlTick = Box("ControlTick", ui.Settings, 0.78f, -2.7f, 0.3f, 0.3f);
			Btn("ResetSettingsButton", ui.Settings, 5, -2, "ResetInfo", "");
			Btn("SupportButton", ui.Settings, 6, -4, "AskForSupport", "");
			Btn("BackSettings", ui.Settings, -7, -4, "BackButton", "Setting");

			ui.PopUpReset = Scenes.Obj("PopUpReset");
			ui.PopUpResetText = Text("PopUpResetText", ui.PopUpReset, 0, 1);
			Btn("CancelButton", ui.PopUpReset, -2, -1, "ResetButtons", "Cancel");
			Btn("ProceedButton", ui.PopUpReset, 2, -1, "ResetButtons", "Proceed");

			// High scores: three boards of names and scores.
			ui.TopScore = Scenes.Obj("TopScore");
			// The names and values form three column pairs: x -7 and -4, -2 and 1, 3 and 6, all on
			// the row y 2.
			ui.PlayernameDistance = Text("PlayernameDistance", ui.TopScore, -7, 2);
			ui.DistanceText = Text("DistanceText", ui.TopScore, -4, 2);
			ui.PlayernameTCCoin = Text("PlayernameTCCoin", ui.TopScore, -2, 2);
			ui.TCCoinText = Text("TCCoinText", ui.TopScore, 1, 2);
			ui.PlayernameSRCoin = Text("PlayernameSRCoin", ui.TopScore, 3, 2);
			ui.SRCoinText = Text("SRCoinText", ui.TopScore, 6, 2);
			ui.ShareOn = Btn("ShareButton", ui.TopScore, 5, -4, "Share", "");
			Btn("ResetScoresButton", ui.TopScore, 2, -4, "ResetInfo", "");
			Btn("BackHighScore", ui.TopScore, -7, -4, "BackButton", "HighScore");

			// Help: the pages (CamHelp) and their dots.
			ui.Help = Scenes.Obj("Help");
			ui.HelpWindowGroup = Scenes.Obj("HelpWindowGroup", ui.Help).transform;
			ui.HelpWindowGroup.position = new Vector3(200, 0, 0);
			ui.HelpWindows = new Transform[3];
			ui.HelpDots = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				ui.HelpWindows[i] = Box("HelpPage" + (i + 1), ui.HelpWindowGroup.gameObject, 0, 0, 8, 5).transform;
				// The dots sit at x -0.6, 0 and 0.6, below the pages. Only the pages are moved out
				// to x 200.
				ui.HelpDots[i] = Box("HelpDot" + (i + 1), ui.Help, 0.6f * (i - 1), -3.3f, 0.18f, 0.18f);
			}
			Btn("BackHelp", ui.Help, -7, -4, "BackButton", "Help");

			// The store: remove ads, three coin packs, restore.
			ui.Store = Scenes.Obj("Store");
			// The store buttons are kept in this order: remove ads, then packs 01 to 03.
			ui.StoreButton = new[]
			{
				Btn("RemoveAdButton", ui.Store, -6, 1, "IAPPurchase", "RemoveAd").GetComponent<Button>(),
				Btn("CoinPack01Button", ui.Store, -2, 1, "IAPPurchase", "CoinPack01").GetComponent<Button>(),
				Btn("CoinPack02Button", ui.Store, 2, 1, "IAPPurchase", "CoinPack02").GetComponent<Button>(),
				Btn("CoinPack03Button", ui.Store, 6, 1, "IAPPurchase", "CoinPack03").GetComponent<Button>(),
			};
			Btn("RestoreButton", ui.Store, 4, -4, "IAPRestoreProducts", "");
			Btn("BackStore", ui.Store, -7, -4, "BackButton", "Store");

			// The message box.
			ui.PopupInternetCheck = Scenes.Obj("PopupInternetCheck");
			ui.PopupInternetCheck.AddComponent<PopUpEffect>();
			ui.InternetMsgText = Text("InternetMsgText", ui.PopupInternetCheck, 0, 1);
			ui.InternetCausImage = Box("InternetCausImage", ui.PopupInternetCheck, -3, 1).transform;
			ui.InternetOKButton = Btn("OKButton", ui.PopupInternetCheck, 0, -2, "MsgBox", "OK").transform;

			// These five start hidden. SelectionPlayer, SelectionTruck, MissionScreen, TopScore
			// and PopupInternetCheck stay active here.
			foreach (GameObject hidden in new[] { ui.RunButton, ui.Settings, ui.PopUpReset, ui.Help, ui.Store })
				hidden.SetActive(false);
		}

		/// <summary>The profile overlay that MainMenuUI opens: its camera (off until opened), the fields it fills and, at x -100 in
		/// front of it, the buttons and fields it matches by collider name (the dialog box nearer than the groups). The menu's
		/// buttons stay live under the overlay, so these lie where the main menu screen has none.</summary>
		static void BuildProfile()
		{
			// Depth 2 puts ProfileCamera above CamSelection and CamHelp at depth 1. It stays
			// disabled until opened.
			Camera cam = OrthoCam("ProfileCamera", "Untagged", -100, 5, 2);
			cam.enabled = false;
			GameObject go = cam.gameObject;
			ProfileMainMenu profile = go.AddComponent<ProfileMainMenu>();
			profile.ProfileCam = cam;
			profile.IsCloseButton = true;
			profile.FontMat = new[] { Mat("FontPlaceholder"), Mat("FontText") };
			profile.ProfilePictureMat = Mat("ProfilePicture");
			// Both groups sit at z 0 and the dialog box at z -1, one unit nearer the profile
			// camera at z -10.
			profile.GroupProfileInfo = Overlay("GroupProfileInfo", 0);
			profile.TMProfileName = Text("ProfileName", profile.GroupProfileInfo, 0, 2);
			profile.TMProfileEmailId = Text("ProfileEmailId", profile.GroupProfileInfo, 0, 1);
			profile.ButtonEditProfile = Hit("04_EditProfile", profile.GroupProfileInfo, -3, -2);
			profile.ButtonChangeProfile = Hit("05_ChangeProfile", profile.GroupProfileInfo, 3, -2);
			profile.ButtonSignUp = Hit("06_Sign Up", profile.GroupProfileInfo, -3, -3);
			profile.ButtonLogin = Hit("07_Log In", profile.GroupProfileInfo, 3, -3);
			profile.PInfoCloseButton = Hit("08_CloseButton", profile.GroupProfileInfo, 7, 4, 0.8f);
			profile.GroupEditProfileInfo = Overlay("GroupEditProfileInfo", 0);
			// Each edit field's TextMesh is a child of a 6-wide collider box at x 4. That box is
			// what the raycast finds for the field.
			profile.TMFirstName = Text("FirstName", Hit("BGFName", profile.GroupEditProfileInfo, 4, 3, 6), 0, 0);
			profile.TMLastName = Text("LastName", Hit("BGLName", profile.GroupEditProfileInfo, 4, 2, 6), 0, 0);
			profile.TMOldPassword = Text("OldPassword", Hit("BGOPassword", profile.GroupEditProfileInfo, 4, 1, 6), 0, 0);
			profile.TMNewPassword = Text("NewPassword", Hit("BGNPassword", profile.GroupEditProfileInfo, 4, 0, 6), 0, 0);
			profile.TMRetypePassword = Text("RetypePassword", Hit("BGRTNPassword", profile.GroupEditProfileInfo, 4, -1, 6), 0, 0);
			// Only the three password fields get a MeshRenderer next to their TextMesh.
			foreach (TextMesh field in new[] { profile.TMOldPassword, profile.TMNewPassword, profile.TMRetypePassword })
				field.gameObject.AddComponent<MeshRenderer>();
			Hit("11_Cancel", profile.GroupEditProfileInfo, -3, -3);
			Hit("10_Confirm", profile.GroupEditProfileInfo, 3, -3);
			profile.PInfoEditCloseButton = Hit("12_CloseButton", profile.GroupEditProfileInfo, 7, 4, 0.8f);
			profile.ProfileDialogBox = Overlay("ProfileDialogBox", -1);
			profile.TMDialogBoxText = Text("DialogBoxText", profile.ProfileDialogBox, 0, 0);
			Hit("04_Back", profile.ProfileDialogBox, -3, -2);
			Hit("05_Proceed", profile.ProfileDialogBox, 3, -2);
			// Only the two groups are turned off here. The dialog box stays active.
			profile.GroupProfileInfo.SetActive(false);
			profile.GroupEditProfileInfo.SetActive(false);
		}

		static GameObject Overlay(string name, float z)
		{
			GameObject go = Scenes.Obj(name);
			// The overlay's x of -100 matches ProfileCamera's x, so its contents are centred in
			// that camera's view.
			go.transform.position = new Vector3(-100, 0, z);
			return go;
		}

		/// <summary>A box with a collider, as ProfileMainMenu's raycasts find its buttons and fields.</summary>
		static GameObject Hit(string name, GameObject parent, float x, float y, float width = 1.6f)
		{
			GameObject go = Box(name, parent, x, y, width, 0.8f);
			// The collider is added after Box has set the scale, on the object that holds the
			// MeshRenderer.
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
