using UnityEngine;

/// <summary>
/// Counts the number on the UILabel of this object up from 0 to `to`, followed by `suffix`.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TweenLabelNumber : UITweener
{
	public int to;
	public string suffix = "";

	UILabel mLabel;

	public UILabel cachedLabel
	{
		get
		{
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			return mLabel;
		}
	}

	protected override void OnUpdate(float factor)
	{
		cachedLabel.text = Mathf.RoundToInt(to * factor) + suffix;
	}
}
