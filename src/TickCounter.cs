/*
 * Counts down a time window on a GameObject kept across scene loads, and registers each counter in
 * a static map under its name. Create builds and registers a counter, and Update limits Refresh to
 * about once per second. While the current time is inside the window, Refresh reports the
 * remaining whole seconds. Once the window has ended or has not yet started, it sets the counter's
 * map entry to null, fires EndAction or EarlyAction with the name, and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TickCounter : MonoBehaviour
{
    public DateTime StartDate;

    public double duration;

    public Action<int, string> TickAction;

    public Action<string> EndAction;

    public Action<string> EarlyAction;

    public Action EndLogic;

    private float lastUpdateTime = -1;

    public string tag = string.Empty;

    // The key the counter is kept under in map (its object's name carries a prefix).
    private string key = string.Empty;

    /// <summary>
    /// Entries are set to null rather than removed when a counter finishes.
    /// </summary>
    public static Dictionary<string, TickCounter> map = new Dictionary<string, TickCounter>();

    void Awake()
    {
    }

    public static TickCounter Create(string name, string tag, string startDate, string EndDate, System.Action<int, string> tickAction = null, System.Action<string> endAction = null, System.Action<string> earlyAction = null)
    {
        GameObject obj = new GameObject("TickCount_" + name);
        DontDestroyOnLoad(obj);
        TickCounter counter = obj.AddComponent<TickCounter>();
        counter.tag = tag;
        counter.key = name;
        counter.TickAction = tickAction;
        counter.EndAction = endAction;
        counter.StartDate = NoticeDatas.GetApplicationDate(long.Parse(startDate));
        counter.EarlyAction = earlyAction;
        // This is the raw difference of the two parsed values, and Refresh compares it with
        // elapsed milliseconds; for example, start 1000 and end 61000 give 60000, a 60-second
        // window.
        counter.duration = long.Parse(EndDate) - long.Parse(startDate);
        // This calls Update rather than Refresh, so the first refresh runs only if the one-second
        // check passes.
        counter.Update();
        if (map.ContainsKey(name))
            map[name] = counter;
        else
            map.Add(name, counter);
        return counter;
    }

    public static void AddTickAction(string name, System.Action<int, string> newAct)
    {
        if (map.ContainsKey(name))
            map[name].TickAction += newAct;


    }
    public static void AddEndAction(string name, System.Action<string> newAct)
    {
        if (map.ContainsKey(name))
            map[name].EndAction += newAct;


    }

    void Update()
    {
        if (Mathf.Abs(Time.timeSinceLevelLoad - lastUpdateTime) > 1)
        {
            lastUpdateTime = Time.timeSinceLevelLoad;
            Refresh();
        }
    }

    public void Refresh()
    {
        double nowMinusStart = (NoticeDatas.ApplicationNowTime - StartDate).TotalMilliseconds;
        double nowMinusEnd = duration - nowMinusStart;
        if (nowMinusStart >= 0 && nowMinusEnd >= 0)
        {
            if (TickAction != null)
            {
                // Remaining milliseconds are truncated to whole seconds; for example, 59999 ms
                // gives 59.
                int totalSecond = (int)(nowMinusEnd / 1000);

                TickAction(totalSecond, CommonTools.FormatTime(totalSecond));
            }
        }

        if (nowMinusEnd < 0)
        {
            if (map.ContainsKey(key))
                map[key] = null;
            if (EndAction != null)
                EndAction(key);
            if (EndLogic != null)
            {
                EndLogic();
            }
            Destroy(gameObject);
        }

        if (nowMinusStart < 0)
        {
            if (map.ContainsKey(key))
                map[key] = null;
            if (EarlyAction != null)
                EarlyAction(key);
            Destroy(gameObject);
        }
    }
}
