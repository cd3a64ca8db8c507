/*
 * Keeps the month-card state for the app as a persistent singleton. LoadData fetches the server
 * record, and ProcessWithLocal merges it into the saved local data to work out how many daily
 * rewards can be claimed now. Buying and claiming both start with a server time request that
 * checks the network. They then continue through the purchase or reward request, and the result
 * reaches callers through the buy and receive callbacks. After every state change the local data
 * is saved and the popup is refreshed if it exists.
 */
using UnityEngine;

public class MonthCardController : MonoBehaviour {

	public static MonthCardController INSTANCE;

	//月卡总天数
	const int MonthCardAmount = 7;

	public MonthCardLocalData localData;
	public MonthCardData webData;
	
	//目前可领取的月卡数目
	public int canReceiveNumber;
	
	//可用于控制是否加载过点击状态的
	public bool isLoaded;

	//月卡的URL地址，buyString表示购买月卡用的URL，recieveString表示领取月卡用的URL，queryString表示查询月卡情况的URL
	const string buyString = "i?k=buymcard&para=";
	const string recieveString = "q?k=rewardmcard&para=";
	const string queryString = "q?k=recordmcard&para=";

	//上次进入的年份, 现在使用了DayofYear了，所以改一下，不会影响到其他的， lastYear->lastCheckTime
	public int lastCheckTime;
	
	public System.Action buyEndAct;			//购买月卡结束时的回调
	public System.Action buyFailedAct;		//购买月卡失败时的回调
	
	public System.Action RecieveEndAct;		//领取奖励时成功时的回调
	public System.Action RecieveFailedAct;	//领取奖励时失败时的回调


	void Awake()
	{
		// The last prompt day is read before the singleton check, so a duplicate instance that is
		// about to be destroyed reads it too, harmlessly.
		lastCheckTime = CEncryptTool.GetInt("MonthCardLastYear", -1, true);
		isLoaded = false;
		// The first instance survives scene loads; any later copy destroys itself so INSTANCE
		// stays unique.
		if(INSTANCE == null)
		{
			INSTANCE = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start () {
	
	}


	public void LoadData(){
		// The shared semaphore is raised here, and both the success and failure handlers lower it
		// once.
		NoticeController.semophore += 1;
		GameObject action = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + queryString + Profile.userID + IabController.URLAddString()
		                                           ,MonthCardLoadEnd,MonthCardLoadFailed);
		
		DontDestroyOnLoad(action);
	}

	void MonthCardLoadEnd (WebTextRequest req)
	{	
		// An unparsable response falls back to a fresh MonthCardData, so processing still runs and
		// isLoaded becomes true.
		try{
			//接收用户数据
			string text = req.text.Trim();
			webData = LitJson.JsonMapper.ToObject<MonthCardData>(text);
		}catch(System.Exception)
		{
			webData = new MonthCardData();
		}
		ProcessWithLocal();	

		NoticeController.semophore -= 1;
	}

	void MonthCardLoadFailed (WebTextRequest req)
	{
		webData = new MonthCardData();
		// With boughtTime set to 0, ProcessWithLocal keeps the local record as it is and only
		// recomputes the claimable count.
		webData.boughtTime = 0;
		ProcessWithLocal();
		NoticeController.semophore -= 1;
		
	}

	//当从服务器获取到数据时，开始处理数据
	void ProcessWithLocal()
	{
		isLoaded = true;
		//获取本地数据
		localData = MonthCardLocalData.Load();
		// When the server reports a purchase, its totals win. The received count is adjusted so
		// that remaining equals the server's remaining days. For example, total 14, received 3 and
		// leastDayCount 10 give 11 ≠ 10, so received becomes 4.
		if(webData.boughtTime != 0)
		{
			localData.totalCount = webData.totalCount;
			if(localData.totalCount - localData.recievedCount != webData.leastDayCount)
			{
				localData.recievedCount = localData.totalCount - webData.leastDayCount;
			}
			localData.boughtTime = webData.boughtTime;
			//重新保存月卡数据
			MonthCardLocalData.Save(localData);
		}

		//比较当前时间和上次时间的差值
		int canReceive = 0;
		int boughtDays = NoticeDatas.DayCount(NoticeDatas.GetApplicationDate(localData.boughtTime));
		int nowDays = NoticeDatas.DayCount(NoticeDatas.ApplicationNowTime);
		// Days elapsed are counted inclusively, so the purchase day is day 1. For example, bought
		// on day 10, now day 12, received 1, total 7: 12 - 10 + 1 = 3 > 1, and canReceive = min(3
		// - 1, 7 - 1) = 2. The cap at total minus received stops claims beyond the card's days,
		// and the Max keeps the result non-negative.
		if(nowDays - boughtDays + 1 > localData.recievedCount)
		{
			//可用领取的
			canReceive = Mathf.Min(nowDays - boughtDays + 1 - localData.recievedCount, localData.totalCount - localData.recievedCount);
			canReceive = Mathf.Max(0, canReceive);
		}
		//更新数据
		canReceiveNumber = canReceive;
		if(Menu.INSTANCE != null && Menu.INSTANCE.mMenuMonthCard != null)
		{
			// The popup is refreshed so its loading circle is replaced by the loaded values.
			Menu.INSTANCE.mMenuMonthCard.Refresh();
		}
	}

	//判断是否需要提示加载月卡信息, 本来是一年加载一次，现在改为一天加载一次，所以判断的时候要使用DayofYear
	public bool CanBuyMonthCard()
	{
		//没有购买过月卡
		if(localData != null && (localData.totalCount - localData.recievedCount) <= 0)
		{
			//检查上次进入的日期是否为今天
			System.DateTime now;
			now = System.DateTime.Now;
			if(lastCheckTime != now.DayOfYear)
			{
				lastCheckTime = now.DayOfYear;
				//初始化年份
				CEncryptTool.SetObject("MonthCardLastYear", lastCheckTime, true);
				return true;
			}
		}
		return false;
	}


	//检查网络连接问题
	public void CheckNetworkConnect(System.Action<WebTextRequest> okAct, System.Action<WebTextRequest> faileAct)
	{
		//Refresh server time
		GameObject action = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=time" + IabController.URLAddString(), 
		                                           okAct, 
		                                           faileAct);
		
		DontDestroyOnLoad(action);

	}


