using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of the menu scene: holds every screen, the tag of the screen shown and the one it came
/// from, and the touch lock that screens set while they animate.
/// </summary>
public class Menu : MonoBehaviour
{
	public static Menu INSTANCE;

	public static bool isTouchable = true;
	// Set when a mission's end loads the menu: it opens on the missions, with what the mission left pending.
	public static bool isFromMission = false;

	public int currentMenuTag = MenuMain.MTag;
	public int preMenuTag = MenuMain.MTag;

	public MenuMain mMain;
	public MenuFirstpage mFirstpage;
	public MenuBottomBar mBottomBar;
	public MenuTopbar mTopbar;
	public MenuBg mBg;
	public MenuCameraController mCameraController;
	public MenuLoadingController mLoadController;
	public BigLoadingCircle bigLoadingCircle;
	public CAPABILITY.GoldEffect goldEffect;

	public MenuArsenal mArsenal;
	public MenuArsenalWeapon mArsenalWeapon;
	public MenuArsenalItem mArsenalItem;
	public MenuUpgrade mUpgrade;
	public MenuMission mMission;
	public MenuMissionAct mMissionAct;

	public MenuShop mShop;
	public MenuSelectBuy mSelectBuy;
	public MenuPackageSales mPackageSales;
	public NormalPackSales mNormalPackageSales;
	public EnergySales mEnergySales;
	public MenuMonthCard mMenuMonthCard;
	public MenuRecharge mMenuRecharge;
	public MenuConsume mMenuConsume;
	public MenuDailyReward mDailyReward;
	public MenuDailyWeaponOffer mDailyWeaponOffer;
	public MenuAchivement mAchivement;
	public MenuNotice mMenuNotice;
	public MenuSetttings mSettings;
	public MenuSlot mSlot;
	public MenuBossAppear mBossAppear;
	public MenuBossDefeat mBossDefeat;
	public MenuRate mRate;
	public MenuDataRevert mDataRevert;

	/// <summary>
	/// The preMenuTag of each screen shown over another, so ReverseTag can give back both tags.
	/// </summary>
	private Stack<int> tagHistory = new Stack<int>();

	void Awake()
	{
		INSTANCE = this;
		// Screens lock touch when they start to show; it comes back when their show ends.
		foreach (MenuAbs menu in GetComponentsInChildren<MenuAbs>(true))
		{
			menu.showEndDelegate += ShowEnd;
		}
	}

	void Start()
	{
		AudioManager.INSTANCE.PlayBG("Bg/menu");
		if (isFromMission)
		{
			isFromMission = false;
			// After a wipe the data-reverted notice shows alone: its OK quits.
			if (!MenuDataRevert.isToShow)
				mMission.Show();
			ShowPending();
			return;
		}
		mMain.Show();
		mBottomBar.Show();
		mBottomBar.bMain.Show();
	}

	/// <summary>
	/// The data-reverted notice, else the boss popup, the level-up box of the experience the mission
	/// gave, and the rate prompt while the game is not rated and nothing else shows.
	/// </summary>
	void ShowPending()
	{
		if (MenuDataRevert.isToShow)
		{
			mDataRevert.Show();
			return;
		}
		bool isShown = true;
		if (MenuBossDefeat.isToShow)
		{
			mBossDefeat.Show();
		}
		else if (MenuBossAppear.isToShow)
		{
			mBossAppear.Show();
		}
		else
		{
			isShown = false;
		}
		if (CommonTools.GetLevel(Profile.Exp) > CommonTools.GetLevel(Profile.Exp - Constants.missionExpAdd))
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_LEVEL_UP, 0, 0, 0);
		}
		else if (!isShown && Constants.IsMissionComplete && !Profile.isRated)
		{
			mRate.Show();
		}
		Constants.missionExpAdd = 0;
	}

	void ShowEnd(MenuAbs menu)
	{
		SetTouchable(true);
	}

	public static void SetTouchable(bool touchable)
	{
		isTouchable = touchable;
	}

	internal void PushTag(int tag)
	{
		tagHistory.Push(preMenuTag);
		preMenuTag = currentMenuTag;
		currentMenuTag = tag;
	}

	/// <summary>
	/// Goes back to the screen the current one came from.
	/// </summary>
	public void ReverseTag()
	{
		currentMenuTag = preMenuTag;
		if (tagHistory.Count > 0)
		{
			preMenuTag = tagHistory.Pop();
		}
	}

	/// <summary>
	/// True when no popup (tags from 1000 up) and no message box is open.
	/// </summary>
	public bool isClear()
	{
		return currentMenuTag < 1000 && !MessageBox.INSTANCE.rootObj.activeSelf;
	}

	public void RefreshAll()
	{
		mTopbar.RefreshMoney();
		mTopbar.ResetEnergy();
		mTopbar.ResetExp();
		mMain.RefreshAll();
		mMission.RefreshAll();
	}
}
