/*
 * Multiplier states whose values match the multiplier; Deactive is 0 and FOV is -1.
 */
using UnityEngine;

public enum CoinMultiplierStatus  {
	Deactive=0,X1=1,X2=2,X3=3,FOV=-1
}
