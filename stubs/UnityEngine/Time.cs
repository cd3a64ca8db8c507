// Stand-in of the Unity engine: Time, driven by the frame loop (Engine.Step).
namespace UnityEngine
{
	public static class Time
	{
		static float mTimeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }

		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static float levelLoadTime;

		public static float timeScale
		{
			get { return mTimeScale; }
			set { mTimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * mTimeScale;
			// Real time here is the sum of stepped frames; Unity reads the wall clock instead.
			realtimeSinceStartup += dt;
			time += deltaTime;
		}

		internal static void Clear()
		{
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = levelLoadTime = 0f;
			mTimeScale = 1f;
		}
	}
}
