public enum Sounds {
	/// <summary>
	/// Values are implicit ordinals, so reordering changes the number of each sound.
	/// </summary>
	BarrelCollision,BoxCollision,BustedSpeech,Crash,CarHorn,Mine,MineBlast,Nitro,PoliceSiren,PowerCollect,RobberArrest,Shield,Skid,Spikes,TruckRunnning,TruckJump
}
