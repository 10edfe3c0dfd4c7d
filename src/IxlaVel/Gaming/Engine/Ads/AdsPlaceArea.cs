using System;

namespace IxlaVel.Gaming.Engine.Ads
{
    /// <summary>
    /// Enum for the advertising place area.
    /// </summary>
    public enum AdsPlaceArea
    {
		/// <summary>
		/// General for the default ad place area.
		/// </summary>
		General = -1,
		/// <summary>
		/// Representing MainMenu advertising.
		/// </summary>
		MainMenu = 0,            
		/// <summary>
		/// Representing PouseMenu advertising.
		/// </summary>
		PauseMenu = 1,          
		/// <summary>
		/// Representing GameOver advertising.
		/// </summary>
		GameOver = 2,         
		/// <summary>
		/// Representing LevelSelection advertising.
		/// </summary>
		LevelSelection = 3,    
		/// <summary>
		/// Representing HelpMenu advertising.
		/// </summary>
		HelpMenu = 4,         
		/// <summary>
		/// Representing RecordsMenu advertising.
		/// </summary>
		RecordsMenu = 5,      
		/// <summary>
		/// Representing SettingMenu advertising.
		/// </summary>
		SettingMenu = 6,   
		/// <summary>
		/// Representing StoreMenu advertising.
		/// </summary>
		StoreMenu = 7,
		/// <summary>
		/// Representing Profile advertising.
		/// </summary>
		Profile = 8,   
		/// <summary>
		/// Representing DailyBonus advertising.
		/// </summary>
		DailyBonus = 9,
		/// <summary>
		/// Representing FreeCoins advertising.
		/// </summary>
		FreeCoins = 10,
		/// <summary>
		/// Representing Achivements advertising.
		/// </summary>
		Achivements = 11,
		/// <summary>
		/// Representing Missions advertising.
		/// </summary>
		Missions = 12,
		/// <summary>
		/// Representing FreeContinue advertising.
		/// </summary>
		FreeContinue = 13,
		/// <summary>
		/// Representing FreeLevel advertising.
		/// </summary>
		FreeLevel = 14,
		/// <summary>
		/// Representing GameWin advertising.
		/// </summary>
		GameWin = 15
    }
}
