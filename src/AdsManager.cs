/*
 * Shows Android banner and full-screen ads through the AdMob, Chartboost, AdColony and Flurry
 * plugin managers, driven by a settings file that can be refreshed from a web service. Awake seeds
 * PreLoadAdsSettings.xml from resources, and ReadXMLFromWeb, started through the ReadXMLFromWeb
 * notification, loads that cached file first, then fetches and saves newer settings and rereads
 * them ten seconds later. ReadLocalAdsSetting turns the file's text into key/value pairs,
 * SetAdsSettings turns those into per-placement provider strings, and InitAdEngines runs on a
 * repeating invoke until it has set up the providers the settings mention. ShowAds picks a
 * placement's provider string and tries each provider in it, falling back once to the placement's
 * fail chain. Per-request fields (adPlacement, analyticPlace, failAds, isMoreGames) are written
 * when an ad is requested and read later by the plugin callbacks, which log analytics and post
 * "AdsSuccessfull" or "AdsFail" notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Xml;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Config;
using IxlaVel.Gaming.Engine.IO;

using Prime31;

public class AdsManager : Singleton<AdsManager>
{

	/// <summary>
	/// Raised at the end of a completed InitAdEngines pass, after every provider block has run,
	/// even if some providers were skipped because they were unused or lacked IDs.
	/// </summary>
	public static Action AllAdsInitialized = null;
	/// <summary>
	/// Raised once per provider as it is first initialised, with the name in its mixed-case form
	/// ("AdMob", "ChartBoost", "AdColony", "Flurry") rather than the lower-case key stored in
	/// adsInits.
	/// </summary>
	public static Action<string> SingleAdInitialized = null;

	/// <summary>
	/// Off stops settings processing, engine init and ad display; Live builds the settings URL with
	/// LoadXML.AdsAppCode, and any other non-Off value uses the test app code instead.
	/// </summary>
	public AdsStatus AdServiceStatus = AdsStatus.Live;

	/// <summary>
	/// Only AdServiceType.JSonBasedXMLString makes ReadXMLFromWeb build a settings URL.
	/// </summary>
	public AdServiceType ServiceReturn;
	/// <summary>
	/// Timeout handed to WebData.WebURLParse for the settings request.
	/// </summary>
	public int WebTimeOutInMilisecond = 2000;

	/// <summary>
	/// adsUsed holds lower-case module names found in the settings text and is rebuilt by
	/// CheckService; adsInits holds lower-case names already initialised, so each provider block in
	/// InitAdEngines runs at most once.
	/// </summary>
	public List<string> adsUsed, adsInits;

	/// <summary>
	/// GetServices checks each of these names as a substring of the lower-cased settings text;
	/// InitAdEngines has init blocks only for admob, chartboost, adcolony and flurry.
	/// </summary>
	string[] adModules = new string[] {"admob", "fuseboxx", "chartboost", "adcolony", "vungle", "flurry", "leadbolt", "trialpay", "revmob", "mobclix", "inmobi", "everyplay", "ogury" };
	/// <summary>
	/// Pairs parsed from the settings text; when a key repeats, the first value is kept.
	/// </summary>
	Dictionary<string, string> jSonData = new Dictionary<string, string>();
	/// <summary>
	/// Lower-case banner provider name, or "none" when the "bannerad" key is not "yes".
	/// </summary>
	string bannerAds = "none";
	/// <summary>
	/// Fallback provider chain for the current request; GetFailAds resets it to "none" when it
	/// starts the chain, so each request falls back at most once.
	/// </summary>
	string failAds = "none";

	private float tScale;

	/// <summary>
	/// Placement-ID table of the provider being shown; each Show method overwrites it before
	/// calling GetPlaceID.
	/// </summary>
	Placenment plat;
	AdsPlaceArea place;

	/// <summary>
	/// Set by HideInterstitial and cleared by ShowFullScreenAd; while set, the next AdMob
	/// interstitial load clears it and returns without displaying.
	/// </summary>
	bool isHideAds = false;
	WebData wd = new WebData();
	XmlDocument xmlDoc;
	/// <summary>
	/// Settings text with newlines removed; CheckService searches it, so a module name appearing
	/// anywhere in it, in a key or a value, counts as used.
	/// </summary>
	static string tempAdString;

	/// <summary>
	/// Both flags come from SetAdsSettings and are true only when the "bannerad" or "fullscreenad"
	/// value is exactly "yes", case-sensitive.
	/// </summary>
	bool isBannerAd = false;
	bool isFullScreenAd = false;
	/// <summary>
	/// Taken from the requested placement's SubType; selects the Chartboost More Apps wall instead
	/// of an interstitial.
	/// </summary>
	bool isMoreGames = false;
	/// <summary>
	/// Set by a completed InitAdEngines pass; ReadLocalAdsSetting clears it so a reread can
	/// initialise newly listed providers.
	/// </summary>
	bool isAdsAlreadyInits = false;

	/// <summary>
	/// AdsPlaceArea name of the current request, e.g. "GameOver"; used as the Chartboost location
	/// and as the input to GetPlaceID.
	/// </summary>
	string adPlacement = string.Empty;
	/// <summary>
	/// Readable placement name for analytics; GiveAdsReward empties it, so only the first success
	/// callback after a request posts "AdsSuccessfull".
	/// </summary>
	string analyticPlace = string.Empty;

	Dictionary<string, string> anaPlaceDict = new Dictionary<string, string>();
	/// <summary>
	/// Both dictionaries are replaced with new instances for every analytics event rather than
	/// reused.
	/// </summary>
	Dictionary<string, string> flurryDict = new Dictionary<string, string>();
	Dictionary<string, object> unityDict = new Dictionary<string, object>();
	#region Ads Setup

	/// <summary>
	/// Each placement holds three provider strings filled by GetFullPlacementInfo: AdFirstTime,
	/// AdFail and AdFull.
	/// </summary>
	[HideInInspector]
	public AdsPlacement MainMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement PauseMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement GameOverAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement GameWinAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement LevelSelectionAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement HelpMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement RecordsMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement MissionsAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement AchievementsAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement SettingMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement StoreMenuAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement DailyBonusAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement ProfileAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement FreeCoinsAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement FreeContinueAd = new AdsPlacement();
	[HideInInspector]
	public AdsPlacement FreeLevelAd = new AdsPlacement();

	#endregion


	/// <summary>
	/// Copy of failAds taken before failAds is reset, so SplitAds works through the chain while any
	/// failure inside it sees "none".
	/// </summary>
	string tweekFailAds;
	
	#region AwakeStart

	private void Awake()
	{
		// CopyLocalData runs before the observer is registered, so the first ReadXMLFromWeb always
		// has a local file to read.
		Me = this;
		
		CopyLocalData();
		NotificationCentre.Me.AddObserver(this, "ReadXMLFromWeb");
	}

	private void Start()
	{
	}

	#endregion

	#region EnableDisabled
	/// <summary>
	/// Handlers are attached here and removed in OnDisable; a handler added to one list must be
	/// added to the other too, or it stays subscribed to the static plugin event after the object
	/// is disabled.
	/// </summary>
	void OnEnable()
	{
		//Admob Android
		AdMobAndroidManager.dismissingScreenEvent += DismissingScreenEvent;
		AdMobAndroidManager.failedToReceiveAdEvent += FailedToReceiveAdEvent;
		AdMobAndroidManager.leavingApplicationEvent += LeavingApplicationEvent;
		AdMobAndroidManager.presentingScreenEvent += PresentingScreenEvent;
		AdMobAndroidManager.receivedAdEvent += ReceivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += InterstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent += InterstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent += InterstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceivedAdEvent;
		
		//Chartboost
		ChartboostAndroidManager.didCacheInterstitialEvent += ChartboostCacheInterstitialEvent;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += ChartboostCacheInterstitialFailedEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += ChartboostFinishInterstitialEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent += ChartboostCacheMoreAppsEvent;
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent += ChartboostCacheMoreAppsFailedEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent += ChartboostFinishMoreAppsEvent;

		ChartboostAndroidManager.didCacheRewardedVideoEvent += ChartboostCacheRewardedVideoEvent;
		ChartboostAndroidManager.didFailToLoadRewardedVideoEvent += ChartboostFailToLoadRewardedVideoEvent;
		ChartboostAndroidManager.didFinishRewardedVideoEvent += ChartboostFinishRewardedVideoEvent;
		ChartboostAndroidManager.didCompleteRewardedVideoEvent += ChartboostCompleteRewardedVideoEvent;
		ChartboostAndroidManager.didFailToLoadUrlEvent += ChartboostFailToLoadUrlEvent;

		//Ad Colony
		AdColony.OnVideoStarted += OnVideoStarted;
		AdColony.OnVideoFinished += OnVideoFinished;
		AdColony.OnV4VCResult += OnV4VCResult;
		AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;

		//Flurry
		FlurryAndroidManager.adAvailableForSpaceEvent += FlurryAdAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent += FlurryAdNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent += FlurryOnAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent += FlurryOnApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent += FlurryOnRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent += FlurrySpaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent += FlurrySpaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent += FlurryOnAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent += FlurryOnAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent += FlurryOnVideoCompletedEvent;
	}
	void OnDisable()
	{
		//Admob Android
		AdMobAndroidManager.dismissingScreenEvent -= DismissingScreenEvent;
		AdMobAndroidManager.failedToReceiveAdEvent -= FailedToReceiveAdEvent;
		AdMobAndroidManager.leavingApplicationEvent -= LeavingApplicationEvent;
		AdMobAndroidManager.presentingScreenEvent -= PresentingScreenEvent;
		AdMobAndroidManager.receivedAdEvent -= ReceivedAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent -= InterstitialDismissingScreenEvent;
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= InterstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialLeavingApplicationEvent -= InterstitialLeavingApplicationEvent;
		AdMobAndroidManager.interstitialPresentingScreenEvent -= InterstitialPresentingScreenEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= InterstitialReceivedAdEvent;

		//Chartboost
		ChartboostAndroidManager.didCacheInterstitialEvent -= ChartboostCacheInterstitialEvent;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent -= ChartboostCacheInterstitialFailedEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent -= ChartboostFinishInterstitialEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent -= ChartboostCacheMoreAppsEvent;
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= ChartboostCacheMoreAppsFailedEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent -= ChartboostFinishMoreAppsEvent;

		ChartboostAndroidManager.didCacheRewardedVideoEvent -= ChartboostCacheRewardedVideoEvent;
		ChartboostAndroidManager.didFailToLoadRewardedVideoEvent -= ChartboostFailToLoadRewardedVideoEvent;
		ChartboostAndroidManager.didFinishRewardedVideoEvent -= ChartboostFinishRewardedVideoEvent;
		ChartboostAndroidManager.didCompleteRewardedVideoEvent -= ChartboostCompleteRewardedVideoEvent;
		ChartboostAndroidManager.didFailToLoadUrlEvent -= ChartboostFailToLoadUrlEvent;

		//Ad Colony
		AdColony.OnVideoStarted -= OnVideoStarted;
		AdColony.OnVideoFinished -= OnVideoFinished;
		AdColony.OnV4VCResult -= OnV4VCResult;
		AdColony.OnAdAvailabilityChange -= OnAdAvailabilityChange;

		//Flurry
		FlurryAndroidManager.adAvailableForSpaceEvent -= FlurryAdAvailableForSpaceEvent;
		FlurryAndroidManager.adNotAvailableForSpaceEvent -= FlurryAdNotAvailableForSpaceEvent;
		FlurryAndroidManager.onAdClosedEvent -= FlurryOnAdClosedEvent;
		FlurryAndroidManager.onApplicationExitEvent -= FlurryOnApplicationExitEvent;
		FlurryAndroidManager.onRenderFailedEvent -= FlurryOnRenderFailedEvent;
		FlurryAndroidManager.spaceDidFailToReceiveAdEvent -= FlurrySpaceDidFailToReceiveAdEvent;
		FlurryAndroidManager.spaceDidReceiveAdEvent -= FlurrySpaceDidReceiveAdEvent;
		FlurryAndroidManager.onAdClickedEvent -= FlurryOnAdClickedEvent;
		FlurryAndroidManager.onAdOpenedEvent -= FlurryOnAdOpenedEvent;
		FlurryAndroidManager.onVideoCompletedEvent -= FlurryOnVideoCompletedEvent;
	}

	#endregion

	#region Ads Copy

	/// <summary>
	/// Copies the default ads settings from resources when the local file is missing or empty.
	/// </summary>
	void CopyLocalData()
	{
		// Both branches overwrite the local file with the Config/PreLoadAdsSettings resource; the
		// second branch reads the whole file only to test whether it is empty.
		if (!File.FileExists("PreLoadAdsSettings.xml")) {
			MyDebug.Log("AdsManager::CopyLocalData ==> Local file not found creating new local file.");
			string xmlData = File.ReadResourceFile("Config/PreLoadAdsSettings");
			File.WriteFile("PreLoadAdsSettings.xml", xmlData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);
		}else if(string.IsNullOrEmpty (File.ReadFile("PreLoadAdsSettings.xml"))){
			MyDebug.Log("AdsManager::CopyLocalData ==> Finds invalid local file, creating new local file.");
			string xmlData = File.ReadResourceFile("Config/PreLoadAdsSettings");
			File.WriteFile("PreLoadAdsSettings.xml", xmlData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);
		}
	}

	#endregion

	#region Read XML

	/// <summary>
	/// Reads the XML from Web .
	/// </summary>
	IEnumerator ReadXMLFromWeb ()
	{
		// Loading the cached settings first lets ads configure and start initialising even if the
		// network is down or the fetch below fails.
		ReadLocalAdsSetting ();

		// Offline, this loop waits and retries; if a repeating InitAdEngines call completes during
		// a wait, the next pass ends the coroutine without fetching new settings.
		while (true) {
			if (isAdsAlreadyInits) {
				MyDebug.Log ("AdsManager::ReadXMLFromWeb ==> Ad Engines are already Initilized, returning");
				CancelInvoke ("ReadXMLFromWeb");
				yield break;
			}
			if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
				MyDebug.Log ("AdsManager::ReadXMLFromWeb ==> Ads is Off or Remove Ads Purchased, cancel Event");
				yield break;
			}
			if (!GameEngine.IsInternetConnection ()) {
				MyDebug.Log ("AdsManager::ReadXMLFromWeb ==> Internet Connection not Available, returning");
				// GameEngine.Wait(10) is yielded before connectivity is checked again.
				yield return StartCoroutine (GameEngine.Wait (10));
			} else {
				break;
			}
		}
		
		#region Code
		if (GameEngine.IsInternetConnection()) {
			string url = string.Empty;
			
			// The URL is set only for the JSonBasedXMLString service type. For any other
			// ServiceReturn it stays empty.
			if (ServiceReturn == AdServiceType.JSonBasedXMLString) {
				MyDebug.LogWarning (LoadXML.AdsAppCode);

				// AdsStatus.Off never reaches this switch because the loop above already ended the
				// coroutine for it.
				switch (AdServiceStatus) {
				case AdsStatus.Live:
					url = "http://gameapi.adsync.example/Sync.asmx/Adapi?Key=" + WWW.EscapeURL ("YOUR_API_KEY") + "&appcode=" + LoadXML.AdsAppCode;
					break;
				default:
					url = "http://gameapi.adsync.example/Sync.asmx/Adapi?Key=" + WWW.EscapeURL ("YOUR_API_KEY") + "&appcode=" + "TESTAPP";
					break;
				}
			}

			// WebURLParse returns the response string directly, so the coroutine does not yield
			// during the request; the two timestamps bracket how long it took.
			MyDebug.Log (DateTime.Now.ToString ("O"));
			string serverData = wd.WebURLParse (url, WebTimeOutInMilisecond, WebMethod.GET);
			MyDebug.Log (DateTime.Now.ToString ("O"));
			
			// Responses starting with {"Error are treated as errors, responses containing the
			// invalid-appcode message are discarded, and anything else replaces the local settings
			// file as is.
			if (!serverData.StartsWith("{\"Error")) {
				if (!serverData.Contains ("Appcode is not valid")) {
					IxlaVel.Gaming.Engine.IO.File.WriteFile("PreLoadAdsSettings.xml", serverData, IxlaVel.Gaming.Engine.IO.FileMode.CreateOverwirte);
					MyDebug.Log("AdsManager::ReadXMLFromService => New Ads Data Recevied 'n' saved locally...");
					// The delayed reread parses the saved text, resets isAdsAlreadyInits and
					// restarts InitAdEngines, so providers named only in the new settings get
					// initialised while ones in adsInits are skipped.
					Invoke("ReadLocalAdsSetting", 10f);
				} else {
					MyDebug.Log("AdsManager::ReadXMLFromService => Not valid AppCode Received");
				}
			} else {
				
				Resources.UnloadUnusedAssets();
				Debug.LogWarning("WWW Error: " + serverData);
			}
		}
		
		#endregion
	}

	/// <summary>
	/// Parses the cached settings and reapplies them; called from ReadXMLFromWeb directly and again
	/// by Invoke after new settings are saved.
	/// </summary>
	void ReadLocalAdsSetting ()
	{
		string tempStr = string.Empty;

		MyDebug.Log (File.FileExists("PreLoadAdsSettings.xml"));

		#region Local Address
		tempStr = File.ReadFile("PreLoadAdsSettings.xml");
		// Only "\n" is removed; carriage returns and other whitespace stay in the text and in the
		// parsed keys and values.
		tempStr = tempStr.Replace("\n", string.Empty);
		#endregion

		tempAdString = tempStr;
		MyDebug.Log("AdsManager::ReadLocalAdsSetting => Local Ads Setting: "+ tempStr);

		xmlDoc = new XmlDocument();
		// A null resolver stops LoadXml from fetching external resources such as DTDs.
		xmlDoc.XmlResolver = null;
		// Malformed text makes LoadXml throw an XmlException, and nothing here catches it, so the
		// pairs, settings and init below are not reached.
		xmlDoc.LoadXml(tempStr);


		jSonData.Clear();

		// InnerText concatenates every text node, which is then split on ',' and each part on ':'.
		// Example: "bannerad:yes,banneradtype:admob,gameover:chartboost_admob" yields three pairs;
		// a part with no ':' is dropped, and for "a:b:c" only "b" is kept.
		foreach (string contents in xmlDoc.InnerText.Split(','))
		{
			string[] currentStr = contents.Split(':');
			if(currentStr.Length >= 2)
			{
				if (!jSonData.ContainsKey(currentStr[0])) {
					jSonData.Add(currentStr[0], currentStr[1]);
				}
			}
		}

		SetAdsSettings(jSonData);

		// InvokeRepeating with a zero delay runs InitAdEngines on a later frame and then every 10
		// seconds until it cancels itself.
		isAdsAlreadyInits = false;
		InvokeRepeating("InitAdEngines", 0f, 10f);
	}

	#region Set Ads Data
	
	/// <summary>
	/// Returns the lower-cased value for key, or defaultValue when the key is missing or its value
	/// is empty. Example: "ChartBoost" becomes "chartboost".
	/// </summary>
	string GetPlacementProviderFromWebData(Dictionary<string, string> data, string key, string defaultValue = "none")
	{
		string provider = defaultValue;
		if (data.ContainsKey(key))
		{
			provider = data[key].ToLower();
			if (string.IsNullOrEmpty(provider)) 
			{
				provider = defaultValue;
			}
		}else{
			provider = defaultValue;
		}
		return provider;
	}
	
	/// <summary>
	/// Fills one placement from three keys. For baseKey "gameover": AdFirstTime from
	/// "gameover_firsttime_daily" (default "none"), AdFail from "gameover_fail" (default
	/// defaultValue), and AdFull from "video_gameover" when set, otherwise "gameover". With
	/// video_gameover:adcolony and gameover:chartboost, AdFull is "adcolony".
	/// </summary>
	void GetFullPlacementInfo(Dictionary<string, string> data, string baseKey, ref AdsPlacement place, string defaultValue = "none")
	{
		string localStr = string.Empty;
		
		localStr = GetPlacementProviderFromWebData(data, baseKey + "_firsttime_daily", "none");
		place.AdFirstTime = localStr.ToLower();
		
		localStr = GetPlacementProviderFromWebData(data, baseKey + "_fail", defaultValue);
		place.AdFail = localStr.ToLower();
		
		localStr = GetPlacementProviderFromWebData(data, "video_" + baseKey, "none");
		if (localStr.Equals("none")) {
			localStr = GetPlacementProviderFromWebData(data, baseKey, "none");
		}
		place.AdFull = localStr.ToLower();
		
		MyDebug.Log ("AdsManager::SetAdsSettings ==> First " + baseKey + ": " + place.AdFirstTime.ToString());
		MyDebug.Log ("AdsManager::SetAdsSettings ==> Fail " + baseKey + ": " + place.AdFail.ToString());
		MyDebug.Log ("AdsManager::SetAdsSettings ==> Final " + baseKey + ": " + place.AdFull.ToString());
	}

	void SetAdsSettings(Dictionary<string, string> data)
	{
		// Returning early leaves the banner flags and placement strings from the previous call
		// unchanged.
		if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
			MyDebug.Log ("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");
			return;
		}

		//Banner Ad Setting
		bannerAds = "none";
		isBannerAd = data.ContainsKey("bannerad") && data["bannerad"] == "yes" ? true : false;
		isFullScreenAd = data.ContainsKey("fullscreenad") && data["fullscreenad"] == "yes" ? true : false;
		
		string localStr = "none";
		
		MyDebug.Log ("BannerAds: " + isBannerAd + ",Fullscreen Ads: " + isFullScreenAd);
		
		if (isBannerAd)
		{
			localStr = GetPlacementProviderFromWebData(data, "banneradtype", "none");
		}
		else
		{
			localStr = "none";
		}
		
		bannerAds = localStr.ToLower();
		
		MyDebug.Log ("AdsManager::SetAdsSettings ==> Banner Ads: " + bannerAds.ToString());
		
		
		// When full-screen ads are off, placements keep their earlier strings; ShowFullScreenAd
		// checks isFullScreenAd before reading them.
		if (isFullScreenAd)
		{
			// A "default" fail chain is not a provider FullScreenAd knows, so a menu placement
			// without a "_fail" key ends in one "AdsFail" post after its first provider fails; the
			// three reward placements below default to "none" and post "AdsFail" directly.
			GetFullPlacementInfo(data, "mainmenu", ref MainMenuAd, "default");
			GetFullPlacementInfo(data, "pausemenu", ref PauseMenuAd, "default");
			GetFullPlacementInfo(data, "gameover", ref GameOverAd, "default");
			GetFullPlacementInfo(data, "gamewin", ref GameWinAd, "default");
			GetFullPlacementInfo(data, "levelselection", ref LevelSelectionAd, "default");
			GetFullPlacementInfo(data, "helpmenu", ref HelpMenuAd, "default");
			GetFullPlacementInfo(data, "recordsmenu", ref RecordsMenuAd, "default");
			GetFullPlacementInfo(data, "achievement", ref AchievementsAd, "default");
			GetFullPlacementInfo(data, "missions", ref MissionsAd, "default");
			GetFullPlacementInfo(data, "settingmenu", ref SettingMenuAd, "default");
			GetFullPlacementInfo(data, "storemenu", ref StoreMenuAd, "default");
			GetFullPlacementInfo(data, "dailybonus", ref DailyBonusAd, "default");
			GetFullPlacementInfo(data, "profile", ref ProfileAd, "default");
			GetFullPlacementInfo(data, "freecoins", ref FreeCoinsAd, "none");
			GetFullPlacementInfo(data, "continue_playing", ref FreeContinueAd, "none");
			GetFullPlacementInfo(data, "play_free", ref FreeLevelAd, "none");
		}
	}
	
	#endregion

	#endregion

	#region Init Ads

	#region Initialize All Ad Engines
	
	/// <summary>
	/// Checks whether the module is used by the ads settings.
	/// </summary>
	/// <param name='module'>
	/// Module.
	/// </param>
	void CheckService(string module)
	{
		// Substring match, so "admob" is also found inside a value such as "admobvideo". A module
		// no longer in the text is removed from adsUsed but stays in adsInits.
		if (tempAdString.ToLower().Contains(module) && !adsUsed.Contains(module))
		{
			MyDebug.Log (string.Format ("AdsManager::GetServices ==> {0} used", module));
			adsUsed.Add(module);
		}
		else if (!tempAdString.ToLower().Contains(module))
		{
			MyDebug.Log (string.Format ("AdsManager::GetServices ==> {0} not used", module));
			if (adsUsed.Contains(module)) {
				adsUsed.Remove(module);
			}
		}
	}
	
	/// <summary>
	/// Gets the services.
	/// </summary>
	void GetServices()
	{
		if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
			MyDebug.Log ("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");
			return;
		}
		
		for (int i = 0; i < adModules.Length; i++)
		{
			CheckService(adModules[i]);
		}
	}
	
	/// <summary>
	/// Called by the repeating invoke; already-initialised, Off or ads-removed states cancel the
	/// repeat, while being offline only returns so the next 10-second tick retries.
	/// </summary>
	void InitAdEngines()
	{
		if (isAdsAlreadyInits) {
			MyDebug.Log ("AdsManager::InitAdEngines ==> Ad Engines are already Initilized, returning");
			CancelInvoke("InitAdEngines");
			return;
		}
		if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
			MyDebug.Log ("AdsManager::InitAdEngines ==> Ads is Off or Remove Ads Purchased, cancel Event");
			CancelInvoke("InitAdEngines");
			return;
		}
		
		if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
		{
			MyDebug.Log("AdsManager::InitAdEngines ==> Internet Connection not Available, returning");
			return;
		}
		
		GetServices();
		Resources.UnloadUnusedAssets();
		string str = string.Empty;

		#region Admob Init
		str = "AdMob";
		// Names are lower-cased before lookup because adsUsed and adsInits hold lower-case
		// entries.
		if (adsUsed.Contains(str.ToLower()) && !adsInits.Contains(str.ToLower()))
		{
			MyDebug.Log("AdsManager::InitAdEngines ==> Admob Init");
			if(SingleAdInitialized != null)
			{
				SingleAdInitialized(str);
			}
			adsInits.Add(str.ToLower());
		}
		#endregion
		
		#region Chartboost Init
		str = "ChartBoost";
		// Chartboost is set up only when both the app ID and signature are non-empty; otherwise it
		// stays out of adsInits and this pass still completes, so it is retried only after another
		// ReadLocalAdsSetting.
		if (!string.IsNullOrEmpty(LoadXML.ChartboostInfo.Android.AppID) && !string.IsNullOrEmpty(LoadXML.ChartboostInfo.Android.AppSignature) && adsUsed.Contains(str.ToLower()) && !adsInits.Contains(str.ToLower()))
		{
			MyDebug.Log("AdsManager::InitAdEngines ==> Chartboost Init");
			ChartboostAndroid.init(LoadXML.ChartboostInfo.Android.AppID, LoadXML.ChartboostInfo.Android.AppSignature, true);
			ChartboostAndroid.setImpressionsUseActivities(true);
			if(SingleAdInitialized != null)
			{
				SingleAdInitialized(str);
			}
			adsInits.Add(str.ToLower());
		}
		#endregion
		
		#region AdColony Init
		str = "AdColony";
		if (adsUsed.Contains(str.ToLower()) && !adsInits.Contains(str.ToLower()))
		{
			MyDebug.Log("AdsManager::InitAdEngines ==> AdColony Init");
			// Zone list is the unique AdColony placement IDs plus the V4VC zone when one is
			// configured.
			var zoneIds = new List<string>();
			zoneIds.AddRange(LoadXML.AdColonyInfo.Android.Placenments.ToUniqueStringArray());
			if (!string.IsNullOrEmpty(LoadXML.AdColonyInfo.Android.V4VCZone))
			{
				zoneIds.Add(LoadXML.AdColonyInfo.Android.V4VCZone);
			}
			AdColony.Configure(LoadXML.AdColonyInfo.Android.Version, LoadXML.AdColonyInfo.Android.AppID, zoneIds.ToArray());
			if(SingleAdInitialized != null)
			{
				SingleAdInitialized(str);
			}
			adsInits.Add(str.ToLower());
		}
		#endregion
		
		#region Flurry Init
		str = "Flurry";
		if (adsUsed.Contains(str.ToLower()) && !adsInits.Contains(str.ToLower()))
		{   
			if(SingleAdInitialized != null)
			{
				SingleAdInitialized(str);
			}
			adsInits.Add(str.ToLower());
		}
		#endregion
		
		Resources.UnloadUnusedAssets();
		// The flag is set after one full pass whether or not every used provider was initialised.
		isAdsAlreadyInits = true;
		if(AllAdsInitialized != null)
		{
			AllAdsInitialized();
		}
		CancelInvoke("InitAdEngines");
	}
	
	#endregion
	
	#endregion

	#region Show Ads

	/// <summary>
	/// Only sets the flag; an interstitial already on screen is not affected.
	/// </summary>
	public void HideInterstitial()
	{
		isHideAds = true;
	}
	
	public void DestroyBannerAd()
	{
		// This checks only AdServiceStatus, not the remove-ads purchase.
		if (AdServiceStatus != AdsStatus.Off)
		{
			MyDebug.Log("Destroying Banner Ads");
			AdMobAndroid.hideBanner(true);
		}
	}

	/// <summary>
	/// Shows the ads.
	/// </summary>
	/// <param name='adType'>
	/// Ad type.
	/// </param>
	public void ShowAds(AdsType adType)
	{
		// Uses the MainMenu placement for whatever type is requested.
		ShowAds(AdsPlaceArea.MainMenu, adType);
	}

	/// <summary>
	/// Shows the ads.
	/// </summary>
	/// <param name='adPlaceArea'>
	/// Ad place area.
	/// </param>
	public void ShowAds(AdsPlaceArea adPlaceArea)
	{
		// Uses the full-screen type for the given placement.
		ShowAds (adPlaceArea, AdsType.FullScreen);
	}

	/// <summary>
	/// Shows the ads.
	/// </summary>
	/// <param name='adPlaceArea'>
	/// Ad place area.
	/// </param>
	/// <param name='adType'>
	/// Ad type.
	/// </param>
	public void ShowAds(AdsPlaceArea adPlaceArea, AdsType adType)
	{
		// Both the Banner and full-screen paths below stop here when ads are off or removed,
		// before their own checks run.
		if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
			MyDebug.Log ("AdsManager::ShowAds ==> Ads is Off or Remove Ads Purchased, cancel Event");
			return;
		}

		MyDebug.Log ("AdsManager::ShowAds ==> AdsType is" + adType.ToString());
		switch (adType)
		{
			case AdsType.Banner:
			MyDebug.Log ("AdsManager::ShowAds ==> Banner Ads calls");
			// Landscape when MainAspectRatio is at least 1; for example 1.78 gives true and 0.56
			// gives false.
			bool landscape = Singleton<PGS>.Me.MainAspectRatio < 1 ? false : true;
			ShowBannerAd(landscape);
			break;
			
			default:
			MyDebug.Log ("AdsManager::ShowAds ==> Fullscreen Ads calls");
			ShowFullScreenAd(adPlaceArea);
			break;
		}
	}
	

	#region Banner Ads Methodes

	/// <summary>
	/// The banner is shown only with a connection, ads enabled and "bannerad" set to "yes" in the
	/// settings.
	/// </summary>
	void ShowBannerAd(bool isLandscape)
	{
		if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
		{
			MyDebug.Log ("AdsManager::ShowBannerAds ==> Internet Connection not Available, returning ");
			return;
		}
		if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
			MyDebug.Log ("AdsManager::ShowBannerAds ==> Ads is Off or Remove Ads Purchased, cancel Event");
			return;
		}
		if (!isBannerAd) {
			MyDebug.Log ("AdsManager::ShowBannerAds ==> Banner Ads is not allowed from server, cancel event");
			return;
		}

		MyDebug.Log ("AdsManager::ShowBannerAds ==> Banner Ad provider is: " + bannerAds);

		// Only "admob" makes a plugin call, creating a smart banner at bottom center; the other
		// names fall through with no action.
		switch (bannerAds.ToLower())
		{
			case "admob":
			AdMobAndroid.createBanner(LoadXML.AdMobInfo.Android.BannerADID, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			break;
			
			case "revmob":
			
			break;
			
			case "flurry":
			
			break;
			
			case "none":
			default:
			
			break;
		}
	}

	#endregion

	#region Full Ads Screen Ads Methodes

	/// <summary>
	/// Uses the first-time provider once per placement while IsShowFirstTimeAd is set and
	/// AdFirstTime isn't "none", then clears the flag so later requests use AdFull. It also loads
	/// the placement's fail chain and sub-type into the shared per-request fields.
	/// </summary>
	void GetAdsDataForPlacement(ref string finalProviders, ref AdsPlacement placement)
	{
		if (placement.IsShowFirstTimeAd && placement.AdFirstTime != "none")
		{
			finalProviders = placement.AdFirstTime;
			placement.IsShowFirstTimeAd = false;
		}
		else
		{
			finalProviders = placement.AdFull;
		}
		
		failAds = placement.AdFail;
		isMoreGames = placement.SubType == AdsSubServices.MoreGame ? true : false;
	}
	
	void ShowFullScreenAd(AdsPlaceArea gameScreen)
	{
		if (!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())
		{
			MyDebug.Log ("AdsManager::ShowFullScreenAds ==> Internet Connection not Available, returning");
			return;
		}
		// Placements whose enum name starts with "free" (FreeCoins, FreeContinue, FreeLevel) skip
		// this Off/remove-ads check here.
		if (!gameScreen.ToString ().ToLower ().StartsWith ("free")) {
			if (AdServiceStatus == AdsStatus.Off || !Singleton<PGS>.Me.PlayerProgress.IsShowAds) {
				MyDebug.Log ("AdsManager::GetServices ==> Ads is Off or Remove Ads Purchased, cancel Event");
				return;
			}
		}
		if (!isFullScreenAd) {
			MyDebug.Log ("AdsManager::ShowFullScreenAds ==> Full screen ads not configured, cancel Event");
			return;
		}

		// Clearing the flag stops an earlier HideInterstitial from suppressing this request's
		// AdMob interstitial.
		isHideAds = false;
		// Stays "none" for an AdsPlaceArea with no case below, which FullScreenAd routes straight
		// to GetFailAds.
		string finalProviders = "none";
		
		adPlacement = gameScreen.ToString();

		switch (gameScreen)
		{
			case AdsPlaceArea.MainMenu:
				analyticPlace = "Main Menu";
				GetAdsDataForPlacement(ref finalProviders, ref MainMenuAd);
				break;
			
			case AdsPlaceArea.PauseMenu:
				analyticPlace = "Pause Menu";
				GetAdsDataForPlacement(ref finalProviders, ref PauseMenuAd);
				break;
			
			case AdsPlaceArea.GameOver:
				analyticPlace = "Game Over";
				GetAdsDataForPlacement(ref finalProviders, ref GameOverAd);
				break;
			
			case AdsPlaceArea.GameWin:
				analyticPlace = "Game Win";
				GetAdsDataForPlacement(ref finalProviders, ref GameWinAd);
				break;
			
			case AdsPlaceArea.LevelSelection:
				analyticPlace = "Level Selection";
				GetAdsDataForPlacement(ref finalProviders, ref LevelSelectionAd);
				break;
			
			case AdsPlaceArea.HelpMenu:
				analyticPlace = "Help Menu";
				GetAdsDataForPlacement(ref finalProviders, ref HelpMenuAd);
				break;
			
			case AdsPlaceArea.RecordsMenu:
				analyticPlace = "Records Menu";
				GetAdsDataForPlacement(ref finalProviders, ref RecordsMenuAd);
				break;
			
			case AdsPlaceArea.Achivements:
				analyticPlace = "Achievments Menu";
				GetAdsDataForPlacement(ref finalProviders, ref AchievementsAd);
				break;
			
			case AdsPlaceArea.Missions:
				analyticPlace = "Missons";
				GetAdsDataForPlacement(ref finalProviders, ref MissionsAd);
				break;

			case AdsPlaceArea.SettingMenu:
				analyticPlace = "Setting Menu";
				GetAdsDataForPlacement(ref finalProviders, ref SettingMenuAd);
				break;
			
			case AdsPlaceArea.StoreMenu:
				analyticPlace = "Store Menu";
				GetAdsDataForPlacement(ref finalProviders, ref StoreMenuAd);
				break;
			
			case AdsPlaceArea.DailyBonus:
				analyticPlace = "Daily Bonus";
				GetAdsDataForPlacement(ref finalProviders, ref DailyBonusAd);
				break;
			
			case AdsPlaceArea.Profile:
				analyticPlace = "Profile";
				GetAdsDataForPlacement(ref finalProviders, ref ProfileAd);
				break;
			
			case AdsPlaceArea.FreeCoins:
				analyticPlace = "Free Coins";
				GetAdsDataForPlacement(ref finalProviders, ref FreeCoinsAd);
				break;
			
			case AdsPlaceArea.FreeContinue:
				analyticPlace = "Continue Play";
				GetAdsDataForPlacement(ref finalProviders, ref FreeContinueAd);
				break;
			
			case AdsPlaceArea.FreeLevel:
				analyticPlace = "Free Level";
				GetAdsDataForPlacement(ref finalProviders, ref FreeLevelAd);
				break;
		}
		
		MyDebug.Log(gameScreen + " " + finalProviders);
		SplitAds(finalProviders);
	}
	/// <summary>
	/// Tries each provider in order, e.g. "chartboost_admob" runs chartboost then admob. Every
	/// entry is tried even if an earlier one shows, and an empty string gives one empty name that
	/// goes to the default case.
	/// </summary>
	void SplitAds(string joinedString)
	{
		string[] split = joinedString.Split('_');
		for (int i = 0; i < split.Length; i++)
		{
			FullScreenAd(split[i]);
		}
	}

	/// <summary>
	/// Names are compared lower-cased; the three admob spellings share one path, and every
	/// unrecognised name, including "none" and "default", counts as a failure.
	/// </summary>
	void FullScreenAd(string adToDisp)
	{
		MyDebug.Log ("Ads Provider:" + adToDisp.ToLower ());
		switch (adToDisp.ToLower())
		{
			case "chartboost":
			ShowChartboostAd(isMoreGames, adPlacement);
			break;
			
			case "admob":
			case "admobinterstitial":
			case "admobvideo":
			ShowAdMobAd(adPlacement);
			break;
			
			case "adcolony":
			ShowAdColonyAd(isMoreGames, adPlacement);
			break;
			
			case "flurry":
			ShowFlurryAd(adPlacement);
			break;
			
			case "general":
			case "default":
			case "none":
			default:
			MyDebug.Log ("AdModule " + adToDisp + " note implemetned in code");
			GetFailAds("None");
			break;
		}
	}

	/// <summary>
	/// An empty analyticPlace means this request was already rewarded or none is pending, so
	/// repeated success callbacks post nothing.
	/// </summary>
	void GiveAdsReward(string network)
	{
		if (string.IsNullOrEmpty (network) || string.IsNullOrEmpty (analyticPlace)) {
			return;
		}
		SendAdsPlacementStatics(network);
		SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(this, "AdsSuccessfull", network));
		analyticPlace = string.Empty;
	}
	
	/// <summary>
	/// With no chain left it posts "AdsFail" with a null sender. Otherwise it consumes the chain:
	/// for failAds "adcolony_chartboost", failAds becomes "none" and adcolony then chartboost are
	/// tried, and each of them that fails posts its own "AdsFail".
	/// </summary>
	void GetFailAds(string network)
	{
		if (failAds == "none") 
		{
			SingletonAuto<NotificationCentre>.Me.PostNotification(new Notification(null, "AdsFail"));
		}
		else 
		{
			tweekFailAds = string.Empty;
			tweekFailAds = failAds;
			failAds = "none";
			SplitAds(tweekFailAds);
		}		
	}

	#endregion

	#endregion

	#region Ads Provider Display

	/// <summary>
	/// Maps an AdsPlaceArea name to the provider's placement ID, e.g. "GameOver" to aPlat.GameOver.
	/// An empty name is treated as main menu, and a placement without a case (Achivements,
	/// Missions) or with an empty ID falls back to aPlat.General.
	/// </summary>
	string GetPlaceID(string unitID, Placenment aPlat)
	{
		if (string.IsNullOrEmpty(unitID)) 
		{
			unitID ="mainmenu";
		}
		// Enum.Parse ignores case but throws ArgumentException for a name not in AdsPlaceArea;
		// callers pass adPlacement, which is an enum name.
		AdsPlaceArea unitEnum = (AdsPlaceArea)Enum.Parse(typeof(AdsPlaceArea), unitID, true);
		MyDebug.Log(unitID + " - " + unitEnum.ToString());
		
		switch(unitEnum)
		{
			case AdsPlaceArea.MainMenu: 
			unitID = aPlat.MainMenu;
			break;
			
			case AdsPlaceArea.PauseMenu:
			unitID = aPlat.PauseMenu;
			break;
			
			case AdsPlaceArea.GameOver: 
			unitID = aPlat.GameOver;
			break;
			
			case AdsPlaceArea.GameWin:
			unitID = aPlat.GameWin;
			break;
			
			case AdsPlaceArea.LevelSelection:
			unitID = aPlat.LevelSelection;
			break;
			
			case AdsPlaceArea.HelpMenu:
			unitID = aPlat.HelpMenu;
			break;
			
			case AdsPlaceArea.RecordsMenu:
			unitID = aPlat.RecordsMenu;
			break;
			
			case AdsPlaceArea.SettingMenu:
			unitID = aPlat.SettingMenu;
			break;
			
			case AdsPlaceArea.StoreMenu:
			unitID = aPlat.StoreMenu;
			break;
			
			case AdsPlaceArea.Profile:
			unitID = aPlat.Profile;
			break;
			
			case AdsPlaceArea.DailyBonus:
			unitID = aPlat.DailyBonus;
			break;
			
			case AdsPlaceArea.FreeCoins:
			unitID = aPlat.FreeCoins;
			break;
			
			case AdsPlaceArea.FreeContinue:
			unitID = aPlat.FreeContinue;
			break;
			
			case AdsPlaceArea.FreeLevel:
			unitID = aPlat.FreeLevel;
			break;

			default:
			unitID = string.Empty;
			break;
		}
		
		if(string.IsNullOrEmpty(unitID))
		{
			MyDebug.Log ("Unit Emptny Genral: " + unitID);
			unitID = aPlat.General;
		}
		else
		{
			MyDebug.Log ("Unit Get: " + unitID);
		}
		
		MyDebug.Log (unitID);
		
		return unitID;
	}

	void ShowRevMobAd()
	{
	}

	#region ChB Region

	/// <summary>
	/// The location is the raw AdsPlaceArea name, not a mapped ID. When nothing is cached, a cache
	/// request is started for next time and the fail chain runs now; the reward comes later from
	/// the finish callbacks.
	/// </summary>
	void ShowChartboostAd(bool isMoreGames, string place)
	{
		MyDebug.Log ("AdsManager::ShowFullScreenAds ==> Chartboost Ad");
		if (isMoreGames)
		{
			MyDebug.Log ("AdsManager::ShowFullScreenAds ==> Chartboost App Wall");
			if (ChartboostAndroid.hasCachedMoreApps (place)) {
				SendAdEvent("Chartboost - MoreApps", true);
				ChartboostAndroid.showMoreApps (place);
			} else {
				ChartboostAndroid.cacheMoreApps(place);
				GetFailAds("Chartboost More Apps");
			}
		}
		else
		{
			MyDebug.Log ("AdsManager::ShowFullScreenAds ==> Chartboost Fullscreen");
			if (ChartboostAndroid.hasCachedInterstitial (place)) {
				SendAdEvent("Chartboost - Interstitial", true);
				ChartboostAndroid.showInterstitial (place);
			} else {
				GetFailAds("Chartboost");
				ChartboostAndroid.cacheInterstitial(place);
			}
		}
	}
    #endregion

	/// <summary>
	/// A ready interstitial is shown and rewarded at once; otherwise one is requested and
	/// InterstitialReceivedAdEvent shows it when it loads.
	/// </summary>
	void ShowAdMobAd(string unitID)
	{
		plat = LoadXML.AdMobInfo.Android.Placenments;

		unitID = GetPlaceID(unitID, plat);

		MyDebug.Log ("Admob Unit ID: " + unitID);
		
		if (AdMobAndroid.isInterstitalReady())
		{
			SendAdEvent("AdMob Interstitial", true);
			AdMobAndroid.displayInterstital();
			GiveAdsReward("AdMobInterstitial");
		}
		else
		{
			AdMobAndroid.requestInterstital(unitID);
		}
	}

	void ShowMobclixAd()
	{
	}

	/// <summary>
	/// Result reporting happens in OnVideoFinished once a video plays; an unavailable zone fails
	/// immediately.
	/// </summary>
	void ShowAdColonyAd(bool isMoreGames, string zone)
	{
		plat = LoadXML.AdColonyInfo.Android.Placenments;

		zone = GetPlaceID(zone, plat);

		MyDebug.Log ("AdColony Zone ID: " + zone);

		MyDebug.Log ("AdsManager::ShowAdColonyAd ==> zone " + zone + " status is:" + AdColony.StatusForZone(zone));
		if (AdColony.IsVideoAvailable(zone))
		{
			MyDebug.Log ("AdsManager::ShowAdColonyAd ==> Play AdColony Video1");
			AdColony.ShowVideoAd(zone);
		}
		else
		{
			SendAdEvent("AdColony", false);
			MyDebug.Log ("AdsManager::ShowAdColonyAd ==> Video1 Not Available for Zone " + zone);
			GetFailAds("AdColony");
		}
	}

	void ShowInMobiAd()
	{
	}

	void ShowEveryplayAd(string placement)
	{
	}

	void ShowOGURYAds()
	{
	}

	void ShowVungleAd()
	{
	}

	#region Flurry Region

	/// <summary>
	/// This only asks whether an ad is available, with a 2000 ms timeout; the available or
	/// not-available callback does the display or the fallback.
	/// </summary>
	void ShowFlurryAd(string space)
	{
		plat = LoadXML.FlurryInfo.Android.Placenments;

		space = GetPlaceID (space, plat);

		MyDebug.Log ("Flurry Space: " + space);

		FlurryAds.checkIfAdIsAvailable(space, FlurryAdPlacement.FullScreen, 2000L);
	}
    #endregion

	void ShowLeadboltAd(string placement)
	{
	}

	#endregion

	#region Admob Delegate

	void DismissingScreenEvent ()
	{
		MyDebug.Log ("AdsManager::DismissingScreenEvent");
	}
	
	void FailedToReceiveAdEvent (string error)
	{
		MyDebug.Log ("AdsManager::FailedToReceiveAdEvent ==> ERROR: " + error);
	}
	
	void LeavingApplicationEvent ()
	{
		MyDebug.Log ("AdsManager::LeavingApplicationEvent");
	}
	
	void PresentingScreenEvent ()
	{
		MyDebug.Log ("AdsManager::PresentingScreenEvent");
	}
	
	void ReceivedAdEvent ()
	{
		MyDebug.Log ("AdsManager::ReceivedAdEvent");
	}

	#region Admob Interstitial

	void InterstitialDismissingScreenEvent ()
	{
		MyDebug.Log ("AdsManager::InterstitialDismissingScreenEvent");

	}
	
	/// <summary>
	/// A failed load counts as a failed impression and starts the current request's fail chain.
	/// </summary>
	void InterstitialFailedToReceiveAdEvent (string error)
	{
		MyDebug.Log ("AdsManager:: InterstitialFailedToReceiveAdEvent ==> ERROR:" + error);
		SendAdEvent("AdMob Interstitial", false);
		GetFailAds("AdMob Interstitial");
	}
	
	void InterstitialLeavingApplicationEvent ()
	{
		MyDebug.Log ("AdsManager:: InterstitialLeavingApplicationEvent");
	}
	
	void InterstitialPresentingScreenEvent ()
	{
		MyDebug.Log ("AdsManager:: InterstitialPresentingScreenEvent");
	}
	
	/// <summary>
	/// Every interstitial load shows automatically and posts the reward, unless HideInterstitial
	/// was called after the request.
	/// </summary>
	void InterstitialReceivedAdEvent ()
	{
		MyDebug.Log ("AdsManager:: InterstitialReceivedAdEvent");
		if (isHideAds)
		{
			isHideAds = false;
			return;
		}
		SendAdEvent("AdMob Interstitial", true);
		AdMobAndroid.displayInterstital();
		GiveAdsReward("AdMobInterstitial");
	}

	#endregion

	#endregion

	#region Chartboost Delegate

	#region Chartbost Interstitial

	/// <summary>
	/// Only logged as a failed impression; the fallback for a show request already ran in
	/// ShowChartboostAd.
	/// </summary>
	void ChartboostCacheInterstitialFailedEvent(string location, string error)
	{
		MyDebug.Log("AdsManager::ChartboostCacheInterstitialFailedEvent ==> Chartboost failed Interstitial: " + error.ToString());
		SendAdEvent("Chartboost - Interstitial", false);
	}

	/// <summary>
	/// Rewards on close and caches the same location again so the next request can show at once.
	/// </summary>
	void ChartboostFinishInterstitialEvent(string location, string message)
	{
		MyDebug.Log("AdsManager::ChartboostFinishInterstitialEvent ==> Chartboost finish Interstitial: " + message);
		GiveAdsReward("Chartboost");
		ChartboostAndroid.cacheInterstitial(location);
	}

	/// <summary>
	/// A cached interstitial is not displayed here; it is shown on the next ShowChartboostAd for
	/// that location.
	/// </summary>
	void ChartboostCacheInterstitialEvent(string location)
	{
		MyDebug.Log("AdsManager::ChartboostCacheInterstitialEvent ==> Chartboost cache Interstitial: " + location.ToString());
		if (isHideAds)
		{
			isHideAds = false;
			return;
		}
	}

    #endregion
    
    #region Chartbost More Apps Daily

	void ChartboostCacheMoreAppsFailedEvent(string location, string error)
	{
		MyDebug.Log("AdsManager::Chartboost ==> failed MoreApps:");
		SendAdEvent("Chartboost - MoreApps", false);
	}

	/// <summary>
	/// Same reward-and-recache handling as the interstitial finish callback, for the More Apps
	/// wall.
	/// </summary>
	void ChartboostFinishMoreAppsEvent(string location, string message)
	{
		MyDebug.Log("AdsManager::ChartboostFinishMoreAppsEvent ==> Chartboost finish MoreApps: " + message);
		GiveAdsReward("Chartboost");
		ChartboostAndroid.cacheMoreApps(location);
	}
	
	void ChartboostCacheMoreAppsEvent(string location)
	{
		MyDebug.Log("AdsManager::ChartboostCacheMoreAppsEvent ==> Chartboost Cache MoreApps:");
		if (isHideAds)
		{
			isHideAds = false;
			return;
		}
	}

	#endregion

	#region Flurry-Chartboost RewardedVideo Call Back

	void ChartboostCacheRewardedVideoEvent(string location)
	{
		MyDebug.Log("AdsManager::ChartboostCacheRewardedVideoEvent => Chartboost Cache Video Ad for location: " + location);
	}
	
	void ChartboostFailToLoadRewardedVideoEvent(string location, string message)
	{
		MyDebug.Log("AdsManager::ChartboostFailToLoadRewardedVideoEvent => Chartboost Fail to Cache Video Ad for location: " + location + " with message: " + message);
	}
	
	void ChartboostFinishRewardedVideoEvent(string location, string message)
	{
		MyDebug.Log("AdsManager::ChartboostFinishRewardedVideoEvent => Chartboost Finish Video Ad for location: " + location + " with message: " + message);
		// Caches the next rewarded video for the same location; no reward is given in these
		// callbacks.
		ChartboostAndroid.cacheRewardedVideo(location);
	}
	
	void ChartboostCompleteRewardedVideoEvent(int reward)
	{
		MyDebug.Log("AdsManager::ChartboostCompleteRewardedVideoEvent => Chartboost Reward for Video Ad, Reward Unit: " + reward);
	}
	
	void ChartboostFailToLoadUrlEvent(string url)
	{
		MyDebug.Log("AdsManager::ChartboostFailToLoadUrlEvent => Chartboost fail to load URL: " + url);
	}

    #endregion
    #endregion

    #region AdsColony Delegate

    void OnVideoStarted()
	{
		MyDebug.Log ("AdsManager::OnVideoStarted ==> On Video Started");
		// The game is paused while the video plays; OnVideoFinished unpauses it on both outcomes.
		GameEngine.PauseGame(true);
	}
	
	void OnVideoFinished(bool isAdShown)
	{
		MyDebug.Log ("AdsManager::OnVideoFinished ==> On Video Finished, and Ad was shown: " + isAdShown);
		
		// A video that was not shown starts the fail chain; a shown one posts the reward.
		if (!isAdShown) 
		{
			SendAdEvent("AdColony", false);
			GetFailAds("AdColony");
		}
		else
		{	
			SendAdEvent("AdColony", true);
			GiveAdsReward("AdColony");
		}
		
        GameEngine.UnPauseGame();
    }
	
	/// <summary>
	/// V4VC rewards add amount to the player's coins and save immediately, apart from the
	/// "AdsSuccessfull" notification.
	/// </summary>
	void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			MyDebug.Log ("AdsManager::OnV4VCResult ==> V4VC SUCCESS: " + "name = " + name + ", amount = " + amount);
			Singleton<PGS>.Me.PlayerProgress.Coins += amount;
			Singleton<PGS>.Me.SavePlayerPreferences();
		}
		else
		{
			MyDebug.LogWarning ("AdsManager::OnV4VCResult ==> V4VC FAILED!");
		}
	}
	
	// Called whenever ad availability changes for a V4VC zone 
	void OnAdAvailabilityChange(bool avail, string zoneID)
	{
		MyDebug.Log ("AdsManager::OnAdAvailabilityChange ==> Ad Availability Changed to available=" + avail + " for zone: " + zoneID);
	}

	#endregion

	#region Flurry Delegate

	#region Flurry - Chartboost Video Ad Call Back

	/// <summary>
	/// Availability from ShowFlurryAd's check leads straight to display with the same 2000 ms
	/// timeout.
	/// </summary>
	void FlurryAdAvailableForSpaceEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryAdAvailableForSpaceEvent => Space: " + adSpace);
		FlurryAds.displayAd (adSpace, FlurryAdPlacement.FullScreen, 2000L);
		SendAdEvent("Flurry", true);
	}
	
	/// <summary>
	/// Fetches an ad for later and runs the fail chain for this request.
	/// </summary>
	void FlurryAdNotAvailableForSpaceEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryAdNotAvailableForSpaceEvent => Space: " + adSpace);
		FlurryAds.fetchAdsForSpace (adSpace, FlurryAdPlacement.FullScreen);
		GetFailAds("Flurry");
	}
	
	/// <summary>
	/// Refetches for full-screen spaces (names without "banner") and rewards on close.
	/// </summary>
	void FlurryOnAdClosedEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnAdClosedEvent => Space: " + adSpace);
		if (!adSpace.ToLower().Contains("banner"))
		{
			FlurryAds.fetchAdsForSpace (adSpace, FlurryAdPlacement.FullScreen);
		}
		GiveAdsReward("Flurry");
	}
	
	void FlurryOnApplicationExitEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnApplicationExitEvent => Space: " + adSpace);
	}
	
	void FlurryOnRenderFailedEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnRenderFailedEvent => Space: " + adSpace);
		if (!adSpace.ToLower().Contains("banner"))
		{
			FlurryAds.fetchAdsForSpace (adSpace, FlurryAdPlacement.FullScreen);
		}
	}
	
	void FlurrySpaceDidFailToReceiveAdEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurrySpaceDidFailToReceiveAdEvent => Space: " + adSpace);
		// Banner spaces are left out of the failed-impression analytics.
		if (!adSpace.ToLower().Contains("banner"))
		{
			SendAdEvent("Flurry", false);
		}
	}
	
	void FlurrySpaceDidReceiveAdEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurrySpaceDidReceiveAdEvent => Space: " + adSpace);
	}
	
	void FlurryOnAdClickedEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnAdClickedEvent => Space: " + adSpace);
	}
	
	void FlurryOnAdOpenedEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnAdOpenedEvent => Space: " + adSpace);
	}
	
	void FlurryOnVideoCompletedEvent(string adSpace)
	{
		MyDebug.Log("AdsManager::FlurryOnVideoCompletedEvent => Space: " + adSpace);
		if (!adSpace.ToLower().Contains("banner"))
		{
			FlurryAds.fetchAdsForSpace (adSpace, FlurryAdPlacement.FullScreen);
		}
	}

	#endregion

	#endregion
	#region Analytics Support For Ad Impression

	/// <summary>
	/// Logs the placement under two keys, placement to network and network to placement, to both
	/// Flurry and Unity Analytics.
	/// </summary>
	void SendAdsPlacementStatics (string network)
	{
		flurryDict = new Dictionary<string, string>();
		flurryDict.Add(analyticPlace, network);
		flurryDict.Add(network, analyticPlace);
		FlurryAnalytics.logEvent("Ads Placement Statics", flurryDict);

		unityDict = new Dictionary<string, object>();
		unityDict.Add(analyticPlace, network);
		unityDict.Add(network, analyticPlace);
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Ads Placement Statics", unityDict);
	}

	/// <summary>
	/// Logs "Sucessfull" or "Fail" under two keys for both analytics services; only successes also
	/// log the player's country per network.
	/// </summary>
	void SendAdEvent(string netowrk, bool isSuccess)
	{
		string impression = isSuccess ? "Sucessfull" : "Fail";
		flurryDict = new Dictionary<string, string>();
		flurryDict.Add(netowrk, impression);
		flurryDict.Add(impression, netowrk);
		FlurryAnalytics.logEvent ("Ad Impression Log", flurryDict, false);

		if (isSuccess)
		{
			flurryDict = new Dictionary<string, string>();
			flurryDict.Add(netowrk, Singleton<PGS>.Me.Country);
			FlurryAnalytics.logEvent ("Ad Geographical Analysis", flurryDict);
		}

		unityDict = new Dictionary<string, object>();
		unityDict.Add(netowrk, impression);
		unityDict.Add(impression, netowrk);
		UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent("Ad Impression Log", unityDict);

		if (isSuccess)
		{
			unityDict = new Dictionary<string, object>();
			unityDict.Add(netowrk, Singleton<PGS>.Me.Country);
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent ("Ad Geographical Analysis", unityDict);
		}
	}

	#endregion
}
