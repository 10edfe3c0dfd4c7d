/// <summary>
/// Sound identifiers numbered implicitly from zero, so inserting one shifts every later value.
/// </summary>
public enum Sounds {
	Barrel_Collision,Box_Collision,Busted_Speech,Car_Crash_Burn,Car_Horn,Mine_Activation,Mine_Blast_Burn,Nitros_Activation,Police_Siren_Loop,Power_Collect,Robber_Arrest,Shield_Activation,Skid,Spikes,Truck_Loop,Truck_Jump
}
