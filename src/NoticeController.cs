/*
 * A persistent singleton that, on its first Awake, loads cached local data and estimates the
 * launch time from the device clock. It then asks the main server for its time. Whether that
 * request succeeds or fails, the same batch of requests follows: contact text, per-version
 * switches, notices, month card data and shop discounts. The static semophore counts the contact,
 * notice and discount requests, and when it returns to zero the web text is flagged as loaded.
 * Notice images are counted separately by imageSemophore, and NoticeDatas.isLoaded is set once all
 * of them have finished.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;

public class NoticeController : MonoBehaviour
{
    public const int TimeZone = 8;
    public bool isNetworkSuccess = false;
    static int _semophore = 0;
    /// <summary>
    /// Reading this property sets isChanged. Because ++ and -- read before they write, every
    /// counted request arms the zero check. A plain assignment of 0 with no earlier read does not
    /// set the loaded flag.
    /// </summary>
    public static int semophore
    {
        get { isChanged = true; return _semophore; }
        set
        {
            _semophore = value;
            // For example, three counted requests raise the value to 3. The last one to finish
            // sets it to 0, which marks the web text as loaded and refreshes the notice menu, but
            // only if that menu exists and is active.
            if (_semophore == 0 && isChanged)
            {
                isWebTextLoaded = true;
				if (Menu.INSTANCE != null && Menu.INSTANCE.mMenuNotice != null && Menu.INSTANCE.mMenuNotice.gameObject.activeSelf)
				{
                    Menu.INSTANCE.mMenuNotice.Refresh();
				}
            }
		}
	}
    public static bool isWebTextLoaded = false;
    public static bool isChanged = false;

    void Awake()
    {
        // The first instance becomes INSTANCE and survives scene loads. Any later copy destroys
        // its own GameObject, so the loads and requests below run once per process.
        if (INSTANCE == null)
        {
            INSTANCE = this;
            PackageDatas.LoadDatas();
            ContactData.LoadContactData();
            Profile.LoadNoticeData();
            // This first estimate subtracts whole seconds since startup from the device clock. A
            // valid server time reply later replaces it.
            NoticeDatas.ApplicationLaunchTime = System.DateTime.Now - System.TimeSpan.FromSeconds((long)Time.realtimeSinceStartup);
            ChinaConfigure.CheckLoad();
            GetTime();
            DontDestroyOnLoad(gameObject);
        }
        else { Destroy(gameObject); }
    }
    void Start()
    {
    }

    void TimeCheck()
    {
    }

    public void GetTime()
    {
		// isOnload blocks a second time request while notice loading is in progress. It is cleared
		// again by a notice failure or when the notice images finish.
		if (!NoticeDatas.isOnload)
		{
			NoticeDatas.isOnload = true;
			GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=time" + IabController.URLAddString(), TimeRequestEnd, TimeRequestFailed);
			// Request objects are kept across scene loads so their callbacks still arrive. Each
			// handler destroys the object when it is done.
			DontDestroyOnLoad(g);
		}
    }

    void TimeRequestEnd(WebTextRequest request)
    {
        // Server time in milliseconds minus time since startup gives the launch instant, e.g.
        // server 1,000,000 and 12.5 s running gives 987,500. A reply that is not a number counts
        // as a failed request.
        long serverTime;
        if (!long.TryParse(request.text.Trim(), out serverTime))
        {
            TimeRequestFailed(request);
            return;
        }
        NoticeDatas.ApplicationLaunchTime = NoticeDatas.GetApplicationDate(serverTime - (long)(Time.realtimeSinceStartup * 1000));
        // isTimeSet is set only on this path. The failure handler runs the same loads but keeps
        // the device-clock launch time.
        TimeData.isTimeSet = true;
        LoadContactData();
        LoadTwoYuanShowControl();
        Load1JiaoShowControl();
        LoadAddQQsShowControl();
        LoadPackageAutoShowControl();
        LoadGiftControl();
        LoadRiverCrabControl();
        LoadNotices();
        MonthCardController.INSTANCE.LoadData();
        LoadDiscount();

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }
    /// <summary>
    /// A failed or non-numeric time reply keeps the device-clock estimate from Awake and goes on
    /// with the same batch of loads.
    /// </summary>
    void TimeRequestFailed(WebTextRequest request)
    {
        LoadContactData();
        LoadTwoYuanShowControl();
        Load1JiaoShowControl();
        LoadAddQQsShowControl();
        LoadPackageAutoShowControl();
        LoadGiftControl();
        LoadRiverCrabControl();
        LoadNotices();
        MonthCardController.INSTANCE.LoadData();
        LoadDiscount();

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }

    public void LoadContactData()
    {
        // This request is counted in semophore. The per-version switch requests below are not
        // counted.
        semophore++;
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=help_str" + IabController.URLAddString(), LoadContactEnd, LoadContactFailed);
        DontDestroyOnLoad(g);
    }

    void LoadContactEnd(WebTextRequest request)
    {
        try
        {
            string text = request.text.Trim();
            // An empty reply is still mapped but is not saved, so the stored copy stays as it was.
            // A parse error is only logged, and the counter is still lowered below.
            NoticeDatas.contactData = JsonMapper.ToObject<ContactData>(text);
            if (!text.Equals(string.Empty))
            {
                ContactData.SaveContactData();
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
        semophore--;

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }
    void LoadContactFailed(WebTextRequest request)
    {
        semophore--;

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }

    void LoadTwoYuanShowControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_Have2Yuan_" + IabController.URLAddString(), LoadTwoYuanShowSuccess, LoadTwoYuanShowFailed);
        DontDestroyOnLoad(g);
    }

    void LoadTwoYuanShowSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        // Spaces become commas and empty entries are dropped. For example, "10, 11 12" yields 10,
        // 11 and 12.
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // The gem is hidden by default and shown only when the list holds this build's version
        // code. An empty reply leaves it hidden, and a failed request leaves the flag untouched.
        CurrencyDatas.GetGemByIndex(CurrencyData.GEM_2).isForceHide = true;

        if (tagArray.Length > 0)
        {
            string curVersion = Constants.gameVersionCode + string.Empty;
            foreach (string t in tagArray)
            {
                if (t.Equals(curVersion))
                {
                    CurrencyDatas.GetGemByIndex(CurrencyData.GEM_2).isForceHide = false;
                    Debug.Log("TwoYuan " + Constants.gameVersionCode + " : " + text);
                    break;
                }

            }
        }

        // The available gem list is rebuilt only on success, after the flag is settled.
        CurrencyDatas.GetAvailList();
        Destroy(wb.gameObject);
    }
    void LoadTwoYuanShowFailed(WebTextRequest wb)
    {
        DebugUI.Log("have1jiao web false");
        Destroy(wb.gameObject);
    }

    void Load1JiaoShowControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_Have1Jiao_" + IabController.URLAddString(), Load1JiaoShowSuccess, Load1JiaoShowFailed);
        DontDestroyOnLoad(g);
    }

    void Load1JiaoShowSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // This uses the same version-list rule as the gem switch, applied to the package at
        // YijaoIndex: hidden unless this build is listed.
        PackageDatas.GetDataByIndex(PackageDatas.YijiaoIndex).isForceHide = true;

        if (tagArray.Length > 0)
        {
            string curVersion = Constants.gameVersionCode + string.Empty;
            foreach (string t in tagArray)
            {
                if (t.Equals(curVersion))
                {
                    PackageDatas.GetDataByIndex(PackageDatas.YijiaoIndex).isForceHide = false;
                    Debug.Log("have1jiao " + Constants.gameVersionCode + " : " + text);
                    break;
                }

            }
        }
        Destroy(wb.gameObject);
    }
    void Load1JiaoShowFailed(WebTextRequest wb)
    {
        DebugUI.Log("have1jiao web false");
        Destroy(wb.gameObject);
    }

    void LoadAddQQsShowControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_AddQQsShow_" + IabController.URLAddString(), LoadAddQQsShowSuccess, LoadAddQQsShowFailed);
        DontDestroyOnLoad(g);
    }

    void LoadAddQQsShowSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // The last entry is stored as qqsKey and is never compared as a version; only the entries
        // before it are. For example, "12,13,k" stores k and turns the flag on for builds 12 or
        // 13. A one-entry reply only sets the key and leaves the flag off.
        Profile.isAddQQsShow = false;

        if (tagArray.Length > 0)
        {
            string curVersion = Constants.gameVersionCode + string.Empty;
            int count = tagArray.Length;
            if (count > 0)
            {
                Profile.qqsKey = tagArray[count - 1];
            }

            for (int i = 0; i < count - 1; i++)
            {
                if (tagArray[i].Equals(curVersion))
                {
                    Profile.isAddQQsShow = true;
                    break;
                }
            }
        }
        DebugUI.Log("AddQQsShow " + Profile.isAddQQsShow + ":" + Constants.gameVersionCode + ":");
        Destroy(wb.gameObject);
    }
    void LoadAddQQsShowFailed(WebTextRequest wb)
    {
        DebugUI.Log("AddQQsShow web false");
        Destroy(wb.gameObject);
    }

    void LoadPackageAutoShowControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_PackageAutoCode_" + IabController.URLAddString(), LoadPackageAutoShowSuccess, LoadPackageAutoShowFailed);
        DontDestroyOnLoad(g);
    }

    void LoadPackageAutoShowSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // Off by default; it turns on only when this build's version code is listed.
        Profile.isPackageAutoShow = false;

        if (tagArray.Length > 0)
        {
            string curVersion = Constants.gameVersionCode + string.Empty;
            foreach (string t in tagArray)
            {
                if (t.Equals(curVersion))
                {
                    Profile.isPackageAutoShow = true;
                    break;
                }
            }
        }
        DebugUI.Log("PackageAuto " + Profile.isPackageAutoShow + ":" + Constants.gameVersionCode + ":" + text);
        Destroy(wb.gameObject);
    }
    void LoadPackageAutoShowFailed(WebTextRequest wb)
    {
        DebugUI.Log("PackageAuto web false");
        Destroy(wb.gameObject);
    }

    void LoadRiverCrabControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_RiverCrabCode_" + IabController.URLAddString(), LoadRiverCrabSuccess, LoadRiverCrabFailed);
        DontDestroyOnLoad(g);
    }

    void LoadRiverCrabSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // The flag is reset before parsing, so an empty reply turns it off without touching the
        // stored stamp or calling UpdateBase.
        Profile.isRiverCrab = false;

        if (tagArray.Length > 0)
        {
            string curVersion = Constants.gameVersionCode + string.Empty;
            foreach (string t in tagArray)
            {
                if (t.Equals(curVersion))
                {
                    Profile.isRiverCrab = true;
                    break;
                }
            }

            // The stamp records when the server last left this version out, as the current
            // application time in milliseconds. A listed version resets it to "0". UpdateBase then
            // persists the profile.
            if (!Profile.isRiverCrab)
            {
                Profile.lastNoRiverCrabTime = string.Empty + NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime);
            }
            else
            {
                Profile.lastNoRiverCrabTime = "0";
            }
            Profile.UpdateBase();
        }
        DebugUI.Log("RiverCrab0:" + Profile.isRiverCrab);
        PackageData data = PackageDatas.GetDataByIndex(PackageDatas.BaoXiangIndex);
        // The chest package at BaoXiangIndex gets 2 daily buys when the flag is on, otherwise 0.
        // The failure path applies the same rule.
        data.DayBuyCount = Profile.isRiverCrab ? 2 : 0;
        Destroy(wb.gameObject);
    }
    void LoadRiverCrabFailed(WebTextRequest wb)
    {
        Debug.Log("load river crab failed");
        try
        {
            // Offline, the flag turns on once 24 hours (86,400,000 ms) have passed since the
            // stored stamp. For example, a stamp from 23 hours ago keeps it off. A stamp that does
            // not parse leaves the flag as it was.
            System.DateTime last = NoticeDatas.GetApplicationDate(long.Parse(Profile.lastNoRiverCrabTime));
            long passed = (long)(NoticeDatas.ApplicationNowTime - last).TotalMilliseconds;
            if (passed >= (24L * 3600 * 1000))
            {
                Profile.isRiverCrab = true;
            }
            else
            {
                Profile.isRiverCrab = false;
            }
        }
        catch (System.Exception)
        {
        }

        DebugUI.Log("RiverCrab1:"+Profile.isRiverCrab);
        PackageData data = PackageDatas.GetDataByIndex(PackageDatas.BaoXiangIndex);
        data.DayBuyCount = Profile.isRiverCrab ? 2 : 0;
        Destroy(wb.gameObject);
    }
    void LoadGiftControl()
    {
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_GiftCode_" + IabController.URLAddString(), LoadGiftControlSuccess, LoadGiftControlFailed);
        DontDestroyOnLoad(g);
    }

    void LoadGiftControlSuccess(WebTextRequest wb)
    {
        string text = wb.text.Trim();
        text = text.Replace(" ", ",");
        string[] tagArray = text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        // Shown by default and hidden when this build's version code is listed. A failed request
        // leaves the setting as it was.
        MenuSetttings.isShowGiftCode = true;

        if (tagArray.Length > 0)
        {
            foreach (string t in tagArray)
            {
                if (t.Equals(Constants.gameVersionCode + string.Empty))
                {
                    MenuSetttings.isShowGiftCode = false;
                    break;
                }
            }
        }
        Destroy(wb.gameObject);
    }
    void LoadGiftControlFailed(WebTextRequest wb)
    {
        Debug.Log("load gift control failed");
        Debug.Log(wb.url);
        Destroy(wb.gameObject);
    }

    /// <summary>
    /// A test path. It builds a time request with no callbacks and feeds the notice handlers
    /// directly: a fixed notice list when isNetworkSuccess is set, otherwise an empty failure. The
    /// increment here is balanced by the decrement in either handler.
    /// </summary>
    public void LoadNoticesTest()
    {
        Debug.Log("LoadNoticesTest");
        semophore++;
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=time" + IabController.URLAddString(), null, null);

        WebTextRequest req = g.GetComponent<WebTextRequest>();
        if (isNetworkSuccess)
        {
            req.text = "[{'id':1,'priority':4,'type':2,'noticeTitle':'消费有礼','noticeContent':'活动时间：2016年12月20日-2016年12月22日\n活动内容：\n消费满499宝石送圣诞袜*6，10000金币\n消费满999宝石再送白银宝箱*2，圣诞袜*10\n消费满4999宝石再送圣诞袜*20，50银币，10000金币，黄金宝箱*1\n消费满9999宝石再送圣诞袜*30。100银币，50000金币，黄金宝箱*2\n消费满19999宝石再送圣诞袜*50，黄金宝箱*5，300银币，90000金币','noticeImage':'','msg':\"{'value':[{'Amount':'499','Reward':'gold,;cash,10000;silver,;bloodbox,;ammobox,;inject,;bullet,;grenade,;socks,6;zongzi,;yuebing,;hongbao,;boxgold,;boxsilver,;boxcopper,;energypackb,;energypacks,'},{'Amount':'999','Reward':'gold,;cash,;silver,;bloodbox,;ammobox,;inject,;bullet,;grenade,;socks,10;zongzi,;yuebing,;hongbao,;boxgold,;boxsilver,2;boxcopper,;energypackB,;energypackS,'},{'Amount':'4999','Reward':'gold,;cash,10000;silver,50;bloodbox,;ammobox,;inject,;bullet,;grenade,;socks,20;zongzi,;yuebing,;hongbao,;boxgold,1;boxsilver,;boxcopper,;energypackB,;energypackS,'},{'Amount':'9999','Reward':'gold,;cash,50000;silver,100;bloodbox,;ammobox,;inject,;bullet,;grenade,;socks,30;zongzi,;yuebing,;hongbao,;boxgold,2;boxsilver,;boxcopper,;energypackB,;energypackS,'},{'Amount':'19999','Reward':'gold,;cash,90000;silver,300;bloodbox,;ammobox,;inject,;bullet,;grenade,;socks,50;zongzi,;yuebing,;hongbao,;boxgold,5;boxsilver,;boxcopper,;energypackB,;energypackS,'}],'text':'','time':'1482163218000_1494022418000','tag':''}\"}]";
            LoadNoticeEnd(req);
        }
        else
        {
            req.text = string.Empty;
            LoadNoticeFailed(req);
        }
        DontDestroyOnLoad(g);
    }
    public void LoadNotices()
    {
        semophore++;
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=activity_str" + IabController.URLAddString(), LoadNoticeEnd, LoadNoticeFailed);
        DontDestroyOnLoad(g);
    }
    public bool isDataFromCache = false;
    public void LoadNoticeEnd(WebTextRequest request)
    {
        isDataFromCache = false;
        NoticeDatas.HaveNewNotice = false;

        // Ids are copied before mapping, so HaveNewNotice turns true only if the new list holds an
        // id that was not there before. An unchanged list leaves it false.
        List<int> oldIds = new List<int>();
        foreach (NoticeData data in NoticeDatas.dataList)
        {
            oldIds.Add(data.id);
        }

        string text = request.text.Trim();
        NoticeDatas.MapJson(text);
        foreach (NoticeData data in NoticeDatas.dataList)
        {
            if (!oldIds.Contains(data.id))
            {
                NoticeDatas.HaveNewNotice = true;
				break;
            }
        }
        // After progress tracking and image loading are started, the raw reply is saved to the
        // profile, and only then is the counter lowered.
        NoticeProgressDatas.INSTANCE.OnWebNoticeGot(true);
        ProcessAfterNoticeLoaded();
        Profile.SetNoticeData(text);
        semophore--;

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }
    void LoadNoticeFailed(WebTextRequest request)
    {
        // The notice list is not remapped on failure. isDataFromCache marks that the list already
        // in NoticeDatas stays in use, and images are still fetched for it.
        NoticeDatas.isOnload = false;
        NoticeProgressDatas.INSTANCE.OnWebNoticeGot(false);
        isDataFromCache = true;
        ProcessAfterNoticeLoaded();
        semophore--;

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }

    void LoadDiscount()
    {
        semophore++;
        GameObject g = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=shop_discount" + IabController.URLAddString(), LoadDiscountEnd, LoadDiscountFailed);
        DontDestroyOnLoad(g);
    }

    void LoadDiscountEnd(WebTextRequest request)
    {
        // The counter is lowered before mapping, so an exception from MapJson still leaves
        // semophore balanced.
        semophore--;
        MenuShop.discountData = DiscountData.MapJson(request.text.Trim());

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }
    void LoadDiscountFailed(WebTextRequest request)
    {
        semophore--;

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }

    int imageSemophore = 0;
    void ProcessAfterNoticeLoaded()
    {
        // Every notice with a non-blank image name is counted before any request is sent, so the
        // total is known before a callback can lower it. For example, two images give 2, and the
        // second completion finishes loading. With none, loading is marked done at once.
        imageSemophore = 0;
        foreach (NoticeData data in NoticeDatas.dataList)
        {
            if (data.noticeImage != null && !data.noticeImage.Trim().Equals(string.Empty))
            {
                imageSemophore++;
            }
        }
        if (imageSemophore > 0)
        {
			foreach (NoticeData data in NoticeDatas.dataList)
			{
				if (data.noticeImage != null && !data.noticeImage.Trim().Equals(string.Empty))
				{
					// Failed image requests also call HandleSemophore, so a missing image still
					// counts toward completion.
					GameObject g = WebImgRequest.Request(data.noticeImage, LoadImageEnd, LoadImageFailed);

					DontDestroyOnLoad(g);
				}
			}
        }
        else
        {
            NoticeDatas.isOnload = false;
            NoticeDatas.isLoaded = true;
        }
    }

    void LoadImageEnd(WebImgRequest request)
    {
        NoticeDatas.SetTexture(request.imgName, request.texture);
        HandleSemophore();

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }
    void LoadImageFailed(WebImgRequest request)
    {
        HandleSemophore();

        if (request != null && request.gameObject != null)
        {
            Destroy(request.gameObject);
        }
    }

    void HandleSemophore()
    {
        // The count goes down once per image callback, whether it succeeded or failed. At zero or
        // below, isOnload is cleared and notice loading is flagged as done.
        imageSemophore--;
        if (imageSemophore <= 0)
        {
            NoticeDatas.isOnload = false;
            NoticeDatas.isLoaded = true;
        }
    }
    public static NoticeController INSTANCE = null;
}
