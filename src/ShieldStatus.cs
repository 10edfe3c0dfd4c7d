/*
 * Shield states numbered explicitly from Deactive 0 to Finished 4.
 */
using UnityEngine;

public enum ShieldStatus 
{
	Deactive=0,Active=1,Ready=2,Running=3,Finished=4
}
