/*
 * Lane x positions that GS matches exactly to choose speeds and lane names.
 */
using UnityEngine;

public class TruckPosition {
	public const float TRUCK_POS_LEFT_OUTER 	= 6.6f;
	public const float TRUCK_POS_LEFT_INNER 	= 2.3f;
	public const float TRUCK_POS_RIGHT_INNER 	= -2.3f;
	public const float TRUCK_POS_RIGHT_OUTER 	= -6.6f;
}
