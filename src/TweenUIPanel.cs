using UnityEngine;

/// <summary>
/// Fades the alpha of the UIPanel on this object from `from` to `to`.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class TweenUIPanel : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIPanel mPanel;

	public float alpha
	{
		get { return Panel.alpha; }
		set { Panel.alpha = value; }
	}

	UIPanel Panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	protected override void OnUpdate(float factor)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}
}
