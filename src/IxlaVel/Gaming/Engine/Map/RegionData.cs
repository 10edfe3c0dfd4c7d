using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using IxlaVel.Gaming.Plugins;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
	/// <summary>
	/// Finds the device's country from its location.
	/// </summary>
	public static class RegionData
	{
		/// <summary>
		/// Seconds of real time to wait for the location service to start.
		/// </summary>
		const float LocationWait = 20f;

		/// <summary>
		/// The result of the last GetCountry: CountryCode is the two-letter code, or empty.
		/// </summary>
		public static CountryInfo CountryData;

		/// <summary>
		/// Starts the location service, waits for a fix and asks the game portal which country it
		/// is in. Run it with StartCoroutine; CountryData.CountryCode stays empty on any failure.
		/// </summary>
		public static IEnumerator GetCountry()
		{
			CountryData = new CountryInfo();
			CountryData.CountryName = string.Empty;
			CountryData.CountryCode = string.Empty;

			Input.location.Start();
			float giveUpAt = Time.realtimeSinceStartup + LocationWait;
			while (Input.location.status == LocationServiceStatus.Initializing && Time.realtimeSinceStartup < giveUpAt)
			{
				yield return null;
			}
			if (Input.location.status != LocationServiceStatus.Running)
			{
				MyDebug.Log("RegionData::GetCountry => Location not available: " + Input.location.status);
				Input.location.Stop();
				yield break;
			}

			LocationInfo fix = Input.location.lastData;
			Input.location.Stop();
			string url = "http://api.gameportal.example/api.php?Key=APPWEBSERVICE&Action=latlng2details"
				+ "&lat=" + fix.latitude.ToString(CultureInfo.InvariantCulture)
				+ "&lng=" + fix.longitude.ToString(CultureInfo.InvariantCulture);
			WWW www = new WWW(url);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				MyDebug.Log("RegionData::GetCountry => " + www.error);
				yield break;
			}

			// The reply is a JSON object whose "country" is the two-letter code; anything that is
			// not a known code is ignored.
			IDictionary<string, object> json = IxlaVelMiniJSON.Json.Deserialize(www.text) as IDictionary<string, object>;
			object country;
			if (json != null && json.TryGetValue("country", out country) && country != null)
			{
				CountryData.CountryCode = GetDataFromXML.GetCountryInfo(country.ToString(), CountryISO.BIT2, CountryISO.BIT2);
			}
		}
	}
}
