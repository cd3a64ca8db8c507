/*
 * Runs one shared modal dialog for many purposes, each picked by a TAG_ constant. A Show overload
 * stores the tag, money type, amount and index. ResetLayout then hides every sub-panel and fills
 * in the one the tag needs, and ShowLayout blocks menu input while fading and bouncing the dialog
 * in. Only when the fade ends does ShowEnd clear confirmed and re-enable input; OKClick and
 * CancelClick then act once, because HideLayout sets confirmed again before the tag-specific
 * effect runs. OKClick applies the purchase, equip or navigation for the tag, and afterwards runs
 * any action given through ShowWithAction or SetAction.
 */
using UnityEngine;
using System;

//前缀 [FF0000]  [-]内有文本 其它情况下用这个表示红色

[Language]
public class MessageBox : MenuAbs {

	/// <summary>
	/// Money types passed as moneyType. They select the label from GetTypeChar, the shop opened
	/// when money is missing, and whether a purchase charges through Profile.UpdateCash or
	/// Profile.UpdateGold.
	/// </summary>
	public const int TYPE_CASH = 0;
	public const int TYPE_GOLD = 1;
	public const int TYPE_SILVER = 2;
	
	/// <summary>
	/// Dialog tags stored in mTag. ResetLayout picks the sub-panel from them, and OKClick and
	/// CancelClick pick the effect; the values only need to be distinct.
	/// </summary>
	public const int TAG_NOT_ENOUGH_MONEY = 0;
	public const int TAG_BUY_WEAPON = 1;
	public const int TAG_EQUIP_WEAPON = 2;
    public const int TAG_EQUIP_WEAPON_ARSENAL = 3;
    public const int TAG_BUY_ITEM = 4;
	public const int TAG_EQUIP_ITEM = 5;
	public const int TAG_NOT_EQUIP_RIGHT = 10;
	public const int TAG_BUY_FEATURE_WEAPON =20;
	public const int TAG_EAT_FOOD = 30;
	public const int TAG_ENERGY_IS_FULL = 31;
	public const int TAG_ENERGY_IS_NOT_ENOUGH = 32;
	public const int TAG_LEVEL_UP = 40;
	public const int TAG_SUGGESTION = 50;
    public const int TAG_BUY_WEAPON_DAILY_OFFER = 51;
    public const int TAG_CANCEL_WEAPON_DAILY_OFFER = 52;
	public const int TAG_REWARD = 100;
	public const int TAG_UNLOCK_TEXTURE = 110;
	public const int TAG_UPGRADE_GUN_END = 120;
	public const int TAG_NEW_COMER_REWARD = 130;
	public const int TAG_RATE_LOW = 140;
	public const int TAG_REFRESH_ACTIVITY = 150;
	public const int TAG_ENERGY_UPGRADE = 160;
    public const int TAG_CLEAR_CACHE = 161;
    public const int TAG_NOT_ENOUGH_MONEY_AND_BUY = 170;
    public const int TAG_DOWNLOAD_ASSETS = 171;
    public const int TAG_JOIN_QQs = 172;

	/// <summary>
	/// Starts true, so clicks are ignored until the first fade-in has finished. HideLayout sets it
	/// again, so a second OK or Cancel during the fade-out is dropped.
	/// </summary>
	private bool confirmed = true;
	public GameObject rootObj;
	public TweenUIPanel panelTweener;
	
	public TweenScale scaleTweener;
	public Transform bgTrans;

	public CameraShakeEffect shakeEffect;
	
	public MessageBoxConfirm mConfirm;
	public MessageBoxEquipGun mEquipGun;
	public MessageBoxEquipItem mEquipItem;
	public MessageBoxConfirmClose mConfirmClose;
	public MessageBoxEatFood mEatFood;
	public MessageBoxLevelUp mLevelUp;
	public MessageBoxSuggestion mSuggestion;
	public MessageBoxReward mReward;
	public MessageBoxTextureUnlocked mTexture;
	public MessageBoxUpgradeEnd mUpgradeEnd;
	public MessageBoxNewComerReward mNewComerReward;
	public MessageBoxRateLow mRateLow;
	public MessageBoxRefreshCoolDown mCoolDown;
	public MessageBoxNoEnergy mNoEnergy;
	public MessageBoxConfirmClose mEnergyUpgrade;
    public MessageBoxNoMoney mNoMoney;
    public MessageBoxDownloadAssets mDownloadAssets;
    public MessageBoxJoinQQs mJoinQQs;

