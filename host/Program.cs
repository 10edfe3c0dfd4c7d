// The host example: starts the game on the engine stand-in and runs typed commands, one a line.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Settings settings = Settings.From(args);
			Console.WriteLine("data: " + settings.DataFolder + (settings.Online ? "  online" : "  offline"));
			Game.Start(settings);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				if (!Game.Run(line, Console.Out)) break;
			}
			return 0;
		}
	}
}
