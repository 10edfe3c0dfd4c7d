/*
 * Abstract MonoBehaviour base with no members, from which concrete settings components derive.
 */
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Json;
using IxlaVel.Gaming.Engine.Util;
using UnityEngine;
using P31RestKit;

namespace IxlaVel.Gaming.Engine.Common 
{
	public abstract class _GameCenterSettings : MonoBehaviour 
	{
	}
}
