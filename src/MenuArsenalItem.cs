/*
 * Shows one shop item in the arsenal menu and handles buying, equipping and using it. ShowItem
 * swaps in the item's 3D model through a coroutine, and ResetInfo rebuilds every label and button
 * from the profile's item data, the shop discount and the daily buy and use limits. The click
 * handlers open MessageBox dialogs, and BuyItemEnd and EquipItemEnd update the profile and call
 * ResetInfo again. itemName ties these together: the coroutine, the labels and every handler read
 * it, and HideItem clears it. Show and Hide fade the panel with a tweener that calls ShowEnd or
 * HideEnd by name when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Language]
public class MenuArsenalItem : MenuAbs
{
	public const int MTag = 101;

	public UIPanel panel;

	public TweenUIPanel panelTweener;

	public UILabel titleLabel;

	public UILabel numLabel;

	public UILabel infoTitleLabel;

	public UILabel infoContentLabel;

	public GameObject equipBtnObj;

	public GameObject equipedLabelObj;

	public GameObject useBtnObj;

	public GameObject buyBtnObj;

	public GameObject cannotBuyObj;

	public UILabel prePriceLabel;

	public UILabel preInfoLabel;

	public GameObject prePriceObject;

	public UILabel priceLabel;

	public UILabel infoLabel;

	public UILabel remainBuyCountLabel;

	public UILabel remainUseCountLabel;

	public UILabel cutOffLabel;

	public GameObject cutOffObject;

	public GameObject loadingCircle;

	public GameObject equipTipObj;

	[HideInInspector]
	public string itemName = string.Empty;

	private Transform itemTrans;

	/// <summary>
	/// Format string for the owned count, where {0} takes the number of items held.
	/// </summary>
	private string OwnString = "已经拥有:[ff0000]{0}[-]个";

	/// <summary>
	/// Time of the last loading-circle check in Update, which limits that check to about once a
	/// second.
	/// </summary>
	private float lastCheckTime;

	private static RandomList<string> _festivalPackageReward = null;

	public static RandomList<string> festivalPackageReward
	{
		get
		{
			// Built once, on first use: 23 weighted reward strings whose weights add up to 100.
			// Each string is a semicolon-separated list of name,amount pairs, which UseClick
			// passes to the reward box for festival items.
			if (_festivalPackageReward == null)
			{
				_festivalPackageReward = new RandomList<string>();
				_festivalPackageReward.Add(1f, "cash,8000;gold,100").Add(1f, "cash,9000;gold,220").Add(1f, "cash,10000;gold,90").Add(1f, "cash,10000;gold,110")
					.Add(1f, "cash,11000;gold,70")
					.Add(1f, "cash,12000;gold,100")
					.Add(6f, "bloodbox,1;cash,6000")
					.Add(6f, "grenade,1;cash,4000")
					.Add(3f, "bullet,1;cash,5000;gold,100")
					.Add(5f, "ammobox,1;cash,5000;gold,30")
					.Add(9f, "energypackb,1;energypacks,3;gold,40")
					.Add(2f, "cash,7000;gold,100")
					.Add(2f, "cash,15000;gold,30")
					.Add(2f, "cash,10000;gold,50")
					.Add(7f, "bullet,1;cash,2000")
					.Add(7f, "ammobox,1;cash,3000;gold,30")
					.Add(7f, "inject,1;cash,3000;gold,20")
					.Add(2f, "energypacks,2;cash,6000;gold,120")
					.Add(4f, "energypacks,3;cash,4000;gold,40")
					.Add(8f, "energypackb,1;cash,2000;gold,60")
					.Add(8f, "energypackb,1;cash,3000;gold,20")
					.Add(8f, "grenade,1;bloodbox,1")
					.Add(8f, "bullet,1;ammobox,1;cash,2000");
			}
			return _festivalPackageReward;
		}
	}

	public void ShowItem(string name)
	{
		// Asking for the item already shown does nothing; HideItem clears itemName, so the same
		// item loads again after a hide.
		if (!itemName.Equals(name))
		{
			// itemName is set before the coroutine starts, so a routine started for an older name
			// can tell that it is stale.
			itemName = name;
			if (itemTrans != null)
			{
				itemTrans.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(itemTrans.gameObject);
			}
			StartCoroutine(LoadItemRoutine(itemName));
		}
	}

	private IEnumerator LoadItemRoutine(string name)
	{
		string itemShopName = "UI/gamemenu_" + name + "_shop";
		Transform prefabTranss = PrefabResources.Get(itemShopName);
		itemTrans = UnityEngine.Object.Instantiate(prefabTranss) as Transform;
		// If another item was asked for in the meantime, this model is dropped and the newer
		// routine keeps its own.
		if (!name.Equals(itemName))
		{
			UnityEngine.Object.Destroy(itemTrans.gameObject);
			yield return null;
		}
		else
		{
			Vector3 targetPos = prefabTranss.localPosition;
			// The model starts 10 units to the right of the prefab's position and damps into place
			// over 0.8 seconds.
			Vector3 originPos = prefabTranss.localPosition + new Vector3(10f, 0f, 0f);
			itemTrans.localPosition = originPos;
			itemTrans.localRotation = Quaternion.identity;
			itemTrans.localScale = Vector3.one;
			TweenPosition posTweener = itemTrans.GetComponent<TweenPosition>();
			if (posTweener == null)
			{
				// Adds a tweener when the prefab has none, so that RefreshBox can replay the
				// slide-in later.
				posTweener = itemTrans.gameObject.AddComponent<TweenPosition>();
			}
			posTweener.from = originPos;
			posTweener.to = targetPos;
			posTweener.method = UITweener.Method.DampOut;
			posTweener.duration = 0.8f;
			posTweener.dampLog = 2f;
			posTweener.dampShakTimes = 0f;
			posTweener.ResetStart();
			posTweener.ResetFactor();
			posTweener.Play(true);
			itemTrans.gameObject.SetActive(true);
			ResetInfo();
		}
		yield return null;
	}

	public void ResetInfo()
	{
		// Resets these objects to a default first, because the later steps only turn some of them
		// off or on.
		buyBtnObj.SetActive(true);
		cannotBuyObj.SetActive(false);
		remainBuyCountLabel.gameObject.SetActive(false);
		remainUseCountLabel.gameObject.SetActive(false);
		ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemName);
		titleLabel.text = WordResources.GetWord(itemData.desc, Profile.Language).ToUpper();
		if (itemData.countSafe.Value > 0)
		{
			numLabel.gameObject.SetActive(true);
			numLabel.text = string.Format(OwnString, itemData.countSafe.Value);
		}
		else
		{
			numLabel.gameObject.SetActive(false);
		}
		infoContentLabel.text = WordResources.GetWord(itemData.intro, Profile.Language);
		float propsDiscount = MenuShop.discountData.GetPropsDiscount(itemName);
		float price = itemData.costInt.Value;
		float prePrice = price;
		// A discount of 0.01 or less counts as no discount.
		bool hasDiscount = propsDiscount > 0.01f;
		if (hasDiscount)
		{
			// The price is divided by one plus the discount, truncated and kept at 1 or more, so a
			// cost of 100 with a discount of 0.25 gives 80.
			price = Mathf.Max((int)(price / (1f + propsDiscount)), 1);
		}
		// The cutoff is the share kept, in tenths and rounded down: 80 of 100 gives (int)80 / 10 =
		// 8, shown as "8" plus the suffix. With no discount it would read 10, but both discount
		// objects are hidden then.
		float cutOff = (int)(100f * price / prePrice) / 10f;
		prePriceObject.SetActive(hasDiscount);
		cutOffObject.SetActive(hasDiscount);
		cutOffLabel.text = cutOff + "折";
		priceLabel.text = price + string.Empty;
		prePriceLabel.text = prePrice + string.Empty;
		// These festival items and the gold box cannot be bought here, so the buy button is
		// swapped for the cannot-buy mark.
		switch (itemName)
		{
		case "socks":
		case "boxgold":
		case "yuebing":
		case "zongzi":
		case "hongbao":
			buyBtnObj.SetActive(false);
			cannotBuyObj.SetActive(true);
			break;
		}
		equipTipObj.SetActive(false);
		// Items that are not owned show none of use, equip or equipped. Energy items, boxes and
		// festival items show use. Any other item shows the equipped mark if it is in either item
		// slot, and the equip button if not.
		if (itemData.countSafe.Value <= 0)
		{
			useBtnObj.SetActive(false);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("energy"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("box"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("socks"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("yuebing"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("zongzi"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (itemName.StartsWith("hongbao"))
		{
			useBtnObj.SetActive(true);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(false);
		}
		else if (Profile.Item1Name.Equals(itemName) || Profile.Item2Name.Equals(itemName))
		{
			useBtnObj.SetActive(false);
			equipBtnObj.SetActive(false);
			equipedLabelObj.SetActive(true);
		}
		else
		{
			useBtnObj.SetActive(false);
			equipBtnObj.SetActive(true);
			equipedLabelObj.SetActive(false);
			// The equip tip appears only when an item slot is free.
			if (Profile.Item1Name.Equals(string.Empty) || Profile.Item2Name.Equals(string.Empty))
			{
				equipTipObj.SetActive(true);
			}
		}
		// Daily limits apply only when Profile.isRiverCrab is set.
		if (itemData.dailyBuyCount > 0 && Profile.isRiverCrab)
		{
			remainBuyCountLabel.gameObject.SetActive(true);
			// Counts are kept here only for the copper and silver boxes; for any other item with a
			// daily buy limit the remainder stays 0 and the buy button is hidden.
			int remainBuyCount = 0;
			switch (itemName)
			{
			case "boxcopper":
				remainBuyCount = itemData.dailyBuyCount - Profile.dailyCopperBoxBuyCount;
				break;
			case "boxsilver":
				remainBuyCount = itemData.dailyBuyCount - Profile.dailySilverBoxBuyCount;
				break;
			}
			// Clamped so that an overspent count shows 0 instead of a negative number.
			remainBuyCount = Mathf.Max(0, remainBuyCount);
			remainBuyCountLabel.text = "今日剩余购买次数:" + remainBuyCount + "次";
			if (remainBuyCount <= 0)
			{
				buyBtnObj.SetActive(false);
			}
		}
		else
		{
			remainBuyCountLabel.gameObject.SetActive(false);
		}
		if (itemData.dailyUseCount <= 0 || !Profile.isRiverCrab)
		{
			return;
		}
		// Counts are kept for the copper, silver and gold boxes; for any other item with a daily
		// use limit the remainder stays 0 and it loses its use button.
		int remainUseCount = 0;
		switch (itemName)
		{
		case "boxcopper":
			remainUseCount = itemData.dailyUseCount - Profile.dailyCopperBoxUseCount;
			break;
		case "boxsilver":
			remainUseCount = itemData.dailyUseCount - Profile.dailySilverBoxUseCount;
			break;
		case "boxgold":
			remainUseCount = itemData.dailyUseCount - Profile.dailyGoldBoxUseCount;
			break;
		}
		remainUseCount = Mathf.Max(0, remainUseCount);
		remainUseCountLabel.text = "今日剩余使用次数:" + remainUseCount + "次";
		// With no uses left the label shows even when none are owned; otherwise it shows only
		// while some are owned.
		if (remainUseCount <= 0)
		{
			useBtnObj.SetActive(false);
			remainUseCountLabel.gameObject.SetActive(true);
		}
		else if (itemData.countSafe.Value > 0)
		{
			remainUseCountLabel.gameObject.SetActive(true);
		}
	}

	public override void Show()
	{
		base.Show();
		// Menu touch is turned off as the panel fades in; nothing in this class turns it back on.
		Menu.SetTouchable(false);
		base.gameObject.SetActive(true);
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		// The tweener calls ShowEnd on this object by name when it finishes, so renaming ShowEnd
		// would stop that callback without an error.
		panelTweener.eventReceiver = base.gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		Menu.INSTANCE.mCameraController.ShowCameraGun2();
		// The circle stays up until NoticeController has its web text; Update hides it once that
		// text is loaded.
		if (!NoticeController.isWebTextLoaded)
		{
			loadingCircle.SetActive(true);
		}
		else
		{
			loadingCircle.SetActive(false);
		}
	}

	public override void Hide()
	{
		// Fades from the current alpha, so a hide that interrupts a show starts from where the
		// fade stands.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = base.gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
		// The model is destroyed at once rather than after the fade, and itemName is cleared.
		HideItem();
	}

	private void HideItem()
	{
		if (itemTrans != null)
		{
			itemTrans.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(itemTrans.gameObject);
		}
		itemName = string.Empty;
	}

	public override void BackClick()
	{
		Menu.INSTANCE.mArsenalItem.Hide();
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Hide();
		// The return target is chosen by preMenuTag: the first page, upgrade, mission and main
		// tags each have their own screen, and any other value goes back to the arsenal.
		if (Menu.INSTANCE.preMenuTag == MenuFirstpage.MTag)
		{
			Menu.INSTANCE.mFirstpage.Show();
			Menu.INSTANCE.mBottomBar.bFirstpage.Show();
		}
		else if (Menu.INSTANCE.preMenuTag == MenuUpgrade.MTag)
		{
			Menu.INSTANCE.mUpgrade.Show();
			Menu.INSTANCE.mBg.Show();
			Menu.INSTANCE.mBottomBar.bUpgrade.Show();
			Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show();
		}
		else if (Menu.INSTANCE.preMenuTag == MenuMission.MTag)
		{
			Menu.INSTANCE.mMission.Show();
			Menu.INSTANCE.mBottomBar.Hide();
		}
		else if (Menu.INSTANCE.preMenuTag == MenuMain.MTag)
		{
			Menu.INSTANCE.mMain.Show();
			Menu.INSTANCE.mBottomBar.bMain.Show();
			Menu.INSTANCE.mCameraController.ShowCameraScene();
		}
		else
		{
			Menu.INSTANCE.mArsenal.Show();
			Menu.INSTANCE.mBg.Show();
			Menu.INSTANCE.mBottomBar.bArsenal.Show();
		}
		Menu.INSTANCE.mBottomBar.bArsenalItem.Hide();
	}

	public override int TAG
	{
		get
		{
			return MTag;
		}
	}

	public void BuyItemEnd()
	{
		ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemName);
		// The count rises before ResetInfo runs, so the labels and buttons reflect the new stock.
		itemData.countSafe.Value++;
		Profile.UpdateItem(itemName);
		switch (itemName)
		{
		// Box purchases also count toward the daily buy limits that ResetInfo reads.
		case "boxcopper":
			Profile.dailyCopperBoxBuyCount++;
			Profile.UpdateDailyTask();
			break;
		case "boxsilver":
			Profile.dailySilverBoxBuyCount++;
			Profile.UpdateDailyTask();
			break;
		}
		ResetInfo();
		// Items other than energy items and boxes prompt to equip unless they are already in a
		// slot; energy items prompt to eat only while energy is below its maximum.
		if (!itemName.StartsWith("energy"))
		{
			if (!itemName.StartsWith("box") && !Profile.Item1Name.Equals(itemName) && !Profile.Item2Name.Equals(itemName))
			{
				MessageBox.INSTANCE.Show(MessageBox.TAG_EQUIP_ITEM, 1, 0, 0);
			}
		}
		else if (Profile.Energy < Profile.EnergyMax)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_EAT_FOOD, 0, 0, 0);
		}
		// Only these five consumables are recorded as purchases.
		bool isRecorded = false;
		switch (itemName)
		{
		case "ammobox":
		case "bloodbox":
		case "bullet":
		case "grenade":
		case "inject":
			isRecorded = true;
			break;
		}
		if (isRecorded)
		{
			RecordUtil.recordEvent("Buy_Items", itemName);
		}
	}

	public void EquipItemEnd()
	{
		ResetInfo();
		Menu.INSTANCE.mBottomBar.bArsenalItem.ResetEquip();
	}

	private void Update()
	{
		// Escape acts only while touch is on, outside the tutorial and with this menu current, and
		// it closes an open MessageBox before it leaves the menu.
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
				AudioManager.INSTANCE.Play("UI/back");
			}
		}
		// Uses real time since startup, which time scale does not affect, so the check runs about
		// once a second even while the game is paused.
		if (Mathf.Abs(Time.realtimeSinceStartup - lastCheckTime) > 1f)
		{
			lastCheckTime = Time.realtimeSinceStartup;
			if (loadingCircle.activeSelf && NoticeController.isWebTextLoaded)
			{
				loadingCircle.SetActive(false);
			}
		}
	}

	public void BuyClick()
	{
		// The gold box is never sold here; the click only plays an error sound.
		if (itemName.Equals("boxgold"))
		{
			AudioManager.INSTANCE.Play("Effect/error");
			return;
		}
		MessageBox.INSTANCE.setItemName(itemName);
		ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemName);
		float propsDiscount = MenuShop.discountData.GetPropsDiscount(itemName);
		// Matches the price that ResetInfo shows, so a cost of 100 with a discount of 0.25 gives
		// 80, and the price is never below 1.
		int price = (int)Mathf.Max(1f, itemData.costInt.Value / (1f + (propsDiscount > 0.01f ? propsDiscount : 0f)));
		if (Profile.Gold >= price)
		{
			// Stores this menu's tag on MessageBox before the buy dialog opens.
			MessageBox.BuyItemFromTag = TAG;
			MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_ITEM, MessageBox.TYPE_GOLD, price, itemData.index);
		}
		else
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, price - Profile.Gold, 0);
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}

	public void EquipClick()
	{
		MessageBox.INSTANCE.Show(MessageBox.TAG_EQUIP_ITEM, 1, 0, 0);
		AudioManager.INSTANCE.Play("UI/button2");
	}

	public void UseClick()
	{
		if (itemName.StartsWith("energy"))
		{
			if (Profile.Energy >= Profile.EnergyMax)
			{
				MessageBox.INSTANCE.Show(MessageBox.TAG_ENERGY_IS_FULL, 0, 0, 0);
				AudioManager.INSTANCE.Play("Effect/error");
			}
			else
			{
				MessageBox.INSTANCE.Show(MessageBox.TAG_EAT_FOOD, 0, 0, 0);
			}
		}
		else if (itemName.StartsWith("box"))
		{
			// With no model loaded there is nothing to open, and the click returns before its
			// sound plays.
			if (itemTrans == null)
			{
				return;
			}
			Menu.SetTouchable(false);
			// A copy of the model plays the opening while the original is hidden; RefreshBox later
			// shows the original again and replays its slide-in.
			Transform boxTrans = UnityEngine.Object.Instantiate(itemTrans) as Transform;
			boxTrans.position = itemTrans.position;
			boxTrans.localScale = itemTrans.localScale;
			boxTrans.rotation = itemTrans.rotation;
			MenuArsenalItemBox itemBox = boxTrans.GetComponent<MenuArsenalItemBox>();
			itemBox.Open();
			itemTrans.gameObject.SetActive(false);
			ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemName);
			// One box is used up and counted toward the daily use limits that ResetInfo reads.
			itemData.countSafe.Value--;
			Profile.UpdateItem(itemName);
			switch (itemName)
			{
			case "boxcopper":
				Profile.dailyCopperBoxUseCount++;
				Profile.UpdateDailyTask();
				break;
			case "boxsilver":
				Profile.dailySilverBoxUseCount++;
				Profile.UpdateDailyTask();
				break;
			case "boxgold":
				Profile.dailyGoldBoxUseCount++;
				Profile.UpdateDailyTask();
				break;
			}
			ResetInfo();
		}
		else if (itemName.StartsWith("socks") || itemName.StartsWith("yuebing") || itemName.StartsWith("zongzi") || itemName.StartsWith("hongbao"))
		{
			// Each festival item used grants one random entry of festivalPackageReward and removes
			// one item from stock.
			string parms = festivalPackageReward.RandomValue();
			MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, parms);
			ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemName);
			itemData.countSafe.Value--;
			Profile.UpdateItem(itemName);
			ResetInfo();
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}

	public void RefreshBox()
	{
		// Precondition: a model is loaded, because itemTrans is used directly here.
		TweenPosition posTweener = itemTrans.gameObject.GetComponent<TweenPosition>();
		if (posTweener != null)
		{
			posTweener.ResetStart();
			posTweener.ResetFactor();
			posTweener.Play(true);
		}
		itemTrans.gameObject.SetActive(true);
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
		// The panel is deactivated only after the fade ends, and then listeners are notified.
		base.gameObject.SetActive(false);
		if (hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}

	public void RefreshAll()
	{
		// Skipped while the panel is inactive, so hidden panels do not rebuild their labels.
		if (base.gameObject.activeInHierarchy)
		{
			ResetInfo();
		}
	}
}
