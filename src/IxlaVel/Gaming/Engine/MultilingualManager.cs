using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Texts shown to the player, by key and language, read from Resources/Config/MultilingualText.
	/// A language without the key falls back to English; a key found nowhere is its own text.
	/// </summary>
	public static class MultilingualManager
	{
		const string DefaultLanguage = "English";

		static Dictionary<string, Dictionary<string, string>> languages;

		public static RegionalText GetRegionalText(string key, string language)
		{
			Load();
			string message;
			if (!TryGetText(language, key, out message) && !TryGetText(DefaultLanguage, key, out message))
			{
				message = key;
			}
			return new RegionalText(message);
		}

		static bool TryGetText(string language, string key, out string message)
		{
			message = null;
			Dictionary<string, string> texts;
			return language != null && languages.TryGetValue(language, out texts) && texts.TryGetValue(key, out message);
		}

		/// <summary>
		/// Reads the file once. Language names are matched ignoring case ("ENGLISH" is English).
		/// </summary>
		static void Load()
		{
			if (languages != null)
			{
				return;
			}
			languages = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
			string data = IO.File.ReadResourceFile("Config/MultilingualText");
			if (string.IsNullOrEmpty(data))
			{
				Debug.LogWarning("MultilingualManager => Config/MultilingualText not found");
				return;
			}
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(data);
			foreach (XmlElement language in document.DocumentElement.GetElementsByTagName("Language"))
			{
				Dictionary<string, string> texts = new Dictionary<string, string>();
				foreach (XmlElement text in language.GetElementsByTagName("Text"))
				{
					texts[text.GetAttribute("Key")] = text.InnerText;
				}
				languages[language.GetAttribute("Name")] = texts;
			}
		}
	}

	/// <summary>
	/// A text found by MultilingualManager.
	/// </summary>
	public class RegionalText
	{
		public string Message;

		public RegionalText(string message)
		{
			Message = message;
		}
	}
}
