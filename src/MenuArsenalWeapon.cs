/*
 * Drives the arsenal's weapon view: it picks a gun, loads or downloads its model through
 * MenuWeaponLoader, animates it in, and fills the info and property panels. ShowWeapon(name) tears
 * down the previous loader and attaches LoadEnd, InstantiateEnd, DownloadRoutine and LoadFailed.
 * Each callback compares the loader's weaponName with weaponName, so a load that finishes after
 * the player has moved on is released instead of shown. weaponName stops repeated requests for the
 * same gun, and isLoaded stops a second instantiate from repeating the setup.
 */
using UnityEngine;
using System;

public class MenuArsenalWeapon : MenuAbs {
     
    /// <summary>
    /// Evaluates to 100; this tag is used in TAG, displayMenuTag and the Escape check.
    /// </summary>
    public const int MTag = 1 * 100;
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public MenuArsenalWeaponCirlce loadingCircle;
    public MenuArsenalWeaponInfos weaponInfos;
    public MenuArsenalWeaponProps weaponProps;
    
    MenuWeaponLoader currentLoader;
    bool isLoaded = false;
    /// <summary>
    /// Default list for ShowWeapon() until SetWeaponArray replaces it. It must hold at least one
    /// name, because index 0 is read.
    /// </summary>
    string[] weaponArray = new string[] {"AK47", "MP5", "M4A1", "UMP45", "PP19", "SCAR"};
    [HideInInspector]
    public string weaponName = string.Empty;

    public void SetWeaponArray(string[] array)
    {
        weaponArray = array;
    }

    public void ShowWeapon()
    {
        // Cleared first so ShowWeapon(name) does not return early when the first gun is already
        // the current one.
        weaponName = string.Empty;
        int index = 0;
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(weaponArray, index);
        ShowWeapon(weaponArray[index]);
    }

    public void ShowWeapon(string name)
    {
        // A repeated request for the current gun does nothing, so its model is not reloaded.
        if (weaponName.Equals(name))
        {
            return;
        }

        weaponName = name;

        if (currentLoader != null)
        {
            // A gun equipped in either slot is only destroyed; any other gun is also released.
            // HideWeapon follows the same rule.
            if (currentLoader.weaponName.Equals(Profile.Gun1Name) || currentLoader.weaponName.Equals(Profile.Gun2Name))
            {
                currentLoader.DestroyWeapon();
            }
            else
            {
                currentLoader.ReleaseAndDestroyWeapon();
            }
            isLoaded = false;
        }

        loadingCircle.Show();
        weaponInfos.SetGunName(weaponName);
        // If a download for this gun is already running, that loader is adopted as is: no
        // delegates are reattached and Load is not called again.
        MenuWeaponLoader loader = MenuWeaponLoader.GetDownloadingLoader(weaponName);
        if (loader == null)
        {
            MenuWeaponLoader newLoader = MenuWeaponLoader.GetLoader(weaponName);
            // SetPercent(-1) hides the percentage for a local load, while 0 shows "0" until the
            // first download progress arrives.
            if (!newLoader.shouldDownload)
            {
                loadingCircle.SetPercent(-1);
            }
            else
            {
                loadingCircle.SetPercent(0);
            }
            newLoader.loadFailedDelegate = LoadFailed;
            newLoader.loadEndDelegate = LoadEnd;
            newLoader.instantiateEndDelegate = InstantiateEnd;
            // DownloadRoutine is attached only when a download will happen, because it is what
            // feeds progress to the circle.
            if (newLoader.shouldDownload)
            {
                newLoader.downloadRoutineDelegate = DownloadRoutine;
            }
            newLoader.Load();
            currentLoader = newLoader;
        }
        else
        {
            currentLoader = loader;
        }
    }

    public void HideWeapon()
    {
        if (currentLoader != null)
        {
            if (currentLoader.weaponName.Equals(Profile.Gun1Name) || currentLoader.weaponName.Equals(Profile.Gun2Name))
            {
                currentLoader.DestroyWeapon();
            }
            else
            {
                currentLoader.ReleaseAndDestroyWeapon();
            }
        }
        // Reset even when there is no loader, so the next ShowWeapon for any name goes through.
        isLoaded = false;
        weaponName = string.Empty;
    }

