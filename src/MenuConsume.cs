/*
 * Shows a time-limited gem-spending event. Refresh rebuilds one ProgressRewardItem row per event
 * step, comparing the gems spent between the event's start and end times with each step's
 * threshold. It also fills in the date range and the total. SetData must run before Show: it
 * stores the progress record, looks up the step data by notice id, and attaches countdown
 * handlers. Those handlers update the remaining-time label and close the panel when the event
 * ends. Reward marks a step as claimed, saves, redraws that row and notifies the activity object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MenuConsume : MenuAbs {
  public const int MTag = 1124;

  public NoticeProgressData progressData;
  public NoticeData_Steps progressStepData;

  public UIPanel panel;
  public TweenUIPanels panelTweener;
  public TweenScale scaleTweener;
  public GameObject progressPrefab;
  public UILabel labelRemainTime;
  public UIGrid progressGrid;
  public UILabel labelCurrentAmount;
  public UILabel labelNotice;
  public override int TAG { get { return MTag; } }

  /// <summary>
  /// 宝石消费文字
  /// </summary>
  public const string notice = "活动时间：{0}至{1}";

  /// <summary>
  /// Seconds left until a second grid layout. Update counts it down, and each Refresh resets it to
  /// 0.5 before the step-data check.
  /// </summary>
  private float repositionCount = 0;

  public List<ProgressRewardItem> list = new List<ProgressRewardItem>();

  void Awake() {
  }

  float lastRefreshTime = -1;
  public void Refresh() {

    #region 进度条
    // Rows from the previous Refresh are destroyed from the end, so each Show starts with a fresh
    // list.
    int count = list.Count;
    for (int i = count - 1; i >= 0; i--) {
      Destroy(list[i].gameObject);
    }

    list.Clear();

    repositionCount = 0.5f;
    if (progressStepData == null) return;

    count = progressStepData.value.Length;
    // The total gems spent within the event window. Every row measures its own threshold against
    // this one value.
    float amount = MoneyRecords.INSTANCE.GetGemAmount(progressData.startTime, progressData.endTime);

    for (int i = 0; i < count; i++) {
      ProgressRewardItem item = (Instantiate(progressPrefab) as GameObject).GetComponent<ProgressRewardItem>();

      // Step thresholds are stored as strings and parsed here. recieved holds one flag per step in
      // step order, non-zero once claimed.
      item.SetData(i, amount, float.Parse(progressStepData.value[i].Amount), progressStepData.value[i].Reward, progressData.recieved[i] != 0);

      item.gameObject.SetActive(true);

      // Each clone takes the template's parent and local transform, so it sits in the same grid as
      // the template.
      item.transform.parent = progressPrefab.transform.parent;
      item.transform.localPosition = progressPrefab.transform.localPosition;
      item.transform.localScale = progressPrefab.transform.localScale;
      item.transform.localRotation = progressPrefab.transform.localRotation;
      list.Add(item);
    }
    // Asks the grid to lay out the new rows now; Update repeats this once the countdown runs out.
    progressGrid.repositionNow = true;
    // The start and end times are numeric strings, parsed to long, converted to dates and written
    // into the two placeholders of notice.
    labelNotice.text = string.Format(notice, NoticeDatas.GetApplicationDate(long.Parse(progressData.startTime)).ToString("yyyy.MM.dd HH:mm"), NoticeDatas.GetApplicationDate(long.Parse(progressData.endTime)).ToString("yyyy.MM.dd HH:mm"));
    #endregion

    labelCurrentAmount.text = amount + "g";
  }

  void Reset() {
  }

  public void Reward(int index) {
    MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, progressStepData.value[index].Reward);

    // Setting the flag before saving makes the claim persist. The row is then redrawn with it, so
    // the claim button gives way to the claimed marker.
    progressData.recieved[index] = 1;
    NoticeProgressDatas.INSTANCE.Save();

    //刷新界面
    float amount = MoneyRecords.INSTANCE.GetGemAmount(progressData.startTime, progressData.endTime);
    list[index].SetData(index, amount, float.Parse(progressStepData.value[index].Amount), progressStepData.value[index].Reward, progressData.recieved[index] != 0);
    act.HaveNew();
  }

  ChinaAct act;
  TickCounter counter;
  public bool SetData(NoticeProgressData fData,ChinaAct fact) {
    act = fact;
    progressData = fData;
    progressStepData = (NoticeData_Steps)NoticeDatas.msgObjectDict[fData.noticeID];

    if (progressData != null && fData != null) {
      // Looks up the countdown by the notice id as a string key; Hide removes the handlers again.
      counter = TickCounter.map[progressData.noticeID + ""];
      counter.TickAction += TickAction;
      counter.EndAction += this.EndAction;
    }
    return progressData != null && progressStepData != null;
  }

  Color grey = new Color(0.7f, 0.7f, 0.7f);
  void TickAction(int t, string s) {
    labelRemainTime.text = s;
    // More than 600 remaining gives grey text and 600 or less gives red, so 601 is grey and 600 is
    // red.
    if (t>600) {
      labelRemainTime.color = grey;
    } else {
      labelRemainTime.color = Color.red;
    }

  }
  void EndAction(string s) {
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
