// Stand-in of NGUI 2.x: UIAtlas (the list of sprite names and the material of the atlas texture).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	List<Sprite> mSprites = new List<Sprite>();
	Material mMaterial;

	public List<Sprite> spriteList
	{
		get { return mSprites; }
		set { mSprites = value; }
	}

	public Material spriteMaterial
	{
		get
		{
			if (mMaterial == null) mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMaterial;
		}
		set { mMaterial = value; }
	}
}
