/*
 * Item-slot picker. SetText fills the labels and clears any equipped slot whose item count has
 * dropped to zero, saving that change. It then shows each remaining item's sprite, or a plus
 * sprite for an empty slot. Item1Click and Item2Click put itemName into the chosen slot, save, and
 * confirm the box.
 */
using UnityEngine;

public class MessageBoxEquipItem : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel contentLabel;
	public GameObject addSpriteObj1;
	public GameObject addSpriteObj2;
	public UISprite item1Sprite;
	public UISprite item2Sprite;

	public string itemName = string.Empty;

    public void SetText(string title, string content)
	{
		titleLabel.text = title;
		contentLabel.text = content;

		bool hasItem1 = false;
		if(!Profile.Item1Name.Equals(string.Empty))
		{
			ProfileItemData itemData = ProfileItemConfigs.GetItemData(Profile.Item1Name);
			// The equipped item is used up, so the slot is emptied and saved, and the dialog shows
			// it as free.
			if(itemData.countSafe.Value <= 0)
			{
				Profile.Item1Name = string.Empty;
				Profile.UpdateEqiupment();
			}
			else
			{
				hasItem1 = true;
			}
		}
		
		bool hasItem2 = false;
		if(!Profile.Item2Name.Equals(string.Empty))
		{
			ProfileItemData itemData = ProfileItemConfigs.GetItemData(Profile.Item2Name);
			if(itemData.countSafe.Value <= 0)
			{
				Profile.Item2Name = string.Empty;
				Profile.UpdateEqiupment();
			}
			else
			{
				hasItem2 = true;
			}
		}
		
		if(hasItem1)
		{
			addSpriteObj1.SetActive(false);
			item1Sprite.gameObject.SetActive(true);
			// The sprite name is "gamemenu_" plus the item name, e.g. "gamemenu_grenade".
			item1Sprite.spriteName = "gamemenu_" + Profile.Item1Name;
			item1Sprite.MakePixelPerfect();
		}
		else
		{
			addSpriteObj1.SetActive(true);
			item1Sprite.gameObject.SetActive(false);
		}
		if(hasItem2)
		{
			addSpriteObj2.SetActive(false);
			item2Sprite.gameObject.SetActive(true);
			item2Sprite.spriteName = "gamemenu_" + Profile.Item2Name;
			item2Sprite.MakePixelPerfect();
		}
		else
		{
			addSpriteObj2.SetActive(true);
			item2Sprite.gameObject.SetActive(false);
		}
	}

	public void Item1Click()
	{
		// Nothing here checks the other slot, so the same item can be equipped in both.
		Profile.Item1Name = itemName;
		Profile.UpdateEqiupment();
		MessageBox.INSTANCE.OKClick();
		AudioManager.INSTANCE.Play("UI/button2");
		AudioManager.INSTANCE.Play("UI/equip");
	}

	public void Item2Click()
	{
		Profile.Item2Name = itemName;
		Profile.UpdateEqiupment();
		MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button2");
		AudioManager.INSTANCE.Play("UI/equip");
	}

	public void CancelClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
