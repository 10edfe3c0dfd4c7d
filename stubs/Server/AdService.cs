// Stand-in for the ad settings service (gameapi.adsync.example/Sync.asmx/Adapi), part of the loopback GameServer: it answers
// an app code with the ad settings kept for it, in the key:value XML that AdsManager reads.
using System.IO;
using System.Xml;

namespace StandIns
{
	public static class AdService
	{
		/// <summary>
		/// Adapi?Key=..&amp;appcode=..: the settings kept for the app code, the file "APPCODE.ads.xml" in the server's folder;
		/// without one, TESTAPP and the game's own app code (gameconfiguration.xml) get the bundled settings, any other code
		/// "Appcode is not valid". A request without a Key gets {"Error":...}.
		/// </summary>
		public static string Answer(GameServer.Request r, string dataFolder)
		{
			if (r.Host != "gameapi.adsync.example" || r.Path != "/Sync.asmx/Adapi") return null;
			if (r.Field("Key").Length == 0) return "{\"Error\":\"Key is required\"}";
			string code = r.Field("appcode");
			string kept = Path.Combine(dataFolder, code + ".ads.xml");
			if (File.Exists(kept)) return File.ReadAllText(kept);
			string config = Path.Combine(UnityEngine.Resources.Root, "Config");
			var doc = new XmlDocument();
			doc.Load(Path.Combine(config, "gameconfiguration.xml"));
			if (code != "TESTAPP" && code != doc.SelectSingleNode("/Configurations/Ads/AppCode_Android").InnerText) return "Appcode is not valid";
			return File.ReadAllText(Path.Combine(config, "PreLoadAdsSettings.xml"));
		}
	}
}
