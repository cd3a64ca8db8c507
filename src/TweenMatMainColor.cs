using UnityEngine;

/// <summary>
/// Tints the main colour of the materials of the renderers on this object and below it, from the colour they had
/// when the tween first ran to `to`.
/// </summary>
public class TweenMatMainColor : UITweener
{
	public Color to = Color.white;

	Material[] mMaterials;
	Color[] mFrom;

	protected override void OnUpdate(float factor)
	{
		if (mMaterials == null)
		{
			System.Collections.Generic.List<Material> list = new System.Collections.Generic.List<Material>();
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				list.AddRange(r.materials);
			}
			mMaterials = list.ToArray();
			mFrom = new Color[mMaterials.Length];
			for (int i = 0; i < mMaterials.Length; i++)
			{
				mFrom[i] = mMaterials[i].color;
			}
		}
		for (int i = 0; i < mMaterials.Length; i++)
		{
			mMaterials[i].color = Color.Lerp(mFrom[i], to, factor);
		}
	}
}
