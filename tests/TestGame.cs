using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	/// <summary>Each test starts the game through the host in its own data folder, on a reset engine.</summary>
	public abstract class TestGame : IDisposable
	{
		protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		protected readonly StringWriter Log = new StringWriter();

		/// <summary>The game's static values as a new process has them, put back at each start.</summary>
		static readonly KeyValuePair<FieldInfo, object>[] firstStatics = typeof(PGS).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsValueType || f.FieldType == typeof(string)))
			.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToArray();

		protected TestGame()
		{
			Player.Out = Log;
		}

		/// <summary>Starts the game; online, through the server stand-in that the process shares.</summary>
		protected void Start(bool online = false)
		{
			foreach (var field in firstStatics) field.Key.SetValue(null, field.Value);
			if (online) StartServer();
			Game.Start(new Settings { DataFolder = Data, Online = online });
		}

		/// <summary>The server stand-in that the process shares, started once.</summary>
		protected static void StartServer()
		{
			Game.Server(Path.Combine(Path.GetTempPath(), "game-tests", "server"), 0);
		}

		/// <summary>Runs frames until the level is loaded; fails with the log when it never is.</summary>
		protected void RunTo(string level, int maxFrames = 500)
		{
			Assert.True(Player.RunUntil(() => Application.loadedLevelName == level, maxFrames), "never reached " + level + "\n" + Log);
		}

		public void Dispose()
		{
			try { Directory.Delete(Data, true); } catch (IOException) { }
		}
	}
}