	//购买月卡
	public void BuyCard(){
		Menu.INSTANCE.bigLoadingCircle.Show();

		// Plain assignment replaces any callbacks left from an earlier purchase before
		// AfterCardBuy is appended.
		INSTANCE.buyFailedAct = ()=>{
			Toast.Show("网络异常，请检查网络连接", 2);
			Menu.INSTANCE.bigLoadingCircle.Hide();
		};
		INSTANCE.buyEndAct = ()=>{
			Menu.INSTANCE.bigLoadingCircle.Hide();
		};

		this.buyEndAct += AfterCardBuy;
		
		//得到网络连接的结果
		CheckNetworkConnect(BuyNetworkOK,BuyNetworkFailed);
	}

	void BuyNetworkOK(WebTextRequest req)
	{
		// The purchase success callback is cleared before the month-card purchase is started.
		IabController.purchaseSuccessAct = null;
		IabController.Purchase("monthcard", 0);
	}

	void BuyNetworkFailed(WebTextRequest req)
	{
		Toast.Show("网络异常", 1);
		if(buyFailedAct != null)
		{
			buyFailedAct();
		}
	}
	
	public void buyCardFromServer()
	{
		GameObject action = WebTextRequestPost.Request(WebURLUtil.MAIN_SERVER 
		        + buyString + Profile.userID + IabController.URLAddString(), " ", BuyCardOK,BuyCardFailed);
		DontDestroyOnLoad(action);
	}
	
	
	void BuyCardOK (WebTextRequestPost req)
	{
		if(buyEndAct != null)
		{
			buyEndAct();
			// buyEndAct is cleared after it runs, so AfterCardBuy is applied once per purchase.
			buyEndAct = null;
		}
	}
	
