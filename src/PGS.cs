/*
 * Boots the app and owns the player's saved state across scenes, as a singleton that survives
 * scene loads. Awake and Start register the instance, tune keyboard camera offsets to the screen
 * aspect ratio and restore the saved login profile. GetDeviceDetails then gathers MAC, language,
 * IP and country, and the country coroutine ends in GotoGame. GotoGame logs launch analytics and
 * picks the next scene: a promo video, the profile screen, or the main game through LoadMainGame.
 * Profile and progress are saved as XML through the engine's data store, optionally encrypted.
 */
#region Default namespaces
	using UnityEngine;
	using System;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
#endregion

#region Importer Namespaces
	using IxlaVel.Gaming.Engine;
	using IxlaVel.Gaming.Engine.IO;
	using IxlaVel.Gaming.Engine.Recorder;
	using IxlaVel.Gaming.Engine.Platform.Common;
	using IxlaVel.Gaming.Plugins.SocialNetwork;
	using IxlaVel.Gaming.Plugins.GoogleServices;
	using IxlaVel.Gaming.Plugins.MoreApps;
	using IxlaVel.Gaming.Plugins.Crittercism;
	using IxlaVel.Gaming.Plugins.VungleVideoAds;
	using IxlaVel.Gaming.Plugins.ChartBoostAdds;

	using IxlaVel.Gaming.Engine.Calculator;
	using IxlaVel.Gaming.Engine.Utilities;
	using IxlaVel.Gaming.Engine.Monetize.AchievementLeaderboard;
	using IxlaVel.Gaming.Engine.Monetize.Mission;
	using IxlaVel.Gaming.Engine.Monetize;
	using Prime31;
#endregion

/// <summary>
/// Game-wide controller reached through Singleton&lt;PGS&gt;.Me. Its later steps depend on Profile
/// having been loaded in Start first.
/// </summary>
public class PGS : Singleton<PGS>
{
	public const float CURSOR_SPEED = 0.8f;
	[HideInInspector]
	public Profile Profile;
	[HideInInspector]
	public PlayerPreferance PlayerProgress;

	[HideInInspector]
	public string BundleIdentifier;
	[HideInInspector]
	public string ApplicationName;
	[HideInInspector]
	public string ApplicationURL;
	[HideInInspector]
	public string ApplicationID;
	[HideInInspector]
	public string SupportEMail;

	#region Ads

	public Camera MainCam;
	public bool IsLoginSystem = true;
	public bool IsAskLogin = true;

	#endregion

	#region Encryption
	public bool IsEncryptDataFile=false;
	/// <summary>
	/// Encrypts saves only while IsEncryptDataFile is true. The load methods decrypt any stored
	/// text that lacks a leading XML declaration, so files written with either setting can be read
	/// back.
	/// </summary>
	public string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
	#endregion

	public string NextScene = string.Empty;
	public SplashType PromoType = SplashType.NONE;
	[HideInInspector]
	public float CamYOffsetKeyboard;
	[HideInInspector]
	public float CamYOffsetKeyboardIPhone5;
	[HideInInspector]
	public float MainAspectRatio;
	[HideInInspector]
	public bool IsFBLoaded=false;
	[HideInInspector]
	public bool IsLoginForScreen=false;
	[HideInInspector]
	public bool IsProfileChangeCall;
	string strDeviceDetails;
	public string CursorChar = "_";

	public string VideoName;
	public int ClickSoundClipNo = -1;
	public int TouchSoundClipNo = -1;

	[HideInInspector]
	public bool IsLoadGame=false;

	public Camera Cam;
    [HideInInspector]
    public bool IsProfileOn = false;
    [HideInInspector]
    public float CamYKeyboard;
    [HideInInspector]
    public bool IsLandscape;

    [HideInInspector]
    public string[] InAppIDS;
    [HideInInspector]
    public string Language = string.Empty;
    [HideInInspector]
    public string SysLanguage = string.Empty;
    [HideInInspector]
    public string IPAddress = string.Empty;
    [HideInInspector]
    public string MACAddress = string.Empty;
    [HideInInspector]
    public string Country = string.Empty;
    [HideInInspector]
    public string DeviceToken = string.Empty;