	/// <summary>
	/// Arguments of the last Show, read later by OKClick and CancelClick when the user answers.
	/// </summary>
	private int mTag;
	private int mType;
	private int mCount;
	private int mIndex = 0;
	private GameObject mObj;

	/// <summary>
	/// Set only through ShowWithMsg and setItemName. Show clears neither, so each keeps the last
	/// value given and is read by the tags that use it.
	/// </summary>
	private string msg = string.Empty;
	private string itemName = string.Empty;
	/// <summary>
	/// Runs at the end of OKClick, after the tag's own effect, and never on cancel. The
	/// four-argument Show and ShowWithMsg clear it, while the five-argument Show leaves it as it
	/// was.
	/// </summary>
	private Action okAction = null;

    /// <summary>
    /// Set by the caller before a TAG_BUY_ITEM dialog. MenuArsenalItem.MTag sends the purchase result
    /// to the item arsenal and EnergySales.MTag to the energy sales screen; any other value only
    /// charges the gems.
    /// </summary>
    public static int BuyItemFromTag;
    /// <summary>
    /// Set in Awake; other menus reach the single dialog through it.
    /// </summary>
    public static MessageBox INSTANCE = null;

	public void SetAction(Action act){
		okAction = act;
	}

    public void setItemName(string name)
    {
        itemName = name;
    }
	
	public void Show (int messageTag, int moneyType, int moneyCount, int itemIndex)
	{
		okAction = null;
		Show(messageTag, moneyType, moneyCount, itemIndex, null);
	}
	
	public void ShowWithMsg(int messageTag, int moneyType, int moneyCount, int itemIndex, string msg)
	{
		okAction = null;
		this.msg = msg;
		Show(messageTag, moneyType, moneyCount, itemIndex, null);
	}
	
	public void ShowWithAction(int messageTag, int moneyType, int moneyCount, int itemIndex, Action okAction)
	{
		this.okAction = okAction;
		Show(messageTag, moneyType, moneyCount, itemIndex, null);
	}
	
	/// <summary>
	/// Order matters: ResetLayout reads the fields just stored, and ShowLayout then fades in the
	/// rootObj that holds the chosen sub-panel.
	/// </summary>
	public void Show (int messageTag, int moneyType, int moneyCount, int itemIndex, GameObject obj)
	{
		mTag = messageTag;
		mType = moneyType;
		mCount = moneyCount;
		mIndex = itemIndex;
		mObj = obj;
		ResetLayout ();
		ShowLayout ();
	}

    void Awake()
    {
        INSTANCE = this;
    }
	
