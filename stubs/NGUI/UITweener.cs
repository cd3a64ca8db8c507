// Stand-in of NGUI 2.x: UITweener, as modified by the game (ResetStart, ResetFactor, isPingPongLoop, DampOut with dampLog and dampShakTimes, Play()).
using System;
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method
	{
		Linear,
		EaseInOut,
		DampOut,
	}

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	/// <summary>
	/// Runs there and back again without end instead of stopping at the end.
	/// </summary>
	public bool isPingPongLoop = false;
	/// <summary>
	/// DampOut: how fast the shaking dies down.
	/// </summary>
	public float dampLog = 2f;
	/// <summary>
	/// DampOut: how many shakes around the target the run makes.
	/// </summary>
	public float dampShakTimes = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mStartTime;
	float mDirection = 1f;
	float mFactor;

	/// <summary>
	/// The delay is counted again from the next frame.
	/// </summary>
	public void ResetStart()
	{
		mStarted = false;
	}

	public void ResetFactor()
	{
		mFactor = 0f;
	}

	public void Play()
	{
		Play(true);
	}

	/// <summary>
	/// Runs from the current factor toward the end (forward) or the start.
	/// </summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		float time = Time.realtimeSinceStartup;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;
		delta = Mathf.Min(delta, time - mStartTime);

		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (isPingPongLoop)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -1f;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = 1f;
			}
			Sample(mFactor);
		}
		else if ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Sample(mFactor);
		}
	}

	void Sample(float factor)
	{
		float t = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseInOut:
				t = t - (float)Math.Sin(t * 2.0 * Math.PI) / (2f * Mathf.PI);
				break;
			case Method.DampOut:
				// Overshoots and shakes round the end, dying down; exactly 0 at the start and 1 at the end.
				t = 1f - (1f - t) * (float)(Math.Exp(-dampLog * t) * Math.Cos(2.0 * Math.PI * dampShakTimes * t));
				break;
		}
		OnUpdate(t);
	}

	/// <summary>
	/// Applies the eased factor: 0 is `from`, 1 is `to` (DampOut goes beyond 1 for a while).
	/// </summary>
	protected abstract void OnUpdate(float factor);
}
