/*
 * Chopper path stages numbered implicitly from zero, with None last at eight.
 */
using UnityEngine;

public enum ChopperPosition {
	Entry,TurnStart,TurnMiddle,TurnEnd,SteadyStart,Steady,Exit,ExitEnd,None
}
