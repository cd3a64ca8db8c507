// Stand-in of the Unity engine: Debug, writing to the console (stdout).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(message); }

		public static void LogError(object message) { Write("Error: " + message); }

		public static void LogException(Exception exception) { Write("Exception: " + exception); }

		static void Write(object message)
		{
			lock (Console.Out)
				Console.WriteLine(message);
		}
	}
}
