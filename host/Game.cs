// The host's part: settings, the loopback server stand-in, the scene builders and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IxlaVel.Gaming.Engine;
using StandIns;
using UnityEngine;

namespace Host
{
	public class Settings
	{
		/// <summary>The device's data folder (saves, PlayerPrefs).</summary>
		public string DataFolder = Path.GetFullPath("data");
		/// <summary>Whether the device is online; online runs reach the server stand-in through http_proxy.</summary>
		public bool Online;
		/// <summary>The loopback port of the server stand-in (0: a free one).</summary>
		public int ServerPort;

		/// <summary>--data DIR, --online, --server-port N; or GAME_DATA, GAME_ONLINE=1, GAME_SERVER_PORT.</summary>
		public static Settings From(string[] args)
		{
			var s = new Settings();
			string env = Environment.GetEnvironmentVariable("GAME_DATA");
			if (!string.IsNullOrEmpty(env)) s.DataFolder = Path.GetFullPath(env);
			s.Online = Environment.GetEnvironmentVariable("GAME_ONLINE") == "1";
			int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out s.ServerPort);
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data") s.DataFolder = Path.GetFullPath(args[++i]);
				else if (args[i] == "--online") s.Online = true;
				else if (args[i] == "--offline") s.Online = false;
				else if (args[i] == "--server-port") s.ServerPort = int.Parse(args[++i]);
				else throw new ArgumentException("unknown setting " + args[i]);
			}
			return s;
		}
	}

	public static class Game
	{
		static GameServer server;

		/// <summary>The server stand-in, started once per process; http_proxy points the game's web calls at it.</summary>
		public static GameServer Server(string dataFolder, int port)
		{
			if (server == null)
			{
				server = new GameServer(dataFolder, port);
				Environment.SetEnvironmentVariable("http_proxy", server.ProxyAddress);
				Environment.SetEnvironmentVariable("no_proxy", null);
				Environment.SetEnvironmentVariable("NO_PROXY", null);
			}
			return server;
		}

		/// <summary>Resets the engine, registers the scenes and loads the start scene.</summary>
		public static void Start(Settings settings)
		{
			Player.Reset(settings.DataFolder);
			PluginStandIns.Reset();
			if (settings.Online) Server(Path.Combine(settings.DataFolder, "server"), settings.ServerPort);
			Application.internetReachability = settings.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			Scenes.Register();
			Player.LoadScene(Scenes.Start);
		}

		/// <summary>Runs one typed command; false for quit.</summary>
		public static bool Run(string line, TextWriter output)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string arg = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "frames": Player.Frames(arg.Length == 0 ? 1 : int.Parse(arg)); break;
				case "tap": Report(output, Tap(arg), "nothing active is named " + arg); break;
				case "swipe": Swipe(arg); break;
				case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), Input.acceleration.y, Input.acceleration.z); Player.Frames(1); break;
				case "alert": Report(output, EtceteraAndroid.Answer(arg), "no dialog offers " + arg); Player.Frames(1); break;
				case "type": Report(output, TouchScreenKeyboard.Type(arg), "no keyboard is open"); Player.Frames(1); break;
				case "pause": Player.SendToAll("OnApplicationPause", true); break;
				case "resume": Player.SendToAll("OnApplicationPause", false); break;
				case "show": Show(output); break;
				case "quit": return false;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
			return !Application.isQuitRequested;
		}

		/// <summary>Presses and releases at the object's screen centre, through the camera that shows it on top.</summary>
		public static bool Tap(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			Vector3 centre = go.renderer != null ? go.renderer.bounds.center : go.transform.position;
			Camera cam = Camera.allCameras.Where(c => Sees(c, centre)).OrderByDescending(c => c.depth).FirstOrDefault();
			if (cam == null) return false;
			Vector3 point = cam.WorldToScreenPoint(centre);
			Input.Press(new Vector2(point.x, point.y));
			Player.Frames(1);
			Input.Release();
			Player.Frames(1);
			return true;
		}

		static bool Sees(Camera cam, Vector3 point)
		{
			Vector3 v = cam.WorldToViewportPoint(point);
			return v.z > cam.nearClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
		}

		/// <summary>A finger drawn across a third of the screen from its centre: left, right or up.</summary>
		public static void Swipe(string direction)
		{
			var from = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 by = direction == "left" ? new Vector2(-Screen.width / 3f, 0) : direction == "right" ? new Vector2(Screen.width / 3f, 0) : new Vector2(0, Screen.height / 3f);
			for (int i = 0; i <= 2; i++)
			{
				Input.Press(from + by * (i / 2f));
				Player.Frames(1);
			}
			Input.Release();
			Player.Frames(1);
		}

		static void Report(TextWriter output, bool done, string failure)
		{
			if (!done) output.WriteLine(failure);
		}

		/// <summary>The loaded level, the current layer, the time scale, the open dialog, the background music and the text of every active TextMesh.</summary>
		public static void Show(TextWriter output)
		{
			output.WriteLine("level: " + Application.loadedLevelName + "  layer: " + GameEngine.CurrentLayer + "  timeScale: " + Time.timeScale);
			EtceteraAlert alert = EtceteraAndroid.OpenAlert;
			if (alert != null) output.WriteLine("dialog: " + alert);
			foreach (_BGSoundController music in UnityEngine.Object.FindObjectsOfType(typeof(_BGSoundController)))
				output.WriteLine("music: " + (music.BGSound.isPlaying ? "playing" : "stopped") + (music.BGSound.mute ? ", muted" : "") + ", volume " + music.BGSound.volume);
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>())
				if (!string.IsNullOrEmpty(t.text)) output.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
		}
	}
}
