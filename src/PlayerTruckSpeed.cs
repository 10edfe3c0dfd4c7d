/*
 * Speed levels from 0, then 80 to 140 in steps of 10.
 */
using UnityEngine;

public enum PlayerTruckSpeed {

	Level0 = 0,Level1 = 80,Level2 = 90,Level3 = 100,Level4 = 110,Level5 = 120, Level6 = 130,Level7 = 140
}
