/*
 * Moves a slider thumb between startX and endX. SetValue places it from a stored value in 0..2,
 * dragging shifts it sideways within those bounds, and releasing reports its position as a 0..1
 * fraction through sliderChangeDelegate.
 */
using System;
using UnityEngine;

public class MenuSettingsSlider : MonoBehaviour
{
	public Transform thumbTrans;
	public float startX;
	public float endX;

	private Vector3 basePos = new Vector3(0f, -1.5f, 0f);

	public Action<float> sliderChangeDelegate;
	
	public void SetValue(float value)
	{
		// Values outside 0..2 clamp to the ends. For example, 1.5 gives fraction 0.75, which puts
		// the thumb three quarters of the way from startX to endX.
		float fraction = Mathf.InverseLerp(0, 2, value);
		float thumbX = Mathf.Lerp(startX, endX, fraction);
		thumbTrans.localPosition = new Vector3(thumbX, 0f, 0f) + basePos;
	}
	
	public void OnDrag(Vector2 delta)
	{
		Vector3 localPosition = thumbTrans.localPosition;
		localPosition.x = localPosition.x + delta.x;
		localPosition.x = Mathf.Clamp(localPosition.x, startX, endX);
		thumbTrans.localPosition = localPosition;
	}

	public void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			if (sliderChangeDelegate != null)
			{
				float percent = Mathf.InverseLerp(startX, endX, thumbTrans.localPosition.x);
				sliderChangeDelegate(percent);
			}
		}
	}
}
