/*
 * Puts a texture and a text into two optional NGUI widgets, skipping any that is not assigned.
 */
using UnityEngine;


public class ImageTextSetter : MonoBehaviour {

	public UITexture texture;
	public UILabel label;

	public void SetTexture(Texture ftext)
	{
		if(texture != null)
		{
			if(ftext != null)
			{
				texture.mainTexture = ftext;
				texture.MakePixelPerfect();
			}
			else
			{
				texture.mainTexture = null;
			}
		}
	}

	public void SetText(string text)
	{
		if(label != null)
		{
			label.text = text;
		}
	}

}
