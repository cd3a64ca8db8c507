/*
 * One tab of the upgrade weapon bar. It passes its index to delegates set by the bar on click,
 * press and release, and shows either a weapon label with an equipped marker or the add icon.
 */
using UnityEngine;
using System;

public class MenuBottomUpgradeWeaponTab : MonoBehaviour
{
	public GameObject bgSprite;
	public GameObject bgSelectedSprite;
	public GameObject equipIconSprite;
	public UILabel label;
	public GameObject addIcon;

	[HideInInspector]
	public int index;

	public Action<int> clickDelegate;
	public Action<int> pressDelegate;
	public Action<int> releaseDelegate;

	public void OnClick()
	{
		if(clickDelegate != null)
		{
			clickDelegate(index);
		}
	}
	
	/// <summary>
	/// A press calls pressDelegate and a release calls releaseDelegate, both with this tab's index.
	/// </summary>
	public void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			if(pressDelegate != null)
			{
				pressDelegate(index);
			}
		}
		else
		{
			if(releaseDelegate != null)
			{
				releaseDelegate(index);
			}
		}
	}

	/// <summary>
	/// An empty name shows the add icon alone. Any other name is upper-cased for the label lookup,
	/// and the equipped icon shows only when the name exactly matches either equipped gun, case
	/// included.
	/// </summary>
	public void SetName(string name)
	{
		if(!name.Equals(string.Empty))
		{
			label.text = ProfileGunData.GetGunChineseName(name.ToUpper());
			if( Profile.Gun1Name.Equals(name) || Profile.Gun2Name.Equals(name) )
			{
				equipIconSprite.SetActive(true);
			}
			else
			{
				equipIconSprite.SetActive(false);
			}
			addIcon.SetActive(false);
			label.gameObject.SetActive(true);
		}
		else
		{
			addIcon.SetActive(true);
			label.gameObject.SetActive(false);
			equipIconSprite.SetActive(false);
		}
	}

	/// <summary>
	/// Swaps the background sprites and label colours between the checked and unchecked looks.
	/// </summary>
	public void SetChecked(bool isChecked)
	{
		if(isChecked)
		{
			bgSprite.SetActive(false);
			bgSelectedSprite.SetActive(true);
			label.color = new Color(1f, 0.95f, 0.95f);
			label.effectColor = new Color(0.294f, 0f, 0f);
		}
		else
		{
			bgSprite.SetActive(true);
			bgSelectedSprite.SetActive(false);
			label.color = new Color(0.784f, 0.784f, 0.784f);
			label.effectColor = new Color(0.294f, 0.294f, 0.294f);
		}
	}
}
