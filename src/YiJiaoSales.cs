/*
 * Popup for one fixed package chosen by packageIndex. Show looks up its data, saves the previous
 * menu tag, plays fade and scale tweens and fills in the title, price, icon and reward text.
 * Escape, close and back all lead to Hide, which restores the saved tag. Buying closes the popup
 * and purchases the same package index, refreshing the mission side bar on success.
 */
using UnityEngine;
using System.Collections.Generic;

public class YiJiaoSales : MenuAbs {
    public const int MTag = 2103;
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    /// <summary>
    /// Show uses this index for the data lookup and BuyClick for the purchase, rather than
    /// data.packageIndex.
    /// </summary>
    public int packageIndex = 1;

    public UISprite iconSprite;

    public UILabel title;
    public UILabel reward;
    public UILabel price;

    public PackageData data;

    /// <summary>
    /// Refresh registers the title here so HideEnd can turn it off.
    /// </summary>
    private List<GameObject> restoreObjects = new List<GameObject>();

    private int lastPre;

    public override int TAG {
        get { return MTag; }
    }
    private void Update () {
        // Escape counts as back only when input is allowed, outside the tutorial, and while this
        // menu is current; an open message box takes it first.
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
    }

    private void Refresh () {
        restoreObjects.Clear ();
        restoreObjects.Add (title.gameObject);
        title.gameObject.SetActive (true);
        title.text = data.name;
        price.text = data.price + "";
        // Unlike the other package popups, the sprite name is set on the current atlas without
        // searching an atlas list.
        iconSprite.spriteName = "menu_package_" + data.packageIndex;
        iconSprite.MakePixelPerfect ();
        reward.text = CommonTools.ConvertRewardString (data.rewardString);
    }

    public override void Show () {
        base.Show ();
        lastPre = Menu.INSTANCE.preMenuTag;
        // Data is fetched on every Show, so a change to packageIndex takes effect at the next
        // opening.
        data = PackageDatas.GetDataByIndex (packageIndex);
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
        // Fades from the current alpha and restores the menu tag saved in Show.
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
        // Skipped when another menu became current during the tween.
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
        // The popup closes before the purchase starts; on success the callback only refreshes the
        // side bar.
        Hide ();

        IabController.purchaseSuccessAct = delegate {
            Menu.INSTANCE.mMission.leftbar.Refresh();
        };
        IabController.saleAmount = 0;
        IabController.Purchase ("package", packageIndex);
    }
}
