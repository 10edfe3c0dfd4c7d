using UnityEngine;

/// <summary>
/// The game's log, written through Unity's console.
/// </summary>
public static class MyDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}
}
