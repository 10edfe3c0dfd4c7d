/*
 * Drives the player's truck through one run: Awake and Start look up scene objects, sounds and UI,
 * and reset the shared static state. Update turns taps, swipes or device tilt into jumps, lane
 * changes and steering, runs the pause menu, tutorial prompts and the coin-bought nitro, shield
 * and health powers, and fills the end screen. FixedUpdate moves the truck forward, turns
 * travelled distance into the score and raises difficulty. OnTriggerEnter runs as a coroutine that
 * sorts each collider by tag into pickups, breakable obstacles and damaging hits, then plays
 * either a short crash camera with flicker invulnerability or the final arrest sequence. Power-ups
 * move through status enums that Update advances about one state per frame, and taps are matched
 * against screen rects that GetRects fills while GameEngine.CurrentLayer decides which UI layer
 * reacts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using UnityEngine.Cloud.Analytics;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Business;

/// <summary>
/// Unity calls Awake once, then Start, then Update every frame and FixedUpdate every physics step;
/// much of the state below is shared between these callbacks and the OnTriggerEnter coroutine, so
/// the order in which they set and clear flags matters.
/// </summary>
public class PlayerTruck : MonoBehaviour
{

    /// <summary>
    /// Value posTch takes on every frame without a new mouse press, so the rect hit tests in Update
    /// see a press only on the frame it begins and cannot fire again while the button is held.
    /// </summary>
    private readonly Vector2 vInvalid = new Vector2(0, 0);
    /// <summary>
    /// Seconds the flicker invulnerability after a hit lasts; Update counts fRevokeStartTimer up to
    /// this and then calls StopRevokeAnimation to show every renderer again.
    /// </summary>
    public const float REVOKE_END_TIME = 2f;
    /// <summary>
    /// Seconds a nitro or shield activation runs, and the seconds each magnet or coin-multiplier
    /// pickup adds to its running total in magnetTime or coinTime.
    /// </summary>
    public const float POWER_DURATION = 10.0f;
    public const float TRACK_CHANGE_SPEED = 0.5f;
    public const float TRUCK_ROT_ANGLE = 10f;
    /// <summary>
    /// Flame objects shown while NitroStatusInfo is Running and hidden when it reaches FOV.
    /// </summary>
    public GameObject Nitro1;
    public GameObject Nitro2;
    /// <summary>
    /// Its FXAnimation Flag is set whenever nitro or shield is bought.
    /// </summary>
    public GameObject FXPowerUse;
    /// <summary>
    /// Magnet effect whose FXAnimation gets the total magnetTime as PowerDuration when a magnet is
    /// collected; its Flag is cleared when the magnet ends or a damaging hit occurs.
    /// </summary>
    public GameObject FXMagnetPower;
    /// <summary>
    /// Shield model, activated when the shield is bought and hidden when ShieldStatusInfo reaches
    /// Finished.
    /// </summary>
    public GameObject TruckShield;

    /// <summary>
    /// Recomputed at the end of every unpaused Update as TruckCurrentSpeed times 0.0445, for
    /// example 80 gives 3.56 and nitro's 160 gives 7.12.
    /// </summary>
    public static float TrainSpeed;

    /// <summary>
    /// Lives left in this run: Start sets it to MaxLife, most damaging hits subtract one, train and
    /// mine hits set it straight to 0, and the health power adds one back.
    /// </summary>
    public static int Health;
    /// <summary>
    /// Mute toggle for the whole run; unlike most statics here Start does not reset it, so it keeps
    /// its value when the scene is reloaded by Restart.
    /// </summary>
    public static bool IsSound = true;
    /// <summary>
    /// Forward speed in units per second used by FixedUpdate; GetTruckSpeed sets it from the
    /// difficulty band, and buying nitro doubles it until the power ends.
    /// </summary>
    public static int TruckCurrentSpeed;
    public static bool IsStartAnimPlaying;
    /// <summary>
    /// Set when the final hit starts the arrest animation; it stops FixedUpdate moving the truck,
    /// makes OnTriggerEnter ignore further colliders and keeps Update in its game-end block.
    /// </summary>
    public static bool IsEndAnimPlaying;
    public static bool IsFadeIn;
    public static bool IsFadeOut;
    /// <summary>
    /// True while a crash is being played out in OnTriggerEnter; it halts most of Update,
    /// FixedUpdate's movement and new trigger handling, and makes GetTruckSpeed leave the speed
    /// unchanged.
    /// </summary>
    public static bool IsCarCollision;
    public static bool IsDiffChanged;
    /// <summary>
    /// Set and cleared only through PlayPauseSounds when the pause menu opens or closes; Update
    /// returns early while it is set.
    /// </summary>
    public static bool IsGamePaused;
    /// <summary>
    /// Raised on the final hit and cleared once Update has filled in the score panel, so that panel
    /// setup runs a single time per run.
    /// </summary>
    public static bool IsGameOverScreen;

    /// <summary>
    /// Power-up states shared as statics; Start puts each back to its idle value because a reloaded
    /// scene would otherwise inherit the previous run's states.
    /// </summary>
    public static CoinMultiplierStatus CoinXStatusInfo;
    public static MagnetStatus MagnetStatusInfo;
    public static NitroStatus NitroStatusInfo;
    public static ShieldStatus ShieldStatusInfo;
    public static HealthStatus HealthStatusInfo;

    /// <summary>
    /// While IsObstacleHelpStarts is set and IsObstacleTap is not, any touch makes Update post
    /// CloseObstacleHelp; neither flag is assigned in this class.
    /// </summary>
    public static bool IsObstacleHelpStarts;
    public static bool IsObstacleTap;

    /// <summary>
    /// Raised when the truck runs over a spike strip; this class never clears it.
    /// </summary>
    public static bool IsSpikeHit;
    public static bool IsSpikeActive;

    TextMesh currPlayerName;

    Transform bustedScreen;

    /// <summary>
    /// Index of the explosion camera child used for the next crash cut; it starts at -1 so the
    /// first increment selects child 0, then cycles 0, 1, 2.
    /// </summary>
    int rndCamNum = -1;
    GameObject helpCoin;
    GameObject helpTapContinue;
    GameObject helpHealth;
    GameObject helpShield;
    GameObject helpNitros;
    GameObject help2x;
    GameObject helpMagnet;
    GameObject helpJump;
    GameObject helpSwipe;
    GameObject helpTilt;
    GameObject helpFinal;

    GameObject submitScoreToCashplay;
    GameObject submitButtonGroup;
    bool isHelpStarts;
    bool isCheckTap;
    /// <summary>
    /// Run distance rounded to two decimals on each physics step; it feeds the on-screen score, the
    /// clean-run and mileage achievements, the leaderboard report and the end message band.
    /// </summary>
    float totalRunDistance;
    /// <summary>
    /// Coins gained in this run only, including multiplier bonuses and the 10-coin random reward;
    /// it is reported to a separate leaderboard when above zero.
    /// </summary>
    float collectedCoinIn1Run;
    /// <summary>
    /// Loop index shared by SetSoundVolumes and SoundButton.
    /// </summary>
    int i;
    /// <summary>
    /// Which child of the police car's second child is shown on a police hit; it is reset to 0 when
    /// it reaches 3, so it cycles through three children.
    /// </summary>
    int camPoliceTruck;
    /// <summary>
    /// Degrees of yaw per unit of sideways tilt in accelerometer steering: 40 while the truck is
    /// inside the road boundary and 20 outside it.
    /// </summary>
    int turnAngle;
    bool isAdDisplayed;
    bool isMessageText;
    /// <summary>
    /// True while the post-crash flicker runs; during it OnTriggerEnter skips all damaging
    /// collisions, just as when the shield is running.
    /// </summary>
    bool isRevoke;
    /// <summary>
    /// The saved music and effects settings read at Start; they are written back to PlayerProgress
    /// on unmute, Restart and MainMenu, so muting during the run does not replace the saved
    /// preference.
    /// </summary>
    bool isBGSound;
    bool isSFXSound;
    float fRevokeStartTimer;
    float flickerReset;
    float gameEndTimer;
    float fMessageTextTimer;
    float nitroPowerStartTimer;
    float shieldPowerStartTimer;
    float magnetPowerStartTimer;
    float coinXPowerStartTimer;
    float roadBoundary;
    float translation;
    /// <summary>
    /// Seconds a night-level lane change waits after starting the turn clip before the sideways
    /// move begins.
    /// </summary>
    float animationWaitTime = 0.125f;
    string collidedObjectTag;
    string collidedObjectName;
    /// <summary>
    /// Multiplier on the frame time used as the Lerp factor in TrackChange; at about 60 frames per
    /// second it closes roughly 10% of the remaining gap each frame.
    /// </summary>
    float swipeSpeed = 6f;
    Button gameCenterObject;
    /// <summary>
    /// Reward codes for GetRandomPower's first ever reward: 2 is the coin multiplier and 4 the
    /// magnet, so that first reward is always a power rather than coins or nothing.
    /// </summary>
    int[] helpPower = new int[] { 2, 4 };

    Quaternion target;
    Vector3 newColliderGoPosCar;
    Vector3 newColliderGoPosTruck;
    Transform carTransform;

    GameObject goBarrelAnim;
    GameObject goBoxAnim;
    GameObject goTyreBunchAnim;
    GameObject goRoadBlockAnim;
    GameObject camBarrelAnim;

    GameObject goMainCamera;
    GameObject gameStartAnim;
    GameObject goGameEndAnimation;
    GameObject goMainCamPoliceLight;
    GameObject goExplosion;
    GameObject goCam;
    GameObject goGameCamGUI;
    GameObject goGamePlayUI;
    GameObject goBustedScreen;
    GameObject gameOverBG;
    GameObject topScore;
    TextMesh dispScore;
    TextMesh dispCoin;

    GameObject follower;

    Transform goNitro;
    Transform goShield;
    Transform goHealth;
    Transform goMagnet;
    Transform go2X;

    Rect rectNitro;
    Rect rectShield;
    Rect rectHealth;

    TextMesh textNitro;
    TextMesh textShield;
    TextMesh textHealth;
    GameObject[] arrSounds;
    GameObject submitScore;

    Rect rectBufferSmall;
    TextMesh tmCurrScore;
    TextMesh tmTotalCoins;
    TextMesh tmScores;
    TextMesh tmPlayernames;
    /// <summary>
    /// Both dictionaries are replaced with new instances before each analytics event, so no keys
    /// carry over from one event to the next.
    /// </summary>
    Dictionary<string, string> flurryDict = new Dictionary<string, string>();
    Dictionary<string, object> unityDict = new Dictionary<string, object>();


    /// <summary>
    /// Screen position of this frame's new mouse press with y flipped to count down from the top
    /// edge, or vInvalid when there is no new press.
    /// </summary>
    Vector2 posTch;

    GameObject goMessageText;

    /// <summary>
    /// Elapsed fractions of the current nitro or shield, magnet and coin-multiplier powers, written
    /// to each button's _CutOff so the button drains from 0 to at most 1.01.
    /// </summary>
    float snStatus, mStatus, xStatus;
    GameObject msg2xCoinCollected;
    GameObject msgHealthImproved;
    GameObject msgHealthNotRequired;
    GameObject msgMagnetCollected;
    GameObject msgNitroNotAvailable;
    GameObject msgNotEnoughCoin;
    GameObject msgShieldNotAvailable;
    Transform soundButton;
    Transform pauseButton;
    Rect rectPauseButton;
    Transform pauseResumeButton;
    GameObject goPauseMenu;
    Rect rectPauseResume;
    Transform pauseRestartButton;
    Rect rectPauseRestart;
    Transform pauseMainMenuButton;
    Rect rectPauseMainMenu;
    /// <summary>
    /// Every renderer under the truck, gathered in Start; the flicker loop and StopRevokeAnimation
    /// switch them all, except FXMagnet, which both keep off.
    /// </summary>
    Renderer[] renderers;

    bool isJumpHelpStarts;
    GameObject helpCar;

    /// <summary>
    /// Total seconds the coin multiplier and magnet have been granted; each pickup adds
    /// POWER_DURATION, so picking one up again while it runs extends it instead of restarting it.
    /// </summary>
    float coinTime;
    float magnetTime;
    TextMesh tmCheckInternetMsg;
    GameObject goPopupCheckInternet;

    int totalSounds;

    /// <summary>
    /// Tilt value that last changed the truck's yaw; newer readings within 0.05 of it are ignored.
    /// </summary>
    float lastYAccValue;
    /// <summary>
    /// Touch-down position and time, compared on touch-up to get the vertical and horizontal
    /// gesture speeds in screen fractions per second.
    /// </summary>
    float lastTouchY;
    float lastTouchX;
    float lastTouchTime;
    float jumpDiff;
    float jumpTimeDiff;
    float swipeDiff;
    float swipeTimeDiff;

    bool isTiltHelp;
    bool isFinalHelpText;
    /// <summary>
    /// Seconds since the last back-look clip on the night level; it triggers one every 300 seconds.
    /// </summary>
    float backLookTime;

    public TrailRenderer PlayerTrail;
    public GameObject HeadLightGroup;

    /// <summary>
    /// Lane change state: TrackChange eases the truck's x toward trackTo while isTrackChange is
    /// set, then clears both; lastPosChange records when each change began.
    /// </summary>
    DateTime lastPosChange;
    bool isTrackChange = false;
    float trackTo;

    public static bool IsGameOver; //This variable is used to disable the Truck to control when game ends
    /// <summary>
    /// Set by any damaging hit; the clean-run achievements at 10, 20 and 30 miles are only granted
    /// while it is still false.
    /// </summary>
    bool IsHitSomething;

    GameObject skidmarks;

    /// <summary>
    /// Raised when the truck hits a train; this class never clears it.
    /// </summary>
    public static bool IsHitTrain;
    public static bool IsTrainActive;
    /// <summary>
    /// Remainder of the displayed distance divided by 3; ChangeDiffculty raises the difficulty when
    /// it is 0.
    /// </summary>
    float difValue;
    /// <summary>
    /// Seconds since the last difficulty change; checks for a new one start only after 2 seconds.
    /// </summary>
    float fLevelChnageTime;
    /// <summary>
    /// Raised when the truck crosses the collider tagged tagMediumDiff and cleared again in Start.
    /// </summary>
    public static bool IsTrainChopper;
    /// <summary>
    /// Reward code picked by GetRandomPower; only 0, 2 and 4 produce a reward.
    /// </summary>
    int randPower;
    /// <summary>
    /// GUI layer active before a message box opened, restored by ICFailedOk when the box is closed.
    /// </summary>
    string lastLayer;

    /// <summary>
    /// Subscribes to button notifications whose names match methods of this class that take
    /// ButtonEventArgs, then caches scene objects and hides most of them. GameObject.Find only
    /// returns active objects, so each lookup must come before that object is deactivated; putting
    /// a SetActive(false) earlier would leave later lookups null.
    /// </summary>
    private void Awake()
    {
        MyDebug.Log("Player Truk Awake Call");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "MainMenu");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "Restart");
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "HighScore");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "SoundButton");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "ICFailedOk");

        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "Submit2CashPlay");


        // Start and the train and mine hits look up children by paths beginning with this name, so
        // the rename must happen here, before Start runs.
        name = "Player_Truck";
        Singleton<GS>.Me.MainTruck = gameObject;
        MyDebug.Log("Finiding Animation Objects");
        //Anim Barrel Collision
        goBarrelAnim = GameObject.Find("0_Barrel_Anim");
        goBoxAnim = GameObject.Find("1_CartoonBox_Anim");
        goTyreBunchAnim = GameObject.Find("0_TyreBunch_Anim");
        goRoadBlockAnim = GameObject.Find("1_RoadBlock_Anim");

        // The four obstacle break animations stay hidden until OnTriggerEnter moves one to a
        // struck obstacle and plays it.
        goBarrelAnim.SetActive(false);
        goBoxAnim.SetActive(false);
        goTyreBunchAnim.SetActive(false);
        goRoadBlockAnim.SetActive(false);

        goGameEndAnimation = GameObject.Find("EndAnimation");
        goGameEndAnimation.SetActive(false);
        goMainCamPoliceLight = GameObject.Find("00_MainCame_Police_Light");

        MyDebug.Log("Finidng Gameplay UI Objects");
        goGamePlayUI = GameObject.Find("GamePlay_UI");
        goGameCamGUI = GameObject.Find("GUICam");

        goHealth = GameObject.Find("GamePlay_UI/01_Health").transform;
        goShield = GameObject.Find("GamePlay_UI/02_Shield").transform;
        goNitro = GameObject.Find("GamePlay_UI/03_Nitro").transform;
        go2X = GameObject.Find("GamePlay_UI/04_2x").transform;
        goMagnet = GameObject.Find("GamePlay_UI/05_Magnet").transform;
        helpCoin = GameObject.Find("HelpUI/01_Coin");
        helpHealth = GameObject.Find("HelpUI/02_Health");
        helpShield = GameObject.Find("HelpUI/03_Shield");
        helpNitros = GameObject.Find("HelpUI/04_Nitro");
        help2x = GameObject.Find("HelpUI/05_2x");
        helpMagnet = GameObject.Find("HelpUI/06_Magnet");
        helpTapContinue = GameObject.Find("HelpUI/08_TapContinue");
        helpJump = GameObject.Find("HelpUI/09_JumpHelp");
        helpSwipe = GameObject.Find("HelpUI/10_SwipeHelp");
        helpTilt = GameObject.Find("HelpUI/10_TiltHelp");
        helpFinal = GameObject.Find("HelpUI/12_FinalHelp");

        GameObject helpObstecle = GameObject.Find("11_ObsteclesHelp");
        CollidorSettings.HelpObstecle = helpObstecle;
        helpObstecle.SetActive(false);
        // The tap-to-continue prompt starts at zero scale so it is invisible until
        // ContinueAnimation grows it.
        helpTapContinue.transform.localScale = new Vector3(0, 0, 0);

        // The help panels are parked off screen (y -5, the coin panel at +5) but left active, so
        // ShowHelp can tween them into view; Update hides them after the player taps.
        helpHealth.transform.localPosition = new Vector3(helpHealth.transform.localPosition.x, -5f, 0f);
        helpShield.transform.localPosition = new Vector3(helpShield.transform.localPosition.x, -5f, 0f);
        helpNitros.transform.localPosition = new Vector3(helpNitros.transform.localPosition.x, -5f, 0f);
        help2x.transform.localPosition = new Vector3(help2x.transform.localPosition.x, -5f, 0f);
        helpMagnet.transform.localPosition = new Vector3(helpMagnet.transform.localPosition.x, -5f, 0f);
        helpCoin.transform.localPosition = new Vector3(helpCoin.transform.localPosition.x, 5f, 0f);


        helpHealth.SetActive(true);
        helpShield.SetActive(true);
        helpNitros.SetActive(true);
        help2x.SetActive(true);
        helpMagnet.SetActive(true);
        helpCoin.SetActive(true);
        helpTapContinue.SetActive(true);

        // Jump, swipe, tilt and final help stay hidden until their own tutorial step shows them.
        helpJump.SetActive(false);
        helpSwipe.SetActive(false);
        helpTilt.SetActive(false);

        helpFinal.SetActive(false);

        goMainCamera = GameObject.Find("Main Camera");
        follower = GameObject.Find("Follower");

        MyDebug.Log("Finding start animation object");
        gameStartAnim = GameObject.Find("Police_Start_Anim");
        // The run begins unpaused with the police intro clip playing; Update waits for the clip to
        // stop before handing the main camera to the follower.
        GameEngine.UnPauseGame();
        gameStartAnim.animation.Play("Take 001");
        IsStartAnimPlaying = true;
    }

    // Use this for initialization
    void Start()
    {
        IsHitSomething = false;
        carTransform = gameObject.transform;
        // The sound controller rides on the camera follower for the run; Restart and MainMenu move
        // it back under 00_ScriptObject_SS before loading another scene.
        GameObject.Find("SoundController").transform.parent = follower.transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0f, 0f, 0f);


        skidmarks = GameObject.Find("Player_Truck/RigCar_wheel_back/skidmarks");
        skidmarks.SetActive(false);
        isAdDisplayed = false;

        // -1 is Unity's never-sleep setting, so the screen stays on during play.
        Screen.sleepTimeout = -1;
        // Places the difficulty collider 1000 units along -z, the direction FixedUpdate drives the
        // truck.
        AddMediumDiff(1000);
        IsDiffChanged = false;

        MyDebug.Log("Setting Power effect as normal status");
        NitroStatusInfo = NitroStatus.Deactive;
        ShieldStatusInfo = ShieldStatus.Deactive;
        HealthStatusInfo = HealthStatus.NotRequried;
        MagnetStatusInfo = MagnetStatus.Deactive;
        CoinXStatusInfo = CoinMultiplierStatus.X1;

        MyDebug.Log("Geting Score and coin Textes");
        dispScore = GameObject.Find("GamePlay_UI/10_Distance/Text").GetComponent<TextMesh>();
        dispCoin = GameObject.Find("GamePlay_UI/09_Coins/Text").GetComponent<TextMesh>();
        dispCoin.text = Singleton<PGS>.Me.PlayerProgress.Coins.ToString("f0");
        dispScore.text = "0.0";

        MyDebug.Log("Truck Effect object finding");


        MyDebug.Log("Finding Sounds for the game");
        // arrSounds has one slot per Sounds member and is indexed by the enum value;
        // SetSoundVolumes and SoundButton touch every slot, so each member needs a matching object
        // here.
        totalSounds = Enum.GetNames(typeof(Sounds)).Length;
        arrSounds = new GameObject[totalSounds];
        arrSounds[(int)Sounds.Barrel_Collision] = GameObject.Find("sounds/Barrel_Collision");
        arrSounds[(int)Sounds.Box_Collision] = GameObject.Find("sounds/Box_Collision");
        arrSounds[(int)Sounds.Busted_Speech] = GameObject.Find("sounds/Busted_Speech");
        arrSounds[(int)Sounds.Car_Horn] = GameObject.Find("sounds/Car_Horn");
        arrSounds[(int)Sounds.Car_Crash_Burn] = GameObject.Find("sounds/Car_Crash_Burn");
        arrSounds[(int)Sounds.Mine_Activation] = GameObject.Find("sounds/Mine_Activation");
        arrSounds[(int)Sounds.Mine_Blast_Burn] = GameObject.Find("sounds/Mine_Blast_Burn");
        arrSounds[(int)Sounds.Nitros_Activation] = GameObject.Find("sounds/Nitros_Activation");
        arrSounds[(int)Sounds.Police_Siren_Loop] = GameObject.Find("sounds/Police_Siren_Loop");
        arrSounds[(int)Sounds.Power_Collect] = GameObject.Find("sounds/Power_Collect");
        arrSounds[(int)Sounds.Robber_Arrest] = GameObject.Find("sounds/Robber_Arrest");
        arrSounds[(int)Sounds.Shield_Activation] = GameObject.Find("sounds/Shield_Activation");
        arrSounds[(int)Sounds.Skid] = GameObject.Find("sounds/Skid");
        arrSounds[(int)Sounds.Spikes] = GameObject.Find("sounds/Spikes");
        arrSounds[(int)Sounds.Truck_Jump] = GameObject.Find("sounds/Truck_Jump");
        arrSounds[(int)Sounds.Truck_Loop] = GameObject.Find("sounds/Truck_Loop");

        // The saved settings are kept before SetSoundVolumes runs, because while muted that method
        // overwrites them in PlayerProgress with false.
        isBGSound = Singleton<PGS>.Me.PlayerProgress.IsMusic;
        isSFXSound = Singleton<PGS>.Me.PlayerProgress.IsSFX;

        // Must run after arrSounds is filled, since it loops over every slot.
        SetSoundVolumes();
        _BGSoundController.ChangeBGSound();

        Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Truck_Loop].audio);
        animation.Play("wheel");
        MyDebug.Log("Setting tuck poistions");

        Singleton<GS>.Me.DifficultyLevel = GS.Difficulty.One;

        // Padding passed to GetBoundingRect for the pause menu buttons: smaller on a
        // 480-pixel-wide screen than on any other width.
        if (Screen.width == 480)
        {
            rectBufferSmall = new Rect(-5f, -8f, -5f, -8f);
        }
        else
        {
            rectBufferSmall = new Rect(-20f, -20f, -20f, -20f);
        }

        //In-Game Pause Menu
        MyDebug.Log("Finding In-Game Pause Menu objects");
        goPauseMenu = GameObject.Find("GamePlay_UI/08_PauseMenu");
        pauseButton = GameObject.Find("07_PauseButton").transform;
        // First pause hit rect, without padding; GetRects later replaces it with a padded one.
        rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera);

        soundButton = GameObject.Find("11_Sound").transform;
        // The sound button shows as selected and disabled while sound is muted.
        soundButton.GetComponent<Button>().IsSelected = !IsSound;
        soundButton.GetComponent<Button>().IsDisabled = !IsSound;

        pauseResumeButton = GameObject.Find("01_Resume").transform;
        pauseRestartButton = GameObject.Find("02_Restart").transform;
        pauseMainMenuButton = GameObject.Find("03_MainMenu").transform;


        goPauseMenu.SetActive(false);

        MyDebug.Log("Getting busted screen");

        goBustedScreen = GameObject.Find("Gameplay_BustedScreen");
        // The busted screen's first child carries the animation played on the final hit.
        bustedScreen = goBustedScreen.transform.GetChild(0).transform;
        goBustedScreen.SetActive(false);


        MyDebug.Log("Getting GameOver window objects");
        gameOverBG = GameObject.Find("UIGamePlay/00_BG");
        gameOverBG.SetActive(false);


        submitScore = GameObject.Find("Gameplay_ScoreUI/_submitScore");
        currPlayerName = GameObject.Find("Gameplay_ScoreUI/_submitScore/01_PlayerName").gameObject.GetComponent<TextMesh>();
        tmCurrScore = GameObject.Find("Gameplay_ScoreUI/_submitScore/03_Score").GetComponent<TextMesh>();
        tmTotalCoins = GameObject.Find("Gameplay_ScoreUI/_submitScore/05_Coins").GetComponent<TextMesh>();


        submitScoreToCashplay = GameObject.Find("Gameplay_ScoreUI/_submitScore/10_Submit2CashPlay");
        submitButtonGroup = GameObject.Find("Gameplay_ScoreUI/_submitScore/09_ButtoonGroup");


        submitScore.SetActive(false);




        MyDebug.Log("Find the Gameover Highscore objects");
        topScore = GameObject.Find("Gameplay_ScoreUI/_topScore");
        gameCenterObject = GameObject.Find("04_GameCenter").GetComponent<Button>();
        // The button is enabled only when the profile status reads "login" in any letter case.
        if (Singleton<PGS>.Me.Profile.Status.ToLower() == "login")
        {
            gameCenterObject.IsDisabled = false;
        }
        else
        {
            gameCenterObject.IsDisabled = true;
        }
        tmPlayernames = GameObject.Find("Gameplay_ScoreUI/_topScore/02_PlayerName").GetComponent<TextMesh>();
        tmScores = GameObject.Find("Gameplay_ScoreUI/_topScore/03_Score").GetComponent<TextMesh>();

        topScore.SetActive(false);
        Singleton<GS>.Me.DisplayHighScore(tmPlayernames, tmScores, "cmt2highscores");
        Nitro1.SetActive(false);
        Nitro2.SetActive(false);
        TruckShield.SetActive(false);

        MyDebug.Log("Getting In-Game Messages");
        msg2xCoinCollected = GameObject.Find("Gameplay_Message/_2xCoinCollected");
        msgHealthImproved = GameObject.Find("Gameplay_Message/_healthImproved");
        msgHealthNotRequired = GameObject.Find("Gameplay_Message/_healthNotRequire");
        msgMagnetCollected = GameObject.Find("Gameplay_Message/_magnetCollected");
        msgNitroNotAvailable = GameObject.Find("Gameplay_Message/_nitroNotAvailable");
        msgNotEnoughCoin = GameObject.Find("Gameplay_Message/_notEnoughCoin");
        msgShieldNotAvailable = GameObject.Find("Gameplay_Message/_shieldNotAvailable");

        msg2xCoinCollected.SetActive(false);
        msgHealthImproved.SetActive(false);
        msgHealthNotRequired.SetActive(false);
        msgMagnetCollected.SetActive(false);
        msgNitroNotAvailable.SetActive(false);
        msgNotEnoughCoin.SetActive(false);
        msgShieldNotAvailable.SetActive(false);

        MyDebug.Log("Adjusting Gameplay UI Objects position");
        renderers = gameObject.GetComponentsInChildren<Renderer>();

        // Each cost label is looked up only while its reference is still unset.
        if (!textHealth)
        {
            textHealth = GameObject.Find("GamePlay_UI/01_Health/CostText").GetComponent<TextMesh>();
        }

        if (!textShield)
        {
            textShield = GameObject.Find("GamePlay_UI/02_Shield/CostText").GetComponent<TextMesh>();
        }

        if (!textNitro)
        {
            textNitro = GameObject.Find("GamePlay_UI/03_Nitro/CostText").GetComponent<TextMesh>();
        }
        // The cost labels read 100, 200 and 300, the coin prices Update charges for nitro, shield
        // and health.
        textNitro.text = string.Empty;
        textShield.text = string.Empty;
        textHealth.text = string.Empty;
        textNitro.text = (100).ToString();
        textShield.text = (200).ToString();
        textHealth.text = (300).ToString();

        SetHealth();

        MyDebug.Log("Getting Internet Error windows");
        goPopupCheckInternet = GameObject.Find("_popupCheckInternet");
        tmCheckInternetMsg = GameObject.Find("_checkInternetPopupMsg").GetComponent<TextMesh>();
        goPopupCheckInternet.SetActive(false);

        goGameCamGUI.SetActive(false);

        // Half-width of the drivable road used for clamping and steering in accelerometer mode:
        // 8.3 on the night level, 7.2 elsewhere.
        if (Application.loadedLevelName == "night")
        {
            roadBoundary = 8.3f;
        }
        else
        {
            roadBoundary = 7.2f;
        }
        // Lane index 1, which the turn methods map to x 2.3; lanes run 0 to 3 at x 6.6, 2.3, -2.3
        // and -6.6.
        Singleton<GS>.Me.CarPos = 1;
        gameEndTimer = 0;
        Health = Singleton<GS>.Me.MaxLife;

        IsFadeIn = false;
        IsFadeOut = false;
        IsGameOverScreen = false;
        IsGameOver = false;
        IsGamePaused = false;
        IsDiffChanged = false;
        IsCarCollision = false;
        IsEndAnimPlaying = false;
        IsTrainChopper = false;

        // Same value as GetTruckSpeed's lowest difficulty band.
        TruckCurrentSpeed = 80;

        CoinXStatusInfo = CoinMultiplierStatus.X1;
        NitroStatusInfo = NitroStatus.Deactive;
        if (PlayerTrail)
        {
            PlayerTrail.gameObject.SetActive(false);
        }
        if (HeadLightGroup)
        {
            HeadLightGroup.SetActive(true);
        }

        // A button's _CutOff is set to 0 when the power can be bought and to 1.01 when it cannot,
        // the same two values Update uses when re-checking coins.
        if (Singleton<PGS>.Me.PlayerProgress.Coins >= 100)
        {
            NitroStatusInfo = NitroStatus.Ready;
            goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0);
        }
        else
        {
            goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
        }
        MagnetStatusInfo = MagnetStatus.Deactive;
        ShieldStatusInfo = ShieldStatus.Deactive;
        FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
        _MagnetEffect.MagnetEffect("Off");
        if (Singleton<PGS>.Me.PlayerProgress.Coins >= 200)
        {
            ShieldStatusInfo = ShieldStatus.Ready;
            goShield.gameObject.renderer.material.SetFloat("_CutOff", 0);
        }
        else
        {
            goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
        }

        HealthStatusInfo = HealthStatus.NotRequried;

        SetHealth();
        coinTime = 0f;
        magnetTime = 0f;
        // Pause and power-button taps only react once GetRects switches the layer to "Base", so
        // they stay inactive until the intro and any pending final help text are done.
        GameEngine.CurrentLayer = "GamePlay";
    }

    // Update is called once per frame
    void Update()
    {
        // Only the frame of a new press sets posTch; y is flipped so it counts from the top of the
        // screen.
        if (Input.GetMouseButtonDown(0))
        {
            this.posTch.x = Input.mousePosition.x;
            this.posTch.y = Screen.height - Input.mousePosition.y;
        }
        else
        {
            posTch = vInvalid;
        }

        // A shown message hides itself after 2 seconds of smoothed frame time.
        if (isMessageText)
        {
            fMessageTextTimer += Time.smoothDeltaTime;
            if (fMessageTextTimer > 2.0f)
            {
                goMessageText.SetActive(false);
                fMessageTextTimer = 0;
                isMessageText = false;
            }
        }

        // When the intro clip stops, the main camera is reparented to the follower and zeroed so
        // it follows the truck, and the fade-in starts from full alpha.
        if (IsStartAnimPlaying)
        {
            if (!gameStartAnim.animation.isPlaying)
            {
                MyDebug.Log("Game Starting Animatio is over");
                IsStartAnimPlaying = false;
                gameStartAnim.SetActive(false);
                goMainCamera.transform.parent = follower.transform;
                goMainCamera.transform.localPosition = new Vector3(0, 0, 0);
                goMainCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
                goMainCamera.GetComponent<FadeInFadeOut>().enabled = true;
                FadeInFadeOut.alpha = 1;
                // Without the tutorial, the 2x and magnet buttons go straight to their parked y of
                // 5.5, the same place HidePowerButton leaves them, and their help panels are
                // hidden.
                if (!Singleton<PGS>.Me.PlayerProgress.IsShowHelp)
                {
                    goMagnet.localPosition = new Vector3(goMagnet.localPosition.x, 5.5f, goMagnet.localPosition.z);
                    go2X.localPosition = new Vector3(go2X.localPosition.x, 5.5f, go2X.localPosition.z);
                    help2x.SetActive(false);
                    helpMagnet.SetActive(false);
                }
                IsFadeIn = true;
                goGameCamGUI.SetActive(true);
                // WaitForCamFadeIn ends the fade after a second and, on a first play, starts
                // ShowHelp.
                StartCoroutine(WaitForCamFadeIn());
                ShowAds();
                Destroy(gameStartAnim);
                // Hit rects are built now unless the final help text is still due;
                // ShowFinalHelpText calls GetRects once that text has gone.
                if (!Singleton<PGS>.Me.PlayerProgress.IsFinalHelpText)
                {
                    MyDebug.Log("Gettign Rects");
                    GetRects();
                }
            }
        }

        // While the tutorial waits for a tap, everything after this block is skipped; the first
        // touch hides all help panels, parks the 2x and magnet buttons and unpauses the game.
        if (isCheckTap)
        {
            if (Input.touchCount > 0 || _IxlaVelInput.IsTouchDown)
            {
                isCheckTap = false;
                helpTapContinue.SetActive(false);
                helpHealth.SetActive(false);
                help2x.SetActive(false);
                helpShield.SetActive(false);
                helpMagnet.SetActive(false);
                helpNitros.SetActive(false);
                helpCoin.SetActive(false);
                goMagnet.localPosition = new Vector3(goMagnet.localPosition.x, 5.5f, goMagnet.localPosition.z);
                go2X.localPosition = new Vector3(go2X.localPosition.x, 5.5f, go2X.localPosition.z);
                GameEngine.UnPauseGame();
            }
            return;
        }

        if (IsObstacleHelpStarts)
        {
            if (!IsObstacleTap)
            {
                if (Input.touchCount > 0 || _IxlaVelInput.IsTouchDown)
                {
                    MyDebug.Log("Obstacle Help Tap Found");
                    SingletonAuto<NotificationCentre>.Me.PostNotification(this, "CloseObstacleHelp");
                }
            }
        }

        // During the jump tutorial the first spawned car is found by its clone name; once it is
        // less than 25 units further along z than the truck, the game goes into slow motion and
        // the jump prompt appears until OffJumpHelp runs after a jump or crash.
        if (Singleton<PGS>.Me.PlayerProgress.IsJumpHelp)
        {
            if (!helpCar)
            {
                helpCar = GameObject.Find("Vehicle_Car1(Clone)");
            }
            else
            {
                if (Mathf.Abs(helpCar.transform.position.z) - Mathf.Abs(transform.position.z) < 25)
                {
                    GameEngine.SlowMo();
                    isJumpHelpStarts = true;
                    helpJump.SetActive(true);
                }
                else
                {
                    if (Mathf.Abs(helpCar.transform.position.z) - Mathf.Abs(transform.position.z) < -5)
                    {
                        OffJumpHelp();
                    }
                }
            }
        }

        //Pause The game
        if (!goPauseMenu.activeInHierarchy
            && rectPauseButton.Contains(posTch)
            && GameEngine.CurrentLayer == "Base")
        {
            // The pause menu opens only from the "Base" layer. It pauses the game, saves progress
            // and computes the menu's padded hit rects at this moment, so the Restart, Resume and
            // MainMenu branches below rely on this having run first.
            MyDebug.Log("Pause Menu calling");
            Singleton<AdsManager>.Me.DestroyBannerAd();
            Singleton<PGS>.Me.SavePlayerPreferences();
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(true);
            GameEngine.PauseGame();
            goPauseMenu.SetActive(true);
            GameEngine.CurrentLayer = "PauseMenu";

            if (isTiltHelp)
            {
                helpSwipe.SetActive(false);
                helpTilt.SetActive(false);
            }
            rectPauseRestart = GameEngine.GetBoundingRect(pauseRestartButton, goGameCamGUI.camera, rectBufferSmall);
            rectPauseResume = GameEngine.GetBoundingRect(pauseResumeButton, goGameCamGUI.camera, rectBufferSmall);
            rectPauseMainMenu = GameEngine.GetBoundingRect(pauseMainMenuButton, goGameCamGUI.camera, rectBufferSmall);
        }
        else if (pauseMainMenuButton.gameObject.activeInHierarchy && rectPauseMainMenu.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            // MainMenu and Restart unpause before loading a new scene so the next scene does not
            // start paused.
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(false);
            GameEngine.UnPauseGame();
            MainMenu(new ButtonEventArgs());
        }
        else if (pauseRestartButton.gameObject.activeInHierarchy && rectPauseRestart.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            _SFXController.AudioPlaySFX(0);
            PlayPauseSounds(false);
            GameEngine.UnPauseGame();
            Restart(new ButtonEventArgs());
        }
        else if (pauseResumeButton.gameObject.activeInHierarchy && rectPauseResume.Contains(posTch) && GameEngine.CurrentLayer == "PauseMenu")
        {
            // Resume returns the layer to "Base" before unpausing, which lets the pause button
            // react again, and shows the swipe or tilt help again when isTiltHelp is set.
            _SFXController.AudioPlaySFX(0);
            GameEngine.CurrentLayer = "Base";
            GameEngine.UnPauseGame();
            PlayPauseSounds(false);
            ShowAds();
            if (isTiltHelp)
            {
                if (Singleton<PGS>.Me.PlayerProgress.Controls == ControlStyle.Swipe)
                {
                    helpSwipe.SetActive(true);
                }
                else if (Singleton<PGS>.Me.PlayerProgress.Controls == ControlStyle.Accelerometer)
                {
                    helpTilt.SetActive(true);
                }
            }
            goPauseMenu.SetActive(false);
        }

        // Nothing below runs while paused or while a crash plays out.
        if (IsGamePaused || GameEngine.IsPaused || IsCarCollision)
        {
            return;
        }

        // On the night level the back-look clip plays every 300 seconds, but only if no jump,
        // crash, skid or turn clip is playing; otherwise the timer has already reset and the next
        // try comes 300 seconds later.
        backLookTime += Time.smoothDeltaTime;
        if (backLookTime >= 300 && Application.loadedLevelName == "night")
        {
            backLookTime = 0;
            if (!animation.IsPlaying("jump")
                && !animation.IsPlaying("mineblast")
                && !animation.IsPlaying("skid_1")
                && !animation.IsPlaying("skid_2")
                && !animation.IsPlaying("carCollision")
                && !animation.IsPlaying("fallDown")
                && !animation.IsPlaying("roadBlockCollide")
                && !animation.IsPlaying("LTurn")
                && !animation.IsPlaying("RTurn"))
            {
                MyDebug.Log("Back Look Animation");
                animation.Play("BackLook");
                animation.PlayQueued("wheel");
            }
        }

        // Touch-down position and time are recorded so touch-up can turn the gesture into speeds.
        if (_IxlaVelInput.IsTouchDown)
        {
            lastTouchY = _IxlaVelInput.TouchDown.y;
            lastTouchX = _IxlaVelInput.TouchDown.x;
            lastTouchTime = Time.time;
        }
        if (!goPauseMenu.activeInHierarchy && !IsGameOver && !IsCarCollision && !IsGamePaused)
        {
            // Gesture speeds are screen fractions per second. Example: rising 0.3 of the screen
            // height in 0.2 s gives a jumpDiff of 1.5, above the 0.5 jump threshold; a horizontal
            // swipe is only measured when the vertical part is under 0.25, so 0.2 of the width in
            // 0.25 s gives a swipeDiff of 0.8, which turns left.
            if (_IxlaVelInput.IsTouchUp)
            {
                jumpDiff = (lastTouchY - _IxlaVelInput.TouchUp.y) / Screen.height;
                if (jumpDiff < 0.25f)
                {
                    swipeDiff = (lastTouchX - _IxlaVelInput.TouchUp.x) / Screen.width;
                }
                else
                {
                    swipeDiff = 0;
                }
                jumpTimeDiff = (Time.time - lastTouchTime);
                jumpDiff = jumpDiff / jumpTimeDiff;
                swipeTimeDiff = (Time.time - lastTouchTime);
                swipeDiff = swipeDiff / swipeTimeDiff;
            }
            else
            {
                jumpDiff = 0;
                swipeDiff = 0;
            }
        }
        else
        {
            jumpDiff = 0;
            swipeDiff = 0;
        }
        // jumpDiff is 0 on frames without a touch-up, so a jump fires at most once per gesture.
        if (jumpDiff > 0.5f)
        {
            TruckJump();
        }

        // During the first-play help or the jump tutorial, everything from here on is skipped,
        // including game end, powers and steering.
        if (Singleton<PGS>.Me.PlayerProgress.IsShowHelp || Singleton<PGS>.Me.PlayerProgress.IsJumpHelp)
        {
            return;
        }
        if (!Singleton<PGS>.Me.PlayerProgress.IsJumpHelp)
        {
            if (Singleton<PGS>.Me.PlayerProgress.IsControlHelp)
            {
                // The coroutine clears IsControlHelp before its first wait, so it is started only
                // once.
                StartCoroutine(ShowSwipeControlHelp());
            }
        }
        if (Singleton<PGS>.Me.PlayerProgress.IsControlHelp)
        {
            return;
        }
        if (!Singleton<PGS>.Me.PlayerProgress.IsObstacleHelp && Singleton<PGS>.Me.PlayerProgress.IsFinalHelpText)
        {
            if (!isFinalHelpText)
            {
                // ShowFinalHelpText waits 2 seconds before setting isFinalHelpText, so it is
                // started on each frame until then; its recheck of IsFinalHelpText, which the
                // first one clears, lets only that first one show the text.
                StartCoroutine(ShowFinalHelpText());
            }
        }

        //gameEnd
        if (IsEndAnimPlaying || IsGameOver)
        {
            // Once the end animation starts, music and the engine loop stop and any message is
            // hidden every frame.
            _BGSoundController.StopBGMusic();
            Singleton<GS>.Me.StopSound(arrSounds[(int)Sounds.Truck_Loop].audio);
            if (goMessageText)
            {
                goMessageText.SetActive(false);
            }

            if (IsGameOver)
            {
                // The 4-second delay counts only after IsGameOver is set, giving the busted screen
                // time to play before the score panel replaces it.
                gameEndTimer += Time.smoothDeltaTime;
            }
            if (gameEndTimer > 4.0f)
            {
                if (IsGameOverScreen && IsGameOver)
                {
                    // isAdDisplayed makes the full-screen game-over ad show once per run.
                    if (!isAdDisplayed)
                    {
                        isAdDisplayed = true;
                        Singleton<AdsManager>.Me.ShowAds(AdsPlaceArea.GameOver, AdsType.FullScreen);
                    }
                    goBustedScreen.SetActive(false);

                    if (IsGameOverScreen)
                    {
                        submitScore.SetActive(true);
                        submitButtonGroup.SetActive(true);
                        submitScoreToCashplay.SetActive(false);

                        GameEngine.CurrentLayer = "HighScore";

                        // The end message is picked by distance band: up to 5, 5.01 to 10, 10.01
                        // to 20 and above 20 miles; with two decimals kept, every distance falls
                        // into one band.
                        if (GameEngine.Between(totalRunDistance, 0, 5))
                        {
                            currPlayerName.text = Singleton<GS>.Me.GameEndMessage[0];
                        }
                        else if (GameEngine.Between(totalRunDistance, 5.01, 10))
                        {
                            // Only runs ending in the 5.01 to 10 mile band count towards the
                            // review prompt, and only while the player has not rated.
                            if (!Singleton<PGS>.Me.PlayerProgress.IsAleradyRated)
                            {
                                Singleton<GS>.Me.GamePlayed += 1;
                            }
                            currPlayerName.text = Singleton<GS>.Me.GameEndMessage[1];
                        }
                        else if (GameEngine.Between(totalRunDistance, 10.01, 20))
                        {
                            currPlayerName.text = Singleton<GS>.Me.GameEndMessage[2];
                        }
                        else if (totalRunDistance > 20)
                        {
                            currPlayerName.text = Singleton<GS>.Me.GameEndMessage[3];
                        }

                        // After more than three counted runs the review request is shown and the
                        // counter restarts at 0.
                        if (Singleton<GS>.Me.GamePlayed > 3)
                        {
                            Singleton<PGS>.Me.AskForReview("You broke out like a daredevil, my friend!\nShare your reviews and tell us now!!");
                            Singleton<GS>.Me.GamePlayed = 0;
                            Singleton<PGS>.Me.IsInReview = true;
                        }

                        tmCurrScore.text = totalRunDistance + " miles";
                        tmTotalCoins.text = Singleton<PGS>.Me.PlayerProgress.Coins + " coins";

                        // Clearing IsGameOverScreen stops this panel setup from repeating on later
                        // frames.
                        IsGameOverScreen = false;
                        gameEndTimer = 0;
                    }
                    return;
                }
            }
        }

        //revoke
        if (isRevoke)
        {
            // Each 0.5-second cycle hides the truck for its first 0.125 s: at flickerReset 0.1,
            // Floor(0.1 - 0.125) is -1, so renderers are off; at 0.3, Floor(0.175) is 0, so they
            // are on. The magnet effect stays off throughout.
            flickerReset += Time.smoothDeltaTime;
            foreach (Renderer renderer in renderers)
            {
                if (renderer.gameObject.name == "FXMagnet")
                {
                    renderer.enabled = false;
                }
                else
                {
                    renderer.enabled = Mathf.Floor(flickerReset % 0.5f - 0.125f) < 0 ? false : true;
                }
            }
            fRevokeStartTimer += Time.smoothDeltaTime;
        }

        // After REVOKE_END_TIME, 2 seconds, the flicker ends and damaging collisions count again.
        if (fRevokeStartTimer >= REVOKE_END_TIME)
        {
            flickerReset = 0;
            fRevokeStartTimer = 0;
            isRevoke = false;
            StopRevokeAnimation();
        }

        //Nitro
        if (NitroStatusInfo == NitroStatus.Deactive)
        {
            // While nitro is Deactive its button follows the coin balance every frame, becoming
            // Ready as soon as coins reach 100.
            if (Singleton<PGS>.Me.PlayerProgress.Coins >= 100)
            {
                NitroStatusInfo = NitroStatus.Ready;
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0);
            }
            else
            {
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
            }
        }
        if (!goPauseMenu.activeInHierarchy)
        {
            // A tap on the nitro button buys nitro only if it is Ready, the shield is not running
            // and at least 100 coins remain; otherwise the player is told either that coins are
            // short or that nitro is unavailable.
            if (rectNitro.Contains(posTch))
            {
                if (NitroStatusInfo == NitroStatus.Ready && ShieldStatusInfo != ShieldStatus.Running
                && Singleton<PGS>.Me.PlayerProgress.Coins >= 100)
                {
                    NitroStatusInfo = NitroStatus.Running;
                    // Coins are spent and saved at once, so quitting during the power does not
                    // refund them.
                    Singleton<PGS>.Me.PlayerProgress.Coins -= 100;
                    Singleton<PGS>.Me.SavePlayerPreferences();
                    nitroPowerStartTimer = 0f;

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Spent", "Nitors");
                    FlurryAnalytics.logEvent("Coins", flurryDict);

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Used", "Nitors");
                    FlurryAnalytics.logEvent("Power Ups", flurryDict);

                    //Cloud Analytics
                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Spent", "Nitors");
                    UnityAnalytics.CustomEvent("Coins", unityDict);

                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Used", "Nitors");
                    UnityAnalytics.CustomEvent("Power Ups", unityDict);

                    // The use counter keeps the achievement flag set from 10 uses on, but the
                    // popup appears only on exactly the tenth use.
                    Singleton<PGS>.Me.PlayerProgress.A_NitrosUsed++;
                    if (Singleton<PGS>.Me.PlayerProgress.A_NitrosUsed >= 10)
                    {
                        Singleton<PGS>.Me.PlayerProgress.A_10Nitros = true;
                        if (Singleton<PGS>.Me.PlayerProgress.A_NitrosUsed == 10)
                        {
                            GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                            missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[3], "Use Nitro power 10 times.");
                        }
                    }

                    FXPowerUse.GetComponent<FXAnimation>().Flag = true;
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Nitros_Activation].audio);
                    // Doubles the current band speed, e.g. 80 to 160; ChangeDiffculty skips
                    // GetTruckSpeed while nitro runs, so a difficulty rise does not cancel the
                    // boost.
                    TruckCurrentSpeed *= 2;
                }
                else if (Singleton<PGS>.Me.PlayerProgress.Coins < 100)
                {
                    //Not Enough coins
                    MessagesText(msgNotEnoughCoin);
                }
                else
                {
                    //Not Available
                    MessagesText(msgNitroNotAvailable);
                }
            }
        }
        // Nitro states advance one step per frame: Running drains the button and shakes the
        // camera, Finished stops the shake and moves to FOV, and FOV hides the flames and returns
        // to Ready or Deactive depending on coins.
        switch (NitroStatusInfo)
        {
            case NitroStatus.Running:
                Nitro1.SetActive(true);
                Nitro2.SetActive(true);
                nitroPowerStartTimer += Time.smoothDeltaTime;
                //Shake
                goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = true;
                // Elapsed fraction of the power, e.g. 5 s gives 0.5, clamped to at most 1.01 for
                // the button's _CutOff.
                snStatus = nitroPowerStartTimer / 10.0f;
                snStatus = Mathf.Clamp(snStatus, 0, 1.01f);
                goNitro.gameObject.renderer.material.SetFloat("_CutOff", snStatus);
                break;

            case NitroStatus.Finished:
                MyDebug.Log("Nitros Finsihed");
                NitroStatusInfo = NitroStatus.FOV;
                goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = false;
                break;

            case NitroStatus.FOV:
                MyDebug.Log("Nitros FOV");

                Nitro1.SetActive(false);
                Nitro2.SetActive(false);

                if (Singleton<PGS>.Me.PlayerProgress.Coins >= 100)
                {

                    NitroStatusInfo = NitroStatus.Ready;
                    goNitro.gameObject.renderer.material.SetFloat("_CutOff", 0);
                    MyDebug.Log("Nitros Ready");
                }
                else
                {
                    goNitro.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
                    NitroStatusInfo = NitroStatus.Deactive;
                    MyDebug.Log("Nitros Deactived");
                }
                break;
        }

        // Checked after the state switch, so Finished is only handled on the next frame;
        // GetTruckSpeed then puts the speed back to the difficulty band.
        if (nitroPowerStartTimer >= POWER_DURATION)
        {
            nitroPowerStartTimer = 0;
            NitroStatusInfo = NitroStatus.Finished;
            GetTruckSpeed();
        }

        //Shield
        if (ShieldStatusInfo == ShieldStatus.Deactive)
        {
            // While the shield is Deactive, its button follows the coin balance, becoming Ready at
            // 200 coins.
            if (Singleton<PGS>.Me.PlayerProgress.Coins >= 200)
            {
                ShieldStatusInfo = ShieldStatus.Ready;
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 0);
            }
            else
            {
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
            }
        }
        if (!goPauseMenu.activeInHierarchy)
        {
            // A tap buys the shield only if it is Ready, nitro is not running and at least 200
            // coins remain; OnTriggerEnter ignores damaging hits while it runs.
            if (rectShield.Contains(posTch))
            {
                if (ShieldStatusInfo == ShieldStatus.Ready && NitroStatusInfo != NitroStatus.Running
                && Singleton<PGS>.Me.PlayerProgress.Coins >= 200)
                {
                    ShieldStatusInfo = ShieldStatus.Running;
                    // The shield timer advances here as well as in the Running case below on this
                    // same frame.
                    shieldPowerStartTimer += Time.smoothDeltaTime;
                    Singleton<PGS>.Me.PlayerProgress.Coins -= 200;

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Spent", "Shield");
                    FlurryAnalytics.logEvent("Coins", flurryDict);

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Used", "Shield");
                    FlurryAnalytics.logEvent("Power Ups", flurryDict);

                    //Cloud Analytics
                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Spent", "Shield");
                    UnityAnalytics.CustomEvent("Coins", unityDict);

                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Used", "Shield");
                    UnityAnalytics.CustomEvent("Power Ups", unityDict);

                    Singleton<PGS>.Me.PlayerProgress.A_ShieldsUsed++;
                    if (Singleton<PGS>.Me.PlayerProgress.A_ShieldsUsed >= 10)
                    {
                        Singleton<PGS>.Me.PlayerProgress.A_10Shields = true;
                        if (Singleton<PGS>.Me.PlayerProgress.A_ShieldsUsed == 10)
                        {
                            GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                            missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[3], "Use Shield power 10 times.");
                        }
                    }

                    Singleton<PGS>.Me.SavePlayerPreferences();

                    FXPowerUse.GetComponent<FXAnimation>().Flag = true;
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Shield_Activation].audio);
                    TruckShield.SetActive(true);//Shield active
                }
                else if (Singleton<PGS>.Me.PlayerProgress.Coins < 200)
                {
                    //Not Enough coins
                    MessagesText(msgNotEnoughCoin);
                }
                else
                {
                    //Not Available
                    MessagesText(msgShieldNotAvailable);
                }
            }
        }

        // Running drains the shield button over POWER_DURATION; Finished hides the shield, greys
        // out the button and returns to Deactive, where the coin check can make it Ready again.
        switch (ShieldStatusInfo)
        {
            case ShieldStatus.Running:
                shieldPowerStartTimer += Time.smoothDeltaTime;
                snStatus = shieldPowerStartTimer / POWER_DURATION;
                snStatus = Mathf.Clamp(snStatus, 0, 1.01f);
                goShield.gameObject.renderer.material.SetFloat("_CutOff", snStatus);
                break;
            case ShieldStatus.Finished:
                TruckShield.SetActive(false);
                ShieldStatusInfo = ShieldStatus.Deactive;
                goShield.gameObject.renderer.material.SetFloat("_CutOff", 1.01f);
                break;
        }

        // As with nitro, the expiry set here is acted on by the switch on the next frame.
        if (shieldPowerStartTimer >= POWER_DURATION)
        {
            shieldPowerStartTimer = 0f;
            ShieldStatusInfo = ShieldStatus.Finished;
        }

        //Health
        if (Singleton<PGS>.Me.PlayerProgress.Coins >= 300 && Health > 0 && Health < Singleton<GS>.Me.MaxLife)
        {
            // Health status is recomputed every frame: Ready with at least 300 coins and a life
            // missing, NotRequried at full health, and NotAvailable otherwise.
            HealthStatusInfo = HealthStatus.Ready;
        }
        else if (Health >= Singleton<GS>.Me.MaxLife)
        {
            HealthStatusInfo = HealthStatus.NotRequried;
        }
        else
        {
            HealthStatusInfo = HealthStatus.NotAvailable;
        }

        if (!goPauseMenu.activeInHierarchy)
        {
            // Buying health adds one life and charges 300 coins; the other two states only show a
            // message.
            if (rectHealth.Contains(posTch))
            {
                if (HealthStatusInfo == HealthStatus.Ready)
                {
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Power_Collect].audio);
                    Health++;
                    SetHealth();
                    Singleton<PGS>.Me.PlayerProgress.Coins -= 300;

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Spent", "Health Boost");
                    FlurryAnalytics.logEvent("Coins", flurryDict);

                    flurryDict = new Dictionary<string, string>();
                    flurryDict.Add("Used", "Health Boost");
                    FlurryAnalytics.logEvent("Power Ups", flurryDict);

                    //Cloud Analytics
                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Spent", "Health Boost");
                    UnityAnalytics.CustomEvent("Coins", unityDict);

                    unityDict = new Dictionary<string, object>();
                    unityDict.Add("Used", "Health Boost");
                    UnityAnalytics.CustomEvent("Power Ups", unityDict);

                    Singleton<PGS>.Me.PlayerProgress.A_RepairsUsed++;
                    if (Singleton<PGS>.Me.PlayerProgress.A_RepairsUsed >= 10)
                    {
                        Singleton<PGS>.Me.PlayerProgress.A_10Repairs = true;
                        if (Singleton<PGS>.Me.PlayerProgress.A_RepairsUsed == 10)
                        {
                            GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                            missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[3], "Use Health power 10 times.");
                        }
                    }

                    Singleton<PGS>.Me.SavePlayerPreferences();

                    MessagesText(msgHealthImproved);
                }
                else if (HealthStatusInfo == HealthStatus.NotAvailable)
                {
                    //Not Enough coins
                    MessagesText(msgNotEnoughCoin);
                }
                else if (HealthStatusInfo == HealthStatus.NotRequried)
                {
                    MessagesText(msgHealthNotRequired);
                }
            }
        }

        // The magnet expires once its timer reaches the accumulated magnetTime; the magnetTime > 0
        // test keeps an idle magnet from expiring.
        if (magnetPowerStartTimer >= magnetTime && magnetTime > 0)
        {
            MagnetStatusInfo = MagnetStatus.FOV;
        }

        // While Active the magnet button drains as a fraction of the total time; FOV switches the
        // effect off, hides the button and resets both timers.
        switch (MagnetStatusInfo)
        {
            case MagnetStatus.Active:
                magnetPowerStartTimer += Time.smoothDeltaTime;
                mStatus = magnetPowerStartTimer / magnetTime;
                mStatus = Mathf.Clamp(mStatus, 0, 1.01f);
                goMagnet.gameObject.renderer.material.SetFloat("_CutOff", mStatus);
                break;
            case MagnetStatus.FOV:
                magnetPowerStartTimer = 0f;
                magnetTime = 0f;
                FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
                _MagnetEffect.MagnetEffect("Off");
                StartCoroutine(HidePowerButton(goMagnet.gameObject));
                MagnetStatusInfo = MagnetStatus.Deactive;
                break;
        }

        // Same expiry rule as the magnet, against the accumulated coinTime.
        if (coinXPowerStartTimer >= coinTime && coinTime > 0)
        {
            CoinXStatusInfo = CoinMultiplierStatus.FOV;
        }

        // FOV hides the 2x button and goes to Deactive, which becomes X1 on the following frame;
        // X2 and X3 drain the button like the magnet.
        switch (CoinXStatusInfo)
        {
            case CoinMultiplierStatus.FOV:
                coinXPowerStartTimer = 0f;
                coinTime = 0f;
                StartCoroutine(HidePowerButton(go2X.gameObject));
                CoinXStatusInfo = CoinMultiplierStatus.Deactive;
                break;
            case CoinMultiplierStatus.Deactive:
                CoinXStatusInfo = CoinMultiplierStatus.X1;
                break;

            case CoinMultiplierStatus.X2:
            case CoinMultiplierStatus.X3:

                coinXPowerStartTimer += Time.smoothDeltaTime;
                xStatus = coinXPowerStartTimer / coinTime;
                xStatus = Mathf.Clamp(xStatus, 0, 1.01f);
                go2X.gameObject.renderer.material.SetFloat("_CutOff", xStatus);

                break;
        }

        //Left Right Car Movement
        if (!GameEngine.Between(transform.position.x, -roadBoundary, roadBoundary))
        {
            // Outside the road boundary the tilt gives a smaller yaw.
            turnAngle = 20;
        }
        else
        {
            turnAngle = 40;
        }

        // Both control styles only steer while no pause or game over is in effect.
        if (!IsGamePaused && !IsGameOver && !GameEngine.IsPaused)
        {
            switch (Singleton<PGS>.Me.PlayerProgress.Controls)
            {
                case ControlStyle.Swipe:
                    // A positive swipe speed, the finger moving towards smaller x, calls LeftTurn;
                    // a negative one calls RightTurn.
                    if (swipeDiff > 0.5f)
                    {
                        StartCoroutine(LeftTurn());
                    }
                    else if (swipeDiff < -0.5f)
                    {
                        StartCoroutine(RightTurn());
                    }
                    break;

                case ControlStyle.Accelerometer:
                    // Set to 0 when the truck is within 0.8 of either road edge and the tilt
                    // points further outward; multiplying by 0 then zeroes the yaw so the truck
                    // stops drifting out.
                    int isAccelerationClampEnable = 1;

                    if (transform.position.x < -(roadBoundary - 0.8f) && Input.acceleration.normalized.x > 0)
                    {
                        isAccelerationClampEnable = 0;
                    }
                    else if (transform.position.x > (roadBoundary - 0.8f) && Input.acceleration.normalized.x < 0)
                    {
                        isAccelerationClampEnable = 0;
                    }

                    // Yaw follows tilt times turnAngle, e.g. 0.3 times 40 gives 12 degrees, but
                    // only when the tilt moved more than 0.05 since the last change or the edge
                    // rule applies. FixedUpdate translates along the truck's own -z, so this yaw
                    // is what moves it sideways.
                    if (GameEngine.Between((Input.acceleration.normalized.x - lastYAccValue), (-0.05f), (0.05f)) == false
                        || isAccelerationClampEnable == 0)
                    {
                        transform.eulerAngles = new Vector3(0f,
                        (Input.acceleration.normalized.x) * turnAngle * isAccelerationClampEnable,
                        0f);
                        lastYAccValue = Input.acceleration.normalized.x;
                    }
                    // x is clamped to the road boundary every frame.
                    float newX = Mathf.Clamp(transform.position.x, -roadBoundary, roadBoundary);
                    transform.position = new Vector3(newX, transform.position.y, transform.position.z);

                    // Tilts of 0.6 or more, or under 0.05, in either direction put the truck
                    // straight again.
                    if ((Input.acceleration.normalized.x * 100) >= 60 || ((Input.acceleration.normalized.x * 100) > 0 && (Input.acceleration.normalized.x * 100) < 5))
                    {
                        transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    if ((Input.acceleration.normalized.x * 100) <= (-60) || ((Input.acceleration.normalized.x * 100) < 0 && (Input.acceleration.normalized.x * 100) > (-5)))
                    {
                        transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    break;
            }
        }

        //TrackChange
        if (isTrackChange)
        {
            // Continues any lane change started by LeftTurn or RightTurn.
            TrackChange();
        }

        TrainSpeed = TruckCurrentSpeed * 0.0445f;
    }

    /// <summary>
    /// Moves the truck and updates the score on each physics step, unless a crash or the end
    /// animation is playing or no lives are left.
    /// </summary>
    void FixedUpdate()
    {
        if (!IsCarCollision && !IsEndAnimPlaying && Health > 0)
        {
            // Keeps the truck from sinking below the road by snapping y back to 0.
            if (carTransform.position.y < -0.01f)
            {
                Vector3 newPos = carTransform.position;
                newPos.y = 0;
                carTransform.position = newPos;
            }
            // Distance this step is speed times the fixed step, e.g. 80 times 0.02 s is 1.6 units,
            // applied along the truck's local -z.
            translation = Time.fixedDeltaTime * TruckCurrentSpeed;
            carTransform.Translate(0, 0, -translation);

            // SphereAdd.TotalDist is scaled and rounded to two decimals through a string; e.g.
            // 20000 gives 10.7991..., formatted as "10.80", parsed back to 10.8.
            totalRunDistance = float.Parse(((SphereAdd.TotalDist * 0.0005399567889980972)).ToString("f2"));
            // The clean-run achievements are earned in order: the 20-mile one is only checked once
            // the 10-mile flag is set, and the 30-mile one once both earlier flags are set.
            if (!Singleton<PGS>.Me.PlayerProgress.A_10Clear && !Singleton<PGS>.Me.PlayerProgress.A_20Clear && !Singleton<PGS>.Me.PlayerProgress.A_30Clear)
            {
                if (totalRunDistance >= 10 && !IsHitSomething)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_10Clear = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[4], "Clean run for 10 miles.");
                }
            }
            else if (Singleton<PGS>.Me.PlayerProgress.A_10Clear && !Singleton<PGS>.Me.PlayerProgress.A_20Clear && !Singleton<PGS>.Me.PlayerProgress.A_30Clear)
            {
                if (totalRunDistance >= 20 && !IsHitSomething)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_20Clear = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[4], "Clean run for 20 miles.");
                }
            }
            else if (Singleton<PGS>.Me.PlayerProgress.A_10Clear && Singleton<PGS>.Me.PlayerProgress.A_20Clear && !Singleton<PGS>.Me.PlayerProgress.A_30Clear)
            {
                if (totalRunDistance >= 30 && !IsHitSomething)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_30Clear = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[4], "Clean run for 30 miles.");
                }
            }

            dispScore.text = totalRunDistance + "";
            dispCoin.text = Singleton<PGS>.Me.PlayerProgress.Coins.ToString("f0");

            // Runs only while the truck is moving, on each physics step.
            ChangeDiffculty();
        }
    }

    /// <summary>
    /// Handles each trigger the truck enters, as a coroutine so crash sequences can wait. A first
    /// switch handles pickups and breakable obstacles; then, unless the shield or flicker protects
    /// the truck, a second switch filters to damaging tags and cancels nitro, magnet and
    /// multiplier, and a third applies the damage; finally either a short crash cut or the final
    /// arrest plays.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider collision)
    {
        // Triggers during a crash, during the end animation or with no lives left are ignored.
        if (IsCarCollision || IsEndAnimPlaying || Health == 0)
        {
            yield break;
        }

        collidedObjectTag = collision.gameObject.tag;
        collidedObjectName = collision.gameObject.name;
        // Tags here either reward the player or break an obstacle; tags not listed fall straight
        // through to the damage checks.
        switch (collidedObjectTag)
        {


            case "tagMediumDiff":
                IsTrainChopper = true;
                break;

                //Coins
            case "tagCurrencyOneDollor":
                // Each coin is worth the integer value of CoinXStatusInfo, added to the balance,
                // the lifetime total and this run's total.
                Singleton<PGS>.Me.PlayerProgress.Coins += 1 * (int)CoinXStatusInfo;
                Singleton<PGS>.Me.PlayerProgress.CollectedCoins += 1 * (int)CoinXStatusInfo;
                collectedCoinIn1Run += 1 * (int)CoinXStatusInfo;
                _SFXController.AudioPlaySFX(2);
                Destroy(collision.gameObject);
                break;


            //obstacles
            case "tagAnimBarrel":

                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Barrel_Collision].audio);

                // Obstacles named _Obstacles also post ObstacleRemove.
                if (collidedObjectName == "_Obstacles")
                {
                    SingletonAuto<NotificationCentre>.Me.PostNotification(this, "ObstacleRemove");
                }

                //Destroy Collider object
                Destroy(collision.gameObject);
                //Animation
                goBarrelAnim.SetActive(true);
                // Unity destroys objects at the end of the frame, so the struck object's position
                // can still be read after Destroy.
                goBarrelAnim.transform.position = collision.gameObject.transform.position;
                goBarrelAnim.animation.Play();
                //Barrel_Explosion


                Instantiate(Resources.Load("Prefabs/Explosion/Barrel_Explosion"),
                new Vector3(goBarrelAnim.transform.position.x, 1, goBarrelAnim.transform.position.z),
                Quaternion.identity);


                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                    animation.PlayQueued("wheel");
                }
                // Each breakable obstacle also rolls GetRandomPower.
                GetRandomPower();
                break;

            case "tagAnimBox":
                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Box_Collision].audio);
                Instantiate(Resources.Load("Prefabs/Explosion/dustSpark"),
                    new Vector3(collision.transform.position.x,
                    collision.transform.position.y + 2,
                    collision.transform.position.z + -3),
                    Quaternion.identity);
                Destroy(collision.gameObject);
                if (collidedObjectName == "_Obstacles")
                {
                    SingletonAuto<NotificationCentre>.Me.PostNotification(this, "ObstacleRemove");
                }
                goBoxAnim.SetActive(true);
                goBoxAnim.transform.position = collision.gameObject.transform.position;
                goBoxAnim.animation.Play();

                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                    animation.PlayQueued("wheel");
                }
                GetRandomPower();
                break;

            case "tagAnimTyreBunch":
                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Box_Collision].audio);
                Instantiate(Resources.Load("Prefabs/Explosion/dustSpark"),
                    new Vector3(collision.transform.position.x,
                    collision.transform.position.y + 2,
                    collision.transform.position.z + -3),
                    Quaternion.identity);
                Destroy(collision.gameObject);
                if (collidedObjectName == "_Obstacles")
                {
                    SingletonAuto<NotificationCentre>.Me.PostNotification(this, "ObstacleRemove");
                }
                goTyreBunchAnim.SetActive(true);
                goTyreBunchAnim.transform.position = collision.gameObject.transform.position;
                Vector3 newPos = goTyreBunchAnim.transform.position;
                newPos.y = 1;
                goTyreBunchAnim.transform.position = newPos;
                goTyreBunchAnim.animation.Play();

                if (Application.loadedLevelName == "night")
                {
                    animation.Play("roadBlockCollide");
                }
                else if (Application.loadedLevelName != "night")
                {
                    // Random.Range with two ints excludes the upper bound, so this plays balance_1
                    // or balance_2.
                    animation.Play("balance_" + UnityEngine.Random.Range(1, 3));
                }
                animation.PlayQueued("wheel");
                GetRandomPower();
                break;

            case "tagAnimRoadBlock":
                goRoadBlockAnim.SetActive(true);
                goRoadBlockAnim.transform.position = collision.gameObject.transform.position;
                Destroy(collision.gameObject);
                goRoadBlockAnim.animation.Play();
                if (collidedObjectName == "_Obstacles")
                {
                    SingletonAuto<NotificationCentre>.Me.PostNotification(this, "ObstacleRemove");
                }

                // Away from the night level a road block is only a breakable obstacle and the
                // coroutine ends here; on the night level it falls through to the damage switches.
                if (Application.loadedLevelName != "night")
                {
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Box_Collision].audio);
                    animation.Play("balance_" + UnityEngine.Random.Range(1, 3));
                    animation.PlayQueued("wheel");
                    GetRandomPower();
                    yield break;
                }

                break;

            case "tagCF":

                GameObject.Find("Crossing_front").animation.Play();
                GetRandomPower();
                break;

            case "tagCB":

                GameObject.Find("Crossing_back").animation.Play();
                GetRandomPower();
                break;
        }

        // Damage is skipped entirely while the shield runs or the post-crash flicker is active.
        if (ShieldStatusInfo != ShieldStatus.Running && isRevoke == false)
        {
            //collider event
            switch (collidedObjectTag)
            {
                //Game Over Collider
                case "tagGameOverPolice":
                case "tagGameOverTruck":
                case "tagGameOverCar":
                case "tagGameOverTrain":
                case "tagGameOverMine":
                case "tagSpikeStrip":
                case "tagAnimRoadBlock":
                    // A road block only damages on the night level.
                    if (Application.loadedLevelName.ToLower() != "night" && collidedObjectTag == "tagAnimRoadBlock")
                    {
                        yield break;
                    }
                    else
                    {
                        if (collision.rigidbody)
                        {
                            Destroy(collision.rigidbody);
                        }

                        // A damaging hit ends nitro, the magnet and any coin multiplier at once,
                        // so the crash never keeps a running power.
                        if (NitroStatusInfo == NitroStatus.Running)
                        {
                            goMainCamera.transform.parent.GetComponent<SmoothFollow>().IsShake = false;
                            NitroStatusInfo = NitroStatus.Finished;
                        }
                        if (MagnetStatusInfo == MagnetStatus.Active)
                        {
                            magnetPowerStartTimer = 0;
                            magnetTime = 0;
                            FXMagnetPower.GetComponent<FXAnimation>().Flag = false;
                            _MagnetEffect.MagnetEffect("Off");
                            StartCoroutine(HidePowerButton(goMagnet.gameObject));
                            MagnetStatusInfo = MagnetStatus.Deactive;
                        }

                        if (Singleton<PGS>.Me.PlayerProgress.IsJumpHelp && isJumpHelpStarts)
                        {
                            OffJumpHelp();
                        }

                        // Only X2 and X3, the values not listed here, need cancelling.
                        switch (CoinXStatusInfo)
                        {
                            case CoinMultiplierStatus.FOV:
                            case CoinMultiplierStatus.Deactive:
                            case CoinMultiplierStatus.X1:
                                break;

                            default:
                                coinXPowerStartTimer = 0;
                                coinTime = 0;
                                StartCoroutine(HidePowerButton(go2X.gameObject));
                                CoinXStatusInfo = CoinMultiplierStatus.Deactive;
                                break;
                        }
                    }
                    break;

                default:
                    yield break;
            }

            // Applies the hit: most damaging tags cost one life, while train and mine set Health
            // to 0.
            switch (collidedObjectTag)
            {
                //Game Over Collider
                case "tagAnimRoadBlock":
                    // On the night level a road block costs one life and plays the fall-down clip
                    // with the back trail.
                    if (Application.loadedLevelName == "night")
                    {
                        IsCarCollision = true;
                        Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Car_Crash_Burn].audio);
                        Health--;
                        IsHitSomething = true;
                        SetHealth();
                        if (Health > 0)
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                        else
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                        Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    }

                    break;

                // A spike strip costs one life and plays a random skid without setting
                // IsCarCollision, so the truck keeps moving; on the last life it waits 0.4 s
                // before the end sequence.
                case "tagSpikeStrip":
                    Health--;
                    SetHealth();
                    IsSpikeHit = true;
                    IsHitSomething = true;
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Skid].audio);
                    skidmarks.SetActive(true);
                    StartCoroutine(stopSkid());
                    if (Health == 0)
                    {
                        yield return StartCoroutine(GameEngine.Wait(0.4f));
                    }
                    break;

                case "tagGameOverPolice":
                    if (Application.loadedLevelName == "night")
                    {
                        IsCarCollision = true;
                    }

                    // The index wraps before use, so it stays in 0..2.
                    if (camPoliceTruck == 3)
                    {
                        camPoliceTruck = 0;
                    }
                    // Shows one of the police car's three variant children; after the wait below
                    // it is hidden again and the index moves on, unless this hit ended the run.
                    collision.gameObject.transform.parent.GetChild(1).transform.GetChild(camPoliceTruck).gameObject.SetActive(true);

                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Car_Crash_Burn].audio);
                    IsHitSomething = true;
                    Health--;
                    Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    SetHealth();
                    Instantiate(Resources.Load("Prefabs/Explosion/PoliceTruck_Particle"),
                        new Vector3(transform.position.x, 1, transform.position.z - 1), Quaternion.identity);
                    GameObject.Find(collidedObjectName + "/PoliceTruck_Particle").renderer.enabled = true;

                    // The police hit calls GameEngine.SlowMo and, after the clips and wait,
                    // GameEngine.UnPauseGame.
                    GameEngine.SlowMo();
                    if (Application.loadedLevelName != "night" || Health == 0)
                    {
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                        else
                        {
                            collision.transform.parent.animation.Play("hit");
                        }
                    }
                    else
                    {
                        if (Application.loadedLevelName == "night")
                        {

                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));

                        }
                    }

                    // With lives left, waits 0.3 s before hiding the variant and stepping
                    // camPoliceTruck.
                    if (Health != 0)
                    {
                        yield return StartCoroutine(GameEngine.Wait(0.3f));
                        collision.gameObject.transform.parent.GetChild(1).transform.GetChild(camPoliceTruck).gameObject.SetActive(false);
                        camPoliceTruck++;
                    }
                    GameEngine.UnPauseGame();
                    break;

                case "tagGameOverCar":
                    IsCarCollision = true;
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Car_Crash_Burn].audio);
                    Health--;
                    IsHitSomething = true;
                    Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    SetHealth();
                    // The other car becomes a solid collider and is moved 4 units in -z from the
                    // truck.
                    collision.GetComponent<BoxCollider>().isTrigger = false;
                    newColliderGoPosCar = collision.transform.position;
                    newColliderGoPosCar.z = transform.position.z - 4f;
                    collision.transform.position = newColliderGoPosCar;

                    // Away from night, or on the last life, the car gets its material swap, an
                    // explosion and the car explosion camera group used for the crash cut.
                    if (Application.loadedLevelName != "night" || Health == 0)
                    {
                        TextureSwaping(collision.gameObject);
                        goExplosion = Instantiate(Resources.Load("Prefabs/Explosion/TrafficCarVehicle_Particle"),
                        new Vector3(transform.position.x, 1, transform.position.z - 1), Quaternion.identity) as GameObject;

                        goCam = GameObject.Find("ExplosionCameraCar");
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                    }
                    else
                    {
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                    }
                    break;

                case "tagGameOverTruck":
                    IsCarCollision = true;
                    Health--;
                    IsHitSomething = true;
                    Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    SetHealth();
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Car_Crash_Burn].audio);
                    collision.GetComponent<BoxCollider>().isTrigger = false;
                    newColliderGoPosTruck = collision.transform.position;
                    newColliderGoPosTruck.z = transform.position.z - 8.2f;
                    collision.transform.position = newColliderGoPosTruck;
                    if (Application.loadedLevelName != "night" || Health == 0)
                    {
                        TextureSwaping(collision.gameObject);
                        goExplosion = Instantiate(Resources.Load("Prefabs/Explosion/TrafficTruckVehicle_Particle"),
                        new Vector3(transform.position.x, 1, transform.position.z), Quaternion.identity) as GameObject;


                        goCam = GameObject.Find("ExplosionCameraTruck");
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("fallDown");
                            StartCoroutine(StartOnBackTrail(.34f));
                        }
                    }
                    else
                    {
                        if (Application.loadedLevelName == "night")
                        {
                            animation.Play("carCollision");
                        }
                    }

                    break;

                case "tagGameOverTrain":
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Car_Crash_Burn].audio);
                    // Any train hit ends the run regardless of lives left.
                    Health = 0;
                    Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    IsHitSomething = true;
                    IsHitTrain = true;
                    SetHealth();
                    // Moves the truck 4 units along +z.
                    transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.z + 4));

                    // Body and both wheel materials are swapped for burned ones found by the
                    // selected truck's name, so the Resources paths must match each truck's
                    // material names.
                    GameObject.Find(gameObject.name + "/RigCar_body/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_body") as Material;
                    GameObject.Find(gameObject.name + "/RigCar_wheel_back/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    GameObject.Find(gameObject.name + "/RigCar_wheel_front/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;

                    animation.Play("mineblast");
                    goExplosion = Instantiate(Resources.Load("Prefabs/Explosion/Train_Particle"),
                        new Vector3(transform.position.x, 1, transform.position.z - 1), Quaternion.identity) as GameObject;

                    break;

                case "tagGameOverMine":
                    Health = 0;
                    Singleton<GS>.Me.PauseSound(arrSounds[(int)Sounds.Truck_Loop].audio);
                    IsHitSomething = true;
                    SetHealth();
                    Destroy(collision.gameObject);
                    Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Mine_Blast_Burn].audio);

                    animation.Play("mineblast");

                    GameObject.Find(gameObject.name + "/RigCar_body/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_body") as Material;
                    GameObject.Find(gameObject.name + "/RigCar_wheel_back/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;
                    GameObject.Find(gameObject.name + "/RigCar_wheel_front/" + Add_Player_Truck.strPlayerTruck).gameObject.renderer.material
                        = Resources.Load("Props/Monster_Truck/Materials/Burned/" + Add_Player_Truck.strPlayerTruck + "_tyre") as Material;

                    goExplosion = Instantiate(Resources.Load("Prefabs/Explosion/MineExplosion"),
                        new Vector3(collision.gameObject.transform.position.x,
                    collision.gameObject.transform.position.y - 1, collision.gameObject.transform.position.z + 2), Quaternion.identity) as GameObject;
                    break;
            }

            // With lives left the crash cut plays: an explosion camera child, cycling 0 to 2,
            // replaces the main camera for 1.5 s, then the main camera returns with a fade.
            if (Health > 0)
            {
                rndCamNum++;
                if (rndCamNum >= 3)
                {
                    rndCamNum = 0;
                }

                // goCam keeps whichever explosion camera group was last found; while it is null
                // the camera switch is skipped but the wait still happens.
                if (goCam)
                {
                    goCam.transform.GetChild(rndCamNum).gameObject.SetActive(true);
                    goMainCamera.SetActive(false);
                }

                animation.Stop("wheel");
                goMainCamPoliceLight.SetActive(false);
                // The truck stays stopped through IsCarCollision during this wait.
                yield return new WaitForSeconds(1.5f);

                StartCoroutine(WaitForCamFadeIn());
                FadeInFadeOut.alpha = 1;
                if (goCam)
                {
                    goCam.transform.GetChild(rndCamNum).gameObject.SetActive(false);
                    goMainCamera.SetActive(true);
                }

                goMainCamPoliceLight.SetActive(true);
                animation.Play("wheel");
                if (goCam)
                {
                    goCam.transform.GetChild(rndCamNum).GetComponent<GrayscaleEffect>().enabled = false;
                }

                // The struck object is destroyed after the cut if it still exists.
                if (collision)
                {
                    Destroy(collision.gameObject);
                }

                Destroy(goExplosion);
            }
            else if (Health <= 0)
            {
                animation.Stop("wheel");
                goMainCamPoliceLight.SetActive(false);

                // The end animation is placed at the truck's x and 19 units further along +z.
                Vector3 vNewPos = goGameEndAnimation.transform.position;
                vNewPos.z = transform.position.z + 19.0f;
                vNewPos.x = transform.position.x;
                goGameEndAnimation.transform.position = vNewPos;

                goGameEndAnimation.SetActive(true);
                SmoothFollow sf = follower.GetComponent<SmoothFollow>();
                sf.CamDistance = new Vector3(0, 7f, 20f);
                LookTo lt = GameObject.Find("LookTo").GetComponent<LookTo>();
                lt.CamDistance = new Vector3(0, 7f, 20f);
                GameEngine.SlowMo();
                IsEndAnimPlaying = true;

                // Police cars are removed by lane: rounded x above 2, e.g. 6.6 to 7, hides police
                // car_2; below -2 hides police car_3.
                if (Mathf.RoundToInt(transform.position.x) > Mathf.RoundToInt(2.3f))
                {
                    GameObject.Find("EndAnimation/Police_End_Anim/police car_2").SetActive(false);
                }
                else if (Mathf.RoundToInt(transform.position.x) < Mathf.RoundToInt(-2.3f))
                {
                    GameObject.Find("EndAnimation/Police_End_Anim/police car_3").SetActive(false);
                }
                goGameEndAnimation.transform.GetChild(0).animation.Play();
                Singleton<AdsManager>.Me.DestroyBannerAd();
                Singleton<PGS>.Me.SavePlayerPreferences();

                IsGameOverScreen = true;
                IsGameOver = true;

                // Only logged-in players report to the local leaderboards, with the name cut to 30
                // characters; the coin boards are only updated when this run collected coins.
                if (Singleton<PGS>.Me.Profile.Status.ToLower() == "login")
                {
                    string playerName = GameEngine.Left(Singleton<PGS>.Me.Profile.FirstName + " " + Singleton<PGS>.Me.Profile.LastName, 30);
                    Singleton<PGS>.Me.PlayerProgress.LocalLeaderboards.Report("cmt2highscores", playerName, totalRunDistance);

                    if (collectedCoinIn1Run > 0)
                    {
                        Singleton<PGS>.Me.PlayerProgress.LocalLeaderboards.Report("cmt2CoinsInOneRun", playerName, collectedCoinIn1Run);
                        Singleton<PGS>.Me.PlayerProgress.LocalLeaderboards.Report("cmt2CollectedCoins", playerName, Singleton<PGS>.Me.PlayerProgress.CollectedCoins);
                    }
                }

                // Checks the highest mileage first and also sets the lower flags, so crossing
                // several thresholds in one run, e.g. from 95 to 210, shows one popup for 200.
                Singleton<PGS>.Me.PlayerProgress.A_MilesRan += totalRunDistance;
                Debug.Log(totalRunDistance + "   " + Singleton<PGS>.Me.PlayerProgress.A_MilesRan);
                if (Singleton<PGS>.Me.PlayerProgress.A_MilesRan >= 300 && !Singleton<PGS>.Me.PlayerProgress.A_300Miles)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_100Miles = true;
                    Singleton<PGS>.Me.PlayerProgress.A_200Miles = true;
                    Singleton<PGS>.Me.PlayerProgress.A_300Miles = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission3IconsStatic[0], "Run for 300 miles.");
                    Singleton<PGS>.Me.SavePlayerPreferences();
                }
                else if (Singleton<PGS>.Me.PlayerProgress.A_MilesRan >= 200 && !Singleton<PGS>.Me.PlayerProgress.A_200Miles)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_100Miles = true;
                    Singleton<PGS>.Me.PlayerProgress.A_200Miles = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission2IconsStatic[0], "Run for 200 miles.");
                    Singleton<PGS>.Me.SavePlayerPreferences();
                }
                else if (Singleton<PGS>.Me.PlayerProgress.A_MilesRan >= 100 && !Singleton<PGS>.Me.PlayerProgress.A_100Miles)
                {
                    Singleton<PGS>.Me.PlayerProgress.A_100Miles = true;
                    GameObject missionPop = Instantiate(Resources.Load("Prefabs/MissionPopUp")) as GameObject;
                    missionPop.GetComponent<MissionPopUp>().SetDetails(PGS.Mission1IconsStatic[0], "Run for 100 miles.");
                    Singleton<PGS>.Me.SavePlayerPreferences();
                }
                Singleton<PGS>.Me.SavePlayerPreferences();
                // A mine ending waits 1.5 s and others 1 s before the busted screen appears.
                if (collidedObjectTag == "tagGameOverMine")
                {
                    yield return new WaitForSeconds(1.5f);
                }
                else
                {
                    yield return new WaitForSeconds(1f);
                }
                goBustedScreen.SetActive(true);
                gameOverBG.SetActive(true);
                goGamePlayUI.SetActive(false);
                goGameCamGUI.SetActive(true);
                bustedScreen.animation.Play();
                goMainCamPoliceLight.SetActive(false);
                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Busted_Speech].audio);
                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Robber_Arrest].audio);
                GameEngine.UnPauseGame();
            }
            // Every path that reaches here clears the crash flag and restores the band speed, so
            // the truck moves again.
            IsCarCollision = false;
            GetTruckSpeed();
            if (!IsGameOver)
            {
                // The flicker invulnerability follows any survived hit except a spike strip, and
                // away from night also except a road block.
                isRevoke = false;
                if (Application.loadedLevelName.ToLower() == "night"
                    && collidedObjectTag != "tagSpikeStrip")
                {
                    isRevoke = true;
                }
                else if (Application.loadedLevelName.ToLower() != "night" && collidedObjectTag != "tagSpikeStrip" && collidedObjectTag != "tagAnimRoadBlock")
                {
                    isRevoke = true;
                }
                Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Truck_Loop].audio);
                //Revoking start
                if (PlayerTrail)
                {
                    PlayerTrail.gameObject.SetActive(false);
                }
                if (HeadLightGroup)
                {
                    HeadLightGroup.SetActive(true);
                }
            }
        }

    }

    /// <summary>
    /// Progress is saved whenever the app is sent to the background.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Singleton<PGS>.Me.SavePlayerPreferences();
        }
    }

    /// <summary>
    /// Turns the headlights off at once and the back trail on after the given delay; a survived hit
    /// turns them back.
    /// </summary>
    IEnumerator StartOnBackTrail(float time)
    {
        if (HeadLightGroup)
        {
            HeadLightGroup.SetActive(false);
        }
        yield return new WaitForSeconds(time);
        if (PlayerTrail)
        {
            PlayerTrail.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Builds padded hit rects for the pause and three power buttons, with padding chosen by screen
    /// width or by an aspect whose string form is 1.777778, then switches the layer to "Base",
    /// which enables the pause button.
    /// </summary>
    void GetRects()
    {
        if (Screen.width == 480 || Screen.width == 960)
        {
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera,
             new Rect(20f, 10f, 20f, 10f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera,
            new Rect(30f, 10f, 30f, 10f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera,
            new Rect(30f, 10f, 30f, 10f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera,
            new Rect(30f, 10f, 30f, 10f));
        }
        else if (Screen.width == 1136 || goGameCamGUI.camera.aspect.ToString() == "1.777778")
        {
            // Widths of 480 or 960 take the first branch even if the aspect would match this one.
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera,
            new Rect(20f, 20f, 40f, 20f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera,
            new Rect(40f, 20f, 30f, 20f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera,
            new Rect(40f, 20f, 30f, 20f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera,
            new Rect(40f, 20f, 30f, 20f));
        }
        else
        {
            rectPauseButton = GameEngine.GetBoundingRect(pauseButton, goGameCamGUI.camera,
             new Rect(40f, 20f, 40f, 20f));
            rectNitro = GameEngine.GetBoundingRect(goNitro, goGameCamGUI.camera,
             new Rect(60f, 20f, 30f, 20f));
            rectShield = GameEngine.GetBoundingRect(goShield, goGameCamGUI.camera,
            new Rect(60f, 20f, 30f, 20f));
            rectHealth = GameEngine.GetBoundingRect(goHealth, goGameCamGUI.camera,
             new Rect(60f, 20f, 30f, 20f));
        }
        GameEngine.CurrentLayer = "Base";
    }

    /// <summary>
    /// Shows a banner ad; it is called when the intro ends and on resume.
    /// </summary>
    void ShowAds()
    {
        Singleton<AdsManager>.Me.ShowAds(AdsType.Banner);
    }

    /// <summary>
    /// First-play tutorial: pauses the game, slides the help panels in over one second with iTween
    /// set to ignore time scale so they move while paused, waits, then starts the tap prompt and
    /// clears IsShowHelp so the tutorial shows once.
    /// </summary>
    IEnumerator ShowHelp()
    {
        GameEngine.PauseGame(false, true);

        iTween.MoveTo(helpCoin, iTween.Hash("name", "help", "y", 3.25f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        iTween.MoveTo(help2x, iTween.Hash("name", "help", "y", 0.55f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        iTween.MoveTo(helpHealth, iTween.Hash("name", "help", "y", 0.55f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        iTween.MoveTo(helpShield, iTween.Hash("name", "help", "y", -0.9f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        iTween.MoveTo(helpMagnet, iTween.Hash("name", "help", "y", -0.9f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        iTween.MoveTo(helpNitros, iTween.Hash("name", "help", "y", -2.35f, "time", 1,
            "ignoreTimeScale", true, "isLocal", true));

        yield return StartCoroutine(GameEngine.Wait(5.04f));

        StartCoroutine(ContinueAnimation());

        Singleton<PGS>.Me.PlayerProgress.IsShowHelp = false;
        Singleton<PGS>.Me.SavePlayerPreferences();
    }

    /// <summary>
    /// Grows the tap prompt, then sets isCheckTap, which makes Update wait for a tap, and pulses
    /// the prompt between 0.9 and 1.0 scale until that tap clears isCheckTap.
    /// </summary>
    IEnumerator ContinueAnimation()
    {
        iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(1f, 1f, 1f),
            "time", 1, "ignoreTimeScale", true, "isLocal", true));
        yield return StartCoroutine(GameEngine.Wait(1.04f));
        isCheckTap = true;
        while (true)
        {
            iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(.9f, .9f, 1f),
                "time", .5f, "ignoreTimeScale", true, "isLocal", true));
            yield return StartCoroutine(GameEngine.Wait(.54f));
            iTween.ScaleTo(helpTapContinue, iTween.Hash("name", "help", "scale", new Vector3(1f, 1f, 1f),
                "time", .5f, "ignoreTimeScale", true, "isLocal", true));
            yield return StartCoroutine(GameEngine.Wait(.54f));
            if (!isCheckTap)
            {
                yield break;
            }
        }
    }
    /// <summary>
    /// Plays the jump clip with a delayed jump sound: 0.5 s and a queued balance clip away from
    /// night, 1.0 s on the night level.
    /// </summary>
    void TruckJump()
    {
        animation.Play("jump");
        if (Application.loadedLevelName != "night")
        {
            animation.PlayQueued("balance_1");
            StartCoroutine(JumpSound(0.5f));
        }
        else
        {
            StartCoroutine(JumpSound(1.0f));
        }
        if (!IsCarCollision || !IsEndAnimPlaying)
        {
            animation.PlayQueued("wheel");
        }
    }
    /// <summary>
    /// Playing the jump sound also ends the jump tutorial if it was showing.
    /// </summary>
    IEnumerator JumpSound(float time)
    {
        yield return new WaitForSeconds(time);
        Singleton<GS>.Me.PlaySound(arrSounds[(int)Sounds.Truck_Jump].audio);

        if (Singleton<PGS>.Me.PlayerProgress.IsJumpHelp && isJumpHelpStarts)
        {
            OffJumpHelp();
        }
    }

    /// <summary>
    /// Ends the jump tutorial for good by clearing the saved flag, hides the prompt, forgets the
    /// helper car and unpauses.
    /// </summary>
    void OffJumpHelp()
    {
        Singleton<PGS>.Me.PlayerProgress.IsJumpHelp = false;
        helpJump.SetActive(false);
        helpCar = null;
        isJumpHelpStarts = false;
        GameEngine.UnPauseGame();
    }

    /// <summary>
    /// Clears and saves IsControlHelp before its first wait so it runs once, then scales in the
    /// swipe or tilt help for 3 seconds and scales it out over about one second.
    /// </summary>
    IEnumerator ShowSwipeControlHelp()
    {
        Singleton<PGS>.Me.PlayerProgress.IsControlHelp = false;
        Singleton<PGS>.Me.SavePlayerPreferences();
        if (Singleton<PGS>.Me.PlayerProgress.Controls == ControlStyle.Swipe)
        {
            helpSwipe.transform.localScale = new Vector3(0, 0, 0);
            helpSwipe.SetActive(true);
            iTween.ScaleTo(helpSwipe, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1, "isLocal", true));
            yield return new WaitForSeconds(3);
            iTween.ScaleTo(helpSwipe, iTween.Hash("name", "help", "x", 0, "y", 0, "z", 0, "time", 1, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpSwipe.SetActive(false);
        }
        else if (Singleton<PGS>.Me.PlayerProgress.Controls == ControlStyle.Accelerometer)
        {
            helpTilt.transform.localScale = new Vector3(0, 0, 0);
            helpTilt.SetActive(true);
            iTween.ScaleTo(helpTilt, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1, "isLocal", true));
            helpTilt.animation.Play("helpTilt");
            yield return new WaitForSeconds(3);
            iTween.ScaleTo(helpTilt, iTween.Hash("name", "help", "x", 0, "y", 0, "z", 0, "time", 1, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpTilt.animation.Stop();
            helpTilt.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the final help text for 5 seconds and fades it out, then builds the hit rects; the
    /// recheck after the 2-second wait lets only the first of several started copies continue.
    /// </summary>
    IEnumerator ShowFinalHelpText()
    {
        yield return new WaitForSeconds(2);
        if (Singleton<PGS>.Me.PlayerProgress.IsFinalHelpText)
        {
            isFinalHelpText = true;
            Singleton<PGS>.Me.PlayerProgress.IsFinalHelpText = false;
            Singleton<PGS>.Me.SavePlayerPreferences();
            helpFinal.transform.localScale = new Vector3(0, 0, 0);
            iTween.ColorTo(helpFinal, iTween.Hash("name", "help", "a", 1, "time", .01, "isLocal", true));
            helpFinal.SetActive(true);
            iTween.ScaleTo(helpFinal, iTween.Hash("name", "help", "x", 1, "y", 1, "z", 1, "time", 1, "isLocal", true));
            yield return new WaitForSeconds(5);

            iTween.ColorTo(helpFinal, iTween.Hash("name", "help", "a", 0, "time", 1, "isLocal", true));
            yield return new WaitForSeconds(1.04f);
            helpFinal.SetActive(false);

            GetRects();
        }
    }
    /// <summary>
    /// Straightens the truck after 0.6 s.
    /// </summary>
    IEnumerator WaitForTest()
    {
        yield return new WaitForSeconds(0.6f);
        transform.eulerAngles = Vector3.zero;
    }
    /// <summary>
    /// Only waits; a caller that does not yield on it is not delayed.
    /// </summary>
    IEnumerator doWait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }
    /// <summary>
    /// Moves one lane towards negative x: lane 0 to 1 at x 2.3, 1 to 2 at -2.3, 2 to 3 at -6.6;
    /// lane 3 does nothing. CarPos changes at once, while on the night level the sideways move
    /// starts after the double-speed turn clip has run for animationWaitTime.
    /// </summary>
    IEnumerator RightTurn()
    {
        switch (Singleton<GS>.Me.CarPos)
        {
            case 0:
                Singleton<GS>.Me.CarPos = 1;
                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = (2.3f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case 1:
                Singleton<GS>.Me.CarPos = 2;

                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = (-2.3f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case 2:
                Singleton<GS>.Me.CarPos = 3;
                if (Application.loadedLevelName == "night")
                {
                    animation["RTurn"].speed = 2;
                    animation.Play("RTurn");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = (-6.6f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Mirror of RightTurn towards positive x: lane 1 to 0 at 6.6, 2 to 1 at 2.3, 3 to 2 at -2.3;
    /// lane 0 does nothing.
    /// </summary>
    IEnumerator LeftTurn()
    {
        switch (Singleton<GS>.Me.CarPos)
        {
            case 0:
                break;

            case 1:
                Singleton<GS>.Me.CarPos = 0;
                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }

                trackTo = (6.6f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case 2:
                Singleton<GS>.Me.CarPos = 1;

                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = (2.3f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            case 3:
                Singleton<GS>.Me.CarPos = 2;
                if (Application.loadedLevelName == "night")
                {
                    animation["LTrun"].speed = 2;
                    animation.Play("LTrun");
                    animation.PlayQueued("wheel");
                    yield return new WaitForSeconds(animationWaitTime);
                }
                trackTo = (-2.3f);
                isTrackChange = true;
                lastPosChange = DateTime.Now;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Eases x towards trackTo each frame and stops once within 0.06 of it; e.g. from 2.3 towards
    /// -2.3 about 10% of the remaining gap is closed per frame at 60 frames per second.
    /// </summary>
    void TrackChange()
    {
        if (isTrackChange)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, trackTo,
                Time.smoothDeltaTime * swipeSpeed), transform.position.y, transform.position.z);
            if (GameEngine.Between(transform.position.x, trackTo - 0.06f, trackTo + 0.06f))
            {
                isTrackChange = false;
                trackTo = 0;
            }
        }
    }

    /// <summary>
    /// Instantiates the MediumDiffCollider prefab at x 0, the given distance along -z from the
    /// truck.
    /// </summary>
    void AddMediumDiff(int distance)
    {
        Instantiate(Resources.Load("Prefabs/Setup/MediumDiffCollider"),
            new Vector3(0, 0, transform.position.z - distance),
            Quaternion.identity);
    }

    /// <summary>
    /// Called on each moving physics step. After more than 2 seconds it checks the displayed score
    /// every step until it is a whole multiple of 3, e.g. "3" or "6" but not "3.1"; then it raises
    /// DifficultyLevel while IDifficulty is 13 or less, updates the speed and posts
    /// DifficultyChange.
    /// </summary>
    void ChangeDiffculty()
    {
        fLevelChnageTime += Time.smoothDeltaTime;
        if (fLevelChnageTime > 2f)
        {
            // Parses the score text FixedUpdate just wrote, so this depends on that text holding a
            // plain number.
            difValue = Convert.ToSingle(dispScore.text) % 3;
            if (difValue == 0 && (Singleton<GS>.Me.IDifficulty <= 13))
            {
                Singleton<GS>.Me.DifficultyLevel += 1;
                IsDiffChanged = true;
                fLevelChnageTime = 0f;
                if (NitroStatusInfo != NitroStatus.Running)
                {
                    GetTruckSpeed();
                }
                SingletonAuto<NotificationCentre>.Me.PostNotification(this, "DifficultyChange");
            }
            else
            {
                IsDiffChanged = false;
            }
        }
    }

    /// <summary>
    /// The health button's _CutOff is the fraction of lives lost, e.g. 2 of 3 lives gives 0.333.
    /// </summary>
    void SetHealth()
    {
        goHealth.gameObject.renderer.material.SetFloat("_CutOff", 1 - (float)Health / (float)Singleton<GS>.Me.MaxLife);
    }

    /// <summary>
    /// Flips the mute state and the button's look; unmuting restores the settings saved at Start,
    /// while muting writes false to both PlayerProgress settings. Every in-game sound is then muted
    /// or set to the effects volume.
    /// </summary>
    void SoundButton(ButtonEventArgs args)
    {
        IsSound = !IsSound;
        ((Button)args.Sender).IsSelected = !IsSound;
        if (IsSound)
        {
            Singleton<PGS>.Me.PlayerProgress.IsMusic = isBGSound;
            Singleton<PGS>.Me.PlayerProgress.IsSFX = isSFXSound;
        }
        else
        {
            Singleton<PGS>.Me.PlayerProgress.IsMusic = false;
            Singleton<PGS>.Me.PlayerProgress.IsSFX = false;
        }

        for (i = 0; i < totalSounds; i++)
        {
            if (IsSound)
            {
                arrSounds[i].audio.mute = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
                arrSounds[i].audio.volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
            }
            else
            {
                arrSounds[i].audio.mute = true;
            }

        }
    }
    /// <summary>
    /// Applies the mute state to PlayerProgress and to every sound in arrSounds, as SoundButton
    /// does, without flipping it.
    /// </summary>
    void SetSoundVolumes()
    {
        if (IsSound)
        {
            Singleton<PGS>.Me.PlayerProgress.IsMusic = isBGSound;
            Singleton<PGS>.Me.PlayerProgress.IsSFX = isSFXSound;
        }
        else
        {
            Singleton<PGS>.Me.PlayerProgress.IsMusic = false;
            Singleton<PGS>.Me.PlayerProgress.IsSFX = false;
        }

        for (i = 0; i < totalSounds; i++)
        {
            if (IsSound)
            {
                arrSounds[i].audio.mute = !Singleton<PGS>.Me.PlayerProgress.IsSFX;
                arrSounds[i].audio.volume = Singleton<PGS>.Me.PlayerProgress.SFXVolume;
            }
            else
            {
                arrSounds[i].audio.mute = true;
            }

        }
    }

    /// <summary>
    /// Sets IsGamePaused, which stops Update below the pause menu handling.
    /// </summary>
    void PlayPauseSounds(bool pause)
    {
        if (pause)
        {
            IsGamePaused = true;
        }
        else
        {
            IsGamePaused = false;
        }
    }


    /// <summary>
    /// Maps IDifficulty to a speed in steps of 10: up to 2 gives 80, up to 4 gives 90, and so on,
    /// above 12 giving 140. During a crash the speed is left unchanged.
    /// </summary>
    void GetTruckSpeed()
    {
        if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 0, 2))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(80f);
            }
        }

        else if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 2.01f, 4f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(90f);
            }
        }
        else if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 4.01f, 6f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(100f);
            }
        }
        else if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 6.01f, 8f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(110f);
            }
        }
        else if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 8.01f, 10f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(120f);
            }
        }
        else if (GameEngine.Between(Singleton<GS>.Me.IDifficulty, 10.01f, 12f))
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(130f);
            }
        }
        else if (Singleton<GS>.Me.IDifficulty > 12)
        {
            if (!IsCarCollision)
            {
                TruckCurrentSpeed = (int)(140f);
            }
        }

    }

    /// <summary>
    /// Shrinks a power button over one second, moves it to the parked y of 5.5, then restores its
    /// scale so it can tween back in later.
    /// </summary>
    IEnumerator HidePowerButton(GameObject objectToHide)
    {
        iTween.ScaleTo(objectToHide, iTween.Hash("x", 0f, "y", 0, "isLocal", true, "time", 1));
        yield return new WaitForSeconds(1.04f);
        iTween.MoveTo(objectToHide, iTween.Hash("y", 5.5, "isLocal", true, "time", .01));
        yield return new WaitForSeconds(0.05f);
        objectToHide.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Grants the coin multiplier: spawns the collect effect, shows the message, tweens the 2x
    /// button in if no multiplier was active, then adds POWER_DURATION to coinTime and sets X2 or
    /// X3. If the run ended during the tween, the multiplier goes straight to FOV.
    /// </summary>
    IEnumerator ActiveCoinXPower(int x)
    {
        if (IsGameOver)
        {
            yield break;
        }
        goExplosion = Instantiate(Resources.Load("Prefabs/LifePower/CollectEffect"),
               new Vector3(transform.position.x, transform.position.y + 1, transform.position.z - 3),
               Quaternion.identity) as GameObject;
        goExplosion.renderer.material.SetColor("_EmisColor", new Color(72 / 255f, 1, 0));
        CollectEffect.blnCollect = true;
        MessagesText(msg2xCoinCollected);
        // Relies on the enum order, so states at or below X1 count as inactive.
        if (CoinXStatusInfo <= CoinMultiplierStatus.X1)
        {
            iTween.MoveTo(go2X.gameObject, iTween.Hash(
            "y", .55999760f, "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(1.04f);
            go2X.gameObject.renderer.material.SetFloat("_CutOff", 0);
        }
        if (!IsGameOver)
        {
            coinTime += POWER_DURATION;
            switch (x)
            {
                case 2:
                    CoinXStatusInfo = CoinMultiplierStatus.X2;
                    break;
                case 3:
                    CoinXStatusInfo = CoinMultiplierStatus.X3;
                    break;
            }
        }
        else
        {
            CoinXStatusInfo = CoinMultiplierStatus.FOV;
        }
    }

    /// <summary>
    /// Grants the magnet like ActiveCoinXPower: adds POWER_DURATION to magnetTime, so a second
    /// pickup while active extends it, hands the total to the effect and attaches the magnet to the
    /// truck body.
    /// </summary>
    IEnumerator ActiveMagnetPower()
    {
        if (IsGameOver)
        {
            yield break;
        }
        goExplosion = Instantiate(Resources.Load("Prefabs/LifePower/CollectEffect"),
               new Vector3(transform.position.x, transform.position.y + 1, transform.position.z - 3),
               Quaternion.identity) as GameObject;
        goExplosion.renderer.material.SetColor("_EmisColor", new Color(72 / 255f, 1, 0));
        CollectEffect.blnCollect = true;
        MessagesText(msgMagnetCollected);
        if (MagnetStatusInfo != MagnetStatus.Active)
        {
            iTween.MoveTo(goMagnet.gameObject, iTween.Hash(
            "y", (-0.8112411f), "isLocal", true, "time", 1, "easeType", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(1.04f);
            goMagnet.gameObject.renderer.material.SetFloat("_CutOff", 0);
        }

        if (!IsGameOver)
        {
            magnetTime += POWER_DURATION;
            MagnetStatusInfo = MagnetStatus.Active;
            FXMagnetPower.GetComponent<FXAnimation>().PowerDuration = magnetTime;
            FXMagnetPower.GetComponent<FXAnimation>().Flag = true;
            _MagnetEffect.MagnetEffect(gameObject.name + "/RigCar_body");
        }
        else
        {
            MagnetStatusInfo = MagnetStatus.FOV;
        }
    }

    /// <summary>
    /// Picks a reward after a breakable obstacle. The first time ever it picks from helpPower, so
    /// it gives the multiplier or magnet; after that it draws 0 to 4, where 0 gives 10 coins, 2 the
    /// 2x multiplier, 4 the magnet, and 1 or 3 give nothing, so three draws in five reward.
    /// </summary>
    void GetRandomPower()
    {
        if (!Singleton<PGS>.Me.PlayerProgress.IsHelpPowerGiven)
        {
            randPower = UnityEngine.Random.Range(0, 2);
            randPower = helpPower[randPower];

            Singleton<PGS>.Me.PlayerProgress.IsHelpPowerGiven = true;
        }
        else
        {
            randPower = UnityEngine.Random.Range(0, 5);
        }

        MyDebug.Log("Randmo Power: " + randPower);
        switch (randPower)
        {
            case 0:

                MyDebug.Log("Got 10 Free Coins");
                Singleton<PGS>.Me.PlayerProgress.Coins += 10;
                Singleton<PGS>.Me.PlayerProgress.CollectedCoins += 10;
                collectedCoinIn1Run += 10;
                Singleton<PGS>.Me.SavePlayerPreferences();

                flurryDict = new Dictionary<string, string>();
                flurryDict.Add("Get", "10 Free Coins");
                FlurryAnalytics.logEvent("Coins", flurryDict);

                flurryDict = new Dictionary<string, string>();
                flurryDict.Add("Get", "10 Free Coins");
                FlurryAnalytics.logEvent("Power Ups", flurryDict);

                //Cloud Analytics
                unityDict = new Dictionary<string, object>();
                unityDict.Add("Get", "10 Free Coins");
                UnityAnalytics.CustomEvent("Coins", unityDict);

                unityDict = new Dictionary<string, object>();
                unityDict.Add("Get", "10 Free Coins");
                UnityAnalytics.CustomEvent("Power Ups", unityDict);

                break;
            case 2:
                MyDebug.Log("Got Coin Multiplier Power");
                StartCoroutine(ActiveCoinXPower(2));

                flurryDict = new Dictionary<string, string>();
                flurryDict.Add("Get", "Coin 2x Multiplier");
                FlurryAnalytics.logEvent("Power Ups", flurryDict);

                unityDict = new Dictionary<string, object>();
                unityDict.Add("Get", "Coin 2x Multiplier");
                UnityAnalytics.CustomEvent("Power Ups", unityDict);


                break;
            case 4:
                MyDebug.Log("Got Coin Magnet Power");
                StartCoroutine(ActiveMagnetPower());


                flurryDict = new Dictionary<string, string>();
                flurryDict.Add("Get", "Coin Magnet");
                FlurryAnalytics.logEvent("Power Ups", flurryDict);

                unityDict = new Dictionary<string, object>();
                unityDict.Add("Get", "Coin Magnet");
                UnityAnalytics.CustomEvent("Power Ups", unityDict);


                break;
        }
    }
    /// <summary>
    /// Copies texture and colour from the vehicle's first material onto its second.
    /// </summary>
    public void TextureSwaping(GameObject goSwapTexture)
    {
        goSwapTexture.renderer.materials[1].mainTexture = goSwapTexture.renderer.materials[0].mainTexture;
        goSwapTexture.renderer.materials[1].color = goSwapTexture.renderer.materials[0].color;
    }
    /// <summary>
    /// Ends the fade-in after a second and starts the first-play tutorial once, guarded by
    /// isHelpStarts.
    /// </summary>
    IEnumerator WaitForCamFadeIn()
    {
        yield return new WaitForSeconds(1.0f);
        IsFadeIn = false;
        if (Singleton<PGS>.Me.PlayerProgress.IsShowHelp && !isHelpStarts)
        {
            StartCoroutine(ShowHelp());
            isHelpStarts = true;
        }
    }

    /// <summary>
    /// Clears IsFadeOut after a second.
    /// </summary>
    IEnumerator waitForFadeOut()
    {
        yield return new WaitForSeconds(1.0f);
        IsFadeOut = false;
    }

    /// <summary>
    /// After 0.25 s hides the named car's DummyCarCollision child if it exists.
    /// </summary>
    IEnumerator removeSpark(string carName)
    {
        yield return new WaitForSeconds(0.25f);
        if (GameObject.Find(carName + "/DummyCarCollision"))
        {
            GameObject.Find(carName + "/DummyCarCollision").SetActive(false);
        }
    }

    /// <summary>
    /// Plays skid_1 or skid_2; with lives left it waits the length of skid_1, hides the skid marks
    /// and queues balance_2 away from night, then queues the wheel clip.
    /// </summary>
    IEnumerator stopSkid()
    {
        animation.Play("skid_" + UnityEngine.Random.Range(1, 3));
        if (Health != 0)
        {
            yield return new WaitForSeconds(animation.GetClip("skid_1").length);
            skidmarks.SetActive(false);
            if (Application.loadedLevelName != "night")
            {
                animation.Play("balance_2", AnimationPlayMode.Queue);
            }
            animation.Play("wheel", AnimationPlayMode.Queue);
        }
    }

    /// <summary>
    /// Logged-out players get a message box; otherwise the top scores panel replaces the submit
    /// panel and the layer becomes "HighScore".
    /// </summary>
    void HighScore(ButtonEventArgs args)
    {
        if (Singleton<PGS>.Me.Profile.Status.ToLower() == "logout")
        {
            ShowMsgBox("Oops...!\n\nGuest user can't have access\nto High Score and Leaderboard");
        }
        else
        {
            Singleton<GS>.Me.DisplayHighScore(tmPlayernames, tmScores, "cmt2highscores");
            topScore.SetActive(true);

            Singleton<PGS>.Me.SavePlayerPreferences();

            submitScore.SetActive(false);
            goGamePlayUI.SetActive(false);
            goGameCamGUI.SetActive(true);
            GameEngine.CurrentLayer = "HighScore";
        }
    }

    /// <summary>
    /// After a 2-second wait restores the submit button group and hides the submit-to-cash-play
    /// button.
    /// </summary>
    IEnumerator Submit2CashPlay(ButtonEventArgs args)
    {
        yield return StartCoroutine(GameEngine.Wait(2));
        submitButtonGroup.SetActive(true);
        submitScoreToCashplay.SetActive(false);
    }

    /// <summary>
    /// Reloads the current level through DummyScene with IsDummyScene set and NextScene holding
    /// this level's name, after returning the sound controller to its scene parent and restoring
    /// the saved sound settings.
    /// </summary>
    void Restart(ButtonEventArgs args)
    {
        GameEngine.CurrentLayer = "Base";
        GameObject.Find("SoundController").transform.parent = GameObject.Find("00_ScriptObject_SS").transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0f, 0f, 0f);
        Singleton<PGS>.Me.PlayerProgress.IsMusic = isBGSound;
        Singleton<PGS>.Me.PlayerProgress.IsSFX = isSFXSound;

        Resources.UnloadUnusedAssets();
        MainMenuUI.IsDummyScene = true;
        Singleton<GS>.Me.NextScene = Application.loadedLevelName;
        Application.LoadLevel("DummyScene");
    }

    /// <summary>
    /// Leaves for the main menu through DummyScene with IsDummyScene cleared, after restoring sound
    /// parent and settings and showing a full-screen ad.
    /// </summary>
    void MainMenu(ButtonEventArgs args)
    {
        GameObject.Find("SoundController").transform.parent = GameObject.Find("00_ScriptObject_SS").transform;
        GameObject.Find("SoundController").transform.localPosition = new Vector3(0f, 0f, 0f);
        Singleton<PGS>.Me.PlayerProgress.IsMusic = isBGSound;
        Singleton<PGS>.Me.PlayerProgress.IsSFX = isSFXSound;
        Singleton<AdsManager>.Me.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen);
        GameEngine.CurrentLayer = "Base";
        MainMenuUI.IsDummyScene = false;
        Application.LoadLevel("DummyScene");
    }

    /// <summary>
    /// Resets the message's zoom and fade and sets its scale to 2. Only one message shows at a
    /// time: if one is already showing, the new object is reset but not activated, and Update hides
    /// the shown one after 2 seconds.
    /// </summary>
    void MessagesText(GameObject goMessage)
    {
        goMessage.GetComponent<Zoom_Fade>().alpha = 1.0f;
        goMessage.GetComponent<Zoom_Fade>().blnZoom = true;
        goMessage.transform.localScale = new Vector3(2.0f, 2.0f, 0.0f);
        Zoom_Fade.IsCheckScaleTime = false;
        if (!isMessageText)
        {
            isMessageText = true;
            goMessage.SetActive(true);
            goMessageText = goMessage;
        }
    }

    /// <summary>
    /// Sets the local x, and in the overload below also y, of a transform and returns the resulting
    /// local position.
    /// </summary>
    private Vector3 gamePlayTransformLocalPos(Transform trObjectPos, float xPos)
    {
        Vector3 position = trObjectPos.localPosition;
        position.x = xPos;
        trObjectPos.localPosition = position;
        return trObjectPos.localPosition;
    }
    private Vector3 gamePlayTransformLocalPos(Transform trObjectPos, float xPos, float yPos)
    {
        Vector3 position = trObjectPos.localPosition;
        position.x = xPos;
        position.y = yPos;
        trObjectPos.localPosition = position;
        return trObjectPos.localPosition;
    }

    /// <summary>
    /// Same as gamePlayTransformLocalPos but on world position.
    /// </summary>
    private Vector3 gamePlayTransformPos(Transform trObjectPos, float xPos)
    {
        Vector3 position = trObjectPos.position;
        position.x = xPos;
        trObjectPos.position = position;
        return trObjectPos.position;
    }
    private Vector3 gamePlayTransformPos(Transform trObjectPos, float xPos, float yPos)
    {
        Vector3 position = trObjectPos.position;
        position.x = xPos;
        position.y = yPos;
        trObjectPos.position = position;
        return trObjectPos.position;
    }

    /// <summary>
    /// Ends the flicker by enabling every truck renderer except FXMagnet.
    /// </summary>
    void StopRevokeAnimation()
    {
        foreach (Renderer renderer in renderers)
        {
            if (renderer.gameObject.name == "FXMagnet")
            {
                renderer.enabled = false;
            }
            else
            {
                renderer.enabled = true;
            }
        }
    }
    /// <summary>
    /// Shows the no-internet popup and moves to the "Base" layer, remembering the previous layer
    /// for ICFailedOk.
    /// </summary>
    void InternetConnectionFailed()
    {
        goPopupCheckInternet.SetActive(true);
        tmCheckInternetMsg.text = "Oops!\nInternet connection is not available";
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Base";
    }

    /// <summary>
    /// Reuses the internet popup for any message, remembering the current layer before switching to
    /// "Base".
    /// </summary>
    void ShowMsgBox(String message)
    {
        MyDebug.Log("ShowMessagbox");
        tmCheckInternetMsg.text = message;
        lastLayer = GameEngine.CurrentLayer;
        GameEngine.CurrentLayer = "Base";
        goPopupCheckInternet.SetActive(true);
    }

    /// <summary>
    /// Closes the popup and returns to the layer saved when it opened.
    /// </summary>
    void ICFailedOk(ButtonEventArgs args)
    {
        goPopupCheckInternet.SetActive(false);
        GameEngine.CurrentLayer = lastLayer;
    }
}
