using System;
using UnityEngine;

/// <summary>
/// A touch area: NGUI's press and drag events on it go to onDown, onDrag and onUp. Down and up
/// get the touch's offset from where it went down, drag gets the move since the last event.
/// </summary>
public class GameCameraTouchPad : MonoBehaviour
{
	public Action<Vector2> onDown;
	public Action<Vector2> onUp;
	public Action<Vector2> onDrag;

	private Vector2 touchPos = Vector2.zero;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			touchPos = Vector2.zero;
			if (onDown != null)
			{
				onDown(touchPos);
			}
		}
		else if (onUp != null)
		{
			onUp(touchPos);
		}
	}

	void OnDrag(Vector2 delta)
	{
		touchPos += delta;
		if (onDrag != null)
		{
			onDrag(delta);
		}
	}
}
