/*
 * Loads the game configuration XML from Resources and spreads its parts into static fields for
 * other code to read. Awake first resets every holder to a fresh, empty object. Start then
 * deserializes the configuration and copies app details into PGS.Me. It sorts ad networks and
 * social entries into named slots by their names. It exposes the in-app, leaderboard, achievement
 * and mission lists, and starts the analytics SDKs whose Android IDs are present. Finally it fills
 * PGS.Me.InAppIDS with the Android product IDs.
 */
using UnityEngine;
using System;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;
using System.Collections.Generic;
using org.casual.core;
using Prime31;
using UnityEngine.Cloud.Analytics;

public class LoadXML : MonoBehaviour
{
	/// <summary>
	/// Replaced by the deserialized configuration only when loading succeeds; otherwise it keeps
	/// the empty object from Awake.
	/// </summary>
	public static Configurations XmlInfo;
	public static List<Products> InAppInfo;
	public static Network AdMobInfo;
	public static Network RevMobInfo;
	public static Network ChartboostInfo;
	public static Network AdColonyInfo;
	public static Network InMobiInfo;
	public static Network EveryplayInfo;	
	public static Network TrialPayInfo;
	public static Network MobclixInfo;
	public static Network VungleInfo;
	public static Network FlurryInfo;
	public static Network LeadboltInfo;
	
	/// <summary>
	/// Holds the raw XML text only while loading; it is cleared after a successful parse.
	/// </summary>
	static string currentConfigurations = string.Empty;
	public static string AdsAppCode = string.Empty;
	public static string OS = string.Empty;
	
	static public Media FacebookInfo = new Media ();
	static public Media TwitterInfo = new Media ();
		
	static public List<Leaderboard> LeaderBoardsInfo = new List<Leaderboard>();
	static public List<Achievement> AchievementsInfo = new List<Achievement>();
	static public List<Mission> MissionInfo = new List<Mission>();
	
	public bool IsDebugInAppInfo = true;
	public bool IsDebugLeaderboardInfo = true;
	public bool IsDebugAchivementInfo = true;
	public bool IsDebugMissionInfo = true;
	public bool IsDebugFuseBoxxInfo = true;
	public bool IsDebugFacebookInfo = true;
	public bool IsDebugLeadboltInfo = true;

	void Awake ()
	{
		// Resetting here means each network and media slot is a fresh non-null object even when no
		// configuration entry matches it.
		XmlInfo = new Configurations ();
		InAppInfo = new List<Products>();
		AdMobInfo = new Network ();
		RevMobInfo = new Network ();
		ChartboostInfo = new Network ();
		AdColonyInfo = new Network ();
		InMobiInfo = new Network ();
		EveryplayInfo = new Network ();
		TrialPayInfo = new Network ();
		MobclixInfo = new Network ();
		VungleInfo = new Network ();
		FlurryInfo = new Network ();
		LeadboltInfo = new Network ();
		FacebookInfo = new Media ();
		TwitterInfo = new Media ();
		LeaderBoardsInfo = new List<Leaderboard>();
		AchievementsInfo = new List<Achievement>();
		MissionInfo = new List<Mission>();
	}
	
