using System;
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
	/// <summary>
	/// The player's local copy of the configured missions, kept in the save file.
	/// </summary>
	[Serializable]
	public class Missions
	{
		public List<Config.Mission> Items = new List<Config.Mission>();

		/// <summary>
		/// Adds a copy of each configured mission whose ID is not there yet.
		/// </summary>
		public void Add(List<Config.Mission> missions)
		{
			foreach (Config.Mission mission in missions)
			{
				if (!Items.Exists(m => m.ID == mission.ID))
				{
					Config.Mission copy = new Config.Mission();
					copy.Sequence = mission.Sequence;
					copy.ID = mission.ID;
					copy.Name = mission.Name;
					copy.TargetValue = mission.TargetValue;
					copy.IsLocked = mission.IsLocked;
					copy.MasterMission = mission.MasterMission;
					Items.Add(copy);
				}
			}
		}
	}
}
