/*
 * Magnet states with explicit values: FOV 0, Deactive 1, Active 2.
 */
using UnityEngine;

public enum MagnetStatus {
	FOV=0,Deactive=1,Active=2
}
