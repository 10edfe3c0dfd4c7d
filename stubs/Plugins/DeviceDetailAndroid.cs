// Stand-in for the device details plugin (Android): the MAC address, the language and the telephony country, taken
// from this machine (its first network interface with a MAC, and its culture).
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

public static class DeviceDetailAndroid
{
	/// <summary>The MAC address of the machine's first network interface that has one, as "aa:bb:cc:dd:ee:ff"; "" when none has.</summary>
	public static string getMacAddress()
	{
		foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
		{
			byte[] mac = networkInterface.GetPhysicalAddress().GetAddressBytes();
			if (mac.Length > 0 && mac.Any(b => b != 0))
			{
				return string.Join(":", mac.Select(b => b.ToString("x2")));
			}
		}
		return string.Empty;
	}

	/// <summary>The language as a three-letter ISO 639-2 code, like Android's Locale.getISO3Language: "eng" for the invariant culture.</summary>
	public static string getLanguageCode()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		return culture.Name == string.Empty ? "eng" : culture.ThreeLetterISOLanguageName;
	}

	/// <summary>
	/// The two-letter country of the network the phone is registered on. There is no SIM here: it is the region of the
	/// machine's culture, or "" when the culture names none.
	/// </summary>
	public static string getCountryCodeByTelephone()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		if (culture.Name == string.Empty || culture.IsNeutralCulture)
		{
			return string.Empty;
		}
		return new RegionInfo(culture.Name).TwoLetterISORegionName;
	}
}
