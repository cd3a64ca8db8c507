using UnityEngine;

/// <summary>
/// Fades every UIWidget on this object and below it, inactive ones included, from `from` to `to`.
/// </summary>
public class TweenUIAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float alpha = Mathf.Lerp(from, to, factor);
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
		{
			widget.alpha = alpha;
		}
	}
}
