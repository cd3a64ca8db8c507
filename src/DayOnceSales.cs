/*
 * Shows one purchasable package as a popup. Show reads the package at a fixed index, fills the
 * title, price and reward labels, and fades and scales the panel in. Hide fades it out and
 * restores the menu tag that was previous when it opened. The tweener calls ShowEnd or HideEnd by
 * name on this object when each fade finishes. Buying closes the popup, then passes the package
 * index to the in-app purchase controller with a success callback that refreshes missions. Every
 * click and end handler returns early unless this popup's tag is current.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayOnceSales : MenuAbs {

  public const int MTag = 2102;
  public override int TAG { get { return MTag; } }

  public UIPanel panel;
  public TweenUIPanel panelTweener;
  public TweenScale scaleTweener;

  public UISprite iconSprite;
  public UILabel title;
  public UILabel reward;
  public UILabel price;

  public PackageData data;
  /// <summary>
  /// A fixed package slot, read by both Show and BuyClick, so the package shown is the one
  /// purchased.
  /// </summary>
  private int packageIndex = PackageDatas.DayOnceIndex;

  /// <summary>
  /// The menu tag that was previous when Show ran; Hide writes it back as the current tag before
  /// ReverseTag.
  /// </summary>
  private int lastPre;

  /// <summary>
  /// Objects that Refresh turned on. HideEnd turns them off again and re-enables the icon, undoing
  /// Refresh's swap.
  /// </summary>
  List<GameObject> restoreObjects = new List<GameObject>();

  void Update() {
    // Escape closes an open message box first, and closes this popup only when no box is showing.
    if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag==MTag) {
      if (MessageBox.INSTANCE.rootObj.activeSelf) {
        MessageBox.INSTANCE.BackClick();
      } else {
        this.BackClick();
      }
    }
  }

  void Refresh() {
    iconSprite.gameObject.SetActive(false);
    restoreObjects.Clear();

    restoreObjects.Add(title.gameObject);
    title.gameObject.SetActive(true);
    title.text = data.name;
    price.text = data.price + "";
    reward.text = CommonTools.ConvertRewardString(data.rewardString);
  }

  public override void Show() {
    base.Show();
    lastPre = Menu.INSTANCE.preMenuTag;
    data = PackageDatas.GetDataByIndex(packageIndex);
    Menu.SetTouchable(false);
    this.gameObject.SetActive(true);
    this.enabled = true;
    panelTweener.from = 0;
    panelTweener.to = 1;
    panelTweener.ResetStart();
    panelTweener.ResetFactor();
    panelTweener.duration = 0.2f;
    panelTweener.callWhenFinished = "ShowEnd";
    panelTweener.eventReceiver = gameObject;
    panelTweener.Play(true);
    scaleTweener.ResetStart();
    scaleTweener.ResetFactor();
    scaleTweener.duration = 0.35f;
    scaleTweener.dampShakTimes = 1.1f;
    scaleTweener.Play(true);
    Refresh();
  }


  public override void Hide() {
    panelTweener.from = panel.alpha;
    panelTweener.to = 0;
    panelTweener.ResetStart();
    panelTweener.ResetFactor();
    panelTweener.duration = 0.15f;
    panelTweener.callWhenFinished = "HideEnd";
    panelTweener.eventReceiver = gameObject;
    panelTweener.Play(true);
    Menu.INSTANCE.currentMenuTag = lastPre;
    Menu.INSTANCE.ReverseTag();
  }

  public void ShowEnd() {
    if (MenuAbs.CurrentTag != TAG) return;
    if (showEndDelegate != null) showEndDelegate(this);
  }

  public void HideEnd() {
    if (MenuAbs.CurrentTag != TAG) return;
    gameObject.SetActive(false);
    this.enabled = false;
    foreach (GameObject obj in restoreObjects) {
      obj.SetActive(false);
    }
    iconSprite.gameObject.SetActive(true);
  }

  public void CloseClick() {
    if (MenuAbs.CurrentTag != TAG) return;
    Hide();
    AudioManager.INSTANCE.Play("UI/button2");
  }
  public override void BackClick() {
    if (MenuAbs.CurrentTag != TAG) return;
    this.CloseClick();
  }

  public void BuyClick() {
    if (MenuAbs.CurrentTag != TAG) return;
    AudioManager.INSTANCE.Play("UI/button2");
    Hide();

    IabController.purchaseSuccessAct = () => {
      Menu.INSTANCE.mMission.RefreshAll();
    };
    IabController.saleAmount = 0;
    IabController.Purchase("package", packageIndex);

  }
}
