/*
 * Nitro states; Deactive is 0 and the rest count up to FOV at 5.
 */
using UnityEngine;

public enum NitroStatus {
	Deactive=0,Active,Ready,Running,Finished,FOV
}
