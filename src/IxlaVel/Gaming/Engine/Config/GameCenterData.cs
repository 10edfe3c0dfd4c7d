//--------------------------------------------------
// Class Object: GameCenterData
// Generated with UnityXMLCS
//--------------------------------------------------
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Config
{	
	[Serializable()]
	[XmlInclude(typeof(Leaderboard))]
	[XmlInclude(typeof(Achievement))]
	public class GameCenterData
	{
		/// <summary>
		/// Each list starts empty and is filled when the configuration XML is deserialized.
		/// </summary>
		public List<Leaderboard> Leaderboards = new List<Leaderboard>();
		public List<Achievement> Achievements = new List<Achievement>();
		public List<Mission> Missions = new List<Mission>();

	}
	
	[Serializable()]
	public class Leaderboard
	{
		public string RefName;
		public string ID_iOS;
		public string ID_Android;
		public int MaxScores;
		/// <summary>
		/// Written and read as an XML element named Type instead of the field name.
		/// </summary>
		[XmlElement("Type")]
		public string LeaderboardType;
		/// <summary>
		/// Written and read as an XML element named Short.
		/// </summary>
		[XmlElement("Short")]
		public string ShortMethod;
		
		public Leaderboard()
		{ 
			// XmlSerializer builds the object through this constructor, so any element missing
			// from the XML keeps the value set in SetDefaults.
			SetDefaults();
		}
		public void SetDefaults() 
		{
			this.RefName = string.Empty;
			this.ID_iOS = string.Empty;
			this.ID_Android = string.Empty;
			// Defaults are 10 scores, type "Score" and order "Descending".
			this.MaxScores = 10;
			this.LeaderboardType = "Score";
			this.ShortMethod = "Descending";
		}
	}
	
	[Serializable()]
	public class Achievement
	{
		public string RefName;
		public string ID_iOS;
		public string ID_Android;
		public string Points;
		public bool IsAchieveMultiTime;
		public bool IsLocked;
		public string MasterAchievement;
		public int MasterAchievementTime;	
		
		public Achievement()
		{ 
			SetDefaults();
		}
		public void SetDefaults() 
		{
			this.RefName = string.Empty;
			this.ID_iOS = string.Empty;
			this.ID_Android = string.Empty;
			// Points is kept as text, defaulting to "0".
			this.Points = "0";
			this.IsAchieveMultiTime = false;
			this.IsLocked = false;
			this.MasterAchievement = string.Empty;
			// With no master achievement set, the count defaults to 1.
			this.MasterAchievementTime = 1;	
		}
	}
	
	/// <summary>
	/// Has no constructor, so fields take language defaults: 0, null and false.
	/// </summary>
	public class Mission
	{
		public int Sequence;
		public string ID;
		public string Name;
		public float TargetValue;
		public bool IsLocked;
		public string MasterMission;	
		
	}
}
