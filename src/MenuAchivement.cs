/*
 * Runs the achievement menu: it lists achievement items, shows the selected one's progress, reward
 * slots and description, and lets the player claim its reward. Show fades the panel in, then
 * ResetItems refreshes every item and selects the first one that is reached but unclaimed.
 * SetCheck draws the detail view from Profile.achivRewardState and the reward data table.
 * RewardClick marks the selected item as claimed, calls Profile.UpdateAchivStateAll and redraws.
 * Hide fades the panel out, and HideEnd deactivates the object when the tween finishes.
 */
using UnityEngine;

[Language]
public class MenuAchivement : MenuAbs
{
	/// <summary>
	/// Update compares this value with Menu.INSTANCE.currentMenuTag, so Escape only acts while this
	/// menu is the current one.
	/// </summary>
	public const int MTag = 1001;
	public override int TAG {
		get {
			return MTag;
		}
	}

	public UIPanel panel;

	public TweenUIPanel panelTweener;

	public TweenScale scaleTweener;

	public UILabel descLabel;

	public UILabel progLabel;

	public UISprite fillSprite;

	public MenuMissionActRewardItem rewardItem1;
	public MenuMissionActRewardItem rewardItem2;
	public MenuMissionActRewardItem rewardItem3;

	public GameObject rewardButtonObj;

	public MenuAchivementItem[] items;

	/// <summary>
	/// ResetItemsWithoutCheck sets this to true when any reached item is still unclaimed.
	/// </summary>
	[HideInInspector]
		public bool canReward = false;
	
	/// <summary>
	/// RewardClick reads this, so SetCheck must have run first; Show does that through ResetItems.
	/// </summary>
	private MenuAchivementItem checkedItem;

	public UILabel debugLabel;
	
	/// <summary>
	/// The handlers are subscribed once in Awake, so tapping any item routes to SetCheck.
	/// </summary>
	void Awake()
	{
		for(int i =0 ;i< items.Length; i++)
		{
			items[i].checkItemDelegate += SetCheck;
		}
	}
	
