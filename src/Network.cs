using System;
using IxlaVel.Gaming.Engine.Config;

/// <summary>
/// One ad network of the configuration (Configurations.Ads.Networks). It is global because Unity
/// has its own UnityEngine.Network, which would make a namespaced one ambiguous in LoadXML.
/// </summary>
[Serializable()]
public class Network
{
	public string Name;
	public PlatformInfo Android;

	public Network()
	{
		Name = string.Empty;
		Android = new PlatformInfo();
	}
}
