/*
 * Empty MonoBehaviour with nothing beyond an explicit parameterless constructor.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;

public class CashPlay : MonoBehaviour
{	
	public CashPlay(){}
}
