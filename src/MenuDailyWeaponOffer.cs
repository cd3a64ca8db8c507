/*
 * Offers one learnable weapon at 80 percent of its gold price. Show picks the weapon from the
 * mission progress, returns early if it is already owned, and otherwise fills the labels, animates
 * the panel, enables a gun camera, sets the prices and starts an asynchronous model load. The load
 * callbacks release the model if the panel has meanwhile been deactivated. BuyClick either reports
 * the missing gold or asks for confirmation through a message box, and BuyWeaponEnd completes the
 * purchase. Hide releases any loader and turns the gun camera off.
 */
using System;
using UnityEngine;

public class MenuDailyWeaponOffer : MenuAbs
{
    public const int MTag = 1003;

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;
    public MenuLoadingCircle loadingCircle;
    public UILabel gunNameLabel;
    public UILabel origPriceLabel;
    public UILabel newPriceLabel;
    public UILabel blockLabel;
    public UILabel powerLabel;

    [HideInInspector]
    public MenuWeaponLoader weaponLoader;
    [HideInInspector]
    public GameObject weaponObj;
    [HideInInspector]
    public String weaponName = string.Empty;


    public override int TAG
    {
        get
        {
            return MTag;
        }
    }

    public override void Show()
    {
        base.Show();

        bool isTodayLearn = false;
        if (TimeData.isTimeSet)
        {
            // The date is compared only when the time is known; otherwise a weapon learned today
            // is not counted.
            isTodayLearn = ProfileStgData.weaponLearnDate.DayOfYear == TimeData.ApplicationNowTime.DayOfYear;
        }

        ProfileStgData stgData = ProfileStgData.GetStgData(0);
        int learnIndex = stgData.GetIndex(CMissionName.WeaponLearn);
        int showIndex = learnIndex;
        if (isTodayLearn)
        {
            // A weapon learned today keeps the previous entry on show, and Max stops index 0 from
            // going negative.
            showIndex = Mathf.Max(0, showIndex - 1);
        }
        // Indices past the end step back by whole weeks. For example, index 9 in a list of 8
        // becomes 2.
        while (showIndex >= Constants.learnWeapons.Length)
        {
            showIndex -= 7;
        }

        weaponName = Constants.learnWeapons[showIndex];

        ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
        // An owned weapon only restores touch, gives the tag back and returns. The panel stays
        // inactive and no model loads.
        if (gunData.isOwned)
        {
            Menu.SetTouchable(true);
            Menu.INSTANCE.ReverseTag();
            return;
        }
        else
        {
            Menu.SetTouchable(false);
        }

        gunNameLabel.text = ProfileGunData.GetGunChineseName(weaponName);
        blockLabel.text = "用于区域" + Constants.learnWeaponsArea[showIndex];
        // Shows the score at all upgrades 0 over the score at all upgrades 5.
        powerLabel.text = ProfileGunData.GetScore(weaponName, new[] { 0, 0, 0, 0, 0, 0 }) + "/"
                          + ProfileGunData.GetScore(weaponName, new[] { 5, 5, 5, 5, 5, 5 });

        gameObject.SetActive(true);

        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = this.gameObject;
        panelTweener.Play(true);

        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.duration = 0.5f;
        scaleTweener.dampShakTimes = 1.5f;
        scaleTweener.Play(true);

        Menu.INSTANCE.mCameraController.gunCamera4.SetActive(true);

        SetPrice();

        LoadWeapon();
    }


    public override void Hide()
    {
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = this.gameObject;
        panelTweener.Play(true);

        if (weaponLoader != null)
        {
            weaponLoader.ReleaseAndDestroyWeapon();
        }

        Menu.INSTANCE.mCameraController.gunCamera4.SetActive(false);


        Menu.INSTANCE.ReverseTag();
    }

    void SetPrice()
    {
        GunLevels gunLevel = GunDataResources.GetGun(weaponName);

        // The old price is the rounded upgrade gold, and the new price rounds 80 percent of that.
        // For example, 1234.4 becomes 1234, and 1234 times 0.8 is 987.2, which rounds to 987.
        int priceInt = Mathf.RoundToInt(gunLevel.origianlData.upgradeGold.Value);
        origPriceLabel.text = priceInt + "g";

        float priceF = priceInt * 0.8f;
        newPriceLabel.text = Mathf.RoundToInt(priceF) + "g";
    }

    void LoadWeapon()
    {
        loadingCircle.Show();

        weaponLoader = MenuWeaponLoader.GetLoader(weaponName);

        // The texture level is set before Load is called.
        weaponLoader.textureLevel = 1;

        weaponLoader.loadEndDelegate += LoadEnd;
        weaponLoader.loadFailedDelegate += LoadFailed;
        weaponLoader.instantiateEndDelegate += InstantiateEnd;
        weaponLoader.Load();
    }