	/// <summary>
	/// Every sub-panel is switched off first so that only the one for mTag stays visible, and the
	/// background scale is reset to 1.1 on every call.
	/// </summary>
	private void ResetLayout()
	{
		mConfirm.gameObject.SetActive (false);
        mEquipGun.gameObject.SetActive(false);
		mConfirmClose.gameObject.SetActive (false);
		mEquipItem.gameObject.SetActive (false);
		mEatFood.gameObject.SetActive (false);
		mLevelUp.gameObject.SetActive (false);
		mSuggestion.gameObject.SetActive (false);
		mReward.gameObject.SetActive (false);
		mTexture.gameObject.SetActive (false);
		mUpgradeEnd.gameObject.SetActive (false);
		mNewComerReward.gameObject.SetActive (false);
		mRateLow.gameObject.SetActive (false);
		mCoolDown.gameObject.SetActive (false);
		mNoEnergy.gameObject.SetActive (false);
		mEnergyUpgrade.gameObject.SetActive (false);
		mNoMoney.gameObject.SetActive (false);
        mDownloadAssets.gameObject.SetActive(false);
        mJoinQQs.gameObject.SetActive(false);
        bgTrans.localScale = new Vector3(1.1f,1.1f,1f);
		switch (mTag)
		{
			case TAG_NOT_ENOUGH_MONEY:
				mConfirm.gameObject.SetActive (true);
				string cTitle0 = "缺少"+GetTypeChar(mType);
				string cDesc0 = "是否购买?";
				// Silver gets a different description and no image call below. On OK it leads to
				// the package shop instead of a currency shop.
				if(mType == TYPE_SILVER){
                    cDesc0 = "从宝箱获取";
				}
			    string cDescColor0 = string.Empty;
				string cCost = "缺少";
				mConfirm.SetText(cTitle0,cDesc0,cDescColor0,cCost);
				
				if(mType == TYPE_CASH)
				{
					mConfirm.ShowImg(2, "cash_1");
				}
				else if(mType == TYPE_GOLD)
				{
					mConfirm.ShowImg(2, "gold_1");
				}

				AudioManager.INSTANCE.Play("Effect/error");
				break;

            case TAG_CLEAR_CACHE:
                mConfirm.gameObject.SetActive(true);
                string title_cleanCache = "清除下载资源";
                string info_cleanCache = "清除后需要重新下载场景枪支等资源，是否清除";
                string color_cleanCache = string.Empty;
                string costType_cleanCache = "缺少";
                mConfirm.SetText(title_cleanCache, info_cleanCache, color_cleanCache, costType_cleanCache);
                mConfirm.ShowImg(4, string.Empty);
                AudioManager.INSTANCE.Play("Effect/error");
                break;

            case TAG_BUY_WEAPON:
            case TAG_BUY_WEAPON_DAILY_OFFER:
                mConfirm.gameObject.SetActive(true);
                string cTitle1 = "购买枪支";
                string cDesc1 = "购买需要花费";
                // The price is passed as text in the third SetText argument: an mCount of 300
                // becomes "300", and the currency label for mType follows it.
                string cDescColor1 = string.Empty + mCount;
                string cost1 = GetTypeChar(mType);
                mConfirm.SetText(cTitle1, cDesc1, cDescColor1, cost1);

                mConfirm.ShowImg(0, itemName);
                break;
		
			// Always priced in gems whatever mType is. This matches OKClick, which charges it
			// through Profile.UpdateGold.
			case TAG_BUY_ITEM:
				mConfirm.gameObject.SetActive (true);
				cTitle1 = "购买物品";
				cDesc1 = "购买需要花费";
				cDescColor1 = string.Empty + mCount;
				cost1 = "宝石";
				mConfirm.SetText(cTitle1,cDesc1,cDescColor1,cost1);
                mConfirm.ShowImg(1, itemName);
				break;
				
			case TAG_EQUIP_ITEM:
				mEquipItem.gameObject.SetActive (true);
                // The item and weapon names are copied from the menu that opened the dialog, and
                // OKClick later equips by the stored weaponName.
                mEquipItem.itemName = Menu.INSTANCE.mArsenalItem.itemName;
				string cTitle2 = "装备道具";
				string cDesc2 = "点击以装备道具";
                mEquipItem.SetText(cTitle2, cDesc2);
				break;
				
			case TAG_EQUIP_WEAPON:
                mEquipGun.gameObject.SetActive(true);
                mEquipGun.weaponName = Menu.INSTANCE.mUpgrade.weaponName;
				string cTitle3 = "装备武器";
				string cDesc3 = "点击以装备武器";
                mEquipGun.SetText(cTitle3, cDesc3);
			break;

            case TAG_EQUIP_WEAPON_ARSENAL:
                mEquipGun.gameObject.SetActive(true);
                mEquipGun.weaponName = Menu.INSTANCE.mArsenalWeapon.weaponName;
                    string cTitle4 = "装备武器";
                    string cDesc4 = "点击以装备武器";
                mEquipGun.SetText(cTitle4, cDesc4);
                break;
			
			case TAG_NOT_EQUIP_RIGHT:
                mConfirmClose.gameObject.SetActive(true);
                mConfirmClose.SetText("警告", "TEST");
				break;
				
			case TAG_BUY_FEATURE_WEAPON:
				mConfirm.gameObject.SetActive(true);
				cTitle1 = "购买武器";
				cDesc1 = "购买需要花费";
				cDescColor1 = string.Empty + mCount;
				cost1 = GetTypeChar(mType);
				mConfirm.SetText(cTitle1,cDesc1,cDescColor1,cost1);
                mConfirm.ShowImg(0, itemName);
				break;
				
			case TAG_EAT_FOOD:
				mEatFood.gameObject.SetActive (true);
			break;
			
			case TAG_ENERGY_IS_FULL:
				mConfirmClose.gameObject.SetActive (true);
				mConfirmClose.SetText("!!!","体力已经补满");
			break;
			
			case TAG_ENERGY_IS_NOT_ENOUGH:
				mNoEnergy.gameObject.SetActive (true);
			break;
			
			case TAG_LEVEL_UP:
				// Unlike the purchase tags, this tag applies its rewards while the layout is
				// built, so they are given even if the dialog is then cancelled.
				mLevelUp.gameObject.SetActive(true);
                // A level-up adds levelUpGold gems and refills energy to max.
                Profile.UpdateGold(Constants.levelUpGold);
				Profile.Energy = Profile.EnergyMax;
				Profile.UpdateEnergy();
				Menu.INSTANCE.mTopbar.RefreshMoney();
				Menu.INSTANCE.mTopbar.ResetEnergy();
				Menu.INSTANCE.mTopbar.ResetExp();
			break;
			
			case TAG_SUGGESTION:
				mSuggestion.gameObject.SetActive(true);
				AudioManager.INSTANCE.Play("Effect/error");
			break;
			
            case TAG_CANCEL_WEAPON_DAILY_OFFER:
                mConfirmClose.gameObject.SetActive(true);
                string cTitle5 = "确认放弃";
                string cDesc5 = "每日特惠，取消后不再打折";
                mConfirmClose.SetText(cTitle5, cDesc5);
                break;
            // TAG_REWARD and TAG_UNLOCK_TEXTURE pass msg to their panels without activating them
            // here.
            case TAG_REWARD:
                mReward.SetReward(msg);
                break;

            case TAG_UNLOCK_TEXTURE:
                mTexture.SetGun(msg, 2);
                AudioManager.INSTANCE.Play("Bg/win");
                break;

            case TAG_UPGRADE_GUN_END:
                mUpgradeEnd.gameObject.SetActive(true);
                mUpgradeEnd.Set(msg, mIndex);
                break;

            case TAG_NEW_COMER_REWARD:
                mNewComerReward.gameObject.SetActive(true);
                mNewComerReward.Show();
                break;

			case TAG_RATE_LOW:
				mRateLow.gameObject.SetActive (true);
			break;

			case TAG_REFRESH_ACTIVITY:
                mCoolDown.gameObject.SetActive(true);
                // Wraps mCount in the [ffff00]...[-] colour markup described at the top, so an
                // mCount of 20 shows as a yellow 20.
                mCoolDown.Set("花费 [ffff00]"+mCount+"[-]宝石刷新活动");
			break;
			
			case TAG_ENERGY_UPGRADE:
				mEnergyUpgrade.gameObject.SetActive (true);
			break;

		    case TAG_NOT_ENOUGH_MONEY_AND_BUY:
				mNoMoney.gameObject.SetActive (true);
				mNoMoney.SetText( mType, mCount);
				AudioManager.INSTANCE.Play("Effect/error");
			break;

            case TAG_DOWNLOAD_ASSETS:
                mDownloadAssets.gameObject.SetActive(true);
                mDownloadAssets.ResetState(msg);
            break;

            case TAG_JOIN_QQs:
                mJoinQQs.gameObject.SetActive(true);
            break;
		}
	}
	