	void BuyCardFailed (WebTextRequestPost req)
	{
		if(buyFailedAct != null)
		{
			buyFailedAct();
		}
	}

	//购买月卡之后， 进行相应的计算
	public void AfterCardBuy()
	{
		bool firstBuy = false;
		//如果以前买过，那么给月卡数量加7
		if(localData.boughtTime != 0)
		{
			localData.totalCount += MonthCardAmount;
		}
		else
		{
			//否则，计算领取天数
			firstBuy = true;
			localData.totalCount = MonthCardAmount;
			localData.boughtTime = NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime);
		}

		//显示弹窗信息
		MessageBox.INSTANCE.ShowWithMsg(100, 0, 0, 0, "gold,3000");
		//只有第一种情况需要
		if(canReceiveNumber == 0 && firstBuy)
		{
			// On a first purchase the purchase day itself is claimable at once. This matches the
			// inclusive day count used in ProcessWithLocal.
			canReceiveNumber = 1;
		}

		//重新保存月卡数据
		MonthCardLocalData.Save(localData);


		if(Menu.INSTANCE != null && Menu.INSTANCE.mMenuMonthCard != null)
		{
			Menu.INSTANCE.mMenuMonthCard.Refresh();
		}
	}

	//领取月卡奖励
	public void RecieveCard(){
		Menu.INSTANCE.bigLoadingCircle.Show();
		
		// As with buying, the receive callbacks are reassigned on each claim so handlers never
		// pile up.
		RecieveFailedAct = ()=>{
			Toast.Show("网络异常，请检查网络连接", 2);
			Menu.INSTANCE.bigLoadingCircle.Hide();
		};
		RecieveEndAct = ()=>{
			Menu.INSTANCE.bigLoadingCircle.Hide();
		};

		this.RecieveEndAct += AfterRecieveCard;
		
		//得到网络连接的结果
		CheckNetworkConnect(RecieveNetWorkOK,RecieveNetWorkFailed);
	}

	void RecieveNetWorkOK(WebTextRequest req)
	{
		GameObject action = WebTextRequestPost.Request(WebURLUtil.MAIN_SERVER + recieveString + Profile.userID + IabController.URLAddString(), "  ",RecieveCardOk,RecieveCardFailed);
		DontDestroyOnLoad(action);
	}
	
	void RecieveNetWorkFailed(WebTextRequest req)
	{
		if(RecieveFailedAct != null)
		{
			RecieveFailedAct();
		}
	}
	
	
	public void RecieveCardOk (WebTextRequestPost req)
	{
		int answer = 0;
		Debug.Log(req.text);
		// The server reply must parse as a positive integer. Non-numeric text leaves answer at 0
		// and takes the failure path.
		int.TryParse(req.text, out answer);
		if(answer > 0)
		{
			if(RecieveEndAct != null)
			{
				RecieveEndAct();
			}
		}
		else
		{
			if(RecieveFailedAct != null)
			{
				RecieveFailedAct();
			}
		}
	}
	
	public void RecieveCardFailed (WebTextRequestPost req)
	{
		if(RecieveFailedAct != null)
		{
			RecieveFailedAct();
		}
	}

	public void AfterRecieveCard()
	{
		//成功领取月卡奖励
		if(canReceiveNumber > 0)
		{
			canReceiveNumber -= 1;
			localData.recievedCount += 1;
			//如果领取结束了，那么月卡总天数和领取天数都置0,并且置boughtTime为0
			if(localData.recievedCount >= localData.totalCount)
			{
				localData.recievedCount = 0;
				localData.totalCount = 0;
				localData.boughtTime = 0;
				canReceiveNumber = 0;
			}

			//重新保存月卡数据
			MonthCardLocalData.Save(localData);
		
			//显示弹窗讯息
			MessageBox.INSTANCE.ShowWithMsg(100, 0, 0, 0, "gold,600");

			if(Menu.INSTANCE != null && Menu.INSTANCE.mMenuMonthCard != null)
			{
				Menu.INSTANCE.mMenuMonthCard.Refresh();
			}

		}
	}
}
