namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Mode of the web services.
	/// </summary>
	public enum WebServiceMode
	{
		/// <summary>
		/// Live is 0, so an unset mode defaults to Live.
		/// </summary>
		Live = 0,
		Development = 1
	}
}
