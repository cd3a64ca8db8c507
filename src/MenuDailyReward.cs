/*
 * Shows a seven-day reward strip, marks the days already claimed, and either lights today's cell
 * with a claim button or counts down to the next claim. Show fades and scales the panel in, then
 * calls ResetItems to build and fill the cells. RewardClick sends a server request, and only its
 * success callback grants the reward through RewardItem, which resets the stored reward data and
 * redraws the strip. Update handles Escape and refreshes the countdown from the state that
 * ResetItems records. HideEnd deactivates the panel and, once per auto-show, opens the main-menu
 * sales.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuDailyReward : MenuAbs
{
    public const int MTag = 1007;

    public static int currentIndex = 6;
    public static bool isDebug = false;

    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;
    public GameObject rewardBtnObj;
    public UILabel remainTimeLabel;
    public UISprite timeLabelSprite;

    public List<MenuDailyRewardItem> items;
    public UIGrid grid;
    public MenuDailyRewardItem sample;
    /// <summary>
    /// isCountDown, remainSecond and startTime are set together in ResetItems, and Update derives
    /// the seconds it displays from all three.
    /// </summary>
    private bool isCountDown;
    private int remainSecond;
    private float startTime;

    public static int VideoAvailableTimes;
    public bool isRewardRecieved = false;

    /// <summary>
    /// HideEnd reads this flag once, clears it and then launches the main-menu sales.
    /// </summary>
    public static bool isAutoShow = false;

    public override int TAG
    {
        get
        {
            return MTag;
        }
    }

    void ResetItems()
    {
        // The cells are built only on the first call, and later calls just refill the existing
        // seven.
        if (items.Count <= 0)
        {
            for (int i = 0; i < 7; i++)
            {
                MenuDailyRewardItem item = (MenuDailyRewardItem)Instantiate(sample, sample.transform.position,
                                                                            sample.transform.rotation);
                // Each copy takes the template's parent and scale so that the grid lays it out
                // beside the others, and its day label runs from 1 to 7.
                item.transform.parent = sample.transform.parent;
                item.transform.localScale = sample.transform.localScale;

                item.gameObject.SetActive(true);

                item.dayLabel.text = i + 1 + "";

                items.Add(item);
            }
            grid.repositionNow = true;
        }

        isCountDown = false;


        // The countdown is measured from this moment, because RemainSeconds is read in the same
        // call.
        startTime = Time.realtimeSinceStartup;

        int rewardCount = DailyRewardData.RewardCount;

        int trueCount = rewardCount;

        // The count is folded into the first three weeks, and subtracting 7 keeps the weekday. For
        // example, 23 becomes 16.
        while (trueCount >= 3 * 7)
            trueCount -= 7;

        int passCount = rewardCount % 7;
        // trueCount and rewardCount share a remainder mod 7, so base0 is the first day of a week
        // (0, 7 or 14). For example, a count of 23 gives passCount 2 and base0 14, so the cells
        // show data 14 to 20 with the first two marked claimed.
        int base0 = trueCount - passCount;

        for (int i = 0; i < 7; i++)
        {
            ProfileDailyRewardData data = ProfileDailyRewardDatas.GetRewardData(base0 + i);
            items[i].SetItem(false, i < passCount, data);
        }

        // When a claim is due, the cell at passCount is redrawn as claimable with the data for
        // trueCount. A count of 23 lights cell 2 with data 16.
        if (DailyRewardData.IsNextDay)
        {
            items[passCount].SetItem(true, false,
                                     ProfileDailyRewardDatas.GetRewardData(trueCount));
            rewardBtnObj.SetActive(true);

            remainTimeLabel.gameObject.SetActive(false);
            timeLabelSprite.gameObject.SetActive(false);
        }
        else
        {
            rewardBtnObj.SetActive(false);

            isCountDown = true;
            remainSecond = DailyRewardData.RemainSeconds;
            remainTimeLabel.gameObject.SetActive(true);
            timeLabelSprite.gameObject.SetActive(true);
        }
    }

    void RewardItem()
    {
        int rewardCount = DailyRewardData.RewardCount;

        int trueCount = rewardCount;

        while (trueCount >= 3 * 7)
            trueCount -= 7;

        // This uses the same fold as ResetItems, so the granted data matches the cell that was
        // lit.
        ProfileDailyRewardData data = ProfileDailyRewardDatas.GetRewardData(trueCount);

        string tips = CommonTools.AddReward(data.ToString(), DailyRewardData.rewardAdd);

        MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, tips);

        // The stored data is reset before the redraw, so ResetItems reads the new count and the
        // new wait.
        DailyRewardData.ResetData();
        ResetItems();

        isRewardRecieved = true;
    }

    void Update()
    {
        // Escape acts only while this menu is on top, touch is enabled and no tutorial runs. An
        // open message box is closed before the menu itself.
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

        if (isCountDown)
        {
            // The remaining time is clamped at zero. For example, 3600 seconds with 4000 elapsed
            // shows 0, and the strip does not refresh on its own.
            int second = Mathf.Max(0, remainSecond - (int)(Time.realtimeSinceStartup - startTime));
            remainTimeLabel.text = "过" + CommonTools.FormatTime(second);
        }
    }

    public override void Show()
    {
        // If another menu is still open, nothing is shown.
        if (!Menu.INSTANCE.isClear())
            return;

        base.Show();

        isRewardRecieved = false;

        Menu.SetTouchable(false);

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
        scaleTweener.dampShakTimes = 1.2f;
        scaleTweener.Play(true);

        ResetItems();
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

        Menu.INSTANCE.ReverseTag();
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
        if (isAutoShow)
        {
            isAutoShow = false;
            MenuMain.LauchMainMenuSales();
        }
    }

    public void CloseClick()
    {
        Hide();
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public override void BackClick()
    {
        CloseClick();
    }

    public void RewardClick()
    {
        AudioManager.INSTANCE.Play("UI/button1");

        // The loader is added before the request and removed in both callbacks.
        // VideoAvailableTimes is set when the request is sent, whatever its result.
        Menu.INSTANCE.mLoadController.AddLoader();
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "i?k=dlyrwd&para=" + Profile.userID + IabController.URLAddString(), RewardPostEnd, RewardPostFailed);
        VideoAvailableTimes = 5;
    }

    private void RewardPostEnd(WebTextRequest textRequest)
    {
        RewardItem();
        Menu.INSTANCE.mLoadController.RemoveLoader();
    }

    private void RewardPostFailed(WebTextRequest textRequest)
    {
        // On failure nothing is granted, and the data and the claim button stay as they were.
        Debug.LogError(textRequest.error);
        Menu.INSTANCE.mLoadController.RemoveLoader();
    }

}