	public void OKClick()
	{
		// Ignored until ShowEnd has cleared confirmed, which also limits this handler to one run
		// per dialog.
		if (confirmed) {
			return;
		}
		
		// The dialog fades out before any effect runs. The early returns below for mCount <= 0
		// therefore still close it, but charge nothing and skip okAction.
		HideLayout ();
		switch (mTag)
		{
			case TAG_NOT_ENOUGH_MONEY:
	        // Cash opens the cash shop, gold opens the gold shop, and any other type, such as
	        // silver, opens the package shop.
	        if(mType == TYPE_CASH)
	        {
					Menu.INSTANCE.mShop.ShowCash ();
				}
				else if(mType == TYPE_GOLD)
				{
					Menu.INSTANCE.mShop.ShowGold ();
				}
                else
                {
                    Menu.INSTANCE.mShop.ShowPackage();
                }
			break;
		
			case TAG_BUY_WEAPON:
			{
				if(mCount <=0)
				{
					return;
				}
				
				if(mType == TYPE_CASH)
				{
					Profile.UpdateCash(-mCount);
					// Coin effect count is mCount / 100 capped at 30, so 1500 cash shows 15 coins
					// and 5000 shows 30.
					Menu.INSTANCE.goldEffect.Show(Mathf.Min(mCount/100,30));
                    RecordUtil.recordEvent("Buy_weapons_Coins", Menu.INSTANCE.mArsenalWeapon.weaponName);
				}
				else if(mType == TYPE_GOLD)
				{
					Profile.UpdateGold(-mCount);
					// Gem effect count is mCount / 3 in integer division, capped at 30, so 45 gems
					// show 15.
					Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount/3,30));
                    RecordUtil.recordEvent("Buy_weapons_Gems", Menu.INSTANCE.mArsenalWeapon.weaponName + ";" + mType);
				}
				Menu.INSTANCE.mTopbar.RefreshMoney();
				Menu.INSTANCE.mArsenalWeapon.BuyWeaponEnd();
			}
			break;
		
