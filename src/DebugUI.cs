/*
 * Passes a message to Unity's console log through Debug.Log.
 */
using UnityEngine;

public class DebugUI {
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
