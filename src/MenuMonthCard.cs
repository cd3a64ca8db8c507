/*
 * Drives the month-card popup. Show fades and scales the panel in and then calls Refresh. Refresh
 * reads the state held by MonthCardController to fill the remaining-days label and toggle the
 * reward button. While the controller has not loaded, a loading circle is shown instead. The
 * controller calls Refresh again when its data arrives, and Hide fades out and deactivates the
 * panel.
 */
using UnityEngine;

public class MenuMonthCard : MenuAbs {
	public const int MTag = 1127;
	public override int TAG
	{
		get { return MTag; }
	}
	

	const string Notice = "注：VIP月卡可以重复购买，每次购买均能立即获得300额外钻石，并且增加领取次数，如有问题，请联系客服QQ:{0}";

	public UILabel labelRemain;			//剩余点数label
	public UILabel labelNotice;			//客服QQ提示

	public GameObject RewardButton;		//“点击领取”按钮

	//panel用于控制淡入淡出
	public UIPanel panel;
	public TweenUIPanels panelTweener;
	public TweenScale scaleTweener;

	void Awake()
	{
		
	}


	void BuyCard(){
		MonthCardController.INSTANCE.BuyCard();
	}

	void RecieveCard(){
		MonthCardController.INSTANCE.RecieveCard();

	}


	public void Refresh()
	{
		// The button starts hidden on every refresh and is only re-shown when a reward is
		// claimable, so a stale button never survives a refresh.
		RewardButton.SetActive(false);

		labelNotice.text = NoticeDatas.contactData.QQ;

		if(!MonthCardController.INSTANCE.isLoaded)
		{
			Menu.INSTANCE.bigLoadingCircle.Show();
		}
		else
		{
			Menu.INSTANCE.bigLoadingCircle.Hide();
			MonthCardLocalData data = MonthCardController.INSTANCE.localData;
			// Shows remaining over total; for example, total 7 with 2 received gives "5/7".
			labelRemain.text = (data.totalCount - data.recievedCount) + "/" + data.totalCount;
			if(MonthCardController.INSTANCE.canReceiveNumber > 0)
			{
				RewardButton.SetActive(true);
			}
			else if(data.recievedCount < data.totalCount)
			{

				
			}
		}
	}

	public void Reset(){

	}

	//淡入开始
	public override void Show () {
		base.Show ();
		
		Reset();
		
		Menu.SetTouchable(false);
		
		gameObject.SetActive(true);

		// The fade-in runs from 0 to 1 over 0.2 s. On finish, the tweener sends "ShowEnd" to this
		// object by name, so the method name must stay as it is.
		panelTweener.from = 0f;
		panelTweener.to = 1.0f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.dampShakTimes = 1.5f;
		// Refresh runs after the tweens start, so the labels are filled while the panel is already
		// fading in.
		scaleTweener.Play(true);
		Refresh();
	}

	//淡出
	public override void Hide () {
		
		// Starting from the current alpha lets a hide issued mid-fade-in continue smoothly instead
		// of jumping to fully visible.
		panelTweener.from = panel.alpha;

		panelTweener.to = 0;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		// "HideEnd" deactivates the object once the 0.15 s fade-out completes.
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		Menu.INSTANCE.ReverseTag();
	}
	
	public void CloseClick(){
		Hide ();
		AudioManager.INSTANCE.Play("UI/button2");
	}
	
	public override void BackClick ()
	{
		CloseClick ();
	}
	
	public void ShowEnd(){
		if (showEndDelegate != null) {
			showEndDelegate(this);
		}
	}
	
	public void HideEnd(){
		gameObject.SetActive (false);
	}

	void Update()
	{
		// Escape is handled only when touches are enabled, outside the tutorial, and while this
		// menu is the current one. An open message box consumes the key first, so one press closes
		// only the topmost dialog.
		if(Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if(MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
			}
		}
	}
}
