/*
 * Shows one mission reward as an icon and a caption. SetReward takes a reward type and an info
 * string. It picks a sprite named after the type and fills the label, then shrinks the icon if it
 * is too wide. The object is left active only when the type is recognised, so the caller can hide
 * the slots it does not need.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMissionActRewardItem : MonoBehaviour {

	public UISprite iconSprite;
	public UILabel infoLabel;

	private static Dictionary<string, int> actRewardDatas;

	// 设置奖励物品
	public bool SetReward(string type, string info){
		// A null or empty type hides the slot at once and skips the sprite and scale steps
		// entirely.
		if(type == null || type.Equals(string.Empty)){
			gameObject.SetActive(false);
			return false;
		}

		// Lowercasing makes the match case-insensitive, so "Cash", "CASH" and "cash" all pick the
		// same branch.
		type = type.ToLower();
        // The object is activated here so the sprite and label can be updated; the final
        // SetActive(result) decides whether it stays visible.
        gameObject.SetActive(true);
		
		bool result = false;
		// An unknown type matches no case, so result stays false and the slot ends up hidden. The
		// sprite and label keep whatever an earlier call gave them.
		switch(type){
		// Currency, consumable and box rewards show the info string unchanged, for example a
		// quantity.
		case "cash":
			iconSprite.spriteName = "gamemenu_cash";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "silver":
			iconSprite.spriteName = "gamemenu_silver";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "gold":
			iconSprite.spriteName = "gamemenu_gold";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "grenade":
			iconSprite.spriteName = "gamemenu_grenade";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "bloodbox":
			iconSprite.spriteName = "gamemenu_bloodbox";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "ammobox":
			iconSprite.spriteName = "gamemenu_ammobox";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "inject":
			iconSprite.spriteName = "gamemenu_inject";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "bullet":
			iconSprite.spriteName = "gamemenu_bullet";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "boxcopper":
			iconSprite.spriteName = "gamemenu_boxcopper";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "boxsilver":
			iconSprite.spriteName = "gamemenu_boxsilver";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "boxgold":
			iconSprite.spriteName = "gamemenu_boxgold";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "energypacks":
			iconSprite.spriteName = "gamemenu_energypacks";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "energypackb":
			iconSprite.spriteName = "gamemenu_energypackb";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
			result = true;
			break;
		case "socks":
			iconSprite.spriteName = "gamemenu_socks";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info;
            result = true;
            break;
		// For the texture and holiday-item types, the info is shown in upper case.
		case "texture":
			iconSprite.spriteName = "gamemenu_texture";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info.ToUpper();
			result = true;
			break;
		// For weapon types, info holds a gun identifier. It is uppercased, then replaced by the
		// display name that ProfileGunData returns, so the label shows a name rather than the raw
		// identifier.
		case "ak47":
			iconSprite.spriteName = "gamemenu_AK47";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "m4a1":
			iconSprite.spriteName = "gamemenu_M4A1";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "scar":
			iconSprite.spriteName = "gamemenu_SCAR";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "m200":
			iconSprite.spriteName = "gamemenu_M200";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "de":
			iconSprite.spriteName = "gamemenu_DE";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "em":
			iconSprite.spriteName = "gamemenu_EM";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "cz75":
			iconSprite.spriteName = "gamemenu_CZ75";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "pp19":
			iconSprite.spriteName = "gamemenu_PP19";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "msr":
			iconSprite.spriteName = "gamemenu_MSR";
			iconSprite.MakePixelPerfect();
			infoLabel.text = ProfileGunData.GetGunChineseName(info.ToUpper());
			result = true;
			break;
		case "yuebing":
			iconSprite.spriteName = "gamemenu_yuebing";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info.ToUpper();
			result = true;
			break;
		case "zongzi":
			iconSprite.spriteName = "gamemenu_zongzi";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info.ToUpper();
			result = true;
			break;
		case "hongbao":
			iconSprite.spriteName = "gamemenu_hongbao";
			iconSprite.MakePixelPerfect();
			infoLabel.text = info.ToUpper();
			result = true;
			break;
		}
		
		// MakePixelPerfect has just set the icon's scale from its sprite, so x is its natural
		// width. Icons wider than 180 are shrunk uniformly to keep their aspect ratio. For
		// example, x = 240 gives rate 0.75 and the scale is multiplied by 0.75, making the width
		// 180. Rate is capped at 1, so narrower icons are never enlarged.
		Vector3 newScale = iconSprite.transform.localScale;
		float rate = Mathf.Min(1, 180f / newScale.x);
		if(rate < 1){
			newScale *= rate;
			iconSprite.transform.localScale = newScale;
		}
        // Visibility matches the return value, so a false return always leaves the slot hidden.
        gameObject.SetActive(result);
		return result;
	}
}
