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
		/// Stops game time; the sounds go on.
		/// </summary>
		public static void PauseGame()
		{
			PauseGame(false);
		}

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
		/// Slows game time to a fifth, for the tutorials and the crash; UnPauseGame restores it.
		/// </summary>
		public static void SlowMo()
		{
			Time.timeScale = 0.2f;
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

		#region Touch rects

		/// <summary>
		/// What the touchable items do to measure their screen rects again (DrawRect) or to drop
		/// them (ResetRect); items whose object is gone or inactive are skipped.
		/// </summary>
		public static List<Action> DrawRects = new List<Action>();
		public static List<Action> ResetRects = new List<Action>();

		public static void DrawRect()
		{
			Run(DrawRects);
		}

		public static void ResetRect()
		{
			Run(ResetRects);
		}

		static void Run(List<Action> actions)
		{
			actions.RemoveAll(a => (a.Target as MonoBehaviour) == null);
			foreach (Action action in actions.ToArray())
			{
				if (((MonoBehaviour)action.Target).gameObject.activeInHierarchy)
				{
					action();
				}
			}
		}

		/// <summary>
		/// The object's screen rect as seen through cam, in GUI coordinates (y from the top), as
		/// _IxlaVelInput gives touches.
		/// </summary>
		public static Rect GetBoundingRect(this Transform t, Camera cam)
		{
			return GetBoundingRect(t, cam, new Rect(0, 0, 0, 0));
		}

		/// <summary>
		/// As GetBoundingRect(t, cam), widened by buffer: x and y move the left and top edges out,
		/// width and height the right and bottom edges; negative values pull them in.
		/// </summary>
		public static Rect GetBoundingRect(this Transform t, Camera cam, Rect buffer)
		{
			Bounds bounds = t.renderer != null ? t.renderer.bounds : t.collider != null ? t.collider.bounds : new Bounds(t.position, Vector3.zero);
			Vector3 min = bounds.min, max = bounds.max;
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = cam.WorldToScreenPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z));
				xMin = Mathf.Min(xMin, p.x);
				xMax = Mathf.Max(xMax, p.x);
				yMin = Mathf.Min(yMin, p.y);
				yMax = Mathf.Max(yMax, p.y);
			}
			return Rect.MinMaxRect(xMin - buffer.x, Screen.height - yMax - buffer.y, xMax + buffer.width, Screen.height - yMin + buffer.height);
		}

		#endregion

		/// <summary>
		/// True when value lies within min and max, both included.
		/// </summary>
		public static bool Between(this float value, float min, float max)
		{
			return value >= min && value <= max;
		}

		public static bool Between(this double value, double min, double max)
		{
			return value >= min && value <= max;
		}

		/// <summary>
		/// Copies a parsed JSON object into table, nested objects flattened into keys joined by ':'
		/// after prefix (for example "picture:data:url").
		/// </summary>
		public static void ReGenHashJsonTable(IDictionary source, ref Dictionary<string, object> table, string prefix)
		{
			foreach (DictionaryEntry entry in source)
			{
				string key = prefix + entry.Key;
				if (entry.Value is IDictionary)
				{
					ReGenHashJsonTable((IDictionary)entry.Value, ref table, key + ":");
				}
				else
				{
					table[key] = entry.Value;
				}
			}
		}

		/// <summary>
		/// The first length characters of text, or all of it when it is shorter.
		/// </summary>
		public static string Left(string text, int length)
		{
			return text.Length <= length ? text : text.Substring(0, length);
		}
	}
}
