// Stand-in of NGUI 2.x: IgnoreTimeScale (real-time delta for UI that runs while the game is paused).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mLastTime;

	protected virtual void OnEnable()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Real seconds since the previous call (or since the component was enabled), whatever Time.timeScale is.
	/// </summary>
	public float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = Mathf.Max(0f, now - mLastTime);
		mLastTime = now;
		return delta;
	}
}
