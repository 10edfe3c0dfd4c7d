/*
 * Named integer layer indices for the project; as constants their values are compiled into every
 * caller that reads them.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Layer indices used in the project.
	/// </summary>
	[Serializable]
	public static class Layers
	{
		public const int DEFAULT = 0;
		public const int TRANSPARANT_FX = 1;
		public const int IGNORE_RAY_CAST = 2;
		public const int RESEVERD1 = 3;
		public const int WATER = 4;
		public const int RESEVERD2 = 5;
		public const int RESEVERD3 = 6;
		public const int RESEVERD4 = 7;
		public const int THREE_D_OBJECT = 8;
		public const int TWO_D_OBJECT = 9;
		public const int TWO_D_MAP_OBJECT = 10;
		public const int MESSAGAE_BOX = 11;
		/// <summary>
		/// SHARING and PROFILE_UI sit at 30 and 31, the top of the 32 layers Unity allows.
		/// </summary>
		public const int SHARING = 30;
		public const int PROFILE_UI = 31;
	}
}
