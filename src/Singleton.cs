using UnityEngine;

/// <summary>
/// Base of the game's managers: holds the one instance each subclass sets to Me in its Awake.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Me { get; protected set; }
}