    /// <summary>
    /// Both analytics dictionaries are replaced with new instances before each event, so keys from
    /// an earlier event never carry over.
    /// </summary>
    Dictionary<string, string> flurryDict = new Dictionary<string, string>();
    Dictionary<string, object> unityDict = new Dictionary<string, object>();

    [HideInInspector]
    public bool IsUIAccess = true;
            
    public Texture2D ProfilePic;
    [HideInInspector]
    public string SceneName = string.Empty;
	
	public SocialShare SYNONORShare;

    public Texture2D[] Mission1Icons;
    public Texture2D[] Mission2Icons;
    public Texture2D[] Mission3Icons;
    /// <summary>
    /// Static copies filled in Awake, so code without a PGS reference can still read the mission
    /// icons.
    /// </summary>
    public static Texture2D[] Mission1IconsStatic;
    public static Texture2D[] Mission2IconsStatic;
    public static Texture2D[] Mission3IconsStatic;
    public static bool IsCountry = true;
    [HideInInspector]
    public bool IsFromVideoAd;
    [HideInInspector]
    public string NetworkMode = string.Empty;
    public bool IsInReview = false;
    [HideInInspector]
    public string MLProfileMessageBoxTitle;

    /// <summary>
    /// Random pick from 0 to 3 made in GotoGame; only 0 can lead to the video scene.
    /// </summary>
    private int videoLoad=0;
    private int count = 0;
    /// <summary>
    /// Guard that lets GotoGame run its body at most once per app run.
    /// </summary>
    private bool isGoToGameCalled = false;


    void Awake()
    {
        MyDebug.LogWarning("PGS::Awake => Called");
        // The instance is registered before anything else runs, so other objects' Awake or Start
        // can reach PGS through the singleton.
        Singleton<PGS>.Me = this;
        DontDestroyOnLoad(gameObject);
        // Lets the notification centre call AskForSupport by name when that notification is
        // posted.
        SingletonAuto<NotificationCentre>.Me.AddObserver(this, "AskForSupport");
        
        // A taller-than-wide screen picks the portrait profile scene; LoadMenu later opens
        // whichever name is stored here.
        if (Screen.width < Screen.height)
        {
            SceneName = "ProfileUI";
        }
        else
            SceneName = "ProfileUILandscape";

        MainAspectRatio = Cam.aspect;

        Mission1IconsStatic = Mission1Icons;
        Mission2IconsStatic = Mission2Icons;
        Mission3IconsStatic = Mission3Icons;
    }
    // Use this for initialization
    void Start()
    {
        MyDebug.LogWarning("PGS::Start => Called");
        // Copies the inspector's NextScene onto GS before any scene change.
        Singleton<GS>.Me.NextScene = this.NextScene;
        // Seeds the Time preference with 0 so OnApplicationPause can read it before anything else
        // has written it.
        if (!PlayerPrefs.HasKey("Time"))
        {
            PlayerPrefs.SetFloat("Time", 0);
        }
        // Rounds to three decimals and formats with the invariant culture, so the string compare
        // works on any device locale. A 9:16 screen has aspect 0.5625, and Math.Round's default
        // to-even rule gives "0.562". A 3:4 screen gives "0.75", not "0.750".
        string value = (((float)Math.Round(Cam.aspect, 3)).ToString(System.Globalization.CultureInfo.InvariantCulture));

        // Any ratio not listed keeps IsLandscape, CamYKeyboard and CamYOffsetKeyboard at their
        // current values. The 1.5 and 1.333 cases leave CamYOffsetKeyboard unchanged.
        switch (value)
        {
            case "0.562":
            case "0.563":
                IsLandscape = false;
                CamYKeyboard = -4.4f;
                CamYOffsetKeyboard = -1.6f;
                break;

            case "0.667":
                IsLandscape = false;
                CamYKeyboard = -4.4f;
                CamYOffsetKeyboard = 1.9f;
                break;

            case "0.75":
                IsLandscape = false;
                CamYKeyboard = -4.4f;

                CamYOffsetKeyboard = 0.0f;
                break;

            case "1.775":
                IsLandscape = true;
                CamYKeyboard = -21.0f;
                CamYOffsetKeyboard = 9.0f;
                break;

            case "1.5":
                IsLandscape = true;
                CamYKeyboard = -21.5f;
                break;

            case "1.333":
                IsLandscape = true;
                CamYKeyboard = -20.66f;
                break;

        }
		EtceteraAndroid.hideProgressDialog();
		
		// The profile must be loaded here because the checks below, GetPhoto, LoadMenu and the
		// save keys all read Profile.
		LoadLoginInformation();
		// The status check ignores case, but RegType must match "Facebook" exactly.
		if(this.Profile.Status.ToUpper() == "LOGIN")
		{
			if(this.Profile.RegType == "Facebook")
				IsFBLoaded = true;
			IsLoadGame = true;
		}

		// Starts the chain that ends in GotoGame; the IP lookup inside it runs before Start
		// returns.
		GetDeviceDetails();
    }

   
    /// <summary>
    /// Runs on both pause and resume because the flag is ignored. It reports the stored Time
    /// divided by 3600, keyed by MAC address; a stored 5400 is sent as "1.5".
    /// </summary>
    void OnApplicationPause(bool value)
    {
        flurryDict = new Dictionary<string, string>();
        flurryDict.Add(MACAddress.ToString(), (PlayerPrefs.GetFloat("Time") / 3600).ToString());
        FlurryAnalytics.logEvent("Average GamePlay Hours", flurryDict);

        unityDict = new Dictionary<string, object>();
        unityDict.Add(MACAddress.ToString(), (PlayerPrefs.GetFloat("Time") / 3600).ToString());
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Average GamePlay Hours", unityDict);
    }

