/*
 * Loads a user's daily reward state from the server in two chained requests, then works out reward
 * timing from it. Load stores both callbacks and fetches the last reward time, reward count and
 * server time into static strings. It then requests an optional bonus string, which is kept only
 * inside its time window. A failed first request calls the failure callback, while the second
 * request always ends in the success callback. The properties parse the stored strings on every
 * read, and ResetData advances the count and moves the last reward time to the server time.
 */
using UnityEngine;
using System;
using LitJson;
using System.Security.Cryptography;

public class DailyRewardData
{
    public static string dailyRewardLastTime = string.Empty;
    public static string dailyRewardCount = string.Empty;
    public static string currTime = string.Empty;
    public static string rewardAdd = string.Empty;
    /// <summary>
    /// These callbacks are static, so a second Load before the first finishes replaces them for
    /// both.
    /// </summary>
    private static System.Action loadEndDelegate;
    private static System.Action loadFailedDelegate;
    
    public static void Load(System.Action loadEnd, System.Action loadFailed)
    {
        loadEndDelegate = loadEnd;
        loadFailedDelegate = loadFailed;
        string url = WebURLUtil.MAIN_SERVER + "q?k=dlyrwd&para=" + Profile.userID + IabController.URLAddString();
        WebTextRequest.Request(url, new System.Action<WebTextRequest>(LoadDataEnd), new System.Action<WebTextRequest>(LoadDataFailed));
    }
    private static void LoadDataEnd(WebTextRequest textRequest)
    {
        string text = textRequest.text.Trim();
        if (!MenuDailyReward.isDebug)
        {
            // A reply that is not JSON or lacks a field fails the load.
            try {
                JsonData jsonData = JsonMapper.ToObject(text);
                dailyRewardLastTime = jsonData["dailyRewardLastTime"].ToString();
                dailyRewardCount = jsonData["dailyRewardCount"].ToString();
                currTime = jsonData["currTime"].ToString();
            } catch (Exception exc) {
                LoadDataFailed(textRequest);
                return;
            }
        } else {
            // In debug mode, Ticks divided by 10000 gives milliseconds, and the last reward is set
            // one day before now so that IsNextDay holds.
            dailyRewardLastTime = string.Empty + (DateTime.Now-TimeSpan.FromDays(1)).Ticks/10000;
            currTime = string.Empty + DateTime.Now.Ticks/10000;
            dailyRewardCount = MenuDailyReward.currentIndex+string.Empty;
        }
        
        // The bonus request starts only after the first reply is stored, so the end callback sees
        // every field filled.
        string url = WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para="+"daily_add_str" + IabController.URLAddString();
        WebTextRequest.Request(url, new System.Action<WebTextRequest>(LoadRewardAddEnd), new System.Action<WebTextRequest>(LoadRewardAddFailed));
    }
    private static void LoadDataFailed(WebTextRequest textRequest)
    {
        if (loadFailedDelegate != null)
        {
            loadFailedDelegate();
        }
    }

    private static void LoadRewardAddEnd(WebTextRequest textRequest) {
        rewardAdd = string.Empty;
        try {
            string text = textRequest.text.Trim();
            JsonData jsonData = JsonMapper.ToObject(text);
            rewardAdd = jsonData["rewardString"].ToString();
            string time = jsonData["time"].ToString();
            // The time field holds two longs joined by an underscore; for "1000_5000", a now of
            // 3000 keeps the bonus and a now of 6000 clears it.
            string[] timeSplit = time.Split('_');
            // A missing part or a non-numeric part throws, and the catch below clears the bonus.
            long minTime = long.Parse(timeSplit[0]);
            long maxTime = long.Parse(timeSplit[1]);
            long nowTime = NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime);
            if (nowTime < minTime || nowTime > maxTime) {
                rewardAdd = string.Empty;
            }
         }
         catch (System.Exception exc) {
            Debug.Log(exc.StackTrace);
            rewardAdd = string.Empty;
        }
        if (loadEndDelegate != null)
        {
            loadEndDelegate();
        }
    }
    /// <summary>
    /// A failed bonus request still completes the load through the success callback.
    /// </summary>
    private static void LoadRewardAddFailed(WebTextRequest textRequest) {
        if (loadEndDelegate != null)
        {
            loadEndDelegate();
        }
    }

    public static DateTime LastRewardTime { 
        get {
            // If the stored string is empty or unparsable, the time falls back to 1900-01-01,
            // which makes IsNextDay true.
            DateTime lastTime = new DateTime(1900,1,1);
            try {
                lastTime = CommonTools.FromJavaMillis(dailyRewardLastTime);
                lastTime = lastTime.Add(Profile.baseUtcOffset);
            } catch (Exception exc) {
            }
            return lastTime;
        }    
    }
    public static DateTime CurrentTime { 
        get {
            // If the server time cannot be parsed, the device's local time is used instead.
            DateTime currTimeInner = DateTime.Now;
             try {
                currTimeInner = CommonTools.FromJavaMillis(currTime);
                currTimeInner = currTimeInner.Add(Profile.baseUtcOffset);
            } catch (Exception exc) {
                Debug.LogError(exc);
            }
            return currTimeInner;
        }    
    }
    public static bool IsNextDay {
        get {
            // This is true when the calendar date has advanced or more than 86400 seconds have
            // passed; for example, 23:50 followed by 00:10 the next day counts.
            if (CurrentTime.Date > LastRewardTime.Date || (CurrentTime-LastRewardTime).TotalSeconds > 3600*24) {
                return true;
            }
            return false;
        }
    }
    public static int RemainSeconds {
        get { 
            DateTime currTimeInner = CurrentTime;
            // Gives the seconds left until midnight of the server time: 23:59:59 gives 1, and
            // 00:00:00 gives 86400.
            return (23-currTimeInner.Hour)*3600+(59-currTimeInner.Minute)*60+(60-currTimeInner.Second);
        }
    }
    public static int RewardCount {
        get {
            int currCount = 0;
            try {
                // An empty or non-numeric count reads as 0.
                currCount = int.Parse(dailyRewardCount);
            } catch (Exception exc) {
            }
            return currCount;
        }
    }
    public static void ResetData() {
        int currCount = 0;
        try {
            currCount = int.Parse(dailyRewardCount);
        } catch (Exception exc) {
        }
        // For example, "3" becomes "4", and an unparsable count becomes "1".
        dailyRewardCount = (currCount+1)+string.Empty;
        // After this, IsNextDay stays false until the server date moves on.
        dailyRewardLastTime = currTime;
    }
}
