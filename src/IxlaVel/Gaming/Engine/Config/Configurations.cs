using System;
using System.Collections.Generic;
using System.Linq;

namespace IxlaVel.Gaming.Engine.Config
{
	/// <summary>
	/// Root of Resources/Config/gameconfiguration.xml. Every nested object and list is created
	/// here, so a section the XML leaves out reads as empty.
	/// </summary>
	[Serializable()]
	public class Configurations
	{
		public string AppName;
		public string OS;
		public string BundleID_Android;
		public string AppURL_Android;
		public string AppID;
		public string SupportEMail;
		public string GoogleIABKey;
		public AdsInfo Ads;
		public List<Media> Social;
		public List<Products> InApps;
		public GameCenterData GameCenter;
		public AnalyticsData UnityAnalytic;
		public AnalyticsData FlurryAnalytic;

		public Configurations()
		{
			AppName = string.Empty;
			OS = string.Empty;
			BundleID_Android = string.Empty;
			AppURL_Android = string.Empty;
			AppID = string.Empty;
			SupportEMail = string.Empty;
			GoogleIABKey = string.Empty;
			Ads = new AdsInfo();
			Social = new List<Media>();
			InApps = new List<Products>();
			GameCenter = new GameCenterData();
			UnityAnalytic = new AnalyticsData();
			FlurryAnalytic = new AnalyticsData();
		}
	}

	/// <summary>
	/// The Ads section: the app code sent to the ad settings service and one entry per ad network.
	/// </summary>
	[Serializable()]
	public class AdsInfo
	{
		public string AppCode_Android;
		public List<Network> Networks;

		public AdsInfo()
		{
			AppCode_Android = string.Empty;
			Networks = new List<Network>();
		}
	}

	/// <summary>
	/// One ad network's ids on a platform. Placenments holds the id of each screen.
	/// </summary>
	[Serializable()]
	public class PlatformInfo
	{
		public string AppID;
		public string AppSignature;
		public string Version;
		public string BannerADID;
		public string V4VCZone;
		public Placenment Placenments;

		public PlatformInfo()
		{
			AppID = string.Empty;
			AppSignature = string.Empty;
			Version = string.Empty;
			BannerADID = string.Empty;
			V4VCZone = string.Empty;
			Placenments = new Placenment();
		}
	}

	/// <summary>
	/// An ad network's placement, zone or space id per screen. General is used for a screen that
	/// has none.
	/// </summary>
	[Serializable()]
	public class Placenment
	{
		public string MainMenu;
		public string PauseMenu;
		public string GameOver;
		public string GameWin;
		public string LevelSelection;
		public string HelpMenu;
		public string RecordsMenu;
		public string SettingMenu;
		public string StoreMenu;
		public string Profile;
		public string DailyBonus;
		public string FreeCoins;
		public string FreeContinue;
		public string FreeLevel;
		public string General;

		public Placenment()
		{
			MainMenu = string.Empty;
			PauseMenu = string.Empty;
			GameOver = string.Empty;
			GameWin = string.Empty;
			LevelSelection = string.Empty;
			HelpMenu = string.Empty;
			RecordsMenu = string.Empty;
			SettingMenu = string.Empty;
			StoreMenu = string.Empty;
			Profile = string.Empty;
			DailyBonus = string.Empty;
			FreeCoins = string.Empty;
			FreeContinue = string.Empty;
			FreeLevel = string.Empty;
			General = string.Empty;
		}

		/// <summary>
		/// Every id set here, each once, in field order.
		/// </summary>
		public string[] ToUniqueStringArray()
		{
			string[] ids = new string[] { MainMenu, PauseMenu, GameOver, GameWin, LevelSelection, HelpMenu, RecordsMenu,
				SettingMenu, StoreMenu, Profile, DailyBonus, FreeCoins, FreeContinue, FreeLevel, General };
			return ids.Where(id => !string.IsNullOrEmpty(id)).Distinct().ToArray();
		}
	}

	/// <summary>
	/// A social platform entry; LoadXML picks "Facebook" and "Twitter".
	/// </summary>
	[Serializable()]
	public class Media
	{
		public string Plateform;

		public Media()
		{
			Plateform = string.Empty;
		}
	}

	/// <summary>
	/// An in-app product id.
	/// </summary>
	[Serializable()]
	public class Products
	{
		public string ID_Android;

		public Products()
		{
			ID_Android = string.Empty;
		}
	}
}