    public void BuyWeaponCashClick()
    {
        MessageBox.INSTANCE.setItemName(weaponName);
        GunLevels gunLevels = GunDataResources.GetGun(weaponName);
        // Price comes from the gun's original data, rounded to a whole number. For example, a
        // price of 1200 with 500 cash opens the not-enough dialog with 700, the shortfall.
        int price = Mathf.RoundToInt(gunLevels.origianlData.upgradeCash.Value);
        int type = ProfileGunConfigs.GetGunType(weaponName);
        if (type == (int)GunType.Sniper)
        {
            if (Profile.Cash >= price)
            {
                MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_WEAPON, MessageBox.TYPE_CASH, price, 0);
            }
            else
            {
                MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_CASH, price - Profile.Cash, 0);
            }
        }
        else
        {
            if (Profile.Cash >= price)
            {
                MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_WEAPON, MessageBox.TYPE_CASH, price, 0);
            }
            else
            {
                MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_CASH, price - Profile.Cash, 0);
            }
        }
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public void BuyWeaponGoldClick()
    {
        MessageBox.INSTANCE.setItemName(weaponName);
        GunLevels gunLevels = GunDataResources.GetGun(weaponName);
        int price = Mathf.RoundToInt(gunLevels.origianlData.upgradeGold.Value);
        // Gold uses the same rule with the gold price and balance, with no gun-type check.
        if (Profile.Gold >= price)
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_WEAPON, MessageBox.TYPE_GOLD, price, 0);
        }
        else
        {
            MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, price - Profile.Gold, 0);
        }
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public void BuyWeaponEnd()
    {
        // Marks the gun owned and saves it. SetPrice with zeros then switches the info panel to
        // its owned layout, which does not read the prices.
        ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
        gunData.isOwned = true;
        Profile.UpdateGun(weaponName);
        weaponInfos.SetPrice(weaponName, 0, 0);
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.ResetEquip();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.ResetOwn();
        // Offers to equip the new gun right away.
        MessageBox.INSTANCE.Show(MessageBox.TAG_EQUIP_WEAPON_ARSENAL, 0, 0, 0);
    }

    public void RefreshWeaponAfterPackageBuy()
    {
        ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
        // Does nothing unless the package purchase made the shown gun owned.
        if (gunData.isOwned)
        {
            weaponInfos.SetPrice(weaponName, 0, 0);
            Menu.INSTANCE.mBottomBar.bArsenalWeapon.ResetEquip();
            Menu.INSTANCE.mBottomBar.bWeaponTypeBar.ResetOwn();

            GunLevels gunLevels = GunDataResources.GetGun(weaponName);
            weaponInfos.SetPrice(weaponName, Mathf.RoundToInt(gunLevels.origianlData.upgradeCash.Value), Mathf.RoundToInt(gunLevels.origianlData.upgradeGold.Value));

            int levelMax = 5;
            GunAccessory gunAccBase = gunLevels.GetTotalAccessory(gunData.levels);
            // Six levels of 5 give the fully upgraded stats, which the property bars show as the
            // upper value.
            GunAccessory gunAccFull = gunLevels.GetTotalAccessory(new int[] { levelMax, levelMax, levelMax, levelMax, levelMax, levelMax });
            weaponProps.SetProps(weaponName, gunAccBase, gunAccFull);
        }
    }

    public void RefreshAll()
    {
        if (gameObject.activeInHierarchy && !weaponName.Equals(string.Empty))
        {
            // Copied because HideWeapon clears weaponName; after that clear, ShowWeapon's
            // same-name check passes and the model reloads.
            string gunName = weaponName;
            ProfileGunData gunData = ProfileGunData.GetGunData(gunName);
            if (gunData != null && gunData.isOwned)
            {
                HideWeapon();
                ShowWeapon(gunName);
            }
        }
        // Each bottom bar is reset only while it is active.
        if (Menu.INSTANCE.mBottomBar.bArsenalWeapon.gameObject.activeInHierarchy)
        {
            Menu.INSTANCE.mBottomBar.bArsenalWeapon.ResetEquip();
        }
        if (Menu.INSTANCE.mBottomBar.bWeaponTypeBar.gameObject.activeInHierarchy)
        {
            Menu.INSTANCE.mBottomBar.bWeaponTypeBar.ResetOwn();
        }
    }

    public void EquipWeaponClick()
    {
        MessageBox.INSTANCE.Show(MessageBox.TAG_EQUIP_WEAPON_ARSENAL, 0, 0, 0);
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public void UpgradeWeaponClick()
    {
        // Guns that are not owned cannot be upgraded.
        if (!ProfileGunData.GetGunData(weaponName).isOwned)
            return;
        // The model is destroyed and currentLoader cleared before Hide, so the HideWeapon call
        // inside Hide finds no loader and leaves it alone.
        currentLoader.DestroyWeapon();
        currentLoader = null;
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.bUpgrade.Show();
        Menu.INSTANCE.mUpgrade.Show(weaponName);
        Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show(weaponName);
        Menu.INSTANCE.mArsenalWeapon.Hide();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Hide();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Hide();
        AudioManager.INSTANCE.Play("UI/button2");
    }

    void LoadFailed(MenuWeaponLoader loader)
    {
    }

    void LoadEnd(MenuWeaponLoader loader)
    {
        // A finished load is instantiated only if its gun is still the selected one; otherwise it
        // is released.
        if (loader.weaponName.Equals(weaponName))
        {
            loader.StartInstantiate();
        }
        else
        {
            loader.ReleaseAndDestroyWeapon();
        }
    }

    void InstantiateEnd(MenuWeaponLoader loader)
    {
        // isLoaded allows one setup per selection; ShowWeapon and HideWeapon clear it.
        if (loader.weaponName.Equals(weaponName) && !isLoaded)
        {
            isLoaded = true;
            GameObject weaponObj = loader.weaponInstance;
            TweenPosition weaponObjTween = weaponObj.GetComponent<TweenPosition>();
            if (weaponObjTween == null)
            {
                weaponObjTween = weaponObj.AddComponent<TweenPosition>();
            }
            // The model slides in from 10 units right of its original position over 0.8 seconds
            // with a damped ease.
            weaponObjTween.from = loader.originPos + new Vector3(10, 0, 0);
            weaponObjTween.to = loader.originPos;
            weaponObjTween.method = UITweener.Method.DampOut;
            weaponObjTween.duration = 0.8f;
            weaponObjTween.dampLog = 2f;
            weaponObjTween.dampShakTimes = 0f;
            // Resetting start and factor makes a reused tween component restart from its
            // beginning.
            weaponObjTween.ResetStart();
            weaponObjTween.ResetFactor();
            weaponObjTween.Play(true);
            weaponObj.SetActive(true);
            loadingCircle.Hide();

            GunLevels gunLevels = GunDataResources.GetGun(weaponName);
            weaponInfos.SetPrice(weaponName, Mathf.RoundToInt(gunLevels.origianlData.upgradeCash.Value), Mathf.RoundToInt(gunLevels.origianlData.upgradeGold.Value));

            int levelMax = 5;
            ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
            GunAccessory gunAccBase = gunLevels.GetTotalAccessory(gunData.levels);
            GunAccessory gunAccFull = gunLevels.GetTotalAccessory(new int[] { levelMax, levelMax, levelMax, levelMax, levelMax, levelMax });
            weaponProps.SetProps(weaponName, gunAccBase, gunAccFull);
        }
        else
        {
            loader.ReleaseAndDestroyWeapon();
        }
    }

    void DownloadRoutine(MenuWeaponLoader loader, float progress)
    {
        // Progress from a loader whose gun is no longer selected is ignored.
        if (loader.weaponName.Equals(weaponName))
        {
            loadingCircle.Show();
            loadingCircle.SetPercent(progress);
        }
    }

    public override void Show()
    {
        base.Show();
        // Touch is off while the panel fades from alpha 0 to 1; ShowEnd then reports through
        // showEndDelegate.
        Menu.SetTouchable(false);
        gameObject.SetActive(true);
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.Play(true);
        weaponProps.ResetProp();
        // ResetProp zeroes the bars before ShowWeapon, so old values do not show while the new gun
        // loads.
        ShowWeapon();
        Menu.INSTANCE.mCameraController.ShowCameraGun2();
    }

    public virtual void Show(string name)
    {
        // Sets displayMenuTag itself instead of calling base.Show, then shows the named gun rather
        // than the first in weaponArray.
        displayMenuTag = MTag;
        Menu.SetTouchable(false);
        gameObject.SetActive(true);
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.Play(true);
        weaponProps.ResetProp();
        ShowWeapon(name);
        Menu.INSTANCE.mCameraController.ShowCameraGun2();
    }

    public override void Hide()
    {
        // The fade starts from the current alpha, so hiding during the show fade does not jump to
        // full opacity.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.Play(true);
        // The model goes at once; the panel is deactivated in HideEnd after the fade.
        HideWeapon();
    }

    public override void BackClick()
    {
        Menu.INSTANCE.mArsenalWeapon.Hide();
        // Returns to the menu recorded in preMenuTag; any other tag falls back to the arsenal
        // screen.
        if (Menu.INSTANCE.preMenuTag == MenuFirstpage.MTag)
        {
            Menu.INSTANCE.mFirstpage.Show();
            Menu.INSTANCE.mBottomBar.bFirstpage.Show();
        }
        else if (Menu.INSTANCE.preMenuTag == MenuUpgrade.MTag)
        {
            Menu.INSTANCE.mUpgrade.Show();
            Menu.INSTANCE.mBg.Show();
            Menu.INSTANCE.mBottomBar.bUpgrade.Show();
            Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show();
        }
        else if (Menu.INSTANCE.preMenuTag == MenuMission.MTag)
        {
            Menu.INSTANCE.mMission.Show();
            Menu.INSTANCE.mBottomBar.Hide();
        }
        else if (Menu.INSTANCE.preMenuTag == MenuMain.MTag)
        {
            Menu.INSTANCE.mMain.Show();
            Menu.INSTANCE.mBottomBar.bMain.Show();
            Menu.INSTANCE.mCameraController.ShowCameraScene();
        }
        else
        {
            Menu.INSTANCE.mArsenal.Show();
            Menu.INSTANCE.mBg.Show();
            Menu.INSTANCE.mBottomBar.bArsenal.Show();
        }
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Hide();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Hide();
    }

    public override int TAG
    {
        get
        {
            return MTag;
        }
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
        if (hideEndDelegate != null)
        {
            hideEndDelegate(this);
        }
    }

    void Update()
    {
        // Escape acts only when touch is on, no tutorial is running and this menu is current. An
        // open message box is closed first instead of leaving the menu.
        if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
        {
            if (MessageBox.INSTANCE.rootObj.activeSelf)
            {
                MessageBox.INSTANCE.BackClick();
            }
            else
            {
                BackClick();
                AudioManager.INSTANCE.Play("UI/back");
            }
        }
    }
}
