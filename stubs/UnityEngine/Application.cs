// Stand-in of the Unity engine: Application (scene loading, quitting, the data folder, the system language), Screen and GUI.
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese
	}

	public static class Application
	{
		// The folder that holds Resources/ (the project's root).
		public static string dataPath { get { return Path.GetDirectoryName(Path.GetFullPath(Resources.folder)); } }

		public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class GUI
	{
		// There is no screen to draw on.
		public static void Label(Rect position, string text) { }
	}
}
