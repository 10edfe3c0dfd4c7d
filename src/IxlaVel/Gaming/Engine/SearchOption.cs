/*
 * Search comparisons, from equality and string start, end or contains tests to ordering and IN,
 * numbered 0 to 12.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Comparison used when searching.
	/// </summary>
	[Serializable]
	public enum SearchOption
	{
		Equal = 0,
		NotEqual = 1,
		StartWith = 2,
		EndWith = 3,
		Contians = 4,
		NotContains = 5,
		NotStartWith = 6,
		NotEndWith = 7,
		Greater = 8,
		Less = 9,
		GreaterOrEqual = 10,
		LessOrEqual = 11,
		IN = 12
	}
}