	void Start ()
	{
		MyDebug.LogWarning ("LoadXML::Start => Called");
		
		// The return value is ignored, so a failed load leaves XmlInfo as the empty object created
		// in Awake.
		LoadXMLInitializers ();
		
		PGS.Me.ApplicationName = XmlInfo.AppName;
		LoadXML.OS = XmlInfo.OS;
		PGS.Me.BundleIdentifier = XmlInfo.BundleID_Android;
		PGS.Me.ApplicationURL = XmlInfo.AppURL_Android;
		// Overwrites the OS value copied from the configuration a few lines above.
		LoadXML.OS = "Android";
			
		LoadXML.AdsAppCode = XmlInfo.Ads.AppCode_Android;
		PGS.Me.ApplicationID = XmlInfo.AppID;
	
		PGS.Me.SupportEMail = XmlInfo.SupportEMail;	
		
		// Matching is a case-insensitive substring test tried in branch order, so the first
		// matching branch wins for each entry, and a later entry for the same network replaces an
		// earlier one; for example, "AdMob-Banner" becomes "admob-banner" and fills AdMobInfo.
		for (int a=0; a<XmlInfo.Ads.Networks.Count; a++) {
			if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("admob")) {
				AdMobInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("revmob")) {
				RevMobInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("chartboost")) {
				ChartboostInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("adcolony")) {
				AdColonyInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("inmobi")) {
				InMobiInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("mobclix")) {
				MobclixInfo = XmlInfo.Ads.Networks [a];
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower ().Contains ("everyplay")) {
				EveryplayInfo = XmlInfo.Ads.Networks [a];	
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower().Contains("vungle")) {
				VungleInfo = XmlInfo.Ads.Networks [a];	
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower().Contains("flurry")) {
				FlurryInfo = XmlInfo.Ads.Networks [a];	
			} else if (XmlInfo.Ads.Networks [a].Name.ToLower().Contains("leadbolt")) {
				LeadboltInfo = XmlInfo.Ads.Networks [a];	
			}
		}
		
		for (int a=0; a<XmlInfo.Social.Count; a++) {
			
			// Platform names are compared exactly and case-sensitively, so "facebook" would match
			// neither branch.
			if (XmlInfo.Social [a].Plateform == "Facebook") {
				FacebookInfo = XmlInfo.Social [a];
			} else if (XmlInfo.Social [a].Plateform == "Twitter") {
				TwitterInfo = XmlInfo.Social [a];
			} 
		}
	
		// These assign references, so the static lists and XmlInfo share the same list objects.
		InAppInfo = XmlInfo.InApps;
		LeaderBoardsInfo = XmlInfo.GameCenter.Leaderboards;
		AchievementsInfo = XmlInfo.GameCenter.Achievements;
		MissionInfo = XmlInfo.GameCenter.Missions;
		
		// Each analytics SDK starts only when its Android app ID is non-empty.
		if (!string.IsNullOrEmpty (XmlInfo.UnityAnalytic.AppID_Android)) {
			UnityAnalytics.StartSDK (XmlInfo.UnityAnalytic.AppID_Android);
		}
		
		if (!string.IsNullOrEmpty (XmlInfo.FlurryAnalytic.AppID_Android)) {
			FlurryAnalytics.startSession (XmlInfo.FlurryAnalytic.AppID_Android, false);
			// After the Flurry session starts, Flurry ads are switched off.
			FlurryAds.enableAds (false);
		}
			
		// The array length follows the in-app list and keeps its order; for example, three
		// products give three Android IDs at indexes 0 to 2.
		PGS.Me.InAppIDS = new String [InAppInfo.Count];
		for (int i = 0; i < InAppInfo.Count; i++) {
			PGS.Me.InAppIDS [i] = InAppInfo [i].ID_Android;
		}
	}

	
	/// <summary>
	/// Returns true only when the resource loads and deserializes to a non-null object; any
	/// exception is logged and yields false.
	/// </summary>
	public static bool LoadXMLInitializers ()
	{

		bool response = false;
		try {
			// If the asset is missing, Load returns null, reading text throws, and control goes to
			// the catch.
			TextAsset asset = (TextAsset)Resources.Load ("Config/gameconfiguration", typeof(TextAsset));
			currentConfigurations = asset.text;
			// This instance is replaced at once by the deserialized result.
			Configurations configurations = new Configurations ();
			configurations = (Configurations)GameEngine.Deserialize (typeof(Configurations), currentConfigurations, SerializationType.XML);
			if (configurations != null) {
            	XmlInfo = configurations;

            	// Text is cleared only on success; if deserialization throws, the raw XML stays in
            	// the field.
            	currentConfigurations = string.Empty;
            	response = true;
        	}
		} catch (Exception ex) {
			MyDebug.Log (ex.Message + "\n" + ex.Source + "\n" + ex.StackTrace);
			response = false;
		}

	    return response;    
	}
}
