/*
 * Drives the weapon-info row of a mission screen for one of two equipped guns, so two instances
 * are used side by side. SetGun checks whether the gun suits the mission, fills the name and power
 * labels, and writes a damage multiplier and a suitability flag into static fields of
 * GameWeaponController through the index-routed properties. CalculateReduce then balances the two
 * multipliers against each other. AdjustPosition lays out both rows from the label widths and the
 * isOk flags, so both instances need SetGun before either static method runs.
 */
using System;
using UnityEngine;

/**
 * 
 * 将武器信息部分抽象出机个类，因为界面可能会有两把武器的效果
 * 
 */
public class GunInfoUI
{

    public UILabel gunNameLabel;

    public UILabel gunPowerLabel;

    public UIFont okFont;
    public UIFont badFont;

    public GameObject warningObj;

    /**
     * 升级按钮
     * 
     * */
    public GameObject upgradeButtonObj;

    public GameObject upgradeLevelMaxObj;

    /**
     * 对应的GameWeaponController里的左枪和右枪下标
     */
    public int index;

    /// <summary>
    /// Set only by SetGun: true when the gun suits the mission and its labels are shown;
    /// AdjustPosition picks its layout from it.
    /// </summary>
    public bool isOk;

    public GunInfoUI(int fIndex, UILabel fGunName, UILabel fGunPower, UIFont fOkFont, UIFont fBadFont, GameObject fWarningObj, GameObject fUpgradeButton, GameObject fUpgradeLevelMax)
    {
        index = fIndex;
        gunNameLabel = fGunName;
        gunPowerLabel = fGunPower;
        okFont = fOkFont;
        badFont = fBadFont;
        warningObj = fWarningObj;
        upgradeButtonObj = fUpgradeButton;
        upgradeLevelMaxObj = fUpgradeLevelMax;

    }

    /// <summary>
    /// Proxy over shared static state: index 0 reads and writes GameWeaponController.gun1Reduce,
    /// and any other index uses gun2Reduce, so two instances with the same index share one field.
    /// </summary>
    public float gunReduce
    {
        get
        {
            if (index == 0)
            {
                return GameWeaponController.gun1Reduce;
            }
            return GameWeaponController.gun2Reduce;
        }
        set
        {
            if (index == 0)
            {
                GameWeaponController.gun1Reduce = value;
            }
            else
            {
                GameWeaponController.gun2Reduce = value;
            }
        }
    }

    /// <summary>
    /// Same index routing as gunReduce, for the isGun1Right and isGun2Right flags that SetGun fills
    /// from isGunEquipRight.
    /// </summary>
    public bool weaponControllerIsGunRight
    {
        get
        {
            if (index == 0)
            {
                return GameWeaponController.isGun1Right;
            }
            return GameWeaponController.isGun2Right;
        }
        set
        {
            if (index == 0)
            {
                GameWeaponController.isGun1Right = value;
            }
            else
            {
                GameWeaponController.isGun2Right = value;
            }
        }
    }

    /// <summary>
    /// Puts placeholder text in both labels and hides the warning, upgrade and max-level objects;
    /// isOk, the multiplier and the labels' active state are left as they were.
    /// </summary>
    public void SetError()
    {
        gunNameLabel.text = "?????";
        gunPowerLabel.text = "?????";
        warningObj.SetActive(false);
        upgradeButtonObj.SetActive(false);
        upgradeLevelMaxObj.SetActive(false);
    }

