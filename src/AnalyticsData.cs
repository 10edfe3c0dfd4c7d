//--------------------------------------------------
// Class Object: AnalyticsData
// Generated with UnityXMLCS
//--------------------------------------------------
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
[XmlInclude(typeof(Event))]
public class AnalyticsData
{
	public string AppID_iOS;
	public string AppID_Android;
	public List<Event> Events = new List<Event>();
	
	public AnalyticsData()
	{ 
		// The constructor and SetDefaults both replace Events with a new empty list, so calling
		// SetDefaults later discards events already added, and both app IDs are reset to empty.
		SetDefaults();
	}
	public void SetDefaults() 
	{
			this.AppID_iOS = string.Empty;
			this.AppID_Android = string.Empty;
			this.Events = new List<Event>();
	}
}

[Serializable()]
public class Event
	{
		public string Name;
		public List<string> Parameters;
	
		public Event()
		{ 
			// After construction Name is empty and Parameters is an empty list, so neither is
			// null.
			SetDefaults();
		}
		
		public void SetDefaults() 
		{
			this.Name = string.Empty;
			Parameters = new List<string>();
		}
	}
