/*
 * Fills the weapon info panel with the title, buy buttons with prices, and the equip or equipped
 * state, and forwards button clicks to the arsenal weapon menu. SetGunName hides the buy and equip
 * controls. SetPrice then shows the set that fits ownership and prices, so it should follow
 * SetGunName once the gun is known.
 */
using UnityEngine;
using System;

public class MenuArsenalWeaponInfos : MonoBehaviour {

    public UILabel titleLabel;
    public GameObject goldButtonObj;
    public GameObject cashButtonObj;
    public UISprite cashSprite;
    public Transform goldIconTrans;
    public Transform cashIconTrans;
    public UILabel goldLabel;
    public UILabel cashLabel;

    public GameObject equipButtonObj;
    public GameObject equipedLabelObj;
    public GameObject upgradeButtonObj;

    static Vector3 iconBasePos = new Vector3(-140, 68, 0);
    /// <summary>
    /// Local positions of the two buy slots; a lone buy button always takes the right slot.
    /// </summary>
    static Vector3 leftButtonPos = new Vector3(291, -190, 0);
    static Vector3 rightButtonPos = new Vector3(530, -190, 0);

    public void SetGunName(string name)
    {
        // The name is upper-cased before the display-name lookup.
        titleLabel.text = ProfileGunData.GetGunChineseName(name.ToUpper());
        // upgradeButtonObj is left as it was; only SetPrice changes it.
        cashButtonObj.SetActive(false);
        goldButtonObj.SetActive(false);
        equipButtonObj.SetActive(false);
        equipedLabelObj.SetActive(false);
    }

    public void SetPrice(string weaponName, int cash, int gold)
    {
        bool isOwned = ProfileGunData.GetGunData(weaponName).isOwned;
        if (isOwned)
        {
            upgradeButtonObj.SetActive(true);
            cashButtonObj.SetActive(false);
            goldButtonObj.SetActive(false);
            // A gun equipped in either slot shows the equipped label in place of the equip button.
            if (Profile.Gun1Name.Equals(weaponName) || Profile.Gun2Name.Equals(weaponName))
            {
                equipButtonObj.SetActive(false);
                equipedLabelObj.SetActive(true);
            }
            else
            {
                equipButtonObj.SetActive(true);
                equipedLabelObj.SetActive(false);
            }
        }
        else
        {
            int type = ProfileGunConfigs.GetGunType(weaponName);
            upgradeButtonObj.SetActive(false);
            equipButtonObj.SetActive(false);
            equipedLabelObj.SetActive(false);
            // Cash is tested first, so cash 0 and gold 0 still show the gold button with "0". With
            // cash 800 and gold 50, both buttons show, cash on the left.
            if (cash <= 0)
            {
                cashButtonObj.SetActive(false);
                goldButtonObj.SetActive(true);
                goldLabel.text = gold + string.Empty;
                goldButtonObj.transform.localPosition = rightButtonPos;
            }
            else if (gold <= 0)
            {
                cashButtonObj.SetActive(true);
                goldButtonObj.SetActive(false);
                cashLabel.text = cash + string.Empty;
                cashButtonObj.transform.localPosition = rightButtonPos;
                cashSprite.spriteName = "menu_icon_cash";
                
            }
            else
            {
                cashButtonObj.SetActive(true);
                goldButtonObj.SetActive(true);
                cashLabel.text = cash + string.Empty;
                goldLabel.text = gold + string.Empty;
                goldButtonObj.transform.localPosition = rightButtonPos;
                cashButtonObj.transform.localPosition = leftButtonPos;
                cashSprite.spriteName = "menu_icon_cash";
            }
        }
    }

    /// <summary>
    /// Same equip check as in SetPrice, for use without a price update.
    /// </summary>
    public void ResetEquip(string weaponName)
    {
        if (Profile.Gun1Name.Equals(weaponName) || Profile.Gun2Name.Equals(weaponName))
        {
            equipButtonObj.SetActive(false);
            equipedLabelObj.SetActive(true);
        }
        else
        {
            equipButtonObj.SetActive(true);
            equipedLabelObj.SetActive(false);
        }
    }

    /// <summary>
    /// These handlers only forward to Menu.INSTANCE.mArsenalWeapon, which takes the gun from its
    /// own weaponName.
    /// </summary>
    public void CashBuyClick()
    {
        Menu.INSTANCE.mArsenalWeapon.BuyWeaponCashClick();
    }

    public void GoldBuyClick()
    {
        Menu.INSTANCE.mArsenalWeapon.BuyWeaponGoldClick();
    }

    public void EquipClick()
    {
        Menu.INSTANCE.mArsenalWeapon.EquipWeaponClick();
    }

    public void UpgradeClick()
    {
        Menu.INSTANCE.mArsenalWeapon.UpgradeWeaponClick();
    }
}
