/*
 * A two-sprite tab: SetChecked shows one sprite and hides the other, and pressing an unchecked tab
 * dims both sprites to grey until release. A checked tab's colours stay as they are.
 */
using UnityEngine;

public class MenuShopTab : MonoBehaviour
{
	public UISprite bgSprite;
	public UISprite bgSprite2;

	private bool isChecked;
	
	public void SetChecked(bool isChecked)
	{
		this.isChecked = isChecked;
		if (isChecked) 
		{
			bgSprite.alpha = 1.0f;
			bgSprite2.alpha = 0.0f;
		}
		else
		{
			bgSprite.alpha = 0.0f;
			bgSprite2.alpha = 1.0f;
		}
	}

	public void OnPress (bool isPressed)
	{
		if (isPressed && !isChecked) {
			bgSprite.color = new Color (0.5f, 0.5f, 0.5f);
			bgSprite2.color = new Color (0.5f, 0.5f, 0.5f);
		} else if (!isPressed && !isChecked) {
			bgSprite.color = new Color(1f, 1f, 1f);
			bgSprite2.color = new Color(1f, 1f, 1f);
		}
	}
}
