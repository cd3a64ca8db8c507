using UnityEngine;

/// <summary>
/// A stat bar of two fills: bar1 the current value, bar2 the one to compare with (next level or
/// maximum), both 0..1. TweenTo moves them there over duration seconds.
/// </summary>
public class MenuWeaponPropBar : MonoBehaviour
{
	public UISprite bar1;
	public UISprite bar2;
	public float duration = 0.5f;

	private float from1;
	private float from2;
	private float to1;
	private float to2;
	private float factor = 1f;

	public void Set(float value1, float value2)
	{
		factor = 1f;
		to1 = value1;
		to2 = value2;
		Apply(value1, value2);
	}

	/// <summary>
	/// Starts from the values shown now, so a new target interrupts a running tween smoothly.
	/// </summary>
	public void TweenTo(float value1, float value2)
	{
		from1 = bar1.fillAmount;
		from2 = bar2.fillAmount;
		to1 = value1;
		to2 = value2;
		factor = 0f;
		if (duration <= 0f)
		{
			Set(value1, value2);
		}
	}

	void Update()
	{
		if (factor < 1f)
		{
			factor = Mathf.Min(1f, factor + Time.deltaTime / duration);
			Apply(Mathf.Lerp(from1, to1, factor), Mathf.Lerp(from2, to2, factor));
		}
	}

	private void Apply(float value1, float value2)
	{
		bar1.fillAmount = value1;
		bar2.fillAmount = value2;
	}
}
