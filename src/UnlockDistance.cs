/*
 * Three unlock values, 15, 30 and 60, each double the one before.
 */
using UnityEngine;

public enum UnlockDistance 
{
	Bruke=15,Anna=30,Lily=60
}
