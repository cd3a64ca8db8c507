// Stand-in of NGUI 2.x: UISprite (keeps its atlas, sprite name and fill; no drawing).
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Filled,
	}

	public enum FillDirection
	{
		Horizontal,
		Radial360,
	}

	float mFillAmount = 1f;

	public UIAtlas atlas { get; set; }

	public string spriteName { get; set; }

	public Type type { get; set; }

	public FillDirection fillDirection { get; set; }

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
