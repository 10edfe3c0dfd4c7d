using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
	/// <summary>
	/// The player's local achievements, kept in the save file.
	/// </summary>
	[Serializable]
	public class Achievements
	{
		public List<Achievement> Items = new List<Achievement>();

		/// <summary>
		/// Adds each configured achievement that is not there yet.
		/// </summary>
		public void Add(List<Config.Achievement> achievements)
		{
			foreach (Config.Achievement achievement in achievements)
			{
				if (!Items.Exists(a => a.RefName == achievement.RefName))
				{
					Items.Add(new Achievement(achievement));
				}
			}
		}
	}

	/// <summary>
	/// One local achievement, created from its configuration.
	/// </summary>
	[Serializable]
	public class Achievement
	{
		public string RefName;
		public bool IsLocked;

		public Achievement()
		{
			RefName = string.Empty;
		}

		public Achievement(Config.Achievement achievement)
		{
			RefName = achievement.RefName;
			IsLocked = achievement.IsLocked;
		}
	}
}
