using System;
using System.Collections.Generic;
using System.Xml;
using IxlaVel.Gaming.Engine;
using UnityEngine;

namespace IxlaVel.Gaming.Plugins
{
	/// <summary>
	/// Converts country and language codes and names with the ISO data file
	/// Resources/Config/ISOCodes (ISO 3166-1 countries, ISO 639-2 languages).
	/// </summary>
	public static class GetDataFromXML
	{
		static List<XmlElement> countries;
		static List<XmlElement> languages;

		/// <summary>
		/// The country's column to for the country whose column from equals value, ignoring case;
		/// empty when there is none. For example ("us", BIT2, Name) gives "United States".
		/// </summary>
		public static string GetCountryInfo(string value, CountryISO from, CountryISO to)
		{
			Load();
			return Find(countries, value, from.ToString(), to.ToString());
		}

		/// <summary>
		/// As GetCountryInfo, for languages. For example ("eng", BIT3, Name) gives "English".
		/// </summary>
		public static string GetLanguageInfo(string value, LanguageISO from, LanguageISO to)
		{
			Load();
			return Find(languages, value, from.ToString(), to.ToString());
		}

		static string Find(List<XmlElement> rows, string value, string from, string to)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			foreach (XmlElement row in rows)
			{
				if (string.Equals(row.GetAttribute(from), value, StringComparison.OrdinalIgnoreCase))
				{
					return row.GetAttribute(to);
				}
			}
			return string.Empty;
		}

		static void Load()
		{
			if (countries != null)
			{
				return;
			}
			countries = new List<XmlElement>();
			languages = new List<XmlElement>();
			string data = Engine.IO.File.ReadResourceFile("Config/ISOCodes");
			if (string.IsNullOrEmpty(data))
			{
				Debug.LogWarning("GetDataFromXML => Config/ISOCodes not found");
				return;
			}
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(data);
			foreach (XmlElement country in document.DocumentElement.GetElementsByTagName("Country"))
			{
				countries.Add(country);
			}
			foreach (XmlElement language in document.DocumentElement.GetElementsByTagName("Language"))
			{
				languages.Add(language);
			}
		}
	}
}