    void LoadEnd(MenuWeaponLoader loader)
    {
        // If the panel was hidden while loading, the loaded model is released instead of
        // instantiated.
        if (!gameObject.activeSelf)
        {
            loader.ReleaseAndDestroyWeapon();
            return;
        }
        weaponLoader.StartInstantiate();
    }

    void LoadFailed(MenuWeaponLoader loader)
    {
        Debug.LogError(loader.failedError);
        loadingCircle.Hide();
        // A failed load logs the error, clears the spinner and releases the loader, leaving the
        // panel without a model.
        loader.ReleaseAndDestroyWeapon();
    }

    void InstantiateEnd(MenuWeaponLoader loader)
    {
        // This is the same check as LoadEnd, for a hide that happens during instantiation.
        if (!gameObject.activeSelf)
        {
            loader.ReleaseAndDestroyWeapon();
            return;
        }
        weaponObj = loader.weaponInstance;
        TweenScale tweener = weaponObj.GetComponent<TweenScale>();
        if (tweener == null)
        {
            tweener = weaponObj.AddComponent<TweenScale>();
        }
        // The model pops from one tenth of its size to full size with a damped tween, restarted
        // from its beginning.
        tweener.from = new Vector3(0.1f, 0.1f, 0.1f);
        tweener.to = Vector3.one;
        tweener.method = UITweener.Method.DampOut;
        tweener.duration = 0.5f;
        tweener.dampLog = 2;
        tweener.dampShakTimes = 0.5f;
        tweener.ResetStart();
        tweener.ResetFactor();
        tweener.Play(true);

        weaponObj.SetActive(true);

        loadingCircle.Hide();

        ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
        // After loading, the area label shows the gun's tier in place of the list entry. The
        // [ffffff] NGUI colour tag draws the maximum score in white.
        blockLabel.text = "用于区域 " + ProfileGunConfigs.GetTier(weaponName);
        powerLabel.text = ProfileGunData.GetScore(weaponName, new[] { 0, 0, 0, 0, 0, 0 }) +
            "/[ffffff]" +
            ProfileGunData.GetScore(weaponName, new[] { 5, 5, 5, 5, 5, 5 });
    }

    /// <summary>
    /// Called after a confirmed purchase. It marks the gun owned and saves it, closes the offer,
    /// then opens the arsenal on this weapon's type.
    /// </summary>
    public void BuyWeaponEnd()
    {

        ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);

        gunData.isOwned = true;

        Profile.UpdateGun(weaponName);

        int gunType = ProfileGunConfigs.GetGunType(weaponName);
        int gunIndex = 0;

        var gunArray = ProfileGunConfigs.GetGunArray(gunType);

        // gunIndex ends at the last match, and it stays 0 if the name is not in the array.
        for (int i = 0; i < gunArray.Length; i++)
        {
            if (weaponName.Equals(gunArray[i]))
            {
                gunIndex = i;
            }
        }

        // The offer and the mission menu close before the arsenal and the bottom bars open on this
        // weapon's type and index.
        Hide();
        Menu.INSTANCE.mMission.Hide();
        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(gunArray);

        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(gunType);
        Menu.INSTANCE.mArsenalWeapon.Show(weaponName);
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(gunArray, gunIndex);

        Menu.INSTANCE.mBottomBar.Show();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
    }

    public void ShowEnd()
    {
        if (showEndDelegate != null)
        {
            showEndDelegate(this);
        }
    }

    public void HideEnd()
    {
        gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        // Closing asks for confirmation through a message box instead of hiding the panel
        // directly.
        MessageBox.INSTANCE.Show(MessageBox.TAG_CANCEL_WEAPON_DAILY_OFFER, 0, 0, 0);
    }

    public override void BackClick()
    {
        CloseClick();
    }

    public void BuyClick()
    {
        GunLevels gunLevel = GunDataResources.GetGun(weaponName);

        // The charge is 80 percent of the raw upgrade gold, rounded once.
        int priceInt = Mathf.RoundToInt(gunLevel.origianlData.upgradeGold.Value * 0.8f);

        if (Profile.Gold < priceInt)
        {
            // The message box receives the shortfall. For example, a price of 800 with 500 gold
            // passes 300.
            MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, (priceInt - Profile.Gold), 0);
        }
        else
        {
            MessageBox.INSTANCE.setItemName(weaponName);
            MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_WEAPON_DAILY_OFFER, MessageBox.TYPE_GOLD, priceInt, 0);
        }
    }

    void Update()
    {
        // Escape handling matches the daily reward menu: an open message box closes first, and
        // otherwise the close confirmation appears.
        if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
        {
            if (MessageBox.INSTANCE.rootObj.activeSelf)
            {
                MessageBox.INSTANCE.BackClick();
            }
            else
            {
                BackClick();
            }
        }
    }
}
