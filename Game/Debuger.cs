using UnityEngine;

/// <summary>
/// Project log: passes messages to Debug while EnableLog is on (ServerData.Awake leaves it on only
/// in the editor).
/// </summary>
public static class Debuger
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Debug.Log(message);
		}
	}

	public static void LogError(object message)
	{
		if (EnableLog)
		{
			Debug.LogError(message);
		}
	}
}