	void ResetItems()
	{
		ResetItems(0);
		if(Profile.isCountBack)
		{
			debugLabel.text = "[000000]" +Profile.CountBackCount;
		}else{
			debugLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// If nothing qualifies, defaultCheck is selected. For example, if items 0 and 1 are claimed
	/// and item 2 is reached with state 0, item 2 is selected. The items array must not be empty.
	/// </summary>
	void ResetItems(int defaultCheck)
	{
		int defaultFirst = defaultCheck;
		bool isFound = false;
		for(int i =0 ;i< items.Length; i++)
		{
			this.items[i].Refresh();
			// isFound keeps only the first match, so later qualifying items do not override it.
			if(!isFound && items[i].isReached && Profile.achivRewardState[items[i].achiveIndex,items[i].achiveType] != 1)
			{
				defaultFirst = i;
				isFound = true;
			}
		}
		SetCheck(items[defaultFirst]);
	}
	
	public void ResetItemsWithoutCheck()
	{
		canReward = false;
		for(int i =0 ;i< items.Length; i++)
		{
			items[i].Refresh();
			if(items[i].isReached && Profile.achivRewardState[items[i].achiveIndex,items[i].achiveType] != 1)
			{
				canReward = true;
			}
		}
	}
	
	void SetCheck(MenuAchivementItem item)
	{
		checkedItem = item;
		for(int i =0 ;i< items.Length; i++)
		{
			items[i].SetChecked(false);
		}
		item.SetChecked(true);
		
		// Any state of 1 or more counts as claimed, so the bar is drawn full and the fixed claimed
		// text is shown.
		bool isFinished = Profile.achivRewardState[item.achiveIndex,item.achiveType] >= 1;
		if(isFinished)
		{
			progLabel.text = "已领取";
			fillSprite.fillAmount = 1f;
		}else{
			// percent is treated as a fraction; for example, 0.4567 gives 45.67, which formats as
			// "45.7%".
			progLabel.text = (item.percent*100).ToString("#0.0") + "%";
			fillSprite.fillAmount = item.percent;
		}
		
		ProfileAchiveRewardData rdata = ProfileAchiveRewardDatas.GetRewardData(item.achiveIndex,item.achiveType);
		
		this.rewardItem1.SetReward(rdata.rwd1Type,rdata.rwd1Info);
		this.rewardItem2.SetReward(rdata.rwd2Type,rdata.rwd2Info);
		this.rewardItem3.SetReward(rdata.rwd3Type,rdata.rwd3Info);
		
		// The claim button appears only when the item is reached and its reward has not been
		// taken.
		if(!isFinished && item.isReached )
		{
			this.rewardButtonObj.SetActive(true);
		}else{
			this.rewardButtonObj.SetActive(false);
		}
		
		// Types outside 0 to 10 match no case, so they keep the previous description text.
		switch(item.achiveType)
		{
			case 0:
				this.descLabel.text = "击败 " + item.achiveCount + "个僵尸"; 	
				break;
			case 1:
				this.descLabel.text = "击败 " + item.achiveCount + "个完美射击"; 	
				break;
			case 2:
				this.descLabel.text = "击败 " + item.achiveCount + "个三连击"; 	
				break;
			case 3:
				this.descLabel.text = "取得 " + item.achiveCount + "个五连击"; 	
				break;
			case 4:
				this.descLabel.text = "取得 " + item.achiveCount + "个十连击"; 	
				break;
			case 5:
				this.descLabel.text = "完成 " + item.achiveCount + "个狙击任务"; 	
				break;
			case 6:
				this.descLabel.text = "完成 " + item.achiveCount + "次活动赛"; 	
				break;
			case 7:
				this.descLabel.text = "满血完成 " + item.achiveCount + "个任务"; 	
				break;
			case 8:
				this.descLabel.text = "使用手枪或霰弹枪完成" + item.achiveCount + "次完美射击";
				break;
			case 9:
				this.descLabel.text = "使用 " + item.achiveCount + "次物品";
				break;
			case 10:
				this.descLabel.text = "完成本项之前所有成就";
				break;
		}
	}
	
	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		
		this.gameObject.SetActive(true);
		
		// The alpha goes from 0 to 1 over 0.2 s. When the tween ends, ShowEnd is called by name on
		// eventReceiver.
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play(true);
		
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.dampShakTimes = 1.5f;
		scaleTweener.Play(true);
		
		ResetItems();
	}
	
	public override void Hide ()
	{
		// Starting from the current alpha means that hiding during a fade-in continues smoothly
		// instead of jumping back to full alpha.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play(true);
		
		AudioManager.INSTANCE.Play("UI/button2");
		Menu.INSTANCE.ReverseTag();
	}
	
	public void ShowEnd()
	{
		if(showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}
	
	public void HideEnd()
	{
		// Unlike MenuArsenal.HideEnd, this method raises no hideEndDelegate.
		this.gameObject.SetActive(false);
	}
	
	public void RewardClick()
	{
		ProfileAchiveRewardData rdata = ProfileAchiveRewardDatas.GetRewardData(this.checkedItem.achiveIndex,this.checkedItem.achiveType);
		
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD,0,0,0,rdata.ToString());
		// The state is written before the refreshes so that Refresh and SetCheck already see the
		// item as claimed.
		Profile.achivRewardState[this.checkedItem.achiveIndex,this.checkedItem.achiveType] = 1;
		Profile.UpdateAchivStateAll();
		for(int i =0 ;i< this.items.Length; i++)
		{
			this.items[i].Refresh();
		}
		
		// This recomputes canReward. SetCheck then redraws the same item, so the selection stays
		// where it was.
		this.ResetItemsWithoutCheck();
	
		this.SetCheck(this.checkedItem);
		
		AudioManager.INSTANCE.Play("UI/button1");
	}
	
	public override void BackClick ()
	{
		Hide();
	}
	
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			// An open message box takes the Escape press first; the menu closes only when no
			// message box is showing.
			if(MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}else{
				BackClick();
			}
		}
	}
	
	public void AchivementClick()
	{
	}
	
	public void LearderBoardClick()
	{
	}
}
