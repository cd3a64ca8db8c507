/*
 * One weapon type tab. It shows a checked or unchecked background and an owned/total count for its
 * gun array, and it reports clicks to the bar only while unchecked.
 */
using UnityEngine;
using System;

public class MenuBottomWeaponTypeTab : MonoBehaviour
{
	public GameObject bgSpriteObj;
	public GameObject selectedBgSpriteObj;
	public UISprite iconSprite;
	public UILabel ownLabel;

	[HideInInspector]
	public int index;

	private bool isChecked;

	public Action<MenuBottomWeaponTypeTab> clickDelegate;

	public void SetChecked(bool isChecked)
	{
		this.isChecked = isChecked;
		if(isChecked)
		{
			bgSpriteObj.SetActive(false);
			selectedBgSpriteObj.SetActive(true);
		}
		else
		{
			bgSpriteObj.SetActive(true);
			selectedBgSpriteObj.SetActive(false);
		}
	}
	
	public void ResetOwn()
	{
		// The index chooses the gun array; 2 owned out of 6 reads "2/6".
		string[] gunConfigs = ProfileGunConfigs.GetGunArray(index);
		int countOwn = 0;
		for(int i = 0; i < gunConfigs.Length; i++)
		{
			ProfileGunData gunData = ProfileGunData.GetGunData(gunConfigs[i]);
			if(gunData.isOwned)
			{
				countOwn++;
			}
		}

		ownLabel.text = countOwn + "/" + gunConfigs.Length;
	}

	public void Click()
	{
		// Clicking the checked tab does nothing, so the bar does not rerun TabClicks for the
		// current type.
		if(!isChecked)
		{
			if(clickDelegate != null)
			{
				clickDelegate(this);
			}
		}
	}
}
