using System;
using UnityEngine;

/// <summary>
/// Shakes its transform around where it stood: a new random offset within the amplitude every
/// interval, fading by exp(-damp * seconds), for the given number of offsets.
/// </summary>
public class CameraShakeEffect : MonoBehaviour
{
	private Vector3 amplitude;
	private float interval;
	private float damp;
	private int timesLeft;
	private float timer;
	private float elapsed;
	private float stopTime;
	private float stopTimer;
	private Vector3 origin;
	private Vector3 offset;
	private bool isShaking;

	public void StartShake(float x, float y, float z, float interval, float damp, int times)
	{
		if (!isShaking)
		{
			origin = transform.localPosition;
		}
		amplitude = new Vector3(x, y, z);
		this.interval = interval;
		this.damp = damp;
		timesLeft = times;
		timer = 0f;
		elapsed = 0f;
		stopTime = 0f;
		isShaking = true;
		NextOffset();
	}

	/// <summary>
	/// Fades a running shake out to nothing over the given seconds.
	/// </summary>
	public void StopShake(float time)
	{
		if (isShaking)
		{
			stopTime = time;
			stopTimer = 0f;
		}
	}

	void Update()
	{
		if (!isShaking)
		{
			return;
		}
		float dt = Time.deltaTime;
		elapsed += dt;
		timer += dt;
		if (timer >= interval)
		{
			timer -= interval;
			timesLeft--;
			if (timesLeft <= 0)
			{
				EndShake();
				return;
			}
			NextOffset();
		}
		float k = (float)Math.Exp(-damp * elapsed);
		if (stopTime > 0f)
		{
			stopTimer += dt;
			if (stopTimer >= stopTime)
			{
				EndShake();
				return;
			}
			k *= 1f - stopTimer / stopTime;
		}
		transform.localPosition = origin + offset * k;
	}

	private void NextOffset()
	{
		offset = new Vector3(amplitude.x * UnityEngine.Random.Range(-1f, 1f), amplitude.y * UnityEngine.Random.Range(-1f, 1f), amplitude.z * UnityEngine.Random.Range(-1f, 1f));
	}

	private void EndShake()
	{
		isShaking = false;
		transform.localPosition = origin;
	}
}
