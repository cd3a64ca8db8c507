// Stand-in of NGUI 2.x: UIPanel (alpha of everything below it and its clipping rectangle; no drawing).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// x, y: centre of the clipped area; z, w: its width and height.
	/// </summary>
	public Vector4 clipRange { get; set; }
}
