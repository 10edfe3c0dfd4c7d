using System;

/// <summary>
/// Enum for the FileMode 
/// </summary>
namespace IxlaVel.Gaming.Engine.IO
{
    /// <summary>
    /// Specify how file should be open.
    /// </summary>
    public enum FileMode
    {
		/// <summary>
		/// Create or overite the file.
		/// </summary>
	    CreateOverwirte = 0x00,
        /// <summary>
        /// Open the file if exists and append new data in file , if not exists new file get created.
        /// </summary>
		Append = 0x01,
		/// <summary>
		/// Open the file.
		/// </summary>
        Open = 0x02,
    }
}
