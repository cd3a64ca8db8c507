/*
 * A single tab in the scrolling weapon strip. Each click, press and release is handed to the
 * delegate its owner assigned, along with the tab's own index. SetText fills the label and sets
 * the tick and icon marks for one gun name.
 */
using UnityEngine;
using System;

public class MenuArsenalWeaponTab : MonoBehaviour
{
	public UILabel label;
	public UISprite iconSprite;
	public UISprite bg;
	public UISprite tick;
	
	[HideInInspector]
	public int index;
	public Action<int> clickDelegate;
	public Action<int> pressDelegate;
	public Action<int> releaseDelegate;
	
	public void OnClick()
	{
		if (clickDelegate != null)
		{
			clickDelegate(index);
		}
	}
	
	public void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			if (pressDelegate != null)
			{
				pressDelegate(index);
			}
		}
		else
		{
			if (releaseDelegate != null)
			{
				releaseDelegate(index);
			}
		}
	}
	
	public void SetText(string text)
	{
		this.label.text = ProfileGunData.GetGunChineseName(text.ToUpper());
		label.transform.localPosition = new Vector3(0, -11, 0);
		if (ProfileGunData.GetGunData(text).isOwned)
		{
			this.tick.gameObject.SetActive(true);
			// The icon appears only when the gun is owned and its name equals one of the two
			// profile gun names.
			if (Profile.Gun1Name.Equals(text) || Profile.Gun2Name.Equals(text))
			{
				this.iconSprite.gameObject.SetActive(true);
			}
			else
			{
				this.iconSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			this.tick.gameObject.SetActive(false);
			iconSprite.gameObject.SetActive(false);
		}
	}
}