    public void SetGun(string gunName, float needScore, int mapIndex, CMissionName missionName)
    {
        // Every widget starts hidden and the multiplier starts at 1, so a gun that fails the
        // mission check leaves this row blank with gunReduce 1 and isOk false.
        gunNameLabel.gameObject.SetActive(false);
        gunPowerLabel.gameObject.SetActive(false);
        warningObj.SetActive(false);
        upgradeButtonObj.SetActive(false);
        upgradeLevelMaxObj.SetActive(false);

        gunReduce = 1;
        isOk = false;

        weaponControllerIsGunRight = isGunEquipRight(gunName, mapIndex, missionName);

        float score = 0;


        string gunName_ = CommonTools.SubString(gunName.ToUpper(), 8);

        if (weaponControllerIsGunRight)
        {
            isOk = true;
            gunNameLabel.gameObject.SetActive(true);
            gunPowerLabel.gameObject.SetActive(true);

            score = ProfileGunData.GetScore(gunName);

            gunNameLabel.text = ProfileGunData.GetGunChineseName(gunName);
            gunPowerLabel.text = "" + score;
            
            // Power at or above the requirement keeps the multiplier at 1; below it (score 800
            // against needScore 1000, say) the power label switches to the bad font, the warning
            // shows and the multiplier becomes 1.7.
            if (score >= needScore)
            {
                gunPowerLabel.font = okFont;
                gunReduce = 1f;
                warningObj.SetActive(false);
            }
            else
            {
                gunPowerLabel.font = badFont;
                gunReduce = 1.7f;
                warningObj.SetActive(true);
            }

            // The gun counts as fully upgraded only when every entry in levels is at least 5; the
            // first entry below 5 ends the loop, and an empty levels array counts as full.
            ProfileGunData gunData = ProfileGunData.GetGunData(gunName);
            bool isLevelFull = true;
            foreach (int level in gunData.levels)
            {
                if (level < 5)
                {
                    isLevelFull = false;
                    break;
                }
            }

            upgradeButtonObj.SetActive(!isLevelFull);
            upgradeLevelMaxObj.SetActive(isLevelFull);

            // A fully upgraded gun never shows the warning, even when its power is short; the 1.7
            // multiplier set above still stays.
            if (isLevelFull)
            {
                warningObj.SetActive(false);
            }
        }
    }