			case TAG_BUY_ITEM:
			{
				if(mCount <=0)
				{
					return;
				}
				Profile.UpdateGold(-mCount);
				Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount,10));
				Menu.INSTANCE.mTopbar.RefreshMoney();
                Debug.Log(BuyItemFromTag);
                // BuyItemFromTag picks which screen finishes the purchase; the gems have already
                // been charged whatever its value.
                if (BuyItemFromTag == MenuArsenalItem.MTag)
                {
                    Menu.INSTANCE.mArsenalItem.BuyItemEnd();
                }
                else if (BuyItemFromTag == EnergySales.MTag)
                {
                    Menu.INSTANCE.mEnergySales.BuyEneryEnd();
                }
			}
			break;
			
			case TAG_EQUIP_WEAPON:
                // Both equip tags hide the weapon preview and gun camera on OK and on Cancel; only
                // OK records the new equip.
                mEquipGun.HideWeapons();
				Menu.INSTANCE.mCameraController.HideCameraGun3 ();
				
				Menu.INSTANCE.mBottomBar.bUpgradeWeapon.ResetEquip ();
                Menu.INSTANCE.mUpgrade.weaponInfos.SetEquip(mEquipGun.weaponName);
			break;
			
			case TAG_EQUIP_ITEM:
				Menu.INSTANCE.mArsenalItem.EquipItemEnd();
			break;

            case TAG_EQUIP_WEAPON_ARSENAL:
                mEquipGun.HideWeapons();
				Menu.INSTANCE.mCameraController.HideCameraGun3 ();
				
				Menu.INSTANCE.mBottomBar.bArsenalWeapon.ResetEquip ();
                Menu.INSTANCE.mArsenalWeapon.weaponInfos.ResetEquip(mEquipGun.weaponName);
			    break;

			case TAG_BUY_FEATURE_WEAPON:
			{
				if(mCount <=0)
				{
					return;
				}
				
				Profile.UpdateGold(-mCount);
				// Rounds up, so 10 gems show ceil(3.33) = 4 jewels, where the integer division
				// used for weapons would give 3.
				Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(Mathf.CeilToInt(mCount/3f),30));
				Menu.INSTANCE.mTopbar.RefreshMoney();
				Menu.INSTANCE.mArsenal.arsenalFeature.BuyFeatureWeaponEnd();
			}
			break;

			case TAG_ENERGY_IS_NOT_ENOUGH:
				Menu.INSTANCE.mEnergySales.Show ();
			break;
			
			
			case TAG_SUGGESTION:
				Menu.INSTANCE.mMission.StartGame();
			break;

            case TAG_BUY_WEAPON_DAILY_OFFER:
            {
                if (mCount <= 0)
                {
                    return;
                }

                if(mType == TYPE_CASH)
				{
					Profile.UpdateCash(-mCount);
					Menu.INSTANCE.goldEffect.Show(Mathf.Min(mCount / 100, 30));
				}
				else if(mType == TYPE_GOLD)
				{
					Profile.UpdateGold(-mCount);
					Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(mCount / 3, 30));
				}
				Menu.INSTANCE.mTopbar.RefreshMoney();
				Menu.INSTANCE.mDailyWeaponOffer.BuyWeaponEnd();
            }
		    break;

            case TAG_CANCEL_WEAPON_DAILY_OFFER:
                Menu.INSTANCE.mDailyWeaponOffer.Hide();
                break;

            case TAG_UNLOCK_TEXTURE:
                Menu.INSTANCE.mUpgrade.TextureClick(2);
                break;

            case TAG_UPGRADE_GUN_END:
                Menu.INSTANCE.mMission.UpgradeGunEnd(msg, mIndex);
                break;

			case TAG_EAT_FOOD:
				// Food dialogs refresh the item arsenal only when it is the current menu;
				// CancelClick does the same.
				if (Menu.INSTANCE.currentMenuTag == MenuArsenalItem.MTag)
				{
					Menu.INSTANCE.mArsenalItem.ResetInfo();
				}
			break;

            case TAG_RATE_LOW:
				MailController.SendMail();
            break;
            case TAG_REFRESH_ACTIVITY:
                if (mCount <= 0)
                {
                    return;
                }

                Profile.UpdateGold(-mCount);
                // Clamped to 1..30, so even a 1-gem refresh shows one jewel.
                Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Clamp(mCount,1, 30));
                Menu.INSTANCE.mTopbar.RefreshMoney();
                break;
            case TAG_DOWNLOAD_ASSETS:
                // A download dialog refreshes all menus on both OK and Cancel.
                Menu.INSTANCE.RefreshAll();
                break;
            case TAG_JOIN_QQs:
                // The stored click count makes MenuMain.RefreshAll hide the main-menu icon from
                // now on.
                Profile.qqClickCount++;
                Profile.UpdateBase();
                Menu.INSTANCE.mMain.RefreshAll();
                AndroidUtil.AddQQs("mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26k%3D",Profile.qqsKey);
                break;
        }
		
		// Runs after the tag's effect, so the caller sees the updated profile and menus.
		if(okAction != null)
		{
			okAction();
		}
	}
	
	/// <summary>
	/// Cancel only undoes previews and refreshes; it never charges money and never runs okAction.
	/// Tags with no case here just close the dialog.
	/// </summary>
	public void CancelClick()
	{
		if (confirmed) {
			return;
		}
		
		Debug.Log("cancel click");
		HideLayout ();
		switch (mTag)
		{
		case TAG_NOT_ENOUGH_MONEY:
			break;

		case TAG_BUY_WEAPON:
			break;
			
		case TAG_BUY_ITEM:	
			break;

		case TAG_EQUIP_WEAPON:
            mEquipGun.HideWeapons();
			Menu.INSTANCE.mCameraController.HideCameraGun3 ();
			break;
			
		case TAG_EQUIP_ITEM:
			break;

        case TAG_EQUIP_WEAPON_ARSENAL:
            mEquipGun.HideWeapons();
			Menu.INSTANCE.mCameraController.HideCameraGun3 ();
			break;
			
		case TAG_BUY_FEATURE_WEAPON:
			break;

		case TAG_ENERGY_IS_NOT_ENOUGH:
			break;
		
		case TAG_EAT_FOOD:
			if (Menu.INSTANCE.currentMenuTag == MenuArsenalItem.MTag)
			{
				Menu.INSTANCE.mArsenalItem.ResetInfo();
			}
		break;
		
		case TAG_RATE_LOW:
		break;
		
		case TAG_REFRESH_ACTIVITY:
		break;
		
		case TAG_ENERGY_UPGRADE:
		break;

		case TAG_DOWNLOAD_ASSETS:
            Menu.INSTANCE.RefreshAll();
		break;

        case TAG_JOIN_QQs:
        break;
		}
	}
	
	/// <summary>
	/// Maps a money type to its display label; an unknown type returns the fallback string.
	/// </summary>
	private string GetTypeChar(int moneyType)
	{
		switch (moneyType)
		{
		case TYPE_CASH:
			return "金币";
		case TYPE_GOLD:
			return "宝石";
        case TYPE_SILVER:
            return "银币";
		default:
			return "c";
		}
	}
	
	private string GetTypeCharChinese(int moneyType)
	{
		switch (moneyType)
		{
            case TYPE_CASH:
                return "金币";
            case TYPE_GOLD:
			    return "宝石";
            case TYPE_SILVER:
                return "银币";
            default:
                return "c";
		}
	}
	
	private void ShowLayout ()
	{
		// Menu input stays off until ShowEnd, the tweener's finish callback, turns it back on.
		Menu.SetTouchable(false);
		rootObj.SetActive(true);
		
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		
		// The bounce of the dialog restarts on each show, with these damping fields set every
		// time.
		scaleTweener.dampLog = 2;
		scaleTweener.dampShakTimes = 1;
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.Play(true);
	}
	
	private void HideLayout ()
	{
		confirmed = true;
		// Starts from the current alpha, so a hide during the fade-in continues smoothly; input is
		// not re-enabled here.
		panelTweener.from = panelTweener.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
	}
	
	public void ShowEnd()
	{
		confirmed = false;
		Menu.SetTouchable(true);
	}
	
	public void HideEnd()
	{
		// Only the root is deactivated; the chosen sub-panel stays active until the next
		// ResetLayout.
		rootObj.SetActive(false);
	}

	/// <summary>
	/// Escape from MenuMain.Update lands here while the dialog is open, acting as Cancel with its
	/// own sound.
	/// </summary>
	public override void BackClick ()
	{
		CancelClick();
		AudioManager.INSTANCE.Play("UI/button2");
	}
}
