/// <summary>
/// Video zone kinds, with None first so it takes value zero.
/// </summary>
public enum ADCVideoZoneType 
{
	None,Interstitial,V4VC	
}