    void OnEnable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
    }

    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
    }

    /// <summary>
    /// Handles the button text of native alerts, but only while a review prompt is flagged. Any of
    /// the four OK spellings grants 200 coins and marks the app as rated, and either Cancel
    /// spelling just clears the flag. Any other text leaves IsInReview set.
    /// </summary>
    void alertButtonClicked(string text)
    {
        if (IsInReview)
        {
            if (text == "OK!" || text == "Ok!" || text == "OK" || text == "Ok")
            {
                Singleton<PGS>.Me.PlayerProgress.Coins += 200f;
                Singleton<PGS>.Me.PlayerProgress.IsAleradyRated = true;
                IsInReview = false;
            }
            if (text == "Cancel" || text == "CANCEL")
            {
                IsInReview = false;
            }
        }
    }

    /// <summary>
    /// Target of the AskForSupport notification registered in Awake; the event arguments are not
    /// used.
    /// </summary>
    public void AskForSupport(ButtonEventArgs args)
    {
        SendFeedback();
    }


    public void SendFeedback()
    {
        // Builds the device report with <br> separators, since the mail body below is assembled as
        // HTML.
        string _deviceDetail =
            "Game Version: v" + Singleton<PGS>.Me.PlayerProgress.AppVersion + "<br>"
            + "Model: " + SystemInfo.deviceModel + "<br>"
            + "Type: " + SystemInfo.deviceType + "<br>"
            + "OS Version: " + SystemInfo.operatingSystem + "<br>"
			+ "System Memory: " + SystemInfo.systemMemorySize + "<br>"
			+ "Graphic Device: " + SystemInfo.graphicsDeviceName + " (" + SystemInfo.graphicsDeviceVersion + ")<br>"
			+ "Graphic Memory: " + SystemInfo.graphicsMemorySize + "<br>"
			+ "Graphic Fill Rate: " + SystemInfo.graphicsPixelFillrate + "<br>"
			+ "Graphic Max TexSize: " + SystemInfo.maxTextureSize + "<br>"
			+ "Graphic Shader Levl: " + SystemInfo.graphicsShaderLevel + "<br>"
			+ "Support Compute Shader: " + SystemInfo.supportsComputeShaders + "<br>"
			+ "Processor Count: " + SystemInfo.processorCount + "<br>"
			+ "Processor Type: " + SystemInfo.processorType + "<br>"
			+ "Support 3D Texture: " + SystemInfo.supports3DTextures + "<br>"
			+ "Support Shadow: " + SystemInfo.supportsShadows;

        // The connection type is added only after NetworkMode has been filled in elsewhere.
        if (!string.IsNullOrEmpty(NetworkMode))
        {
            _deviceDetail += "</br>" + "InternetConnectionType:- " + NetworkMode; 
        }
            

        EtceteraAndroid.showEmailComposer(SupportEMail, "GarviZo | " + ApplicationName + " - Support", "Hello Support,\n" + "\n"
        												+ "<b>My query / problem is</b>: "
                                                        + "<br>" + "<br>" + "<br>" + "<br>"
        												+ "My Device Info:" + "<br>" + _deviceDetail, true);
    }

	/// <summary>
	/// Coroutine that waits a quarter second and then fills the material's texture. For a logged-in
	/// player it tries the Facebook photo first, then the Game Center photo if IsGCPhoto is set.
	/// Each photo is used only if its file exists, and ProfilePic is the fallback. The Facebook
	/// branch checks only RegType and the file, not IsFBPhoto.
	/// </summary>
	public IEnumerator GetPhoto(Material mat)
    {

        yield return new WaitForSeconds(0.25f);
        bool isPhotoSet = false;
        if (this.Profile.Status.ToLower().Equals("login"))
        {
            if (this.Profile.RegType.Equals("Facebook") &&
            IxlaVel.Gaming.Engine.IO.File.FileExists(string.Empty, this.Profile.FBPhotoPath))
            {
                isPhotoSet = true;
                SetPhoto(this.Profile.FBPhotoPath, mat);
                MyDebug.Log("Facebook Photo Set");
            }
            if (!isPhotoSet &&
            this.Profile.IsGCPhoto &&
            IxlaVel.Gaming.Engine.IO.File.FileExists(string.Empty, this.Profile.GCPhotoPath))
            {
                isPhotoSet = true;
                SetPhoto(this.Profile.GCPhotoPath, mat);
                MyDebug.Log("GameCenter Photo Set");
            }

        }
        if (!isPhotoSet)
        {
            mat.mainTexture = ProfilePic;
            MyDebug.Log("Default Photo Set");
        }

	}

    void SetPhoto(string path, Material promat)
    {
        // Starts as a 0x0 texture; LoadImage resizes it to the decoded image's size.
        Texture2D texture = new Texture2D(0, 0);
        byte[] bytes = System.IO.File.ReadAllBytes(path);
        if (bytes != null)
        {
            texture.LoadImage(bytes);
            promat.mainTexture = texture;
        }
    }
	
	public void AskForReview(string message)
	{
		EtceteraAndroid.askForReviewNow(ApplicationName, message, false);
	}

	void GetDeviceDetails()
	{
        MyDebug.Log("Getting MAC Information");
		MACAddress = DeviceDetailAndroid.getMacAddress();
        MyDebug.Log("MAC Address:" + MACAddress);

        // Keeps a language that was already set. Otherwise it converts the device's language code
        // to an upper-cased language name through the XML lookup.
        if (string.IsNullOrEmpty(Language))
        {
            Language = DeviceDetailAndroid.getLanguageCode();
            
            
            Language = IxlaVel.Gaming.Plugins.GetDataFromXML.GetLanguageInfo(Language, LanguageISO.BIT3, LanguageISO.Name).ToUpper();

        }
        SysLanguage = Language;

        MyDebug.Log("Lang: " + Language);
		// Network lookups happen here on the calling thread, so Start does not return until they
		// finish or fail.
		IPAddress = GetIpAddress();
        MyDebug.Log("IP: " + IPAddress);

        MyDebug.Log("Trying to get Country info");

        StartCoroutine(GetCountry());
    }

    /// <summary>
    /// Resolves Country through up to three sources, each tried only while the result is still
    /// empty. The first is the telephony country code mapped to a name. With internet, it next
    /// tries location data if the user enabled location, then a web service's IP lookup. It calls
    /// GotoGame whatever the outcome, including offline with an empty Country.
    /// </summary>
    IEnumerator GetCountry()
    {

        Country = string.Empty;
        MyDebug.Log("Getting Country Code by Telephone");
        Country = DeviceDetailAndroid.getCountryCodeByTelephone();

        if (!(String.IsNullOrEmpty(Country)))
        {
            MyDebug.Log("Getting Country from xml using code: " + Country);
            Country = IxlaVel.Gaming.Plugins.GetDataFromXML.GetCountryInfo(Country, CountryISO.BIT2, CountryISO.Name).ToUpper();
        }

        if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection() && string.IsNullOrEmpty(Country))
        {
            if (Input.location.isEnabledByUser)
            {
                MyDebug.Log("Getting Country Code by Google Map");


                // Waits for the region lookup coroutine to finish before reading its CountryData.
                yield return StartCoroutine(IxlaVel.Gaming.Engine.Map.RegionData.GetCountry());
                MyDebug.Log("Getting Country from xml using code: " + Country);
                Country = IxlaVel.Gaming.Engine.Map.RegionData.CountryData.CountryCode;
                Country = IxlaVel.Gaming.Plugins.GetDataFromXML.GetCountryInfo(Country, CountryISO.BIT2, CountryISO.Name).ToUpper();
            }

            if (string.IsNullOrEmpty(Country))
            {
                try
                {
                    // Web exceptions are caught and leave Country empty. The result is upper-cased
                    // like the other sources.
                    Country = _WebServiceManagerBase.IPAddressFromURL("http://api.gameportal.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "country").ToUpper();
                }
                catch (System.Net.WebException ex)
                {
                    Country = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
        }

        MyDebug.Log("Country: " + Country);
        GotoGame();
        yield break;
    }

    /// <summary>
    /// Returns an empty string when offline. Otherwise it tries two plain-text IP echo services and
    /// then the web service's lookup, moving on only when the previous result is empty. Each web
    /// exception is caught and turned into an empty result.
    /// </summary>
    string GetIpAddress()
    {
        string ipAddress = string.Empty;
        System.Net.WebClient client = new System.Net.WebClient();
        if (IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
        {
            try
            {
                ipAddress = client.DownloadString("http://icanhazip.com/").Trim();
            }
            catch (System.Net.WebException ex)
            {
                Debug.Log(ex.Message);
                ipAddress = string.Empty;
            }

            if (string.IsNullOrEmpty(ipAddress))
            {
                try
                {
                    // Unlike the first service, this result is not trimmed.
                    ipAddress = client.DownloadString("http://ifconfig.me/ip");
                }
                catch (System.Net.WebException ex)
                {
                    ipAddress = string.Empty;
                    Debug.Log(ex.Message);
                }
            }

            if (string.IsNullOrEmpty(ipAddress))
            {
                try
                {
                    ipAddress = _WebServiceManagerBase.IPAddressFromURL("http://api.gameportal.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "ip");
                }
                catch (System.Net.WebException ex)
                {
                    ipAddress = string.Empty;
                    Debug.Log(ex.Message);
                }
            }
        }
        client.Dispose();
        return ipAddress;
    }

    private void GotoGame()
    {
        // The first call sets the flag below, so repeat calls return at once and count never
        // passes 1.
        if (isGoToGameCalled) return;
        count++;

        MyDebug.Log("PGS::GotoGame => Called: " + count + " - " + Country + " - " + MACAddress + " - " + Language);
        MyDebug.Log("PGS::GotoGame => Finaly game starts: " + count + " - " + Country + " - " + MACAddress + " - " + Language);
        isGoToGameCalled = true;
        
        // The message box title is looked up with the detected language. Language is then fixed to
        // "English", and that value is what the analytics below report.
        MLProfileMessageBoxTitle = IxlaVel.Gaming.Engine.MultilingualManager.GetRegionalText("PROFILE_MESSAGE_BOX_TITLE", Language).Message;
        Language = "English";
        flurryDict = new Dictionary<string, string>();
        flurryDict.Add("Country", Country);
        flurryDict.Add("Language", Language);
        flurryDict.Add("Device", SystemInfo.deviceModel.ToString());
        unityDict = new Dictionary<string, object>();
        unityDict.Add("Country", Country);
        unityDict.Add("Language", Language);
        unityDict.Add("Device", SystemInfo.deviceModel.ToString());

        // The Download event fires once per saved profile. The flag is saved at once so later
        // launches skip it.
        if (!Profile.IsDownloaded)
        {
            FlurryAnalytics.logEvent("Download", flurryDict);
            UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Download", unityDict);
            Profile.IsDownloaded = true;
            SaveLoginInformation();
        }

        FlurryAnalytics.logEvent("GameLaunch", flurryDict);
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Game Launch", unityDict);
        
        flurryDict = new Dictionary<string, string>();
        flurryDict.Add("Day", DateTime.Now.DayOfWeek.ToString());
        FlurryAnalytics.logEvent("Day", flurryDict);
        unityDict = new Dictionary<string, object>();
        unityDict.Add("Day", DateTime.Now.DayOfWeek.ToString());
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Day", unityDict);

        EtceteraAndroid.hideProgressDialog();
        // Random.Range with int bounds excludes the upper one, so videoLoad is 0 to 3. With a
        // promo type set, about one launch in four goes to the video scene first; otherwise
        // LoadMenu runs directly.
        videoLoad = UnityEngine.Random.Range(0, (int)4);

        if (videoLoad == 0 && PromoType != SplashType.NONE)
        {
            Application.LoadLevel("VideoPlay");
        }
        else
            LoadMenu();
    }

    /// <summary>
    /// Chooses the entry route. A logged-in profile goes straight to the main game. Being offline,
    /// or having login disabled or not asked, plays as guest. Otherwise the profile scene chosen in
    /// Awake opens.
    /// </summary>
    public void LoadMenu()
    {
        MyDebug.Log("PGS::LoadMenu => Called");      

        if (Profile.Status.ToLower().Equals("login"))
        {
            MyDebug.Log("PGS::LoadMenu => User Logedin");
            LoadMainGame();
        }
        else if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection() || !IsLoginSystem || !IsAskLogin)
        {
            MyDebug.Log("PGS::LoadMenu => Start As Guest");
            StartAsGuest();
        }
        else
        {
            MyDebug.Log("PGS::LoadMenu => opening Profile Scene");
            MyDebug.Log(SceneName);
            Application.LoadLevel(SceneName);
        }
    }

    /// <summary>
    /// Replaces the identity fields with guest values and saves them before LoadMainGame. The
    /// progress file is therefore keyed by "Guest".
    /// </summary>
    public void StartAsGuest()
    {
        Profile.EMailID = "Guest";
        Profile.FirstName = "Guest";
        Profile.LastName = string.Empty;
        Profile.RegType = "Guest";
        Profile.Status = "logout";
        SaveLoginInformation();
        LoadMainGame();
    }

    /// <summary>
    /// Order matters. Progress is loaded first, or defaults are requested through LoadDefaultData,
    /// before the XML leaderboard, achievement and mission info is added. Listeners are told once
    /// progress is ready, and progress is saved before any ad or photo work. DummyScene is loaded
    /// last.
    /// </summary>
    public void LoadMainGame()
    {
        MyDebug.Log("PGS::LoadMainGame => Loading User Info");
        LoadPlayerPreferences();
        MyDebug.Log("PGS::LoadMainGame => User Info Loaded");
        PlayerProgress.LocalLeaderboards.Add(LoadXML.LeaderBoardsInfo);
        PlayerProgress.LocalAchievements.Add(LoadXML.AchievementsInfo);
        PlayerProgress.LocalMissions.Add(LoadXML.MissionInfo);
        MyDebug.Log("PGS::LoadMainGame => Leaderboard Info Updated");
        SingletonAuto<NotificationCentre>.Me.PostNotification(null, "UserPrefrenceLoaded");
        MyDebug.Log("PGS::LoadMainGame => Updating Version Setting");
        SavePlayerPreferences();
        MyDebug.Log("PGS::LoadMainGame => Reading Ads Settings");

        if (PlayerProgress.IsShowAds)
        {
            SingletonAuto<NotificationCentre>.Me.PostNotification(null, "ReadXMLFromWeb");
        }
        if (Profile.RegType.ToLower().Equals("facebook") && Profile.Status.ToLower().Equals("login"))
        {
            // The download coroutine runs on this object, which survives the scene load below, so
            // it can finish after DummyScene opens.
            StartCoroutine(DownloadFBPhoto(Profile.FBPhotoUrl));
        }

        MyDebug.Log("PGS::LoadMainGame => Ads Setting Reading Complete");

        MyDebug.Log("PGS::LoadMainGame => Updated Player info saved");
        IsProfileOn = false;
        if (Profile.Status.ToLower().Equals("login"))
        {
            UnityEngine.Cloud.Analytics.UnityAnalytics.SetUserId(Profile.EMailID);
        }
        Application.LoadLevel("DummyScene");
    }

    /// <summary>
    /// Downloads the Facebook photo and, on success, writes it to the data path as
    /// FBProfilePhoto.jpg and points the profile at it. On error it clears IsFBPhoto. The profile
    /// is saved in both cases.
    /// </summary>
    public IEnumerator DownloadFBPhoto(string url)    {
        MyDebug.Log("PGS::DownloadFBPhoto =>Downloading Facebook Photo form  URL: "+url);
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            IxlaVel.Gaming.Engine.IO.File.WriteFile(IxlaVel.Gaming.Engine.IO.File.DataPath(), "FBProfilePhoto.jpg", www.bytes);
            Profile.FBPhotoPath = IxlaVel.Gaming.Engine.IO.File.DataPath() + "FBProfilePhoto.jpg";
            Profile.FBPhotoUrl = url;
            Profile.IsFBPhoto = true;
            MyDebug.Log("PGS::DownloadFBPhoto => FB Photo is Downloaded: " + Profile.FBPhotoPath);
        }
        else
        {
            Profile.IsFBPhoto=false;
            MyDebug.Log("PGS::DownloadFBPhoto => Error: " + www.error);
        }
        SaveLoginInformation();
    }

    #region "Encrypted Decrypted"

    public bool SavePlayerPreferences()
    {
        bool saveSuccess = false;
        try
        {
			string data = string.Empty;
            data = GameEngine.Serialize(typeof(PlayerPreferance), PlayerProgress, SerializationType.XML);

            if (IsEncryptDataFile)
			{
				data = Encryption.Encrypt(data, EncryptionKey);
			}
            saveSuccess = GameEngine.SavePlayerData(Profile.EMailID.Replace("@","+"),data);
        }
        catch (Exception e)
		{
			Debug.LogError(e.Message + '\n' + e.Data);
			saveSuccess = false;
			Application.Quit();
    }
        return saveSuccess;
    }

    /// <summary>
    /// Reads progress from the same key SavePlayerPreferences writes. Text that lacks a leading XML
    /// declaration is decrypted first. Missing data, a null result or an exception posts
    /// LoadDefaultData and returns false, leaving PlayerProgress as it was. Only a successful load
    /// returns true.
    /// </summary>
    public bool LoadPlayerPreferences()
    {
        bool isLoaded = false;
        bool dataLoaded = false;
        string jsonData = string.Empty;

        try
        {
            dataLoaded = GameEngine.LoadPlayerData(Profile.EMailID.Replace("@","+"), out jsonData);
            if (dataLoaded && !jsonData.StartsWith("<?xml"))
			{
				jsonData = Encryption.Decrypt(jsonData, EncryptionKey);
			}
            if (dataLoaded)
            {
 
                PlayerPreferance preference =  (PlayerPreferance) GameEngine.Deserialize(typeof(PlayerPreferance), jsonData, SerializationType.XML);
                
                if (preference != null)
                {
                    PlayerProgress = preference;
                    jsonData = string.Empty;
                    isLoaded = true;

                }
                else
                {
                    Debug.Log("GS::LoadPlayerPreferenes => currepted data found");

                    SingletonAuto<NotificationCentre>.Me.PostNotification(null, "LoadDefaultData");
                }
            }
            else
            {
                Debug.Log("GS::LoadPlayerPreferenes => Data not found");

                SingletonAuto<NotificationCentre>.Me.PostNotification(null, "LoadDefaultData");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + '\n' + e.Data);

            SingletonAuto<NotificationCentre>.Me.PostNotification(null, "LoadDefaultData");
            isLoaded = false;
        }
        return isLoaded;
    }

	/// <summary>
	/// Same scheme as SavePlayerPreferences but for the Profile, under one fixed key shared by all
	/// players on the device.
	/// </summary>
	public bool SaveLoginInformation()
	{
		bool saveSuccess = false;
        try
        {
			string data = string.Empty;
            data = GameEngine.Serialize(typeof(Profile), Profile, SerializationType.XML);
			if (IsEncryptDataFile)
			{
				data = Encryption.Encrypt(data, EncryptionKey);
			}
            saveSuccess = GameEngine.SavePlayerData("GarviZoDetail", data);
        }
        catch (Exception e)
		{
			Debug.LogError(e.Message + '\n' + e.Data);
			saveSuccess = false;
			Application.Quit();
		}
        return saveSuccess;		
	}

    /// <summary>
    /// Missing data or a null result replaces Profile with a new default, which is logged out. Both
    /// cases return false. An exception also returns false but leaves Profile unchanged.
    /// </summary>
    public bool LoadLoginInformation()
    {
        bool isLoaded = false;

        bool dataLoaded = false;
        string jsonProfile = string.Empty;

        try
        {
            dataLoaded = GameEngine.LoadPlayerData("GarviZoDetail", out jsonProfile);
            if (dataLoaded && !jsonProfile.StartsWith("<?xml"))
            {
                jsonProfile = Encryption.Decrypt(jsonProfile, EncryptionKey);
            }
            if (dataLoaded)
            {


                Profile profile =  (Profile) GameEngine.Deserialize(typeof(Profile), jsonProfile, SerializationType.XML);

                if (profile != null)
                {
                    Profile = profile;
                    jsonProfile = string.Empty;
                    isLoaded = true;
                }
                else
                {

                    Profile = new Profile();
                }
            }
            else
            {
                Profile = new Profile();
            }
        }
        catch
        {
            isLoaded = false;
        }
        return isLoaded;
    }
    #endregion
}



[Serializable]
public class Profile {

    #region "Properties"
    [XmlAttribute("ID")]
    public string UserID;

    public string FirstName;
    public string LastName;

    [XmlElement("EMail")]
    public string EMailID;

    [XmlAttribute("Created On")]
    public string CreateTime;
    [XmlAttribute("Last Paly")]
    public string LastPlayTime;
    
    [XmlAttribute("Last Login")]
    public string LastLoginTime;

    [XmlElement("Registered As")]
    public string RegType;

    public string IsVerified;

    [XmlElement("Registered From")]
    public string OS;
    public string Status;
    public string FBPhotoUrl;
    public bool IsFBPhoto = false;
    public string FBPhotoPath;

    public bool IsGCPhoto = false;
    public string GCPhotoPath;

    public List<string> UniqueIDs;
    public bool IsDownloaded = false;
    #endregion

    #region Constructors

    /// <summary>
    /// Every new Profile, including the fallbacks from LoadLoginInformation, starts with the
    /// defaults below.
    /// </summary>
    public Profile()
    {
        SetDefault();
    }

    #endregion

    #region Methods

    void SetDefault()
    {
        UserID = string.Empty;

        FirstName = string.Empty;
        LastName = string.Empty;

        EMailID = string.Empty;
        // Creation time uses UTC in a day, short month name, year and 24-hour time format, with
        // the current culture's month names.
        CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow); ;
        LastPlayTime = string.Empty;

        RegType = string.Empty;
        IsVerified = "No";
        // Starting as "logout" makes LoadMenu treat a fresh profile as not logged in.
        Status = "logout";

        FBPhotoUrl = string.Empty;
        IsFBPhoto = false;
        FBPhotoPath = string.Empty;

        IsGCPhoto = false;
        GCPhotoPath = string.Empty;

		// An empty list rather than null, so callers can add IDs without a null check.
		UniqueIDs = new List<string> ();

		// A fresh profile has not reported the Download event yet, so GotoGame will send it once.
		IsDownloaded = false;
        OS = "Android";
		
	}
	#endregion
}
