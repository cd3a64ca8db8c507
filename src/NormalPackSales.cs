/*
 * Popup for a regular sale package whose data is assigned from outside before Show. Show saves the
 * previous menu tag, plays fade and scale tweens and fills in the labels. For festival-dependent
 * packages, Update recomputes the countdown about once a second and hides the menu when time runs
 * out, running a one-shot action. Buying may hide the popup first, then starts the purchase with a
 * success callback that refreshes the sale data and the mission side bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalPackSales : MenuAbs {
    public const int MTag = 2104;
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UISprite iconSprite;
    public UILabel title;
    public UILabel rewardLabel;
    public GameObject priceObject;
    public UILabel origPriceLabel;
    public UILabel nowPriceLabel;
    public UILabel cutOffLabel;
    public UILabel timeLabel;   //00:00:00
    public UISprite timeSprite;
    public UISprite buttonSprite;

    public UIAtlas[] atlas;

    public GameObject logo;
    public GameObject logoWithTime;
    public GameObject levelMax;

    /// <summary>
    /// Not assigned anywhere in this class; it must be set before Show, because Refresh and Update
    /// read it.
    /// </summary>
    public PackageData currentData;

    /// <summary>
    /// Runs once when the countdown expires or the data is missing, then is cleared.
    /// </summary>
    public static System.Action autoHideAct = null;

    /// <summary>
    /// Objects Refresh turns on; HideEnd turns them off again.
    /// </summary>
    private List<GameObject> restoreObjects = new List<GameObject>();
    public Vector3 wordPosition;
    private Vector3 savedWordPosition;

    private int lastPre;

    public override int TAG {
        get { return MTag; }
    }

    /// <summary>
    /// Starting at -1 makes the first Update after startup refresh the time immediately.
    /// </summary>
    private float lastRefreshTime = -1;

    private void Refresh () {
        restoreObjects.Clear ();
        restoreObjects.Add (timeLabel.gameObject);
        restoreObjects.Add (timeSprite.gameObject);
        restoreObjects.Add (title.gameObject);

        // Only festival packages show the countdown, but every package uses the logo variant with
        // time.
        if (currentData.dependOnFestival) {
            timeLabel.gameObject.SetActive (true);
            timeSprite.gameObject.SetActive (true);
        }
        title.gameObject.SetActive (true);
        title.text = currentData.name;


        logo.SetActive (false);
        logoWithTime.SetActive (true);
        levelMax.SetActive (false);

        MenuPackageSales.ChooseAtlas (atlas,iconSprite,"menu_package_" + currentData.packageIndex);
        iconSprite.MakePixelPerfect();

        rewardLabel.text = CommonTools.ConvertRewardString (currentData.rewardString);

        priceObject.gameObject.SetActive (true);
        origPriceLabel.text = "原价 "+""+currentData.originPrice + " " + "元";
        nowPriceLabel.text = "现价 " + "" + currentData.price + " " + "元";

        // Same discount display as the package menu; for example, cutOff formatted as "0.80" shows
        // 8.
        cutOffLabel.text = (float.Parse(Constants.FormatFloat (currentData.cutOff,false,2)) * 10) + " " + "折";
        buttonSprite.spriteName = "menu_button_buy_long";
        if (currentData.dependOnFestival) {
            RefreshTime ();
        }
    }

    private void Update () {

        if (Input.GetKeyDown (KeyCode.Escape)) {//Android & PC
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

        if (currentData.dependOnFestival) {
            // Throttles refreshes to one per second of real time; Mathf.Abs also triggers a
            // refresh if the clock reads earlier than the stored time.
            if (Mathf.Abs (Time.realtimeSinceStartup - lastRefreshTime) >= 1) {
                lastRefreshTime = Time.realtimeSinceStartup;
                RefreshTime ();
            }
        }
    }

    private void RefreshTime () {
        if (currentData != null) {

            if (!currentData.haveDuration)
                return;

            // Elapsed time is clamped at zero, so a start time in the future counts as nothing
            // elapsed. For example, a duration of 3600 with 4000 s elapsed gives -400, which hides
            // the menu and displays 0.
            int pass = (int)(NoticeDatas.ApplicationNowTime - currentData.startDateValue).TotalSeconds;
            pass = Mathf.Max(0,pass);
            int remain = (int)currentData.duration - pass;
            if (remain <= 0) {
                Hide ();
                // Stopped so the next refresh does not hide it again while it fades out.
                enabled = false;
                if (autoHideAct != null) {
                    autoHideAct ();
                    autoHideAct = null;
                }
            }
            timeLabel.text = CommonTools.FormatTime (Mathf.Max (0, remain));
        } else {
            // Without data there is nothing to count down, so the menu closes and the one-shot
            // action runs.
            Hide ();
            if (autoHideAct != null) {
                autoHideAct ();
                autoHideAct = null;
            }
        }
    }

    public override void Show () {
        base.Show ();
        // Saves the tag that Hide will restore, and re-enables Update, which HideEnd turns off.
        lastPre = Menu.INSTANCE.preMenuTag;
        Menu.SetTouchable (false);
        gameObject.SetActive (true);

        enabled = true;
        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart ();
        panelTweener.ResetFactor ();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play (true);

        scaleTweener.ResetStart ();
        scaleTweener.ResetFactor ();
        scaleTweener.duration = 0.35f;
        scaleTweener.dampShakTimes = 1.1f;
        scaleTweener.Play (true);

        Refresh ();
    }

    public override void Hide () {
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
        // Tween callbacks are ignored once another menu is current.
        if (MenuAbs.CurrentTag != TAG)
            return;
        if (showEndDelegate != null) {
            showEndDelegate (this);
        }
    }

    public void HideEnd () {
        if (MenuAbs.CurrentTag != TAG)
            return;
        gameObject.SetActive (false);
        enabled = false;
        foreach (var obj in restoreObjects) {
            obj.SetActive (false);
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

        AudioManager.INSTANCE.Play ("UI/button2");

        // Single-purchase packages close before the purchase starts; multi-buy packages stay open.
        if (!currentData.multiBuy) {
            Hide ();
        }

        // Installed before the purchase starts, replacing any earlier success callback.
        IabController.purchaseSuccessAct = delegate {
            Profile.SetSaleData();
            Menu.INSTANCE.mMission.leftbar.Refresh();
        };
        IabController.saleAmount = 0;
        IabController.Purchase ("package", currentData.packageIndex);
    }
}