    /**
     * 计算减伤
     */
    static public void CalculateReduce(GunInfoUI ui1, GunInfoUI ui2, CMissionName missionName)
    {
        // Only MainLine, MoneyEasy and Sniper rebalance. When exactly one gun is above 1, the
        // other gun is raised to 1.25: ui1 at 1.7 and ui2 at 1 give ui2 1.25. Both at 1.7, or both
        // at 1, stay unchanged.
        switch (missionName)
        {
            case CMissionName.MainLine:
            case CMissionName.MoneyEasy:
            case CMissionName.Sniper:
                if (ui1.gunReduce > 1 || ui2.gunReduce > 1) //只要有一把枪战力不足
                {
                    if (ui1.gunReduce <= 1)
                    {
                        ui2.gunReduce = 1.25f;
                    }
                    else if (ui2.gunReduce <= 1)
                    {
                        ui1.gunReduce = 1.25f;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves labels only along x, keeping y and z; a label's drawn width is relativeSize.x times
    /// localScale.x, so the label texts from SetGun must already be set.
    /// </summary>
    static public void AdjustPosition(GunInfoUI gun1, GunInfoUI gun2)
    {

        if (gun1.isOk && gun2.isOk) //两把枪符合要求
        {
            Vector3 gun1NamePos = gun1.gunNameLabel.transform.localPosition;
            Vector3 gun1PowerPos = gun1.gunPowerLabel.transform.localPosition;
            Vector3 gun2NamePos = gun2.gunNameLabel.transform.localPosition;
            Vector3 gun2PowerPos = gun2.gunPowerLabel.transform.localPosition;

            float joint = 5f;//枪名和数字之间的间隔

            // Example: gun1's name at x 0 and 60 wide puts its power at 65. A 30-wide power label
            // then puts gun2's name at 65 + 15 + 30 = 110, and gun2's power sits 5 past the end of
            // that name.
            gun1PowerPos.x = gun1NamePos.x + joint + (gun1.gunNameLabel.relativeSize.x * gun1.gunNameLabel.transform.localScale.x);
            gun2NamePos.x = gun1PowerPos.x + 15f + (gun1.gunPowerLabel.relativeSize.x * gun1.gunPowerLabel.transform.localScale.x);
            gun2PowerPos.x = gun2NamePos.x + joint + (gun2.gunNameLabel.relativeSize.x * gun2.gunNameLabel.transform.localScale.x);

            gun1.gunPowerLabel.transform.localPosition = gun1PowerPos;
            gun2.gunNameLabel.transform.localPosition = gun2NamePos;
            gun2.gunPowerLabel.transform.localPosition = gun2PowerPos;

            gun1.upgradeButtonObj.transform.localPosition = MenuMissionInfo.leftButtonPos;
            gun2.upgradeButtonObj.transform.localPosition = MenuMissionInfo.rightButtonPos;
        }
        else if (gun1.isOk) //右枪不符合要求
        {
            Vector3 gun1NamePos = gun1.gunNameLabel.transform.localPosition;
            Vector3 gun1PowerPos = gun1.gunPowerLabel.transform.localPosition;

            float joint = 5f;//枪名和数字之间的间隔

            gun1PowerPos.x = gun1NamePos.x + joint + (gun1.gunNameLabel.relativeSize.x * gun1.gunNameLabel.transform.localScale.x);

            gun1.gunPowerLabel.transform.localPosition = gun1PowerPos;

            gun1.upgradeButtonObj.transform.localPosition = MenuMissionInfo.leftButtonPos;
        }
        else if (gun2.isOk) //左枪不符合要求
        {
            // Only the second gun qualifies, so its name and power move into the first row's slot,
            // spaced by the second gun's own name width, and its upgrade button takes the left
            // position.
            Vector3 gun1NamePos = gun1.gunNameLabel.transform.localPosition;
            Vector3 gun1PowerPos = gun1.gunPowerLabel.transform.localPosition;

            float joint = 5f;//枪名和数字之间的间隔

            gun1PowerPos.x = gun1NamePos.x + joint + (gun2.gunNameLabel.relativeSize.x * gun2.gunNameLabel.transform.localScale.x);

            gun2.gunNameLabel.transform.localPosition = gun1NamePos;
            gun2.gunPowerLabel.transform.localPosition = gun1PowerPos;

            gun2.upgradeButtonObj.transform.localPosition = MenuMissionInfo.leftButtonPos;
        }

        // Runs in every case, even when neither gun qualifies: the max-level marker sits on the
        // upgrade button, and the warning is offset from it by a fixed (22, 49, -5).
        gun1.upgradeLevelMaxObj.transform.localPosition = gun1.upgradeButtonObj.transform.localPosition;
        gun1.warningObj.transform.localPosition = gun1.upgradeLevelMaxObj.transform.localPosition + new Vector3(22f, 49f, -5f);
        gun2.upgradeLevelMaxObj.transform.localPosition = gun2.upgradeButtonObj.transform.localPosition;
        gun2.warningObj.transform.localPosition = gun2.upgradeLevelMaxObj.transform.localPosition + new Vector3(22f, 49f, -5f);
    }

    /**
     * 推荐武器是否装备
     */
    private bool isGunEquipRight(string name, int mapIndex, CMissionName mName)
    {
        if (name.Length <= 0)
        {
            return false;
        }

        int gunType = getGunType(name);

        // Types come from getGunType, where 3 means the name is listed in SRifleArray. MainLine,
        // Boss and MoneyEasy accept anything but type 3, including unlisted names (type 0), and
        // Sniper accepts only type 3. ACTIVITY needs the exact WEAPON_ID of the entry keyed by
        // mapIndex as a string, and fails when there is no entry. WeaponLearn and all other
        // missions accept every gun.
        switch (mName)
        {
            case CMissionName.MainLine:
                {
                    return gunType == 3 ? false : true;
                }
            case CMissionName.Boss:
                return gunType == 3 ? false : true;
            case CMissionName.MoneyEasy:
                return gunType == 3 ? false : true;
            case CMissionName.ACTIVITY:
                MissionActData data = MissionActDatas.Get(mapIndex + "");
                if (data != null)
                {
                    return name.Equals(data.WEAPON_ID);
                }
                return false;
            case CMissionName.Sniper:
                return gunType == 3 ? true : false;
            case CMissionName.WeaponLearn:
                return true;
            default:
                return true;

        }
    }

    /// <summary>
    /// Returns 1, 2 or 3 for a name in ARifleArray, ShotgunArray or SRifleArray, checked in that
    /// order with case-sensitive Equals, so a name listed twice gets its first match; any other
    /// name gives 0.
    /// </summary>
    private int getGunType(string name)
    {
        string[] ARifleArray = ProfileGunConfigs.ARifleArray;
        for (int i = 0; i < ARifleArray.Length; i++)
        {
            if (name.Equals(ARifleArray[i]))
            {
                return 1;
            }
        }
        string[] ShotgunArray = ProfileGunConfigs.ShotgunArray;
        for (int i = 0; i < ShotgunArray.Length; i++)
        {
            if (name.Equals(ShotgunArray[i]))
            {
                return 2;
            }
        }
        string[] SRifleArray = ProfileGunConfigs.SRifleArray;
        for (int i = 0; i < SRifleArray.Length; i++)
        {
            if (name.Equals(SRifleArray[i]))
            {
                return 3;
            }
        }
        return 0;
    }
}
