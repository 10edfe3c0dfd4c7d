/*
 * Concrete, empty subclass of _GameCenterSettings, so it can be attached as a component.
 */
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Ads;
using IxlaVel.Gaming.Engine.Common;
using IxlaVel.Gaming.Engine.Json;
using IxlaVel.Gaming.Engine.Util;
using UnityEngine;
using P31RestKit;

public class GameCenterSettings : _GameCenterSettings 
{
}
