/*
 * Runs the main-menu scene as a MonoBehaviour. Awake registers this object for named button and
 * purchase notifications, applies any achievement unlocks, and prepares the player and truck
 * carousels. Start builds the carousels and the sound sliders. Each frame, Update turns
 * mouse-button state into top-origin screen points and uses the static level0/level1 pair to drive
 * the open screen. Handlers switch panels, set level0, level1 and GameEngine.CurrentLayer, log
 * menu events and request ads. ShowMsgBox saves the current layer and MsgBox restores it, so
 * message boxes must be opened and closed in that order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Prime31;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;

/// <summary>
/// Each string that Awake passes to AddObserver matches the name of a handler method below; Awake,
/// Start, Update and OnGUI are Unity messages called by the engine.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    /// <summary>
    /// Sets the length of PlayerHScores and PlayerHSNames, so both arrays start with ten entries.
    /// </summary>
    public const int NAX_RECORDS = 10;

    /// <summary>
    /// Top-level screen held in the static level0. None stands for the bare main menu: Start begins
    /// there and BackButton returns to it. Update's switch has no None case, so nothing runs per
    /// frame on the main menu.
    /// </summary>
    public enum Level0
    {
        Play,
        Settings,
        Records,
        Help,
        Store,
		None,
    }

    /// <summary>
    /// Sub-screen inside Level0.Play, held in the static level1. Update has no Missions case, so
    /// the mission screen runs no per-frame logic. None is replaced by PlayerSelection on the next
    /// Play frame.
    /// </summary>
    public enum Level1
    {
        PlayerSelection,
        Story,
        TruckSelection,
        Missions,
        None,
    }

    #region Cameras

    public Camera CamMain;
    /// <summary>
    /// Awake sets the viewport rects of CamSelection and CamHelp from the main camera's aspect
    /// ratio. Start then copies their pixel rects into the touch areas used for swiping.
    /// </summary>
    public Camera CamSelection;
    public Camera CamHelp;
    /// <summary>
    /// Update rewrites this text every frame on the selection and store screens, using Coins
    /// formatted with no decimal places.
    /// </summary>
    public TextMesh CoinValue;
    public GameObject Coins;
    public GameObject CashPlayText;
	
	/// <summary>
	/// Camera pixel rects converted to a top-left origin and widened to the full screen width. They
	/// are compared with posTchDown and posTchUp, which use the same origin, so a swipe anywhere
	/// across the camera's band counts.
	/// </summary>
	Rect rectCamSelection, rectCamHelp;

    #endregion

    #region Public Items

    public float ScrollSpeed = 1.0f;
    public float[] PlayerHScores = new float[NAX_RECORDS];
    public string[] PlayerHSNames = new string[NAX_RECORDS];
	
	Touch tch;
	/// <summary>
	/// Update rewrites these every frame. posTch holds the press point only on the frame the button
	/// goes down, posTchDown holds the point while it is held, and posTchUp holds it only on the
	/// release frame. Otherwise each is vInvalid, which lies far off screen so that no
	/// Rect.Contains test matches it.
	/// </summary>
	Vector2 posTch, posTchDown, posTchUp, vInvalid;

    #endregion

    #region Main Scene

    public GameObject MainMenu;
    public GameObject ProfileButton;
    public GameObject MMButtonAnim;
    public GameObject MMCMTRobbersAnim;
    public GameObject MMCMTTextAnim;
    public GameObject MMAnnaAnim;
    public GameObject MMBrukeAnim;
    public GameObject MMChangAnim;
    public GameObject MMLilyAnim;

    #endregion

    #region PopUp

    public GameObject RunButton;
    public GameObject NextButton;

    public GameObject MissionButton;
    public GameObject MissionScreen;
    /// <summary>
    /// SetMissiontextures writes slots 0 to 4, so MissionIcons, MissionTexts and each texture array
    /// need at least five entries. Set 1, 2 or 3 is chosen by PlayerNumber 0, 1 or 2.
    /// </summary>
    public Renderer[] MissionIcons;
    public Texture2D[] Mission1IconTextures;
    public Texture2D[] Mission2IconTextures;
    public Texture2D[] Mission3IconTextures;
    public Texture2D[] Mission1IconTexturesGrey;
    public Texture2D[] Mission2IconTexturesGrey;
    public Texture2D[] Mission3IconTexturesGrey;
    public TextMesh[] MissionTexts;
    public GameObject WatchVideoButton;

    public GameObject Settings;
    public GameObject TopScore;
    public GameObject Help;
    public GameObject Store;

    /// <summary>
    /// Moved along x to mark the chosen control style: 0.78 for Accelerometer and -2.75 for Swipe,
    /// both in Update's Settings branch and in ChangeControl.
    /// </summary>
    public GameObject ControlTick;

    /// <summary>
    /// Knob and bar are handed to hSliderSoundFX in Start. The OffLine object is shown while IsSFX
    /// is false.
    /// </summary>
    public Transform TFXSoundKnob;
    public Transform TFXSoundSlider;
    public Transform TFXSoundOffLine;


    public Transform TMusicKnob;
    public Transform TMusicSlider;
    public Transform TMusicOffLine;

    /// <summary>
    /// One confirm popup serves both resets. ResetInfo writes its text according to level0, and
    /// ResetButtons acts on the answer.
    /// </summary>
    public GameObject PopUpReset;
    public TextMesh PopUpResetText;

    public static string HighScoreNameList, HighScoreDistanceList;
    public TextMesh PlayernameDistance;
    public TextMesh DistanceText;
    public TextMesh PlayernameTCCoin;
    public TextMesh TCCoinText;
    public TextMesh PlayernameSRCoin;
    public TextMesh SRCoinText;
    int i;

    /// <summary>
    /// Parts of the one shared message popup. ShowMsgBox, the in-app callbacks and MsgBox all write
    /// to these.
    /// </summary>
    public Transform InternetOKButton;
    public Transform InternetCausImage;
    public TextMesh InternetMsgText;
    public GameObject PopupInternetCheck;

    #region Store

    public Transform StoreWindowGroup;
    public Transform[] StoresWindow;
    /// <summary>
    /// SetGetPurchased indexes this array by store item number.
    /// </summary>
    public Button[] StoreButton;

    #endregion

    #region Help

    public Transform HelpWindowGroup;
    public Transform[] HelpWindows;
    SelectionGroup sgHelp;
    public GameObject[] HelpDots;
    public GameObject ShareOn;
	
	public Button GameCenterObject;

    #endregion


    #region SelectPlayer/Truck

    public GameObject SelectionPlayer, CommonUIPlayers, SelectionTruck, CommonUITrucks;

    public Transform PlayerGroup;
    public TextMesh UnlockPlayerText;
    /// <summary>
    /// The index of each window equals a PlayerNumber value. Each window needs a renderer and a
    /// child named "_lock", and its black-and-white material is loaded from Resources by that
    /// index.
    /// </summary>
    public Transform[] TPlayersSeleWindows;
    public Transform[] TPlayersGetButoon;
    /// <summary>
    /// Lock objects found under each player window in Awake, kept at the same indexes as
    /// TPlayersSeleWindows.
    /// </summary>
    GameObject[] lockForPlayer;
    GameObject[] goPlayerSelector;
    SelectionGroup sgPlayers;
    Rect[] rectPlayers;
    /// <summary>
    /// Per-index pairs swapped by ShowSelection: the color material marks the chosen entry and the
    /// black-and-white one marks the rest.
    /// </summary>
    Material[] _materialPlayersBW, _materialPlayersColor;


    int prevPlayerSelection;

    public Transform TruckGroup;
    public TextMesh UnlockTruckText;
    /// <summary>
    /// The index of each truck equals a TruckNumber value. Its black-and-white material file number
    /// is the index plus one.
    /// </summary>
    public Transform[] TSeleAvaiTrucks;
    public Transform[] TTruckGetButoon;
    GameObject[] lockForTruck, truckSelector;
    SelectionGroup sgTruck;
    Material[] _materialTrucksBW, _materialTrucksColor;

    #endregion

    #endregion

    #region Variables

    /// <summary>
    /// Layer to return to when the popup or profile overlay closes. ShowMsgBox and ShowProfile
    /// overwrite it, and MsgBox writes it back to GameEngine.CurrentLayer.
    /// </summary>
    string lastLayer = GameEngine.CurrentLayer;
    /// <summary>
    /// Start reads this before ShowProfileButton clears it, so the intro animation branch runs when
    /// the scene starts.
    /// </summary>
    bool isMainMenuAnimation = true;
    /// <summary>
    /// Set true by StartGame just before the "DummyScene" load, and cleared again in Start.
    /// </summary>
    public static bool IsDummyScene = false;
    public static bool IsMoclixShow = false;
    /// <summary>
    /// Scale applied to a frame's horizontal drag in SelectScrollObj before it moves a carousel.
    /// </summary>
    const float TOUCHED_SPEED = 0.5f;
    /// <summary>
    /// Marks that no drag is in progress, so the first held frame of a drag gives a zero delta.
    /// </summary>
    const float INVALID_TOUCH = -9.999999e+06f;

    #endregion

    public GameObject SceneLight;
    /// <summary>
    /// Static, so the values are shared and outlive this object. Start resets level0 to None and
    /// level1 to PlayerSelection.
    /// </summary>
    static Level0 level0;
    static Level1 level1;
    /// <summary>
    /// Filled by LocalLeaderboards.GetScores. Update's Records branch reads highscore[0], so it
    /// must be filled before level0 becomes Records; HighScoreWindow and ResetButtons do it in that
    /// order.
    /// </summary>
    static string[] highscore;
    ProfileMainMenu changeProfile;
    PopUpEffect popupScript;

    float xSlider;
    HSlider3D hSliderSoundFX, hSliderSoundMusic;

    /// <summary>
    /// The isSet flags mark that Update has done a screen's one-time setup; clearing one makes the
    /// next frame redo it. isResetGameWin and isResetScoreWin stop Update from re-showing Settings
    /// or TopScore while the reset popup or a message box is up.
    /// </summary>
    bool isResetGameWin, isResetScoreWin, isSetStore, isSetPlayerSelection, isSetTruckSelection;
    Vector2 v2;
	
	/// <summary>
	/// mPrev is the x of the previous held frame, or INVALID_TOUCH when no drag is in progress.
	/// tchXDelta keeps the last held frame's movement after release. smooth is the lerp rate that
	/// snaps a carousel to its slot.
	/// </summary>
	float mPrev = INVALID_TOUCH, tchYDelta, tchXDelta, smooth = 5.0f, tchMoveSpeed;
	
	string strPlayerNo;
	/// <summary>
	/// Resting x of the profile button. Start records it before moving the button off screen, and
	/// ShowProfileButton tweens the button back to it.
	/// </summary>
	float profileButtonXPos;


    public GameObject MenuAnimSound;
    GameObject goMenuAnimation;
    Rect rectTemp;
    int k;
	
	/// <summary>
	/// Records which screen the Store was opened from, so StoreWindow hides that screen and
	/// BackButton("store") returns to it. The coin-purchase failure paths set the flag before
	/// calling StoreWindow; Start and BackButton clear it.
	/// </summary>
	bool isStoreFromPlayer = false, isStoreFromTruck = false;
	
	/// <summary>
	/// Set by WatchVideo. AdsFail and OnVideoFinished act only while it is true.
	/// </summary>
	bool IsFromTruckMenu = false;
	/// <summary>
	/// Holds only the buttons DisableButtons switched off, so EnableButtons leaves buttons that
	/// were already disabled for other reasons as they were.
	/// </summary>
	List<Button> overlaidButtons = new List<Button>();

    /// <summary>
    /// Both dictionaries are replaced before each analytics event. Dictionary.Add throws on a
    /// duplicate key, so reusing an old dictionary would fail on the second event.
    /// </summary>
    Dictionary<string, string> flurryDict = new Dictionary<string, string>();
    Dictionary<string, object> unityDict = new Dictionary<string, object>();
	
    /// <summary>
    /// Registers the notification names first, then tests the achievement unlock tiers, then
    /// prepares the carousels and the camera rects. Start depends on the arrays and materials built
    /// here.
    /// </summary>
    public void Awake()
    {
        MyDebug.Log("Awake Call");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ShowProfile");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "EnableButtons");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "DisableButtons");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "OpenMissions");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "PlayWindow");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "MoreGames");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "HelpWindow");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "HighScoreWindow");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "SettingWindow");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "StoreWindow");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "PlayerSlectionNext");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "TruckSelectiontRun");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "BackButton");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "MsgBox");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "SoundOnOff");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ResetInfo");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ResetButtons");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ChangeControl");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "PurchaseDone");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "InAppPurchaseSuccess");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "InAppOtherMessage");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "IAPPurchase");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "IAPRestoreProducts");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "CashPlayBack");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "CashPlayError");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "CashPlayStart");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ChangeMessage");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "WatchVideo");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "AdsSuccessfull");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "AdsFail");
		
		
        // The else-if chain unlocks at most one character per Awake. For example, if the flags for
        // both the first and second tiers are all set, only the first tier unlocks now and the
        // second unlocks on the next Awake.
        if (!Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked &&
            Singleton<PGS>.Me.PlayerProgress.A_100Miles &&
            Singleton<PGS>.Me.PlayerProgress.A_5Spikes &&
            Singleton<PGS>.Me.PlayerProgress.A_10Trains &&
            Singleton<PGS>.Me.PlayerProgress.A_10Nitros &&
            Singleton<PGS>.Me.PlayerProgress.A_10Clear)
        {
            Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked = true;
            Singleton<PGS>.Me.PlayerProgress.BrukePurchased = true;
            // Selects the newly unlocked character, so SetSelections opens the carousel on it.
            Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 1;
            Singleton<PGS>.Me.SavePlayerPreferences();
        }
        else if (!Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked &&
            Singleton<PGS>.Me.PlayerProgress.A_200Miles &&
            Singleton<PGS>.Me.PlayerProgress.A_10Spikes &&
            Singleton<PGS>.Me.PlayerProgress.A_15Trains &&
            Singleton<PGS>.Me.PlayerProgress.A_10Shields &&
            Singleton<PGS>.Me.PlayerProgress.A_20Clear)
        {
			
            Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked = true;
            Singleton<PGS>.Me.PlayerProgress.AnnaPurchased = true;
            Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 2;
            Singleton<PGS>.Me.SavePlayerPreferences();
        }
        else if (!Singleton<PGS>.Me.PlayerProgress.LilyUnlocked &&
            Singleton<PGS>.Me.PlayerProgress.A_300Miles &&
             Singleton<PGS>.Me.PlayerProgress.A_20Spikes &&
            Singleton<PGS>.Me.PlayerProgress.A_25Trains &&
            Singleton<PGS>.Me.PlayerProgress.A_10Repairs &&
            Singleton<PGS>.Me.PlayerProgress.A_30Clear)
        {
            Singleton<PGS>.Me.PlayerProgress.LilyUnlocked = true;
            Singleton<PGS>.Me.PlayerProgress.LilyPurchased = true;
            Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 3;
            Singleton<PGS>.Me.SavePlayerPreferences();
			
        }

		// Stays "Base" until Start sets "MainMenu" at its end.
		GameEngine.CurrentLayer = "Base";
		
        Singleton<AdsManager>.Me.DestroyBannerAd();
        GameEngine.UnPauseGame();
        _BGSoundController.ChangeBGSound();
        PlayerTruck.IsCarCollision = false;
        PlayerTruck.IsEndAnimPlaying = false;
        Resources.UnloadUnusedAssets();

        MyDebug.Log("Popup reseting");
        TopScore.SetActive(false);
        Resources.UnloadUnusedAssets();

        #region Player Selection

        MyDebug.Log("Player Window Settings");

        // SelectionPlayer stays active from here until Start has built the SelectionGroups, and is
        // then switched off.
        SelectionPlayer.SetActive(true);

        goPlayerSelector = new GameObject[TPlayersSeleWindows.Length];
        _materialPlayersBW = new Material[TPlayersSeleWindows.Length];
        _materialPlayersColor = new Material[TPlayersSeleWindows.Length];

        lockForPlayer = new GameObject[TPlayersSeleWindows.Length];

        for (i = 0; i < TPlayersSeleWindows.Length; i++)
        {
            goPlayerSelector[i] = TPlayersSeleWindows[i].gameObject;
            // The renderer's current material becomes the color version, and the loaded
            // black-and-white one replaces it on screen.
            _materialPlayersColor[i] = TPlayersSeleWindows[i].renderer.material;
            // The file name appends the index after "_0": index 2 loads "uiMatPlayerBW_02".
            _materialPlayersBW[i] = (Resources.Load("MainMenuUI/Materials/PlayerSelection/uiMatPlayerBW_0" + i) as Material);
            TPlayersSeleWindows[i].renderer.material = _materialPlayersBW[i];
            // Only the saved PlayerNumber shows in color at startup.
            if (Singleton<PGS>.Me.PlayerProgress.PlayerNumber == i)
            {
                TPlayersSeleWindows[i].renderer.material = _materialPlayersColor[i];
            }
			// FindChild returns null when there is no "_lock" child, so a window without one
			// throws here.
			lockForPlayer[i] = TPlayersSeleWindows[i].FindChild("_lock").gameObject;
        }
		
        CommonUIPlayers.SetActive(false);

        Resources.UnloadUnusedAssets();

        #endregion

        #region Truck Selection

        MyDebug.Log("Truck Window Settings");

        SelectionTruck.SetActive(true);
        MissionScreen.SetActive(false);

        MissionButton.SetActive(false);

        Coins.SetActive(false);
		
        truckSelector = new GameObject[TSeleAvaiTrucks.Length];

        _materialTrucksBW = new Material[TSeleAvaiTrucks.Length];
        _materialTrucksColor = new Material[TSeleAvaiTrucks.Length];

        lockForTruck = new GameObject[TSeleAvaiTrucks.Length];

        for (i = 0; i < TSeleAvaiTrucks.Length; i++)
        {
            truckSelector[i] = TSeleAvaiTrucks[i].gameObject;
            _materialTrucksColor[i] = TSeleAvaiTrucks[i].renderer.material;
            // Trucks number their files from one: index 0 loads "uiMatTruckBW_01".
            _materialTrucksBW[i] = (Resources.Load("MainMenuUI/Materials/TrucksSelection/uiMatTruckBW_0" + (i + 1)) as Material);
            TSeleAvaiTrucks[i].renderer.material = _materialTrucksBW[i];
            if (Singleton<PGS>.Me.PlayerProgress.TruckNumber == i)
            {
                TSeleAvaiTrucks[i].renderer.material = _materialTrucksColor[i];
            }
			lockForTruck[i] = TSeleAvaiTrucks[i].FindChild("_lock").gameObject;
        }

        CommonUITrucks.SetActive(false);
        Resources.UnloadUnusedAssets();

        #endregion

        #region Cam settings

        MyDebug.Log("Cam Selection Size Setting");

        // Rounding to two decimals lets exact tests such as 1.5 match. For example, 1920x1080
        // gives 1.78, which falls in the 1.77–1.79 branch; 2048x1536 gives 1.33, which falls
        // through to the last branch; 1280x800 gives 1.6.
        float camAspectRatio = (float)System.Math.Round(CamMain.aspect, 2);
        MyDebug.Log(camAspectRatio);
		if(camAspectRatio == 1.5f)
		{
			MyDebug.Log("iPhone Rect Setting");
			CamSelection.rect = new Rect(0.147f, 0.3f, 0.7f, 0.5f);
			CamHelp.rect = new Rect(0.147f, 0.21f, 0.7f, 0.62f);
		}
		else if(IxlaVel.Gaming.Engine.GameEngine.Between(camAspectRatio,1.77f,1.79f))
		{
			MyDebug.Log("iPhone 5 Rect Setting");
			CamSelection.rect = new Rect(0.2f,0.3f,0.61f,0.5f);
			CamHelp.rect = new Rect(0.2f,0.21f,0.605f,0.62f);
		}
		else if(camAspectRatio == 1.6f || IxlaVel.Gaming.Engine.GameEngine.Between(camAspectRatio,1.66f,1.67f))
		{
			MyDebug.Log("16/10 setting for android");
			CamSelection.rect = new Rect(0.2f,0.3f,0.61f,0.5f);
			CamHelp.rect = new Rect(0.2f,0.21f,0.605f,0.62f);
		}
		else
		{
			// Every ratio the branches above do not catch lands here, including 4:3 and ratios
			// wider than 1.79.
			MyDebug.Log("iPad Rect Setting");
			CamSelection.rect = new Rect(0.1f,0.3f,0.79f,0.5f);
			CamHelp.rect = new Rect(0.1f,0.21f,0.81f,0.62f);
		}
		
        Resources.UnloadUnusedAssets();
        #endregion

    }
	
    /// <summary>
    /// Runs after Awake. It needs the material arrays from Awake before SelectionGroups are built,
    /// and it leaves the selection roots off until Update opens them.
    /// </summary>
    public void Start()
    {
		// Cleared on every scene start. OnVideoFinished sets it true just before StartGame.
		Singleton<PGS>.Me.IsFromVideoAd = false;
		
        Time.timeScale = 1;
        GameEngine.UnPauseGame();

        _BGSoundController.ChangeBGSound();

        isStoreFromPlayer = false;
        isStoreFromTruck = false;
		
        // The button is parked at x = -10; ShowProfileButton later tweens it back to the saved x.
        profileButtonXPos = ProfileButton.transform.localPosition.x;
        ProfileButton.transform.localPosition = new Vector3(-10f, ProfileButton.transform.localPosition.y, ProfileButton.transform.localPosition.z);

        // GameObject.Find works by name, so the scene needs an object called "ProfileCamera" that
        // carries ProfileMainMenu.
        changeProfile = GameObject.Find("ProfileCamera").GetComponent<ProfileMainMenu>();
        SceneLight.GetComponent<Light>().intensity = 0.7f;
        IsDummyScene = false;

        // -1 is SleepTimeout.NeverSleep, which keeps the screen from dimming while the menu is
        // open.
        Screen.sleepTimeout = -1;
        level0 = Level0.None;
        vInvalid = new Vector2(-99999f, -99999f);

        MyDebug.Log("Truck Selection Group");
        SelectionGroup.CamView = SelectionGroup.CameraView.Players;
        sgTruck = new SelectionGroup(TruckGroup, TSeleAvaiTrucks, 6.1f, CamSelection.orthographicSize, CamSelection.rect);
        MyDebug.Log("Player Selection Group");
        sgPlayers = new SelectionGroup(PlayerGroup, TPlayersSeleWindows, 6.1f, CamSelection.orthographicSize, CamSelection.rect);
        MyDebug.Log("Help Selection Group");
        sgHelp = new SelectionGroup(HelpWindowGroup, HelpWindows, 11f, CamHelp.orthographicSize, CamHelp.rect);

        // Every truck and player script gets group 0. Help entries are null-checked because a help
        // window may lack the script.
        for (i = 0; i < TSeleAvaiTrucks.Length; i++)
        {
            sgTruck.Scripts[i].intGroup = 0;
        }

        for (i = 0; i < TPlayersSeleWindows.Length; i++)
        {
            sgPlayers.Scripts[i].intGroup = 0;
        }

        for (i = 0; i < HelpWindows.Length; i++)
        {
            if (sgHelp.Scripts[i] != null)
            {
                sgHelp.Scripts[i].intGroup = 0;
            }
        }

        // Turned off now that the groups exist. Update's Play branch turns them back on when the
        // player opens Play.
        SelectionPlayer.SetActive(false);
        SelectionTruck.SetActive(false);

        // Moves each carousel straight to the saved truck and player, and help to its first page.
        SetSelections();

        // pixelRect has a bottom-left origin, and y = height - yMax flips it to top-left. For
        // example, on a 640-pixel-high screen a rect with y 192 and height 320 has yMax 512,
        // giving y 128. The x edges are then widened to the whole screen.
        rectCamSelection = CamSelection.pixelRect;
        rectCamSelection.y = Screen.height - rectCamSelection.yMax;
        rectCamSelection.xMin = 0;
        rectCamSelection.xMax = Screen.width;

        rectCamHelp = CamHelp.pixelRect;
        rectCamHelp.y = Screen.height - rectCamHelp.yMax;
        rectCamHelp.xMin = 0;
        rectCamHelp.xMax = Screen.width;


        MyDebug.Log("Sound Slider Value Setting");
        hSliderSoundFX = new HSlider3D(TFXSoundKnob, TFXSoundSlider, 0.0f, 1.0f, CamMain, Singleton<PGS>.Me.PlayerProgress.SFXVolume);
        hSliderSoundMusic = new HSlider3D(TMusicKnob, TMusicSlider, 0.0f, 1.0f, CamMain, Singleton<PGS>.Me.PlayerProgress.MusicVolume);

        // The slider knob area is static on HSlider3D and is measured from the SFX bar only.
        HSlider3D.rectKnobArea = IxlaVel.Gaming.Engine.GameEngine.GetBoundingRect(TFXSoundSlider, CamMain, new Rect(0, 0, 0, 0));

        level1 = Level1.PlayerSelection;

        MenuAnimSound.audio.volume = Singleton<PGS>.Me.PlayerProgress.MusicVolume;

        #region Animation Settings

        MyDebug.Log("Animation Settings");

        MenuAnimSound.audio.mute = !Singleton<PGS>.Me.PlayerProgress.IsMusic;

        // isMainMenuAnimation is still true here, so the intro plays and ShowProfileButton starts.
        if (!isMainMenuAnimation)
        {
            MenuAnimSound.audio.volume = 0f;
            CamMain.gameObject.animation.Stop();
        }
        else
        {
            MainMenu.animation.Play();
            StartCoroutine(ShowProfileButton());
            MenuAnimSound.audio.volume = Singleton<PGS>.Me.PlayerProgress.MusicVolume;
        }
        #endregion

        MyDebug.Log("Popup Offs");
        PopupInternetCheck.SetActive(false);
		
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";
		
        MyDebug.Log("Main Menu starts Complete");
    }

    /// <summary>
    /// Waits 1.05 seconds, tweens the button back over 0.5 seconds ignoring time scale, and waits
    /// 0.54 seconds more, just past the tween's end, before marking the intro finished.
    /// </summary>
    IEnumerator ShowProfileButton()
    {
        yield return StartCoroutine(IxlaVel.Gaming.Engine.GameEngine.Wait(1f + 0.05f));
        iTween.MoveTo(ProfileButton, iTween.Hash("name", "profilebutton", "time", 0.5f, "isignoretimescale", true, "x", profileButtonXPos, "isLocal", true));
        yield return StartCoroutine(IxlaVel.Gaming.Engine.GameEngine.Wait(0.54f));
        isMainMenuAnimation = false;
    }

    /// <summary>
    /// Mouse-button 0 calls also report the first touch while Input.simulateMouseWithTouches is on,
    /// which is its default, so the same code serves touch screens.
    /// </summary>
    public void Update()
    {
		
        if (Input.GetMouseButtonDown(0))
        {
		    posTch.x = Input.mousePosition.x;
		    // y is flipped to a top-left origin to match rectCamSelection, rectCamHelp and the
		    // slider bar rects.
		    posTch.y = Screen.height - Input.mousePosition.y;
        }
        else
        {
            posTch = vInvalid;
        }

        if (Input.GetMouseButton(0))
        {
            posTchDown.x = Input.mousePosition.x;
		    posTchDown.y = Screen.height - Input.mousePosition.y;
        }
        else
        {
            posTchDown = vInvalid;
        }
				
        if (Input.GetMouseButtonUp(0))
        {
		    posTchUp.x = Input.mousePosition.x;
		    posTchUp.y = Screen.height - Input.mousePosition.y;
        }
        else
        {
            posTchUp = vInvalid;
        }

		// Per-frame work depends on the open screen. Branches guarded by an isSet or isReset flag
		// do their setup once, until a handler clears the flag.
		switch(level0 )
		{
			case Level0.Play:
				
				switch(level1)
				{
					case Level1.PlayerSelection:

					    SceneLight.GetComponent<Light>().intensity = 0.7f;
					    SelectionGroup.CamView = SelectionGroup.CameraView.Players;
				
					    // BackButton, PurchaseDone and MsgBox clear this flag, so the panels and
					    // lock states are rebuilt here on the next frame.
					    if(!isSetPlayerSelection)
					    {
					        SelectionPlayer.SetActive(true);
					        CommonUIPlayers.SetActive(true);
					        MissionScreen.SetActive(false);
						
					        isSetPlayerSelection = true;
						
					        PlayerSelectionUI();
					        // A step of 0 moves nothing. It only refreshes the materials, the
					        // unlock text and the Next/Run buttons for the current player.
					        ShowSelection(0);
						
					    }
				
					    CoinValue.text = Singleton<PGS>.Me.PlayerProgress.Coins.ToString("f0");
				
					    // Handles dragging, swipe detection and snapping of the player carousel on
					    // every frame.
					    SelectScrollObj(sgPlayers, rectCamSelection);
                    break;
				
					case Level1.TruckSelection:

					    SceneLight.GetComponent<Light>().intensity = 1.4f;
					    SelectionGroup.CamView = SelectionGroup.CameraView.Trucks;
				
					    if(!isSetTruckSelection)
					    {
							SelectionTruck.SetActive(true);
					        CommonUITrucks.SetActive(true);
					        isSetTruckSelection = true;
	
					        TruckSelectionUI();
					        ShowSelection(0);
					    }
				
					    CoinValue.text = Singleton<PGS>.Me.PlayerProgress.Coins.ToString("f0");
					    SelectScrollObj(sgTruck, rectCamSelection);
                    break;
				
					// Play with no sub-screen falls back to player selection, which takes effect
					// on the next frame.
					case Level1.None:
					    level1 = Level1.PlayerSelection;
					    SelectionGroup.CamView = SelectionGroup.CameraView.Players;
                    break;
				}
				
                break;
				
			case Level0.Settings:

                // Skipped while the reset popup is up; otherwise Settings would be re-activated
                // over it every frame.
                if (!isResetGameWin)
                {
                    Settings.SetActive(true);
                    PopUpReset.SetActive(false);
					
                    TFXSoundOffLine.gameObject.SetActive(!Singleton<PGS>.Me.PlayerProgress.IsSFX);
                    TMusicOffLine.gameObject.SetActive(!Singleton<PGS>.Me.PlayerProgress.IsMusic);

                    // Control styles other than the two listed put the tick at x 0.
                    float ctrlX = 0f;
                    switch (Singleton<PGS>.Me.PlayerProgress.Controls)
                    {
                        case ControlStyle.Accelerometer:
                            ctrlX = 0.78f;
                            break;

                        case ControlStyle.Swipe:
                            ctrlX = -2.75f;
                            break;
                    }
                    ControlTick.transform.localPosition = new Vector3(ctrlX, ControlTick.transform.localPosition.y, ControlTick.transform.localPosition.z);

                }
			break;
		
			case Level0.Records:

                // Runs once: the flag is set right after TopScore is shown, and ResetButtons or
                // MsgBox clear it to show TopScore again.
                if (!isResetScoreWin)
                {
					
                    TopScore.SetActive(true);
                    PopUpReset.SetActive(false);
					
					// An empty first distance entry means there is nothing to share, so the share
					// button is hidden.
					if(highscore[0].Length <=0)
						ShareOn.SetActive(false);
					
                    isResetScoreWin = true;
				
                }

			break;
		
			case Level0.Help:
		
			    // Help dots scale between 0.18 (small) and 0.3 (the current page).
			    SelectScrollObj(sgHelp, rectCamHelp, HelpDots, 0.18f, 0.3f);
			
			break;
			
			case Level0.Store:

			    // Nothing in this branch sets isSetStore, so Store is re-activated every frame
			    // until IAPPurchase, IAPRestoreProducts or ShowMsgBox sets the flag to hide it.
			    if (!isSetStore)
			    {
                    Store.SetActive(true);
                    // Store item 0 is disabled when IsShowAds is false.
                    SetGetPurchased(0, Singleton<PGS>.Me.PlayerProgress.IsShowAds);
				
			        SelectionGroup.CamView = SelectionGroup.CameraView.Store;
				
			    }
				CoinValue.text = Singleton<PGS>.Me.PlayerProgress.Coins.ToString("f0");
			break;
		}
    }
    /// <summary>
    /// Picks the mission set by PlayerNumber 0, 1 or 2. Each of five slots shows the color icon
    /// when its achievement flag is set and the grey one otherwise. Any other PlayerNumber leaves
    /// the previous textures and texts in place.
    /// </summary>
    void SetMissiontextures()
    {
        switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
        {
            case 0:
                if (Singleton<PGS>.Me.PlayerProgress.A_100Miles)
                    MissionIcons[0].material.mainTexture = Mission1IconTextures[0];
                else
                    MissionIcons[0].material.mainTexture = Mission1IconTexturesGrey[0];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Trains)
                    MissionIcons[1].material.mainTexture = Mission1IconTextures[1];
                else
                    MissionIcons[1].material.mainTexture = Mission1IconTexturesGrey[1];

                if (Singleton<PGS>.Me.PlayerProgress.A_5Spikes)
                    MissionIcons[2].material.mainTexture = Mission1IconTextures[2];
                else
                    MissionIcons[2].material.mainTexture = Mission1IconTexturesGrey[2];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Nitros)
                    MissionIcons[3].material.mainTexture = Mission1IconTextures[3];
                else
                    MissionIcons[3].material.mainTexture = Mission1IconTexturesGrey[3];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Clear)
                    MissionIcons[4].material.mainTexture = Mission1IconTextures[4];
                else
                    MissionIcons[4].material.mainTexture = Mission1IconTexturesGrey[4];

                // Slot order in each set is distance, trains, spikes, power-up use and clean run.
                // The Awake unlock tiers test the same flags.
                MissionTexts[0].text = "Run for 100 miles.";
                MissionTexts[1].text = "Jump over 10 trains.";
                MissionTexts[2].text = "Avoid 5 spike strips.";
                MissionTexts[3].text = "Use Nitro power\n10 times.";
                MissionTexts[4].text = "Clean run for 10 miles.";
                break;
            case 1:
                if (Singleton<PGS>.Me.PlayerProgress.A_200Miles)
                    MissionIcons[0].material.mainTexture = Mission2IconTextures[0];
                else
                    MissionIcons[0].material.mainTexture = Mission2IconTexturesGrey[0];

                if (Singleton<PGS>.Me.PlayerProgress.A_15Trains)
                    MissionIcons[1].material.mainTexture = Mission2IconTextures[1];
                else
                    MissionIcons[1].material.mainTexture = Mission2IconTexturesGrey[1];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Spikes)
                    MissionIcons[2].material.mainTexture = Mission2IconTextures[2];
                else
                    MissionIcons[2].material.mainTexture = Mission2IconTexturesGrey[2];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Shields)
                    MissionIcons[3].material.mainTexture = Mission2IconTextures[3];
                else
                    MissionIcons[3].material.mainTexture = Mission2IconTexturesGrey[3];

                if (Singleton<PGS>.Me.PlayerProgress.A_20Clear)
                    MissionIcons[4].material.mainTexture = Mission2IconTextures[4];
                else
                    MissionIcons[4].material.mainTexture = Mission2IconTexturesGrey[4];

                MissionTexts[0].text = "Run for 200 miles.";
                MissionTexts[1].text = "Jump over 15 trains.";
                MissionTexts[2].text = "Avoid 10 spike strips.";
                MissionTexts[3].text = "Use Shield power\n10 times.";
                MissionTexts[4].text = "Clean run for 20 miles.";
                break;
            case 2:
                if (Singleton<PGS>.Me.PlayerProgress.A_300Miles)
                    MissionIcons[0].material.mainTexture = Mission3IconTextures[0];
                else
                    MissionIcons[0].material.mainTexture = Mission3IconTexturesGrey[0];

                if (Singleton<PGS>.Me.PlayerProgress.A_25Trains)
                    MissionIcons[1].material.mainTexture = Mission3IconTextures[1];
                else
                    MissionIcons[1].material.mainTexture = Mission3IconTexturesGrey[1];

                if (Singleton<PGS>.Me.PlayerProgress.A_20Spikes)
                    MissionIcons[2].material.mainTexture = Mission3IconTextures[2];
                else
                    MissionIcons[2].material.mainTexture = Mission3IconTexturesGrey[2];

                if (Singleton<PGS>.Me.PlayerProgress.A_10Repairs)
                    MissionIcons[3].material.mainTexture = Mission3IconTextures[3];
                else
                    MissionIcons[3].material.mainTexture = Mission3IconTexturesGrey[3];

                if (Singleton<PGS>.Me.PlayerProgress.A_30Clear)
                    MissionIcons[4].material.mainTexture = Mission3IconTextures[4];
                else
                    MissionIcons[4].material.mainTexture = Mission3IconTexturesGrey[4];

                MissionTexts[0].text = "Run for 300 miles.";
                MissionTexts[1].text = "Jump over 25 trains.";
                MissionTexts[2].text = "Avoid 20 spike strips.";
                MissionTexts[3].text = "Use Health power\n10 times.";
                MissionTexts[4].text = "Clean run for 30 miles.";
                break;
        }
    }

    void OnGUI()
    {

		// OnGUI can run more than once per frame. It reads the positions Update stored and, on the
		// Settings screen only, moves a slider while the held point is inside its bar.
		switch(level0)
		{
			case Level0.Settings:
			xSlider = posTch.x;
			
			// The music bar is tested only when the SFX slider is inactive or the held point is
			// outside the SFX bar, so one drag moves at most one slider.
			if(TFXSoundSlider.gameObject.activeInHierarchy && hSliderSoundFX.rectBarArea.Contains(posTchDown))
			{
				xSlider = posTchDown.x;
				Singleton<PGS>.Me.PlayerProgress.SFXVolume = hSliderSoundFX.Slide(xSlider);
			}
			else if(TMusicSlider.gameObject.activeInHierarchy)
			{
				if (hSliderSoundMusic.rectBarArea.Contains(posTchDown))
				{
					xSlider = posTchDown.x;
					Singleton<PGS>.Me.PlayerProgress.MusicVolume = hSliderSoundMusic.Slide(xSlider);
					// The menu animation's audio follows the music volume straight away.
					MenuAnimSound.audio.volume = Singleton<PGS>.Me.PlayerProgress.MusicVolume;
				
				}
			}
			
			xSlider = posTch.x;
			


			break;
		}
    }

    #region EventHandler Functions

    /// <summary>
    /// Saves the current layer before the profile overlay opens.
    /// </summary>
    void ShowProfile(ButtonEventArgs args)
    {
        lastLayer = IxlaVel.Gaming.Engine.GameEngine.CurrentLayer;
        changeProfile.OnProfile();
    }

    /// <summary>
    /// Disables the live buttons of the screen under the profile overlay and keeps them for EnableButtons.
    /// </summary>
    void DisableButtons()
    {
        foreach (Button button in FindObjectsOfType(typeof(Button)))
        {
            // Only buttons that are enabled now are switched off and remembered.
            if (!button.IsDisabled)
            {
                button.IsDisabled = true;
                overlaidButtons.Add(button);
            }
        }
    }

    /// <summary>
    /// Gives the buttons back; on the selection screens ShowSelection sets Next and Run again for the shown item.
    /// </summary>
    void EnableButtons()
    {
        foreach (Button button in overlaidButtons)
            button.IsDisabled = false;
        // Clearing the list means a later DisableButtons starts fresh instead of carrying old
        // entries.
        overlaidButtons.Clear();
        if (level0 == Level0.Play)
        {
            switch (level1)
            {
                case Level1.PlayerSelection:
                    ShowSelection(0);
                    break;
                case Level1.TruckSelection:
                    ShowSelection(0);
                    break;
            }
        }
    }

    /// <summary>
    /// Hides the main menu; ShowPlayerSelection sets the state that Update builds the player screen
    /// from.
    /// </summary>
    void PlayWindow(ButtonEventArgs args)
    {
        MainMenu.SetActive(false);
		ShowPlayerSelection();
        
    }
    /// <summary>
    /// Shared by PlayWindow and CashPlayStart. It sets level0 to Play and level1 to
    /// PlayerSelection, logs the menu event to both analytics services, shows the coin counter and
    /// requests a full-screen ad at LevelSelection.
    /// </summary>
    void ShowPlayerSelection()
    {
		
        level0 = Level0.Play;
        level1 = Level1.PlayerSelection;

        SelectionGroup.CamView = SelectionGroup.CameraView.Players;
		
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "PlayerSelection";
		
        flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "Player Selection");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "Player Selection");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);

        Coins.SetActive(true);
        CashPlayText.SetActive(false);
		
        Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.LevelSelection, IxlaVel.Gaming.Engine.Ads.AdsType.FullScreen);
    }

    /// <summary>
    /// Switches to help. Its carousel runs from Update's Help branch through SelectScrollObj with
    /// the dot scales.
    /// </summary>
    void HelpWindow(ButtonEventArgs args)
    {
		
        MainMenu.SetActive(false);
        Coins.SetActive(false);
        Help.SetActive(true);
        level0 = Level0.Help;
        SelectionGroup.CamView = SelectionGroup.CameraView.HelpScreen;

        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Help";
		
        flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "Help");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "Help");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);
		
		
        Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.HelpMenu, IxlaVel.Gaming.Engine.Ads.AdsType.FullScreen);
    }

    /// <summary>
    /// Guest users, whose Profile.Status is "logout" in any letter case, get a message and level0
    /// stays as it was. Otherwise the three boards are drawn, highscore is fetched, and level0
    /// moves to Records with isResetScoreWin false, so Update shows TopScore next frame.
    /// </summary>
    void HighScoreWindow(ButtonEventArgs args)
    {
		if(Singleton<PGS>.Me.Profile.Status.ToLower()=="logout")
		{
			ShowMsgBox("Oops...!\n\nGuest user can't have access\nto High Score and Leaderboard");
			return;
		}
		
		
		MyDebug.Log("FuseBoxx Seding");
		flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "High Scores");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "High Score");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);
		
		MyDebug.Log("FuseBoxx Sent");
		
		
        MainMenu.SetActive(false);
        Singleton<GS>.Me.DisplayHighScore(PlayernameDistance, DistanceText, "cmt2highscores");
        Singleton<GS>.Me.DisplayHighScore(PlayernameTCCoin, TCCoinText, "cmt2CollectedCoins");
        Singleton<GS>.Me.DisplayHighScore(PlayernameSRCoin, SRCoinText, "cmt2CoinsInOneRun");

        // Fetched before level0 becomes Records, because Update's Records branch reads
        // highscore[0].
        Singleton<PGS>.Me.PlayerProgress.LocalLeaderboards.GetScores("cmt2highscores", out highscore);
		
		if(highscore[0].Length <=0)
			ShareOn.SetActive(false);
			

        isResetScoreWin = false;
        level0 = Level0.Records;

        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "HighScore";
        Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.RecordsMenu, IxlaVel.Gaming.Engine.Ads.AdsType.FullScreen);
		
    }
	
    /// <summary>
    /// Update's Settings branch shows the panel and syncs the off lines and the control tick from
    /// the next frame on.
    /// </summary>
    void SettingWindow(ButtonEventArgs args)
    {
        Coins.SetActive(false);
        MainMenu.SetActive(false);
        level0 = Level0.Settings;

        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Settings";

        flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "Settings");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
        
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "Settings");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);
		
		Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.SettingMenu, IxlaVel.Gaming.Engine.Ads.AdsType.FullScreen);
		
    }

    /// <summary>
    /// The origin flags decide which screen to hide. The coin-purchase failure paths call this
    /// directly with an empty ButtonEventArgs after setting one of the flags.
    /// </summary>
    void StoreWindow(ButtonEventArgs args)
    {
        if (isStoreFromPlayer)
        {
            CommonUIPlayers.SetActive(false);
            SelectionPlayer.SetActive(false);
        }
        else if (isStoreFromTruck)
        {
			SelectionTruck.SetActive(false);
            CommonUITrucks.SetActive(false);
        }
        else
        {
            MainMenu.SetActive(false);
        }
        MissionButton.SetActive(false);
        Store.SetActive(true);
        Coins.SetActive(true);

		
        flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "Store");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "Store");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);        
		
        // With level0 as Store, Update keeps re-activating Store and refreshes the coin text.
        level0 = Level0.Store;
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Store";
		Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.StoreMenu, IxlaVel.Gaming.Engine.Ads.AdsType.FullScreen);
    }

    void MoreGames(ButtonEventArgs args)
    {
        
		flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "More Games");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "More Games");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);
		
		
		// Opens the web view only when GameEngine reports a connection; otherwise a message box
		// opens instead.
		if(GameEngine.IsInternetConnection())
			EtceteraAndroid.showWebView("https://store.garvizo.com/");
		else
			ShowMsgBox("Oops!\n\nInternet connection is not available");
		
    }
	
	/// <summary>
	/// Requests an ad at the FreeLevel placement and marks that the request came from the truck
	/// menu. AdsSuccessfull and AdsFail, both registered in Awake, check that mark.
	/// </summary>
	void WatchVideo()
	{
        if (GameEngine.IsInternetConnection())
        {
            IsFromTruckMenu = true;
            MyDebug.Log("trying to get Ads for Paly Free with truck ");
            Singleton<AdsManager>.Me.ShowAds(IxlaVel.Gaming.Engine.Ads.AdsPlaceArea.FreeLevel);
        }
		else
		{
			MyDebug.Log("Intenet Message");
			Singleton<GS>.Me.ShowMessage("Oops!","There is a network problem");
		}
	}
	
	/// <summary>
	/// The network name is ignored; every success is passed on as a finished video.
	/// </summary>
	void AdsSuccessfull(string network)
	{
        OnVideoFinished(true);
	}
	/// <summary>
	/// Shows the failure message only when the loaded scene is "mainmenu", the request came from
	/// WatchVideo and the truck screen is open.
	/// </summary>
	void AdsFail()
	{
		if(Application.loadedLevelName!="mainmenu")
		{
			return;
		}
        if (!IsFromTruckMenu)
        {
            return;
        }
        if (level1 != Level1.TruckSelection)
        {
            return;
        }
		
		Singleton<GS>.Me.ShowMessage("Oops!","There is a network problem");
	}
	
    /// <summary>
    /// Uses the same three guards as AdsFail. On a full view it logs the current truck by name and
    /// starts a run with the current TruckNumber; the truck's unlock flag is not changed.
    /// </summary>
    void OnVideoFinished(bool Flag)
	{
        if (Application.loadedLevelName != "mainmenu")
        {
			return;
		}
        if (!IsFromTruckMenu)
        {
            return;
        }
        if (level1 != Level1.TruckSelection)
        {
            return;
        }
			
			if(Flag)
			{
				string strtruckName = string.Empty;
				// TruckNumber 1 to 4 map to names; 0 and any other value log an empty name.
				switch(Singleton<PGS>.Me.PlayerProgress.TruckNumber)
				{
					case 1:
						strtruckName = "Zonker";
					break;
					
					case 2:
						strtruckName = "Dragon Sward";
					break;
					
					case 3:
						strtruckName = "Bull Dog";
					break;
					
					case 4:
						strtruckName = "Red Optimus";
					break;
				}
				
				
				flurryDict = new Dictionary<string, string>();
				flurryDict.Add("Truck", strtruckName);
				FlurryAnalytics.logEvent("Free Play Count", flurryDict);
				
				unityDict = new Dictionary<string, object>();
				unityDict.Add("Truck", strtruckName);
				UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Free Play Count", unityDict);
				
				// Set just before StartGame, after Start cleared it on scene load.
				Singleton<PGS>.Me.IsFromVideoAd = true;
				
				StartGame();
			}
			else
			{
                Singleton<GS>.Me.ShowMessage("Oops!","You need to watch a complete video");
			}
        
	}
	
    /// <summary>
    /// Saves the choice, then sets NextScene from PlayerNumber. A locked character, or a number
    /// outside 0–3, returns early and leaves the player screen as it is. Otherwise it switches to
    /// the truck screen. For example, PlayerNumber 2 with AnnaUnlocked sets "dry".
    /// </summary>
    void PlayerSlectionNext(ButtonEventArgs args)
    {

        MyDebug.Log("Player Selection Next Button Clicked");
        MissionButton.SetActive(false);

        Singleton<PGS>.Me.SavePlayerPreferences();

        switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
        {
            case 0:
                Singleton<GS>.Me.NextScene = "mountain";
                break;
            case 1:
                if (Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked)
                    Singleton<GS>.Me.NextScene = "jungle";
                else
                    return;
                break;
            case 2:
                if (Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked)
                    Singleton<GS>.Me.NextScene = "dry";
                else
                    return;
                break;
            case 3:
                if (Singleton<PGS>.Me.PlayerProgress.LilyUnlocked)
                    Singleton<GS>.Me.NextScene = "city";
                else
                    return;
                break;
			// PlayerNumber 4 ends here. Its screen shows Run instead of Next, and
			// TruckSelectiontRun handles it.
			default:
				return;
        }



        // The player screen is swapped for the truck screen, and SetSelections snaps both
        // carousels to the saved numbers.
        CommonUIPlayers.SetActive(false);
        SelectionPlayer.SetActive(false);

        SelectionTruck.SetActive(true);
        CommonUITrucks.SetActive(true);
		
        TruckSelectionUI();
        Coins.SetActive(true);
        level1 = Level1.TruckSelection;
		
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "TruckSelection";
		
        flurryDict = new Dictionary<string, string>();
		flurryDict.Add("Area", "Truck Section");
		FlurryAnalytics.logEvent("Menu Location", flurryDict);
		
		unityDict = new Dictionary<string, object>();
		unityDict.Add("Area", "Truck Section");
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Menu Location", unityDict);
		
        SelectionGroup.CamView = SelectionGroup.CameraView.Trucks;
        SetSelections();
    }

    /// <summary>
    /// Also reached from the player screen for PlayerNumber 4. That path needs NatashaUnlocked,
    /// sets "night", and stores TruckNumber 5 after saving the real truck in LastTruckNumber. Other
    /// players already have NextScene set by PlayerSlectionNext.
    /// </summary>
    void TruckSelectiontRun(ButtonEventArgs args)
    {
        MyDebug.Log("Run Button Clicked");

        if (Singleton<PGS>.Me.PlayerProgress.PlayerNumber == 4)
        {
            if (Singleton<PGS>.Me.PlayerProgress.NatashaUnlocked)
            {
               Singleton<GS>.Me.NextScene = "night";
                Singleton<PGS>.Me.PlayerProgress.LastTruckNumber = Singleton<PGS>.Me.PlayerProgress.TruckNumber;
                // SetSelections and ShowSelection turn 5 back into LastTruckNumber before indexing
                // the truck carousel.
                Singleton<PGS>.Me.PlayerProgress.TruckNumber = 5;
            }
            else
            {
                return;
            }
		}

        Singleton<PGS>.Me.SavePlayerPreferences();

        StartGame();

    }

    /// <summary>
    /// Hides the player screen and shows the mission screen for the current PlayerNumber.
    /// BackButton("mission") returns to the player screen.
    /// </summary>
    void OpenMissions()
    {
        CommonUIPlayers.SetActive(false);
        SelectionPlayer.SetActive(false);

        SetMissiontextures();

        MissionScreen.SetActive(true);
        Coins.SetActive(false);
        MissionButton.SetActive(false);

		
        level1 = Level1.Missions;
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Mission";
    }

    public void CashPlayBack()
    {
        ShowMsgBox("Oops!\n\nIt's Canceled by you..");
    }

    public void CashPlayStart()
    {
        MyDebug.Log("MainMenuUI::CashPlayStart Going to player Selecteion");
        ShowPlayerSelection();
    }

    /// <summary>
    /// NextScene must already be set; the run itself loads from "DummyScene".
    /// </summary>
    public void StartGame()
    {
        MyDebug.Log("Starting Game");

        IsDummyScene = true;
        Application.LoadLevel("DummyScene");
    }

    /// <summary>
    /// Hides the Store with isSetStore set so Update does not re-show it, opens a message without
    /// an OK button, and posts "RestorePurchase". The popup text is then changed through the
    /// registered ChangeMessage, InAppPurchaseSuccess and InAppOtherMessage handlers.
    /// </summary>
    void IAPRestoreProducts(ButtonEventArgs args)
    {


        isSetStore = true;
        Store.SetActive(false);
        ShowMsgBox("Please Wait... \n\nProcess of restoring transactions.\nIt will restore your previously\npurchased items",false);

        SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "RestorePurchase", new ButtonEventArgs(this, string.Empty, args.Container)));

    }
    /// <summary>
    /// In the Store, args.Data picks a paid item and posts "PurchaseItem" with its product id,
    /// which needs a connection. From the selection screens, args.Data picks a character or truck
    /// to buy with coins.
    /// </summary>
    void IAPPurchase(ButtonEventArgs args)
    {

        MyDebug.Log(args.Data);

        if (level0 == Level0.Store)
        {
            if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
            {

                SelectionPlayer.SetActive(false);
                CommonUIPlayers.SetActive(false);
                SelectionTruck.SetActive(false);
                CommonUITrucks.SetActive(false);

                // isSetStore is set so Update does not re-show the Store under the wait message.
                isSetStore = true;
                Store.SetActive(false);

                switch (args.Data)
                {
                    case "RemoveAd":
                        {
                            MyDebug.Log("Remove Ads");
                            ShowMsgBox("Please Wait...\n\n Remove Ads\nIn the process of purchasing",false);
                            SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "PurchaseItem", new ButtonEventArgs(this, "com.cmtescape.noadsnew", args.Container)));


                        }
                        break;

                    case "CoinPack01":
                        {
                            MyDebug.Log("Coin Pack 01");
                            ShowMsgBox("Please Wait...\n\nCoin Pack 1\nIn the process of purchasing", false);
                            SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "PurchaseItem", new ButtonEventArgs(this, "com.cmtescape.coinpack1", args.Container)));


                        }
                        break;
                    case "CoinPack02":
                        {
                            MyDebug.Log("Coin Pack 02");
                            ShowMsgBox("Please Wait...\n\nCoin Pack 2\nIn the process of purchasing", false);
                            SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "PurchaseItem", new ButtonEventArgs(this, "com.cmtescape.coinpack2", args.Container)));


                        }
                        break;
                    case "CoinPack03":
                        {
                            MyDebug.Log("Coin Pack 02");
                            ShowMsgBox("Please Wait...\n\nCoin Pack 3\nIn the process of purchasing", false);
                            SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "PurchaseItem", new ButtonEventArgs(this, "com.cmtescape.coinpack3", args.Container)));


                        }
                        break;

                }

            }

            else
            {
                // Offline: the message has both the OK button and the cause image, and ShowMsgBox
                // hides the Store.
                ShowMsgBox("Oops!\n\nInternet connection is not available", true, true);
            }
        }
        else
        {
            // Both selection screens are hidden. After a success message, MsgBox clears the isSet
            // flag for the current sub-screen, so Update re-activates that screen with the new
            // unlock state.
            SelectionPlayer.SetActive(false);
            CommonUIPlayers.SetActive(false);

            SelectionTruck.SetActive(false);
            CommonUITrucks.SetActive(false);

            isSetStore = true;
            Store.SetActive(false);

            switch (args.Data)
            {

                case "BrukeCave":

                    // Character prices here are 5000, 10000 and 15000 coins, and trucks cost 1000,
                    // 1500, 2500 and 5000. ShowSelection's unlock texts use the same numbers, so a
                    // price change needs both places. For example, 6200 coins become 1200 and
                    // PlayerNumber becomes 1.
                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 5000)
                    {
                        Singleton<PGS>.Me.PlayerProgress.Coins -= 5000;
                        Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked = true;
                        Singleton<PGS>.Me.PlayerProgress.BrukePurchased = true;
                        Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 1;
                        Singleton<PGS>.Me.SavePlayerPreferences();
                        ShowMsgBox("Congrates..\n\nSuccessfully purchased \"Jungle Run\"",true);


						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Bruke Cave");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Bruke Cave");
						flurryDict.Add("Bruke Cave", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Bruke Cave");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Bruke Cave");
						unityDict.Add("Bruke Cave", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
                    }
                    else
                    {
                        // The flag is set before StoreWindow because StoreWindow reads it to hide
                        // the player screen, and BackButton later reads it to return there.
                        isStoreFromPlayer = true;
                        StoreWindow(new ButtonEventArgs());

                        flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Bruke Cave");
						flurryDict.Add("Bruke Cave", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Bruke Cave");
						unityDict.Add("Bruke Cave", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
                    }

                    break;
				case "AnnaKorna":

                    MyDebug.Log("Unlock Anna");

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 10000)
					{
						Singleton<PGS>.Me.PlayerProgress.Coins -= 10000;
						Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked = true;
						Singleton<PGS>.Me.PlayerProgress.AnnaPurchased = true;
						Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 2;
						Singleton<PGS>.Me.SavePlayerPreferences();
						ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Desert Safari\"",true);



						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Anna Korna");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Anna Korna");
						flurryDict.Add("Anna Korna", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Anna Korna");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Anna Korna");
						unityDict.Add("Anna Korna", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
					}
					else
					{
						isStoreFromPlayer = true;
						StoreWindow(new ButtonEventArgs());

						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Anna Korna");
						flurryDict.Add("Anna Korna", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Anna Korna");
						unityDict.Add("Anna Korna", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
					}

                break;
				case "LilyHook":

                    MyDebug.Log("Unlock lily");

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 15000)
					{
						Singleton<PGS>.Me.PlayerProgress.Coins -= 15000;
						Singleton<PGS>.Me.PlayerProgress.LilyUnlocked = true;
						Singleton<PGS>.Me.PlayerProgress.LilyPurchased = true;
						Singleton<PGS>.Me.PlayerProgress.PlayerNumber = 3;
						Singleton<PGS>.Me.SavePlayerPreferences();
						ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Cityscape\"",true);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Lily Hook");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Lily Hook");
						flurryDict.Add("Lily Hook", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Lily Hook");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Lily Hook");
						unityDict.Add("Lily Hook", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
					
					}
					else
					{
						isStoreFromPlayer = true;
						StoreWindow(new ButtonEventArgs());

						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Lily Hook");
						flurryDict.Add("Lily Hook", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Lily Hook");
						unityDict.Add("Lily Hook", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
					}

                break;
				
				
				// The first truck costs nothing, so only a message is shown.
				case "BlueFire" : 
					ShowMsgBox("Opps....\n\nTruck \"Blue Fire\" is free.",true,true);	

				break;
				
				case "Zonker":

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 1000)
                    {
                        Singleton<PGS>.Me.PlayerProgress.Coins -= 1000;
                        Singleton<PGS>.Me.PlayerProgress.ZonkerUnlocked = true;
                        // The bought truck becomes the current TruckNumber, so the carousel shows
                        // it once the screen is rebuilt.
                        Singleton<PGS>.Me.PlayerProgress.TruckNumber = 1;
                        Singleton<PGS>.Me.SavePlayerPreferences();
                        ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Zonker\"",true);


						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Zonker");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Zonker");
						flurryDict.Add("Zonker", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Zonker");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Zonker");
						unityDict.Add("Zonker", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
						
						
						
                    }
					else
					{
                        isStoreFromTruck = true;
						StoreWindow(new ButtonEventArgs());
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Zonker");
						flurryDict.Add("Zonker", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Zonker");
						unityDict.Add("Zonker", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
					}
                break;
				case "DragonSword":

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 1500)
                    {
                        Singleton<PGS>.Me.PlayerProgress.Coins -= 1500;
                        Singleton<PGS>.Me.PlayerProgress.DragonSwordUnlocked = true;
                        Singleton<PGS>.Me.PlayerProgress.TruckNumber = 2;
                        Singleton<PGS>.Me.SavePlayerPreferences();
                        ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Dragon Sword\"",true);


						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Dragon Sword");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Dragon Sword");
						flurryDict.Add("Dragon Sword", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Dragon Sword");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Dragon Sword");
						unityDict.Add("Dragon Sword", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
						
						
						
                    }
					else
					{
                        isStoreFromTruck = true;
						StoreWindow(new ButtonEventArgs());
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Dragon Sword");
						flurryDict.Add("Dragon Sword", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Dragon Sword");
						unityDict.Add("Dragon Sword", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
					}
                break;
				case "BullDog":

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 2500)
					{
						Singleton<PGS>.Me.PlayerProgress.Coins -= 2500;
						Singleton<PGS>.Me.PlayerProgress.BullDogUnlocked = true;
						Singleton<PGS>.Me.PlayerProgress.TruckNumber = 3;
						Singleton<PGS>.Me.SavePlayerPreferences();
						ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Bull Dog\"",true);


						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Bull Dog");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Bull Dog");
						flurryDict.Add("Bull Dog", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Bull Dog");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Bull Dog");
						unityDict.Add("Bull Dog", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
						
						
						
					}
					else
					{
                        isStoreFromTruck = true;
						StoreWindow(new ButtonEventArgs());
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Bull Dog");
						flurryDict.Add("Bull Dog", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Bull Dog");
						unityDict.Add("Bull Dog", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
					}
				break;
				case "RedOptimus":

                    if (Singleton<PGS>.Me.PlayerProgress.Coins >= 5000)
                    {
                        Singleton<PGS>.Me.PlayerProgress.Coins -= 5000;
                        Singleton<PGS>.Me.PlayerProgress.RedOptimusUnlocked = true;
                        Singleton<PGS>.Me.PlayerProgress.TruckNumber = 4;
                        Singleton<PGS>.Me.SavePlayerPreferences();
                        ShowMsgBox("Congrates...\n\nSuccessfully purchased \"Red Optimus\"",true);


						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Spent", "Red Optimus");
						FlurryAnalytics.logEvent("Coins", flurryDict);
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Successfull", "Red Optimus");
						flurryDict.Add("Red Optimus", "Successfull");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Spent", "Red Optimus");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Coins", unityDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Successfull", "Red Optimus");
						unityDict.Add("Red Optimus", "Successfull");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
						
						
						
					
					}
					else
					{
                        isStoreFromTruck = true;
						StoreWindow(new ButtonEventArgs());
						
						flurryDict = new Dictionary<string, string>();
						flurryDict.Add("Failed", "Red Optimus");
						flurryDict.Add("Red Optimus", "Failed");
						FlurryAnalytics.logEvent("Store", flurryDict);
						
						unityDict = new Dictionary<string, object>();
						unityDict.Add("Failed", "Red Optimus");
						unityDict.Add("Red Optimus", "Failed");
						UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Store", unityDict);
					}
                break;
            }
        }
    }
	
	/// <summary>
	/// On the Play screen, the current PlayerNumber's lock renderer is hidden and its window shown
	/// in color. The cause image is then hidden and OK shown, so the user can close the popup.
	/// </summary>
	void InAppPurchaseSuccess(string message)
	{
		InternetMsgText.text = message;
		if (level0 == Level0.Play)
		{
            lockForPlayer[Singleton<PGS>.Me.PlayerProgress.PlayerNumber].renderer.enabled = false;
            TPlayersSeleWindows[Singleton<PGS>.Me.PlayerProgress.PlayerNumber].renderer.material = _materialPlayersColor[Singleton<PGS>.Me.PlayerProgress.PlayerNumber];
			
		}
		
		InternetCausImage.gameObject.SetActive(false);
		InternetOKButton.gameObject.SetActive(true);
	}
	
    /// <summary>
    /// Only the text changes; the buttons and image stay as they were.
    /// </summary>
    void ChangeMessage(string message)
	{
		InternetMsgText.text = message;
	}
	
	/// <summary>
	/// Failure or other result: both the cause image and OK are shown.
	/// </summary>
	void InAppOtherMessage(string message)
	{
		InternetMsgText.text = message;
		InternetCausImage.gameObject.SetActive(true);
        InternetOKButton.gameObject.SetActive(true);
	}

    /// <summary>
    /// Restores the popup to full scale and writes the question for Settings or Records. The
    /// isReset flags stop Update from re-showing the panel behind the popup. For any other level0
    /// the popup opens with its previous text.
    /// </summary>
    void ResetInfo(ButtonEventArgs args)
    {
        PopUpReset.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        switch (level0)
        {
            case Level0.Settings:
                PopUpResetText.text = "Are you Sure ?\n\nDo you want to reset settings ?";
                isResetGameWin = true;
                Settings.SetActive(false);
                break;

            case Level0.Records:
                PopUpResetText.text = "Are you Sure ?\n\nDo you want to reset highscores ?";
                TopScore.SetActive(false);
                isResetScoreWin = true;
                break;
        }

        PopUpReset.SetActive(true);

        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "ResetInfo";
    }

    /// <summary>
    /// Waits one GameEngine.Wait(0) step before acting on "Cancel" or "Proceed". Clearing
    /// isResetGameWin or isResetScoreWin lets Update re-show Settings or TopScore.
    /// </summary>
    IEnumerator ResetButtons(ButtonEventArgs args)
    {
        yield return StartCoroutine(IxlaVel.Gaming.Engine.GameEngine.Wait(0f));
        switch (args.Data)
        {
            case "Cancel":
                if (level0 == Level0.Settings)
                {
                    isResetGameWin = false;
                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Settings";
                }
                else if (level0 == Level0.Records)
                {
                    isResetScoreWin = false;
                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "HighScore";
                }
                break;

            case "Proceed":

                if (level0 == Level0.Settings)
                {
                    // Every player lock is shown again except index 0, which stays open.
                    for (i = 0; i < TPlayersSeleWindows.Length; i++)
                    {
                        lockForPlayer[i].renderer.enabled = true;
                    }
                    
                    lockForPlayer[0].renderer.enabled = false;

                    // Entries from index 1 onward are set back to their unzoomed scale with zoom
                    // off. The selected entry is zoomed again by SetSelections below.
                    for (i = 1; i < TSeleAvaiTrucks.Length; i++)
                    {
                        TSeleAvaiTrucks[i].localScale = new Vector3(4.7f, 3f, 0.5f);

                        TSeleAvaiTrucks[i].GetComponent<SelZoom>().IsZoom = false;

                    }

                    for (i = 1; i < TPlayersSeleWindows.Length; i++)
                    {
                        TPlayersSeleWindows[i].localScale = new Vector3(4.7f, 3f, 1.0f);

                        TPlayersSeleWindows[i].GetComponent<SelZoom>().IsZoom = false;
                    }
                    
                    // SetSelections runs after the reset so both carousels snap to the numbers the
                    // reset leaves. The SelectScrollObj calls then run one pass each, updating the
                    // help dots and the lerp.
                    Singleton<GS>.Me.ResetSettings();
                    Singleton<PGS>.Me.SavePlayerPreferences();

                    SetSelections();
                    SelectScrollObj(sgPlayers, rectCamSelection);
                    SelectScrollObj(sgTruck, rectCamSelection);
                    SelectScrollObj(sgHelp, rectCamHelp, HelpDots, 0.3f, 0.4f);

                    // Acts on whichever group SelectionGroup.CamView names at this point.
                    ShowSelection(0);
                    hSliderSoundFX.SetValue(Singleton<PGS>.Me.PlayerProgress.SFXVolume);
                    hSliderSoundMusic.SetValue(Singleton<PGS>.Me.PlayerProgress.MusicVolume);

                    isResetGameWin = false;

                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Settings";

                }
                else if (level0 == Level0.Records)
                {
                    // After the reset the boards and highscore are read again, so the share button
                    // test uses the cleared data.
                    Singleton<GS>.Me.ResetScore();
                    Singleton<GS>.Me.DisplayHighScore(PlayernameDistance, DistanceText, "cmt2highscores");
                    Singleton<GS>.Me.DisplayHighScore(PlayernameTCCoin, TCCoinText, "cmt2CollectedCoins");
                    Singleton<GS>.Me.DisplayHighScore(PlayernameSRCoin, SRCoinText, "cmt2CoinsInOneRun");
                    Singleton<PGS>.Me.PlayerProgress.LocalLeaderboards.GetScores("cmt2highscores", out highscore);
					
					if(highscore[0].Length <=0)
						ShareOn.SetActive(false);
						
                    isResetScoreWin = false;
                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "HighScore";
                }
                break;
        }
    }
    /// <summary>
    /// Toggles SFX or music on "FX" or "Music"; any other data changes nothing but still calls
    /// SavePlayerPreferences. The off lines follow on the next Settings frame.
    /// </summary>
    void SoundOnOff(ButtonEventArgs args)
    {
        switch (args.Data)
        {
            case "FX":
                Singleton<PGS>.Me.PlayerProgress.IsSFX = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
                break;

            case "Music":
                Singleton<PGS>.Me.PlayerProgress.IsMusic = !Singleton<PGS>.Me.PlayerProgress.IsMusic;
                MenuAnimSound.audio.mute = !Singleton<PGS>.Me.PlayerProgress.IsMusic;
                break;
        }
        Singleton<PGS>.Me.SavePlayerPreferences();
    }

    void ChangeControl(ButtonEventArgs args)
    {
        MyDebug.Log("Control setting changed to: " + args.Data);

        float ctrlX = 0f;
        // Matches "tilt" or "swipe" in any letter case. Any other value changes no setting and
        // puts the tick at x 0.
        switch (args.Data.ToLower())
        {
            case "tilt":
                ctrlX = 0.78f;
                Singleton<PGS>.Me.PlayerProgress.Controls = ControlStyle.Accelerometer;
                Singleton<PGS>.Me.SavePlayerPreferences();
                break;

            case "swipe":
                ctrlX = -2.75f;
                Singleton<PGS>.Me.PlayerProgress.Controls = ControlStyle.Swipe;
                Singleton<PGS>.Me.SavePlayerPreferences();
                break;
        }
        ControlTick.transform.localPosition = new Vector3(ctrlX, ControlTick.transform.localPosition.y, ControlTick.transform.localPosition.z);
    }

    /// <summary>
    /// Closes the popup after a purchase and clears the setup flag of the open screen, so Update
    /// rebuilds it with the new unlock state.
    /// </summary>
    void PurchaseDone(ButtonEventArgs args)
    {
        MyDebug.Log("Purchase Done Button Clicked " + '\n' + level0 + '\n' + level1);

        switch (level0)
        {
            case Level0.Play:
				
                switch (level1)
                {
                    case Level1.PlayerSelection:

                        PopupInternetCheck.SetActive(false);
                        isSetPlayerSelection = false;
                        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "PlayerSelection";
                        break;
                    case Level1.TruckSelection:

                        PopupInternetCheck.SetActive(false);
                        isSetTruckSelection = false;
                        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "TruckSelection";
                        break;
                }
                Coins.SetActive(true);
                break;
            case Level0.Store:
			    Store.SetActive(true);
                PopupInternetCheck.SetActive(false);
                isSetStore = false;
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Store";
                Coins.SetActive(true);
                break;
        }
    }

    void BackButton(ButtonEventArgs args)
    {
        // args.Data, lowercased, names the screen being left. Each case restores panels,
        // level0/level1 and GameEngine.CurrentLayer for the screen it returns to.
        switch (args.Data.ToLower())
        {
            case "playerselection":
                SelectionPlayer.SetActive(false);
                CommonUIPlayers.SetActive(false);

                SelectionTruck.SetActive(false);
                CommonUITrucks.SetActive(false);

                MainMenu.SetActive(true);

                level0 = Level0.None;
                level1 = Level1.None;

                isSetPlayerSelection = false;
                isResetGameWin = false;
                isResetScoreWin = false;

                Coins.SetActive(false);
                CashPlayText.SetActive(false);
                MissionButton.SetActive(false);
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";


                break;
            // Both isSet flags are cleared, so the next Play frame re-activates the player screen
            // and runs PlayerSelectionUI.
            case "truckselection":
                SelectionTruck.SetActive(false);
                CommonUITrucks.SetActive(false);
                RunButton.SetActive(false);

                isSetTruckSelection = false;
                isSetPlayerSelection = false;
                level1 = Level1.PlayerSelection;

                Singleton<PGS>.Me.SavePlayerPreferences();
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "PlayerSelection";
                Coins.SetActive(true);
                SelectionGroup.CamView = SelectionGroup.CameraView.Players;
                if (IxlaVel.Gaming.Engine.GameEngine.CurrentLayer == "PlayerSelection")
                {

                    // The mission button shows only for players 0 to 2, the ones with a mission
                    // set in SetMissiontextures.
                    switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
                    {
                        case 0:
                            MissionButton.SetActive(true);
                            break;
                        case 1:
                            MissionButton.SetActive(true);
                            break;
                        case 2:
                            MissionButton.SetActive(true);
                            break;
                        default:
                            MissionButton.SetActive(false);
                            break;
                    }
                }


                ShowSelection(0);


                break;
            case "help":
                MainMenu.SetActive(true);
                Help.SetActive(false);
                level0 = Level0.None;

                Coins.SetActive(false);
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";


                break;
            case "setting":
                Singleton<PGS>.Me.SavePlayerPreferences();
                Settings.SetActive(false);
                MainMenu.SetActive(true);
                level0 = Level0.None;
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";
                Coins.SetActive(false);

                break;
            case "store":


                // Returns to where the Store was opened from, then clears both origin flags.
                isSetStore = false;
                if (isStoreFromPlayer)
                {
                    level0 = Level0.Play;

                    isSetTruckSelection = false;
                    isSetPlayerSelection = false;

                    CommonUIPlayers.SetActive(true);
                    CommonUIPlayers.SetActive(true);
                    SelectionPlayer.SetActive(true);
                    level1 = Level1.PlayerSelection;

                    Singleton<PGS>.Me.SavePlayerPreferences();
                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "PlayerSelection";
                    Coins.SetActive(true);

                    SelectionGroup.CamView = SelectionGroup.CameraView.Players;
                    ShowSelection(0);
					

                }
                else if (isStoreFromTruck)
                {
                    CommonUIPlayers.SetActive(false);
                    SelectionPlayer.SetActive(false);
					
                    level0 = Level0.Play;
					
                    SelectionTruck.SetActive(true);
                    CommonUITrucks.SetActive(true);
					
                    TruckSelectionUI();
                    Coins.SetActive(true);
                    level1 = Level1.TruckSelection;

                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "TruckSelection";

                    SelectionGroup.CamView = SelectionGroup.CameraView.Trucks;
					
					SetSelections();
                }
                else
                {
                    MainMenu.SetActive(true);
                    level0 = Level0.None;
                    IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";
                    Coins.SetActive(false);
                }

                Store.SetActive(false);

                isStoreFromPlayer = false;
                isStoreFromTruck = false;

                break;
            case "highscore":

                TopScore.SetActive(false);
                MainMenu.SetActive(true);
                level0 = Level0.None;
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainMenu";
                Coins.SetActive(false);
                break;
            // The player screen was hidden by OpenMissions. Clearing isSetPlayerSelection makes
            // Update activate it again.
            case "mission":

                RunButton.SetActive(false);

                MissionScreen.SetActive(false);

                isSetTruckSelection = false;
                isSetPlayerSelection = false;
                level1 = Level1.PlayerSelection;
                Singleton<PGS>.Me.SavePlayerPreferences();
                IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "PlayerSelection";

                Coins.SetActive(true);
                SelectionGroup.CamView = SelectionGroup.CameraView.Players;
                ShowSelection(0);
                break;
        }
    }

    #endregion

    #region TruckSelection

    /// <summary>
    /// Hides the lock and the get button of each unlocked truck, but never shows them again. The
    /// watch-video button is shown only when the current truck is one of 1 to 4 and is locked;
    /// ShowSelection repeats that test on each move.
    /// </summary>
    void TruckSelectionUI()
    {

        if (Singleton<PGS>.Me.PlayerProgress.BlueFireUnlocked)
        {
            lockForTruck[0].SetActive(false);
            TTruckGetButoon[0].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.ZonkerUnlocked)
        {
            lockForTruck[1].SetActive(false);
            TTruckGetButoon[1].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.DragonSwordUnlocked)
        {
            lockForTruck[2].SetActive(false);
            TTruckGetButoon[2].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.BullDogUnlocked)
        {
            lockForTruck[3].SetActive(false);
            TTruckGetButoon[3].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.RedOptimusUnlocked)
        {
            lockForTruck[4].SetActive(false);
            TTruckGetButoon[4].gameObject.SetActive(false);
        }

		switch(Singleton<PGS>.Me.PlayerProgress.TruckNumber)
		{
		case 1:
			if(!Singleton<PGS>.Me.PlayerProgress.ZonkerUnlocked)
				WatchVideoButton.SetActive(true);
			else
				WatchVideoButton.SetActive(false);
				break;
		case 2:
			if(!Singleton<PGS>.Me.PlayerProgress.DragonSwordUnlocked)
				WatchVideoButton.SetActive(true);
			else
				WatchVideoButton.SetActive(false);
				break;
		case 3:
			if(!Singleton<PGS>.Me.PlayerProgress.BullDogUnlocked)
				WatchVideoButton.SetActive(true);
			else
				WatchVideoButton.SetActive(false);
			
				break;
		case 4:
			if(!Singleton<PGS>.Me.PlayerProgress.RedOptimusUnlocked)
				WatchVideoButton.SetActive(true);
			else
				WatchVideoButton.SetActive(false);
				break;
		default:
					WatchVideoButton.SetActive(false);
		break;
		}
     }

    #endregion

    #region PlayerSelection

    /// <summary>
    /// Colors and unlocks windows 1 to 3 when their flags are set; window 4's lock and button
    /// follow NatashaUnlocked both ways. SetGetPurchased acts only when level0 is Store.
    /// </summary>
    void PlayerSelectionUI()
    {

        if (Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked)
        {
            TPlayersSeleWindows[1].renderer.material = _materialPlayersColor[1];
            lockForPlayer[1].SetActive(false);
            TPlayersGetButoon[1].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked)
        {
            TPlayersSeleWindows[2].renderer.material = _materialPlayersColor[2];
            lockForPlayer[2].SetActive(false);
            TPlayersGetButoon[2].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.LilyUnlocked)
        {
            TPlayersSeleWindows[3].renderer.material = _materialPlayersColor[3];
            lockForPlayer[3].SetActive(false);

            TPlayersGetButoon[3].gameObject.SetActive(false);
        }
        if (Singleton<PGS>.Me.PlayerProgress.NatashaUnlocked)
        {
            TPlayersSeleWindows[4].renderer.material = _materialPlayersColor[4];
            lockForPlayer[4].SetActive(false);
            TPlayersGetButoon[4].gameObject.SetActive(false);
        }
	
        else
        {
            lockForPlayer[4].SetActive(true);
            TPlayersGetButoon[4].gameObject.SetActive(true);
        }

        SetGetPurchased(0, Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked);
        SetGetPurchased(1, Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked);
        SetGetPurchased(2, Singleton<PGS>.Me.PlayerProgress.LilyUnlocked);
    }

    /// <summary>
    /// Item 0 works the other way round from the rest. For example, (0, false) disables button 0,
    /// while (2, true) disables button 2 because the item is already owned.
    /// </summary>
    void SetGetPurchased(int storeItemNo, bool storeItemStatus)
    {
        if (level0 == Level0.Store)
        {
            if (storeItemNo != 0)
            {
                 StoreButton[storeItemNo].IsDisabled = storeItemStatus;
            }
            else
            {
                StoreButton[storeItemNo].IsDisabled = !storeItemStatus;
            }
        }
    }
    #endregion

    #region Functions

    /// <summary>
    /// Snaps each carousel to the saved selection. Index counts from the end: with 5 slots,
    /// TruckNumber 1 gives Index 5 - 2 = 3, and script 5 - 3 - 1 = 1 is zoomed. Help starts on its
    /// last index, which is page 0.
    /// </summary>
    void SetSelections()
    {
		
		// TruckNumber 5 is turned back into LastTruckNumber here, so the index computed next stays
		// inside LerpPos.
		if(Singleton<PGS>.Me.PlayerProgress.TruckNumber == 5)
			Singleton<PGS>.Me.PlayerProgress.TruckNumber = Singleton<PGS>.Me.PlayerProgress.LastTruckNumber;

        sgTruck.Index = sgTruck.LerpPos.Length - (Singleton<PGS>.Me.PlayerProgress.TruckNumber + 1);
		
        sgTruck.Scripts[sgTruck.ChildrenObj.Length - sgTruck.Index - 1].IsZoom = true;
        sgTruck.Scripts[sgTruck.ChildrenObj.Length - sgTruck.Index - 1].enabled = true;
		sgTruck.Group.position = sgTruck.LerpPos[sgTruck.Index];

        sgPlayers.Index = sgPlayers.LerpPos.Length - (Singleton<PGS>.Me.PlayerProgress.PlayerNumber + 1);
        sgPlayers.Scripts[sgPlayers.ChildrenObj.Length - sgPlayers.Index - 1].IsZoom = true;
        sgPlayers.Scripts[sgPlayers.ChildrenObj.Length - sgPlayers.Index - 1].enabled = true;
        sgPlayers.Group.position = sgPlayers.LerpPos[sgPlayers.Index];

        sgHelp.Index = sgHelp.LerpPos.Length - 1;
        sgHelp.Group.position = sgHelp.LerpPos[sgHelp.Index];
		
		
		// The mission button is changed only while the layer is "PlayerSelection".
		if (IxlaVel.Gaming.Engine.GameEngine.CurrentLayer == "PlayerSelection")
        {
          
            switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
            {
                case 0:
                    MissionButton.SetActive(true);
                    break;
                case 1:
                    MissionButton.SetActive(true);
                    break;
                case 2:
                    MissionButton.SetActive(true);
                    break;
                default:
                    MissionButton.SetActive(false);
                    break;
            }
        }
    }

    void SelectScrollObj(SelectionGroup seleGroup, Rect selectionRect)
    {
        SelectScrollObj(seleGroup, selectionRect, null, 0f, 0f);
    }

    /// <summary>
    /// While the point is held inside selectionRect, the group follows the drag. On release inside
    /// it, the last held frame's delta decides the swipe, then the dots update and the group eases
    /// toward LerpPos[Index].
    /// </summary>
    void SelectScrollObj(SelectionGroup seleGroup, Rect selectionRect, GameObject[] dotArray, float smallDot, float bigDot)
    {
        if (selectionRect.Contains(posTchDown))
        {
            Vector3 tempPos = seleGroup.Group.position;

            // The first held frame gives 0 because mPrev is INVALID_TOUCH. For example, a 40-pixel
            // move at deltaTime 0.016 shifts the group 40 × 0.016 × 0.5 = 0.32 units.
            tchXDelta = (posTchDown.x - ((mPrev == INVALID_TOUCH) ? posTchDown.x : mPrev));
            tchMoveSpeed = tchXDelta * Time.deltaTime * TOUCHED_SPEED;
            tempPos.x += tchMoveSpeed;

            seleGroup.Group.position = tempPos;
            mPrev = posTchDown.x;
        }
        else
        {
            mPrev = INVALID_TOUCH;
        }
        // Releasing inside the rect with a final-frame move of at least one pixel counts as a
        // swipe. A leftward move goes to the next item and a rightward move goes back, each within
        // the index bounds.
        float Touched_Limit = 1f;
        if (selectionRect.Contains(posTchUp))
        {
            if (tchXDelta <= -Touched_Limit && seleGroup.Index>0)
            {
                _SFXController.AudioPlaySFX(1);

                // ShowSelection picks its group from SelectionGroup.CamView, not from seleGroup,
                // so CamView must name the group being scrolled.
                ShowSelection(1);
            }
            else if (tchXDelta >= Touched_Limit && seleGroup.Index<seleGroup.LerpPos.Length-1)
            {
                _SFXController.AudioPlaySFX(1);

                ShowSelection(-1);
            }
        }

        if (dotArray != null)
        {
            for (int i = 0; i < dotArray.Length; i++)
            {
                // Dots run opposite to Index: dot i is large when Length - 1 - i equals Index.
                if (dotArray.Length - 1 - i == seleGroup.Index)
                {
                    dotArray[i].transform.localScale = new Vector3(bigDot, bigDot, bigDot);
                }
                else
                {
                    dotArray[i].transform.localScale = new Vector3(smallDot, smallDot, smallDot);
                }
            }
        }

        Vector3 temp2 = seleGroup.Group.position;
        // Eases toward the slot each frame until within 0.0001. For example, 2 units away at
        // deltaTime 0.02 with smooth 5, it moves 10%, or 0.2 units.
        if (Mathf.Abs(temp2.x - seleGroup.LerpPos[seleGroup.Index].x) > 0.0001f)
        {
            temp2.x = Mathf.Lerp(temp2.x, seleGroup.LerpPos[seleGroup.Index].x, Time.deltaTime * smooth);
            seleGroup.Group.position = temp2;
        }
    }

    /// <summary>
    /// Steps one entry and moves the zoom. isNext 1 lowers Index, which is the next item; -1 raises
    /// it; 0 or a step past either end does nothing. For example, with 5 entries and Index 3,
    /// indexTemp 1 unzooms and entry 2 zooms.
    /// </summary>
    void disp(SelectionGroup sg, int isNext)
    {
        int indexTemp = sg.ChildrenObj.Length - sg.Index - 1;

        if ((isNext == 1) && (sg.Index != 0))
        {
            if (sg.Scripts[indexTemp] != null)
            {
                sg.Scripts[indexTemp].IsZoom = false;
                sg.Scripts[indexTemp].enabled = true;
            }

            sg.Index -= 1;
            indexTemp++;
            if (sg.Scripts[indexTemp] != null)
            {
                sg.Scripts[indexTemp].IsZoom = true;
                sg.Scripts[indexTemp].enabled = true;
            }
        }
        else if ((isNext == -1) && (sg.Index != sg.LerpPos.Length - 1))
        {
            if (sg.Scripts[indexTemp] != null)
            {
                sg.Scripts[indexTemp].IsZoom = false;
                sg.Scripts[indexTemp].enabled = true;
            }

            sg.Index += 1;
            indexTemp--;
            if (sg.Scripts[indexTemp] != null)
            {
                sg.Scripts[indexTemp].IsZoom = true;
                sg.Scripts[indexTemp].enabled = true;
            }
        }
    }

    /// <summary>
    /// For trucks and players, Index is first recomputed from the saved number, disp steps it, and
    /// the number is read back. For example, TruckNumber 2 with 5 slots gives Index 2; a step of 1
    /// makes Index 1 and TruckNumber 3. Materials, unlock text and buttons then follow the new
    /// number.
    /// </summary>
    void ShowSelection(int isNext)
    {
        switch (SelectionGroup.CamView)
        {
            case SelectionGroup.CameraView.HelpScreen:
                disp(sgHelp, isNext);
                break;

            case SelectionGroup.CameraView.Trucks:
			
				if(Singleton<PGS>.Me.PlayerProgress.TruckNumber == 5)
					Singleton<PGS>.Me.PlayerProgress.TruckNumber = Singleton<PGS>.Me.PlayerProgress.LastTruckNumber;
				
				
				sgTruck.Index = sgTruck.LerpPos.Length - (Singleton<PGS>.Me.PlayerProgress.TruckNumber + 1);
                disp(sgTruck, isNext);
                // The saved number can point at a locked entry. Run or Next is disabled for it,
                // and the Next and Run handlers check unlock flags again.
                Singleton<PGS>.Me.PlayerProgress.TruckNumber = sgTruck.LerpPos.Length - sgTruck.Index - 1;
                for (k = 0; k < TSeleAvaiTrucks.Length; k++)
                {
                    if (Singleton<PGS>.Me.PlayerProgress.TruckNumber == k)
                    {
                        TSeleAvaiTrucks[Singleton<PGS>.Me.PlayerProgress.TruckNumber].renderer.material = _materialTrucksColor[Singleton<PGS>.Me.PlayerProgress.TruckNumber];
                    }
                    else
                    {
                        TSeleAvaiTrucks[k].renderer.material = _materialTrucksBW[k];
                    }
                }
                UnlockTruckText.text = string.Empty;
                RunButton.SetActive(true);
                // TruckNumber 0 always allows Run. Trucks 1 to 4 disable it and show the price
                // text while locked. Any other number leaves Run as it was.
                switch (Singleton<PGS>.Me.PlayerProgress.TruckNumber)
                {
                    case 0:
                        RunButton.GetComponent<Button>().IsDisabled = false;
                        break;
                    case 1:
                        if (!Singleton<PGS>.Me.PlayerProgress.ZonkerUnlocked)
                        {
                            UnlockTruckText.text = "Unlock Zonker for " + 1000.ToString() + " Coins";
                            RunButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            RunButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 2:
                        if (!Singleton<PGS>.Me.PlayerProgress.DragonSwordUnlocked)
                        {
                            UnlockTruckText.text = "Unlock Dragon Sword for " + 1500.ToString() + " Coins";
                            RunButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            RunButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 3:
                        if (!Singleton<PGS>.Me.PlayerProgress.BullDogUnlocked)
                        {
                            UnlockTruckText.text = "Unlock Bull Dog for " + 2500.ToString() + " Coins";
                            RunButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            RunButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 4:
                        if (!Singleton<PGS>.Me.PlayerProgress.RedOptimusUnlocked)
                        {
                            UnlockTruckText.text = "Unlock Red Optimus for " + 5000.ToString() + " Coins";
                            RunButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            RunButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                }
				
				switch(Singleton<PGS>.Me.PlayerProgress.TruckNumber)
				{
				case 1:
					if(!Singleton<PGS>.Me.PlayerProgress.ZonkerUnlocked)
						WatchVideoButton.SetActive(true);
					else
						WatchVideoButton.SetActive(false);
						break;
				case 2:
					if(!Singleton<PGS>.Me.PlayerProgress.DragonSwordUnlocked)
						WatchVideoButton.SetActive(true);
					else
						WatchVideoButton.SetActive(false);
						break;
				case 3:
					if(!Singleton<PGS>.Me.PlayerProgress.BullDogUnlocked)
						WatchVideoButton.SetActive(true);
					else
						WatchVideoButton.SetActive(false);
						break;
				case 4:
					if(!Singleton<PGS>.Me.PlayerProgress.RedOptimusUnlocked)
						WatchVideoButton.SetActive(true);
					else
						WatchVideoButton.SetActive(false);
						break;
				default:
					WatchVideoButton.SetActive(false);
				break;
				}
				
                break;

            case SelectionGroup.CameraView.Players:
                // Same index mapping as for trucks: PlayerNumber 1 with 5 slots gives Index 3.
                sgPlayers.Index = sgPlayers.LerpPos.Length - (Singleton<PGS>.Me.PlayerProgress.PlayerNumber + 1);
                disp(sgPlayers, isNext);
                Singleton<PGS>.Me.PlayerProgress.PlayerNumber = sgPlayers.LerpPos.Length - sgPlayers.Index - 1;
                if (IxlaVel.Gaming.Engine.GameEngine.CurrentLayer == "PlayerSelection")
                {

                    switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
                    {
                        case 0:
                            MissionButton.SetActive(true);
                            break;
                        case 1:
                            MissionButton.SetActive(true);
                            break;
                        case 2:
                            MissionButton.SetActive(true);
                            break;
                        default:
                            MissionButton.SetActive(false);
                            break;
                    }
                }
                for (k = 0; k < TPlayersSeleWindows.Length; k++)
                {
                    if (Singleton<PGS>.Me.PlayerProgress.PlayerNumber == k)
                    {
                        TPlayersSeleWindows[Singleton<PGS>.Me.PlayerProgress.PlayerNumber].renderer.material = _materialPlayersColor[Singleton<PGS>.Me.PlayerProgress.PlayerNumber];
                    }
                    else
                    {
                        TPlayersSeleWindows[k].renderer.material = _materialPlayersBW[k];
                    }
                }
                UnlockPlayerText.text = string.Empty;
                // Players 0 to 3 use Next, which leads to the truck screen; player 4 uses Run,
                // which starts the game directly. Each is disabled while the character is locked.
                switch (Singleton<PGS>.Me.PlayerProgress.PlayerNumber)
                {
                    case 0:
                        NextButton.SetActive(true);
                        RunButton.SetActive(false);
                        NextButton.GetComponent<Button>().IsDisabled = false;
                        break;
                    case 1:
                        NextButton.SetActive(true);
                        RunButton.SetActive(false);
                        if (!Singleton<PGS>.Me.PlayerProgress.BrukeUnlocked)
                        {
                            UnlockPlayerText.text = "Unlock Bruke Cave for " + 5000.ToString() + " Coins";
                            NextButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            NextButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 2:
                        NextButton.SetActive(true);
                        RunButton.SetActive(false);
                        if (!Singleton<PGS>.Me.PlayerProgress.AnnaUnlocked)
                        {
                            UnlockPlayerText.text = "Unlock Anna Korna for " + 10000.ToString() + " Coins";
                            NextButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            NextButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 3:
                        NextButton.SetActive(true);
                        RunButton.SetActive(false);
                        if (!Singleton<PGS>.Me.PlayerProgress.LilyUnlocked)
                        {
                            UnlockPlayerText.text = "Unlock Lily Hook for " + 15000.ToString() + " Coins";
                            NextButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            NextButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                    case 4:
                        NextButton.SetActive(false);
                        RunButton.SetActive(true);
                        MyDebug.Log(Singleton<PGS>.Me.PlayerProgress.NatashaUnlocked);
                        if (!Singleton<PGS>.Me.PlayerProgress.NatashaUnlocked)
                        {
                            UnlockPlayerText.text = "Sign up / Log in to unveil the new character \"Natasha\"";
                            RunButton.GetComponent<Button>().IsDisabled = true;
                        }
                        else
                        {
                            RunButton.GetComponent<Button>().IsDisabled = false;
                        }
                        break;
                }
                break;
        }
    }

    #region Show Message Boxes

    /// <summary>
    /// Defaults: the OK button is shown and the cause image is hidden.
    /// </summary>
    void ShowMsgBox(string message)
    {
        ShowMsgBox(message, true, false);
    }

    void ShowMsgBox(string message, bool showOkButton)
    {
        ShowMsgBox(message, showOkButton, false);
    }

    /// <summary>
    /// Saves the layer for MsgBox to restore, then hides the panel of the open screen and sets its
    /// isSet or isReset flag so Update does not re-show it. Play, Settings and Help panels are left
    /// as they are.
    /// </summary>
    void ShowMsgBox(string message, bool showOkButton, bool showCauseImage)
    {
        lastLayer = IxlaVel.Gaming.Engine.GameEngine.CurrentLayer;
        Coins.SetActive(false);
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "MsgBox";

        switch (level0)
        {
            case Level0.Store:
                isSetStore = true;
                Store.SetActive(false);
                break;
            case Level0.Records:
                isResetScoreWin = true;
                TopScore.SetActive(false);
                break;
            case Level0.None:
                MainMenu.SetActive(false);
                break;
        }
        InternetMsgText.text = message;
        PopupInternetCheck.SetActive(true);
        PopupInternetCheck.GetComponent<PopUpEffect>().IsZoomIn = true;
        PopupInternetCheck.GetComponent<PopUpEffect>().IsZoomOut = false;
        InternetCausImage.gameObject.SetActive(showCauseImage);
        InternetOKButton.gameObject.SetActive(showOkButton);
    }
    /// <summary>
    /// Closes the popup. Only "ok", in any letter case, re-shows panels or clears flags by level0,
    /// but every call restores the layer saved by the last ShowMsgBox.
    /// </summary>
    void MsgBox(ButtonEventArgs args)
    {
        PopupInternetCheck.SetActive(false);
        if (args.Data.ToLower() == "ok")
        {
            switch (level0)
            {
                case Level0.Store:
                    isSetStore = false;
                    Coins.SetActive(true);
                    break;
                case Level0.Records:
                    isResetScoreWin = false;
                    break;
                case Level0.None:
                    MainMenu.SetActive(true);
                    break;
                case Level0.Play:
                    switch (level1)
                    {
                        case Level1.PlayerSelection:
                            Coins.SetActive(true);
                            // Clearing the setup flag makes Update re-activate the selection
                            // screen that IAPPurchase hid, with the new unlock state.
                            isSetPlayerSelection = false;
                            break;
                        case Level1.TruckSelection:
                            Coins.SetActive(true);
                            isSetTruckSelection = false;
                            break;
                    }
                    break;
            }
        }
        IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = lastLayer;
    }
    #endregion
    #endregion

}
