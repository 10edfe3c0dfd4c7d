namespace IxlaVel.Gaming.Engine.Map
{    
    /// <summary>
    /// Country information.
    /// </summary>
    public struct CountryInfo
    {
        /// <summary>
        /// Country's name.
        /// </summary>
		public string CountryName;
        
        /// <summary>
        /// Country's code.
        /// </summary>
		public string CountryCode;                
    }
}
