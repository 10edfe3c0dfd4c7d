using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Engine-wide helpers: connection check, XML save data, pause and real-time waits, and the
	/// name of the UI layer that has input.
	/// </summary>
	public static class GameEngine
	{
		/// <summary>
		/// The UI layer that currently takes input, such as "MainMenu", "Base" or "PauseMenu".
		/// </summary>
		public static string CurrentLayer { get; set; } = string.Empty;

		/// <summary>
		/// True between PauseGame and UnPauseGame.
		/// </summary>
		public static bool IsPaused { get; private set; }

		static readonly List<AudioSource> pausedSounds = new List<AudioSource>();

		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		#region Save data

		/// <summary>
		/// Writes obj as UTF-8 XML text starting with the "&lt;?xml" declaration, with no byte order
		/// mark.
		/// </summary>
		public static string Serialize(Type type, object obj, SerializationType serialization)
		{
			CheckSerialization(serialization);
			XmlSerializer serializer = new XmlSerializer(type);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;
			using (MemoryStream stream = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					serializer.Serialize(writer, obj);
				}
				return settings.Encoding.GetString(stream.ToArray());
			}
		}

		/// <summary>
		/// Reads an object of the given type from XML text. Empty or malformed text gives null.
		/// </summary>
		public static object Deserialize(Type type, string data, SerializationType serialization)
		{
			CheckSerialization(serialization);
			if (string.IsNullOrEmpty(data))
			{
				return null;
			}
			XmlSerializer serializer = new XmlSerializer(type);
			try
			{
				using (StringReader reader = new StringReader(data))
				{
					return serializer.Deserialize(reader);
				}
			}
			catch (InvalidOperationException e)
			{
				Debug.LogWarning("GameEngine::Deserialize => " + type.Name + ": " + e.Message);
				return null;
			}
		}

		static void CheckSerialization(SerializationType serialization)
		{
			if (serialization != SerializationType.XML)
			{
				throw new NotSupportedException("Only XML serialization is available");
			}
		}

		/// <summary>
		/// Stores data under key, one file per key in the data folder. Returns false when the file
		/// cannot be written.
		/// </summary>
		public static bool SavePlayerData(string key, string data)
		{
			try
			{
				IO.File.WriteFile(PlayerDataFile(key), data, IO.FileMode.CreateOverwirte);
				return true;
			}
			catch (IOException e)
			{
				Debug.LogError("GameEngine::SavePlayerData => " + e.Message);
				return false;
			}
			catch (UnauthorizedAccessException e)
			{
				Debug.LogError("GameEngine::SavePlayerData => " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Reads the data stored under key. Returns false, with data empty, when nothing is stored.
		/// </summary>
		public static bool LoadPlayerData(string key, out string data)
		{
			data = string.Empty;
			if (!IO.File.FileExists(PlayerDataFile(key)))
			{
				return false;
			}
			data = IO.File.ReadFile(PlayerDataFile(key));
			return true;
		}

		static string PlayerDataFile(string key)
		{
			return key + ".dat";
		}

		#endregion

		#region Pause

		/// <summary>
		/// Stops game time (timeScale 0) and sets IsPaused. With isPauseAudio the sounds that are
		/// playing are paused too, until UnPauseGame.
		/// </summary>
		public static void PauseGame(bool isPauseAudio)
		{
			PauseGame(isPauseAudio, false);
		}

		/// <summary>
		/// As PauseGame(bool). Only the obstacle help passes isHelp (true); no caller shows what it
		/// should change, so it changes nothing.
		/// </summary>
		public static void PauseGame(bool isPauseAudio, bool isHelp)
		{
			Time.timeScale = 0f;
			IsPaused = true;
			if (isPauseAudio)
			{
				foreach (AudioSource sound in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
				{
					if (sound.isPlaying)
					{
						sound.Pause();
						pausedSounds.Add(sound);
					}
				}
			}
		}

		/// <summary>
		/// Restarts game time at normal speed and resumes the sounds PauseGame paused.
		/// </summary>
		public static void UnPauseGame()
		{
			Time.timeScale = 1f;
			IsPaused = false;
			foreach (AudioSource sound in pausedSounds)
			{
				if (sound != null)
				{
					sound.Play();
				}
			}
			pausedSounds.Clear();
		}

		/// <summary>
		/// Waits the given seconds of real time, so it also ends while the game is paused. Run it
		/// with StartCoroutine.
		/// </summary>
		public static IEnumerator Wait(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
			{
				yield return null;
			}
		}

		#endregion
	}
}
