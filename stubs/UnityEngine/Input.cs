// Stand-in of the Unity engine: Input (the back key, pressed by the console's `back` or Engine.Back()) and KeyCode.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static bool backPending, backDown;

		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && backDown; }
	}
}
