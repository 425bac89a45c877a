using UnityEngine;

/// <summary>
/// The game's log wrapper; every message goes to Debug.Log.
/// </summary>
public static class CobDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}
