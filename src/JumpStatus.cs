/*
 * Jump states with implicit values: Full 0, Empty 1, Deactive 2.
 */
using UnityEngine;

public enum JumpStatus {
	Full,Empty,Deactive
}
