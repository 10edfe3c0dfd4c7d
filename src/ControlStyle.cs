/*
 * Two control styles, Swipe stored as 0 and Accelerometer as 1.
 */
using UnityEngine;

public enum ControlStyle {
	Swipe=0,Accelerometer=1
}
