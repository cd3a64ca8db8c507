/*
 * Bridges the game and an Android-side message processor. Each request is wrapped in a Umessage
 * proxy whose data string is a category prefix (ACTIVITY, CLICK, PURCHASE, GET or RECORD) followed
 * by comma-separated arguments, and is handed to the Java object's RecieveCode method. A single
 * ActivityMessage outlives scene loads. Its Awake hooks Android lifecycle events, loads the
 * profile and builds the Java objects in Init, then asks for the music setting, reports player
 * data and sends START. The Java side answers by invoking the proxy's success, failure or action
 * callbacks, which forward to the C# delegates given when the message was built.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ActivityMessage : MonoBehaviour
{
    /// <summary>
    /// Java-side dispatcher created in Init. Call sends every message through it, so a Send method
    /// used before Init hits a null reference, which Call catches and logs, and the message is
    /// dropped.
    /// </summary>
    AndroidJavaObject ActivityMessageObject;
    /// <summary>
    /// Processor read from the dispatcher in Init. Awake hands it the current activity right after
    /// Init.
    /// </summary>
    public AndroidJavaObject processObject;

    /// <summary>
    /// Set by the first instance to run Awake. Later instances find it set and destroy their own
    /// GameObject.
    /// </summary>
    public static ActivityMessage INSTANCE = null;
    /// <summary>
    /// Awake sets isMD5OK when the package hash from AndroidUtil.GetMD5 equals any entry here.
    /// </summary>
    string[] md5 = new string[]
        {
            "ba519c4ac268adfd24f0b8c720c62026",
            "8ab24a6a333b6b1c53d1f02bfd615ec7",
            "75cc13279f994db533e1c56b592df2e4",
            "39073076ddc19f28d9fe219a82be5f27"

        };
    /// <summary>
    /// Stays false unless a hash in md5 matched during Awake.
    /// </summary>
    public static bool isMD5OK;
    Umessage tmpMessage;
    static Action<string> ql;
    /// <summary>
    /// Command strings in the same "CATEGORY,arg,..." shape the Send methods build; for example,
    /// SendPurchaseRequest("zf3d_buy_gold_0", ...) yields the first entry.
    /// </summary>
    string[] allCommandString = new string[] {
		"PURCHASE,zf3d_buy_gold_0",
		"PURCHASE,zf3d_buy_gold_1",
		"PURCHASE,zf3d_buy_gold_2",
		"PURCHASE,zf3d_buy_gold_3",
		"PURCHASE,zf3d_buy_gold_4",
		"PURCHASE,zf3d_buy_gold_5",
		"PURCHASE,zf3d_buy_gems_0",
		"PURCHASE,zf3d_buy_gems_1",
		"PURCHASE,zf3d_buy_gems_2",
		"PURCHASE,zf3d_buy_gems_3",
		"PURCHASE,zf3d_buy_gems_4",
		"PURCHASE,zf3d_buy_gems_5",
		"PURCHASE,zf3d_buy_gems_6",
		"PURCHASE,zf3d_buy_package_0",
		"PURCHASE,zf3d_buy_package_0",
		"PURCHASE,zf3d_buy_package_0",
		"PURCHASE,zf3d_buy_package_1",
		"PURCHASE,zf3d_buy_package_2",
		"PURCHASE,zf3d_buy_package_3",
		"PURCHASE,zf3d_buy_package_4",
		"PURCHASE,zf3d_buy_package_5",
		"PURCHASE,zf3d_buy_package_6",
		"PURCHASE,zf3d_buy_package_7",
		"PURCHASE,zf3d_buy_package_8",
		"PURCHASE,zf3d_buy_package_9",
		"PURCHASE,zf3d_buy_package_10",
		"PURCHASE,zf3d_buy_package_11",
		"PURCHASE,zf3d_buy_package_12",
		"PURCHASE,zf3d_buy_package_13",
		"PURCHASE,zf3d_buy_package_14",
		"RECORD,MISSION_COMPLETE,101",
		"RECORD,MISSION_FAILED,101",
		"RECORD,MISSION_BOSS_COMPLETE,1;5-10",
		"RECORD,MISSION_BOSS_FAILED,1",
		"RECORD,MISSION_SNIPER_COMPLETE,5",
		"RECORD,MISSION_SNIPER_FAILED,5",
		"RECORD,USE_ITEM,110;bloodbox",
		"RECORD,BUY_WEAPON_IN_AREA,4;AK47-1",
		"RECORD,DAILY_REWARD,15",
		"RECORD,BUY_WEAPON,AK47;Coins",
		"RECORD,BUY_FEATURE_WEAPON,FAMAS",
		"RECORD,BUY_DAILYOFFER_WEAPON,FAMAS",
		"RECORD,ACTIVITY_REFRESH,cost",
		"RECORD,MISSION_POWER_INSUFF,101",
		"RECORD,UPGRADE_FINISH_BY_GOLD,14",
		"RECORD,BUY_IN_MISSION,101,29",
		"RECORD,DOLLAR_BUY,buy_gold_1;19.99",
		"RECORD,TUTORIAL,12",
		"RECORD,BUY_ITEM,bloodbox",
		"RECORD,START_MISSION,sniper_12",
		"RECORD,FINISH_MISSION,buy_gold_1",
		"RECORD,FAIL_MISSION,buy_gold_1",
		"CLICK,MOREGAME",
		"CLICK,SHARE",
		"CLICK,EXIT",
		"CLICK,PAUSE_IN_GAME",
		"ACTIVITY,START,context",
		"ACTIVITY,PAUSE",
		"ACTIVITY,RESUME",
		"ACTIVITY,ACTIVITYRESULT,1,1",
		"ACTIVITY,CONFIGURATIONCHANGED",
		"ACTIVITY,NEWINTENT",
		"ACTIVITY,REQUESTPERMISSIONSRESULT,code,    permission,permission,true,true",
		"GET,MUSIC",
		"GET,DATA,游戏名称,区域名称,等级,角色名"
			};
    /// <summary>
    /// SKU from the latest PurchaseSuccess, read by PaySuc a frame later. A second success arriving
    /// before then overwrites it.
    /// </summary>
    string cachedSKU = string.Empty;


    void Awake()
    {
        // Only the first instance registers the Android handlers and talks to Java. Duplicates,
        // such as one in a reloaded scene, are destroyed in the else branch.
        if (INSTANCE == null)
        {
            INSTANCE = this;
            DontDestroyOnLoad(gameObject);

            // Lifecycle events become ACTIVITY requests with their arguments folded into the
            // string. For example, requestCode 1 and resultCode -1 become
            // "ACTIVITY,ACTIVITYRESULT,1,-1", with the Java object attached.
            AndroidSystem.onActivityResult += (int requestCode, int resultCode, AndroidJavaObject obj) =>
            {
                SendActivityRequest("ACTIVITYRESULT," + requestCode + "," + resultCode, obj, null, null, null);
            };

            AndroidSystem.onConfigurationChanged += (AndroidJavaObject obj) =>
            {
                SendActivityRequest("CONFIGURATIONCHANGED", obj, null, null, null);
            };

            AndroidSystem.onNewIntent += (AndroidJavaObject obj) =>
                  {
                      SendActivityRequest("NEWINTENT", obj, null, null, null);
                  };

            AndroidSystem.onRequestPermissionsResult += (int code, string obj) =>
            {
                Debug.Log("onRequestPermissionsResult:" + obj);
                SendActivityRequest("REQUESTPERMISSIONSRESULT," + code + "," + obj, null, null, null, null);
            };

            AndroidSystem.SetUP();

            // The profile must be loaded first because the MUSIC callback and the DATA request
            // read and write Profile fields.
            Profile.LoadAll();
            // Init must run before any Send method, since processObject and the dispatcher are
            // null until then.
            Init();

            processObject.Call("SetActivity", AndroidUtil.acitivity);
            // Reply "0" turns music and sound off and stops the background track. "1" turns both
            // on and plays the menu music. "2", any other number or non-numeric text leaves the
            // settings unchanged.
            SendGetRequest("MUSIC", null, (string value) =>
            {
                int musicValue = 2;
                if (int.TryParse(value, out musicValue))
                {
                    if (musicValue == 0)
                    {
                        Profile.musicEnable = false;
                        Profile.soundEnable = false;
                        Profile.UpdateSettings();
                        if (AudioManager.INSTANCE != null)
                        {
                            AudioManager.INSTANCE.StopBG();
                        }
                    }
                    else if (musicValue == 1)
                    {
                        Profile.musicEnable = true;
                        Profile.soundEnable = true;
                        Profile.UpdateSettings();
                        if (AudioManager.INSTANCE != null)
                        {
                            AudioManager.INSTANCE.PlayBG("Bg/menu");
                        }
                    }
                    else if (musicValue == 2)
                    {
                    }
                }
            }, null, null);
            // DATA carries the game name, the current block made 1-based, the level computed from
            // Exp and the user name, joined by commas. A comma inside the user name would add an
            // extra field.
            SendGetRequest("DATA,生死狙击单机版," + (ProfileStgData.currentBlock + 1) + "," + CommonTools.GetLevel(Profile.Exp) + "," + Profile.userName, null, null, null, null);
            SendActivityRequest("START", AndroidUtil.acitivity, null, null, null);
            string apkMD5 = AndroidUtil.GetMD5();
            // The loop stops at the first hash that matches.
            foreach (string t in md5)
            {
                if (apkMD5.Equals(t))
                {
                    isMD5OK = true;
                    break;
                }
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unity pause and resume map to ACTIVITY,PAUSE and ACTIVITY,RESUME, sent with the current
    /// activity.
    /// </summary>
    void OnApplicationPause(bool isTrue)
    {
        if (isTrue)
        {
            SendActivityRequest("PAUSE", AndroidUtil.acitivity, null, null, null);
        }
        else
        {
            SendActivityRequest("RESUME", AndroidUtil.acitivity, null, null, null);
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Obtains the Java singleton through its static INSTANCE method, passing the processor class
    /// name, then reads its processor field. There is no try block here, so a Java exception
    /// propagates out of Awake.
    /// </summary>
    void Init()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.lantevan.message.ActivityMessage");
        ActivityMessageObject = jc.CallStatic<AndroidJavaObject>("INSTANCE", "com.lantevan.message.MyProcessor");
        processObject = ActivityMessageObject.Get<AndroidJavaObject>("processor");
    }

    /// <summary>
    /// Any exception is only logged with its stack trace. The message is lost and none of its
    /// callbacks will fire.
    /// </summary>
    public void Call(Umessage message)
    {
        try
        {
            ActivityMessageObject.Call("RecieveCode", message);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }

    /// <summary>
    /// Each Send method only adds its category prefix and passes the callbacks through unchanged.
    /// For example, eventType "PAUSE" becomes "ACTIVITY,PAUSE".
    /// </summary>
    public void SendActivityRequest(String eventType, AndroidJavaObject javaObj, Action<String> success, Action<String> fail, Action<string> fact)
    {
        Call(new Umessage("ACTIVITY," + eventType, javaObj, success, fail, fact));
    }

    public void SendClickRequest(string ClickType, AndroidJavaObject javaObj, Action<String> success, Action<String> fail, Action<string> fact)
    {
        Call(new Umessage("CLICK," + ClickType, javaObj, success, fail, fact));
    }

    /// <summary>
    /// Builds "PURCHASE,&lt;sku&gt;" with no Java object and no action callback. The Java side's
    /// success and failure replies go to PurchaseSuccess and PurchaseFailed.
    /// </summary>
    public void SendPurchaseRequest(string sku, int requestCode)//java
    {
        Call(new Umessage("PURCHASE," + sku, null, PurchaseSuccess, PurchaseFailed, null));
    }

    public void SendGetRequest(string fname, AndroidJavaObject javaObj, Action<String> success, Action<String> fail, Action<String> fact)
    {
        Call(new Umessage("GET," + fname, javaObj, success, fail, fact));
    }
    public void SendRecordRequest(string fname, AndroidJavaObject javaObj, Action<string> success, Action<string> fail, Action<string> fact)
    {
        Call(new Umessage("RECORD," + fname, javaObj, success, fail, fact));
    }

    /// <summary>
    /// Receives the SKU text from the Java side's success reply and defers consumption to the
    /// PaySuc coroutine.
    /// </summary>
    public void PurchaseSuccess(string sku)
    {
        DebugUI.Log(sku + " success");
        cachedSKU = sku;
        StartCoroutine(PaySuc());
    }

    /// <summary>
    /// Waits one frame, then consumes whatever SKU is cached at that moment.
    /// </summary>
    IEnumerator PaySuc()
    {
        yield return null;
        IabController.ConsumeEnd(cachedSKU);
        yield return null;
    }

    public void PurchaseFailed(string sku)
    {

    }
}

/// <summary>
/// AndroidJavaProxy implementing the Java interface named in the base call. Java invokes GetData,
/// GetRawData, SuccessFunction, FailedFunction and Action by name, so renaming these methods breaks
/// the bridge even though some are private.
/// </summary>
public class Umessage : AndroidJavaProxy
{
    string data;
    AndroidJavaObject rawData;
    Action<string> success;
    Action<string> failed;
    Action<string> act;

    public Umessage(string fdata, AndroidJavaObject frawData, Action<string> fsuccess, Action<string> ffailed, Action<string> fact)
        : base("com.lantevan.message.ActivityMessage$Umessage")
    {
        data = fdata;
        rawData = frawData;
        success = fsuccess;
        failed = ffailed;
        act = fact;
    }

    public String GetData()
    {
        return data;
    }

    AndroidJavaObject GetRawData()
    {
        return rawData;
    }

    /// <summary>
    /// Each callback may be null, in which case the Java reply is silently ignored.
    /// </summary>
    void SuccessFunction(string sku)
    {
        if (success != null)
            success(sku);
    }

    void FailedFunction(string sku)
    {
        if (failed != null)
            failed(sku);
    }

    void Action(string sku)
    {
        if (act != null)
            act(sku);
    }
}
