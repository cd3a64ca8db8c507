/*
 * Shows one sale package as a popup menu. Show looks up the package data, plays fade and scale
 * tweens, and fills in the icon, prices, discount, reward text and, for timed packages, a
 * countdown. Update advances that countdown once per interval and closes the menu when the sale
 * ends; isAnimating keeps it from starting a Hide in the middle of a tween. The tween callbacks
 * ShowEnd and HideEnd finish a transition only while this menu's tag is still current. BuyClick
 * installs a purchase-success callback that may equip the bought gun, then starts the purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuPackageSales : MenuAbs {
    public const int MTag = 1010;
    private const float refreshInterval = 1f;
    /// <summary>
    /// Two hours in seconds; when the remaining time is at or below this, the countdown turns red.
    /// </summary>
    private const float warningRemain = 2 * 3600f; //warning min remain seconds

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;
    public UISprite iconSprite;
    public UILabel titleLabel;

    public GameObject priceObject;
    public UILabel origPriceLabel;
    public UILabel nowPriceLabel;
    public UILabel cutOffLabel;

    public UILabel timeLabel;   //00:00:00
    public UISprite timeSprite;
    public UILabel rewardLabel;

    public GameObject logo;
    public GameObject logoWithTime;
    public GameObject levelMax;
    public UISprite buttonSprite;

    public UIAtlas[] atlas;

    /// <summary>
    /// Objects that Refresh turned on for this showing; HideEnd turns them off again, and each
    /// Refresh clears the list before refilling it.
    /// </summary>
    private List<GameObject> restoreObjects = new List<GameObject>();

    //currents
    public static bool showPack = false;
    public static bool mustShowPack = false; 
    /// <summary>
    /// Set by Show(int) or the _index setter, and turned into package data when Show() runs.
    /// </summary>
    private int index; //private field,only accessed by property
    private PackageData currentData;
    /// <summary>
    /// True from Show or Hide until the matching tween callback; while it is set, RefreshTimer does
    /// not start another Hide.
    /// </summary>
    private bool isAnimating = false;

    /// <summary>
    /// Runs once after the next completed hide, then is cleared.
    /// </summary>
    public static System.Action hideEndAction = null;

    private int lastPre;

    /// <summary>
    /// Starts at 0.5, so the first Update-driven countdown refresh comes half an interval in; it is
    /// not reset between showings.
    /// </summary>
    private float timer = 0.5f;

    public override int TAG {
        get { return MTag; }
    }

    public int _index {
        set { index = value; }
    }

    /// <summary>
    /// return -1 if not found
    /// </summary>
    /// <param name="fpackageIndex"></param>
    public static int GetIndexOfPackage (int fpackageIndex) {
        // Linear search of Constants.packageIndex for the first match. For example, with entries
        // {5, 7, 9}, an argument of 7 returns 1.
        int count = Constants.packageIndex.Length;
        for (int i = 0; i < count; i++) {
            if (Constants.packageIndex [i] == fpackageIndex) {
                return i;
            }
        }
        return -1;
    }

    public static void  GetWhiteBlackState () {
        // The server answer is compared with the literal "0": "0" sets the flag and any other
        // answer clears it. The flag is then copied onto every package marked isWhiteBlackPack,
        // and other packages are left untouched.
        ActivityMessage.INSTANCE.SendGetRequest ("BLACK_WHITE_PACKAGE", null, (string result) => {
            if (result.Equals("0")) {
                PackageDatas.isNowBlack = true;
            } else {
                PackageDatas.isNowBlack = false;
            }

            foreach (PackageData data in PackageDatas.alllist) {
                if (data.isWhiteBlackPack) {
                    data.isBlack = PackageDatas.isNowBlack;
                }
            }
        }, null, null);

    }

    public void BlackRefresh () {
        // Fills the menu normally, then overrides that result by hiding the price block and
        // swapping the button sprite, so it must run after Refresh.
        Refresh ();
        priceObject.SetActive (false);
        buttonSprite.spriteName = "menu_button_get_long";
    }

    public void Refresh () {
        titleLabel.gameObject.SetActive (true);

        string spriteName = string.Empty;
        // Fully maxed packages use a separate icon whose name ends in _AllMax.
        if (currentData.isAllMax) {
            spriteName = "menu_package_" + currentData.packageIndex + "_AllMax";
        } else {
            spriteName = "menu_package_" + currentData.packageIndex;
        }

        // Uses the first assigned atlas that contains the sprite; if no atlas does, the icon keeps
        // its previous sprite.
        ChooseAtlas (atlas, iconSprite, spriteName);
        buttonSprite.spriteName = "menu_button_buy_long";
        iconSprite.MakePixelPerfect ();

        priceObject.SetActive (true); 
        origPriceLabel.text = "原价 " + "" + currentData.originPrice + " " + "元";
        nowPriceLabel.text = "现价 " + "" + currentData.price + " " + "元";

        // The discount is formatted with two decimals, parsed back and multiplied by ten. For
        // example, cutOff 0.75 gives "0.75", which is shown as 7.5 followed by the suffix.
        cutOffLabel.text = (float.Parse (Constants.FormatFloat (currentData.cutOff,false,2)) * 10) + " " + "折";
        levelMax.SetActive (currentData.isAllMax);

        //rewards
        string rewardString = CommonTools.ConvertRewardString (currentData.rewardString);
        // The converted reward text is split into lines so each line can be mapped to a display
        // name and joined again. For maxed packages the first line gets two trailing spaces, and
        // no newline is added after the last line.
        string[] splits = rewardString.Split (new char[]{ '\n' });
        int count = splits.Length;
        string result = string.Empty;
        for (int i = 0; i < count; i++) {
            string single = splits [i];
            result += ProfileGunData.GetGunChineseName (single);
            if(currentData.isAllMax && i==0){
                result += "  ";
            }
            if (i < count - 1) {
                result += "\n";
            }
        }
        rewardLabel.text = result;

        titleLabel.text = currentData.name;

        //timer
        if (currentData.isAreaGun) {
            restoreObjects.Clear ();
            restoreObjects.Add (timeLabel.gameObject);
            restoreObjects.Add (timeSprite.gameObject);
            timeSprite.gameObject.SetActive (true);
            timeLabel.gameObject.SetActive (true);
            logoWithTime.SetActive (true);
            logo.SetActive (false);
            RefreshTimer ();
        } else {
            restoreObjects.Clear ();
            timeSprite.gameObject.SetActive (false);
            timeLabel.gameObject.SetActive (false);
            logoWithTime.SetActive (false);
            logo.SetActive (true);
        }

    }

    private void RefreshTimer () {
        // With no active sale there is nothing to count down, so the menu closes unless a tween is
        // running.
        if (SaleControl.current == null) {
            if (!isAnimating) {
                Hide ();
            }
            return;
        }
        // Remaining time is the sale duration minus the seconds since the package start. For
        // example, a duration of 86400 with 80000 s elapsed leaves 6400 s, which is under the
        // two-hour warning and shows red.
        float pass = (float)(NoticeDatas.ApplicationNowTime - SaleControl.packageStartTime).TotalSeconds;
        float remain = SaleControl.current.duration - pass;
        // On expiry the sale is refreshed, the displayed time is clamped to zero, and the menu
        // hides unless it is already animating.
        if (remain <= 0) {
            SaleControl.RefreshSale ();
            remain = 0;
            if (!isAnimating) {
                Hide ();
            }
        }
        timeLabel.text = CommonTools.FormatTime ((int)remain);
        //timer augmentation
        if (remain <= warningRemain) {
            timeLabel.color = Color.red;
        } else {
            timeLabel.color = Color.white;
        }

    }

    private void Update () {
        // Escape acts as back only when input is allowed, outside the tutorial, and while this
        // menu is current; an open message box gets the back press first.
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (Menu.isTouchable && !Constants.isTutorial) {
                if (Menu.INSTANCE.currentMenuTag == MTag) {
                    if (MessageBox.INSTANCE.rootObj.activeSelf) {
                        MessageBox.INSTANCE.BackClick ();
                    } else {
                        BackClick ();
                    }
                }
            }
        }

        // The countdown uses unscaled time, so it keeps ticking when game time is scaled or
        // paused.
        if (currentData.isAreaGun) {
            timer += Time.unscaledDeltaTime;
            if (timer >= refreshInterval) {
                timer = 0;
                RefreshTimer ();
            }
        }
    }
    
    /// <summary>
    /// Shows the package at the given position of the package list
    /// </summary>
    /// <param name="findex">Index.</param>
    public void Show (int findex) {
        // The position is clamped to 0–2 before the lookup, so -1 shows the first entry and 5
        // shows the third.
        findex = Mathf.Clamp (findex, 0, 2);
        index = Constants.packageIndex [findex];
        Show ();
    }

    public override void Show () {
        // isAnimating blocks timer-driven hides until ShowEnd. The previous menu tag is saved so
        // Hide can restore it, and both pending-show flags are cleared.
        isAnimating = true;
        base.Show ();
        Menu.SetTouchable (false);
        lastPre = Menu.INSTANCE.preMenuTag;
        currentData = PackageDatas.GetDataByIndex (index);
        showPack = false;
        mustShowPack = false;
        gameObject.SetActive (true);

        // Update is re-enabled here because HideEnd disables the component.
        enabled = true;
        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart ();
        panelTweener.ResetFactor ();
        panelTweener.duration = 0.2f;
        // The tweener calls ShowEnd by name on this object when the fade-in ends.
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play (true);

        scaleTweener.ResetStart ();
        scaleTweener.ResetFactor ();
        scaleTweener.duration = 0.35f;
        scaleTweener.dampShakTimes = 1.1f;
        scaleTweener.Play (true);

        // Packages whose isBlack flag is set use BlackRefresh; all others use the normal Refresh.
        if(currentData.isBlack){
            BlackRefresh ();
        }else{
            Refresh ();
        }
    }

    public override void Hide () {
        isAnimating = true;
        // Fades from the current alpha, so a hide that interrupts the fade-in continues from where
        // it is. The menu tag goes back to the one saved in Show.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart ();
        panelTweener.ResetFactor ();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play (true);

        Menu.INSTANCE.currentMenuTag = lastPre;
        Menu.INSTANCE.ReverseTag ();
    }

    public void ShowEnd () {
        // Ignored if another menu became current during the tween.
        if (MenuAbs.CurrentTag != TAG)
            return;
        isAnimating = false;
        if (showEndDelegate != null) {
            showEndDelegate (this);
        }
    }

    public void HideEnd () {
        if (MenuAbs.CurrentTag != TAG)
            return;
        isAnimating = false;
        gameObject.SetActive (false);
        enabled = false;
        // Turns off the objects this showing activated, so the next Refresh starts from a hidden
        // countdown.
        foreach (var obj in restoreObjects) {
            obj.SetActive (false);
        }

        // The action runs once and is cleared, so it does not fire again on a later hide.
        if (hideEndAction != null) {
            hideEndAction ();
            hideEndAction = null;
        }
    }

    public void CloseClick () {
        if (MenuAbs.CurrentTag != TAG)
            return;
        Hide ();
        AudioManager.INSTANCE.Play ("UI/button2");
    }

    public override void BackClick () {
        if (MenuAbs.CurrentTag != TAG)
            return;
        CloseClick ();
    }

    public void BuyClick () {
        if (MenuAbs.CurrentTag != TAG)
            return;

        // The callback is installed before the purchase starts. It reads currentData when it runs,
        // so it acts on whichever package is current at that moment.
        IabController.purchaseSuccessAct =
            delegate() {
                if (currentData != null && currentData.gunType != null && !currentData.gunType.Equals (string.Empty)) {
                    // Only the first name in the comma-separated list is equipped. It goes into
                    // slot 1 if that slot is empty, otherwise into slot 2 if that is empty; if
                    // both are filled it replaces slot 1.
                    string[] weapinNames = currentData.gunType.Split (",".ToCharArray (), StringSplitOptions.RemoveEmptyEntries);
                    int gunIndex = 0; //left
                    if (Profile.Gun1Name.Equals (string.Empty)) {
                        gunIndex = 0;
                    } else if (Profile.Gun2Name.Equals (string.Empty)) {
                        gunIndex = 1;
                    }
                    if (gunIndex == 0) {
                        Profile.Gun1Name = weapinNames [0];
                    } else {
                        Profile.Gun2Name = weapinNames [0];
                    }
                    Profile.UpdateEqiupment ();

                    // If the gun still needs assets, a message box is shown instead of refreshing
                    // the menus.
                    if (MessageBoxDownloadAssets.IsNeedDownload (currentData.gunType)) {
                        MessageBox.INSTANCE.ShowWithMsg (171, 0, 0, 0, currentData.gunType);
                    } else {
                        Menu.INSTANCE.RefreshAll ();
                    }
                } else {
                    Menu.INSTANCE.RefreshAll ();
                }
            };
        IabController.saleAmount = 0f;
        IabController.Purchase ("package", currentData.packageIndex);
        AudioManager.INSTANCE.Play ("UI/button2");
    }

    public static void ChooseAtlas (UIAtlas[] atlases, UISprite uiSprite, string iconName) {
        // Stops at the first atlas, in array order, whose sprite list holds the exact name. Null
        // entries are skipped, and if nothing matches the sprite is left unchanged.
        int count = atlases.Length;
        bool haveSprite = false;
        UIAtlas chooseAtlas = null; 
        for (int i = 0; i < count; i++) {
            UIAtlas atlasitem = atlases [i];
            if (atlasitem == null) {
                continue;
            }
            List<UIAtlas.Sprite> spritelist = atlasitem.spriteList;
            foreach (var sp in spritelist) {
                if (sp.name.Equals (iconName)) {
                    haveSprite = true;
                    chooseAtlas = atlasitem;
                    break;
                }
            }
            if (haveSprite) {
                break;
            }
        }
        if (haveSprite) {
            uiSprite.atlas = chooseAtlas;
            uiSprite.spriteName = iconName;
        }
    }
}
