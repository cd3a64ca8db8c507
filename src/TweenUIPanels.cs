using UnityEngine;

/// <summary>
/// Fades every UIPanel on this object and below it, inactive ones included, from `from` to `to`.
/// </summary>
public class TweenUIPanels : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float alpha = Mathf.Lerp(from, to, factor);
		foreach (UIPanel panel in GetComponentsInChildren<UIPanel>(true))
		{
			panel.alpha = alpha;
		}
	}
}
