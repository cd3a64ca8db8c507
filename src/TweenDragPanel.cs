using System;
using UnityEngine;

/// <summary>
/// Scrolls a horizontal strip: `offset` is how far the UIPanel on this object has been moved sideways from its rest
/// at x 0, its clip moved back by as much so the visible window stays. The tween moves the offset from `from` to `to`
/// and calls tweenPartDelegate once the move passes partFactor of the way.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class TweenDragPanel : UITweener
{
	public float from;
	public float to;
	public float partFactor = 0.5f;
	public Action tweenPartDelegate;

	float mLastFactor;

	public float offset
	{
		get { return transform.localPosition.x; }
		set
		{
			float d = value - offset;
			Vector3 pos = transform.localPosition;
			pos.x = value;
			transform.localPosition = pos;
			UIPanel panel = GetComponent<UIPanel>();
			Vector4 clip = panel.clipRange;
			clip.x -= d;
			panel.clipRange = clip;
		}
	}

	protected override void OnUpdate(float factor)
	{
		offset = from + (to - from) * factor;
		if (mLastFactor < partFactor && factor >= partFactor && tweenPartDelegate != null)
		{
			tweenPartDelegate();
		}
		mLastFactor = factor;
	}
}
