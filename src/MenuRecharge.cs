/*
 * Shows a time-limited recharge event. One row per reward step shows the money recharged between
 * the event's start and end times against that step's threshold. Labels show the event window and
 * the total in yuan. SetData has to be called before Show: it keeps the progress record and
 * activity object, finds the step data by notice id, and hooks the countdown. The countdown makes
 * the remaining-time label tick and closes the panel when the event ends. Reward sets the step's
 * claimed flag, saves all progress records and redraws only that row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MenuRecharge : MenuAbs {
  public const int MTag = 1123;

  public NoticeProgressData rechargeData;
  public NoticeData_Steps rechargeItemData;

  public UIPanel panel;
  public TweenUIPanels panelTweener;
  public TweenScale scaleTweener;
  public GameObject progressPrefab;
  public UILabel labelRemainTime;
  public UIGrid progressGrid;
  public UILabel labelCurrentAmount;
  public UILabel labelTime;
  public override int TAG { get { return MTag; } }

  /// <summary>
  /// Countdown in seconds to a delayed second grid layout, which Update runs once it reaches zero.
  /// </summary>
  private float repositionCount = 0;

  public List<ProgressRewardItem> list = new List<ProgressRewardItem>();

  void Awake() {
  }

  float lastRefreshTime = -1;
  public void Refresh() {

    #region 进度条
    int count = list.Count;
    // Old rows are destroyed before the null check, so a panel with no step data shows an empty
    // grid.
    for (int i = count - 1; i >= 0; i--) {
      Destroy(list[i].gameObject);
    }

    list.Clear();
    if (rechargeItemData == null) return;

    count = rechargeItemData.value.Length;
    // The recharged total within the event window, shared by every row.
    float amount = MoneyRecords.INSTANCE.GetRMBAmount(rechargeData.startTime, rechargeData.endTime);

    for (int i = 0; i < count; i++) {
      ProgressRewardItem item = (Instantiate(progressPrefab) as GameObject).GetComponent<ProgressRewardItem>();

      // Each threshold string is parsed to a float. A step counts as claimed when its recieved
      // entry is non-zero.
      item.SetData(i, amount, float.Parse(rechargeItemData.value[i].Amount), rechargeItemData.value[i].Reward, rechargeData.recieved[i] != 0);

      item.gameObject.SetActive(true);

      // New rows copy the template's parent and local transform, leaving placement to the grid.
      item.transform.parent = progressPrefab.transform.parent;
      item.transform.localPosition = progressPrefab.transform.localPosition;
      item.transform.localScale = progressPrefab.transform.localScale;
      item.transform.localRotation = progressPrefab.transform.localRotation;
      list.Add(item);
    }
    progressGrid.repositionNow = true;
    // The delayed layout is armed only after rows are built, so an early return leaves the
    // previous countdown value.
    repositionCount = 0.5f;
    #endregion

    //刷新显示时间
    labelTime.text = NoticeDatas.GetApplicationDate(long.Parse(rechargeData.startTime)).ToString("yyyy.MM.dd HH:mm") + "-" + NoticeDatas.GetApplicationDate(long.Parse(rechargeData.endTime)).ToString("yyyy.MM.dd HH:mm");

    // The total is a number followed by the yuan suffix, so 30 becomes 30元.
    labelCurrentAmount.text = amount + "元";
  }

  void Reset() {
  }

  public void Reward(int index) {
    MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, rechargeItemData.value[index].Reward);

    // The flag is set before Save so the claim persists. The redraw then replaces the claim button
    // with the claimed marker for this row only.
    rechargeData.recieved[index] = 1;
    NoticeProgressDatas.INSTANCE.Save();

    //刷新界面
    float amount = MoneyRecords.INSTANCE.GetRMBAmount(rechargeData.startTime, rechargeData.endTime);
    list[index].SetData(index, amount, float.Parse(rechargeItemData.value[index].Amount), rechargeItemData.value[index].Reward, rechargeData.recieved[index] != 0);

    act.HaveNew();
  }

  ChinaAct act;
  TickCounter counter;
  /// <summary>
  /// Returns false when the notice id has no step data; countdown handlers are added here and
  /// removed by Hide.
  /// </summary>
  public bool SetData(NoticeProgressData fData,ChinaAct fact) {
    act = fact;
    rechargeData = fData;
    rechargeItemData = (NoticeData_Steps)NoticeDatas.msgObjectDict[fData.noticeID];

    if (rechargeData != null && fData != null) {
      counter = TickCounter.map[rechargeData.noticeID + ""];
      counter.TickAction += TickAction;
      counter.EndAction += this.EndAction;
    }
    return rechargeData != null && rechargeItemData != null;
  }

  Color grey = new Color(0.7f, 0.7f, 0.7f);
  void TickAction(int t, string s) {
    labelRemainTime.text = s;
    // Above 600 remaining the label is grey; at 600 or below it is red.
    if (t>600) {
      labelRemainTime.color = grey;
    } else {
      labelRemainTime.color = Color.red;
    }

  }
  void EndAction(string s) {
    // Ending the event disables the activity entry before closing the panel.
    act.SetActAvailable(false);
    Hide();
  }

  public override void Show() {
    base.Show();
    Reset();
    Menu.SetTouchable(false);
    this.gameObject.SetActive(true);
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
    scaleTweener.dampShakTimes = 1.5f;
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
    // A closed panel no longer follows the countdown, so the event's end cannot close it again.
    counter.TickAction -= TickAction;
    counter.EndAction -= this.EndAction;

    Menu.INSTANCE.ReverseTag();
  }

  public void CloseClick() {
    Hide();
    AudioManager.INSTANCE.Play("UI/button2");
  }
  public override void BackClick() {
    this.CloseClick();
  }

  public void ShowEnd() {
    if (showEndDelegate != null) showEndDelegate(this);
  }

  public void HideEnd() {
    gameObject.SetActive(false);
  }

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag==MTag) {
      if (MessageBox.INSTANCE.rootObj.activeSelf) {
        MessageBox.INSTANCE.BackClick();
      } else {
        this.BackClick();
      }
    }
    if (repositionCount > 0) {
      repositionCount -= Time.deltaTime;
      if (repositionCount <= 0) {
        progressGrid.repositionNow = true;
      }
    }
  }
}
