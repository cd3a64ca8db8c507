/*
 * Runs the shop popup with cash, gold and package tabs. Show fades the panel in and blanks the
 * item views. Load then fills them at once, or, if NoticeController has not yet loaded its web
 * text, it shows a loading circle and lets Update fill them when that flag turns true. Package
 * item objects are cloned from packageSample a single time, one per entry in PackageDatas.alllist,
 * and later refreshes only reassign their data and visibility. Purchase clicks clear
 * IabController's sale state, then start a purchase keyed by category and index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuShop : MenuAbs
{
	public const int MTag = 1000;
	public override int TAG { get { return MTag; } } 
	public UIPanel panel;
	public TweenUIPanels panelTweener;
	public TweenScale scaleTweener;

	public UIGrid packageGrid;
	public MenuShopTab cashTab;
	public MenuShopTab goldTab;
	public MenuShopTab packageTab;
	public MenuShopTab freegoldTab;
	
	public GameObject cashObj;
	public GameObject goldObj;
	public GameObject packageObj;
	
	public GameObject energyTipObj1;
	public GameObject energyTipObj2;
	public UIGrid cashGrid;
	public UIGrid goldGrid;

	public MenuLoadingCircle loadingCircle;
	
	public MenuShopItemCommon[] cashItems;
	public MenuShopItemCommon[] goldItems;
	
	public static DiscountData discountData = new DiscountData();
	public UIAtlas[] atlas;
	
	public List<MenuShopItemPackage> packageItems = new List<MenuShopItemPackage>();
	public MenuShopItemPackage packageSample;

	/// <summary>
	/// True while a fill is waiting for the web text. Update clears it after filling the items, so
	/// each wait fills them once.
	/// </summary>
	private bool isLoadSet = false;

	public void CashClick(int index)
	{
		// Resetting saleAmount and purchaseSuccessAct first stops values left by another purchase
		// flow from applying to this one.
		IabController.saleAmount = 0;
		IabController.purchaseSuccessAct = null;
		IabController.Purchase("cash", index);
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void GoldClick(int index)
	{
		IabController.saleAmount = 0;
		IabController.purchaseSuccessAct = null;
		IabController.Purchase("gold", index);
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void PackageClick(int index)
	{
		// A package not flagged multipay is refused once it has been bought at least once; the
		// player gets a toast and an error sound instead of a purchase.
		if (!PackageDatas.GetPackageMultipay(index))
		{
			if (PurchaseTimesData.INSTANCE().GetPackagePurchaseTimes(index) > 0)
			{
				Toast.Show("此种礼包只能购买一次", 5);
				AudioManager.INSTANCE.Play("Effect/error");
				return;
			}
		}
		IabController.saleAmount = 0;
		IabController.purchaseSuccessAct = null;
		IabController.Purchase("package", index);
		AudioManager.INSTANCE.Play("UI/tab");
	}

	/// <summary>
	/// Does the same currency fill as SetAllItems, but hides every package item and clears its
	/// data, so nothing stale shows before Load completes.
	/// </summary>
	private void ResetAllItems()
	{
		CheckInstantiatePackageItems();
		int i;
		for (int index = 0; index < cashItems.Length; index++)
		{
			i = cashItems[index].index;
			CurrencyData data = CurrencyDatas.GetAvailGoldByIndex(i);
			cashItems[index].Set(data);
		}
		for (int index = 0; index < goldItems.Length; index++)
		{
			i = goldItems[index].index;
			CurrencyData data = CurrencyDatas.GetAvailGemByIndex(i);
			goldItems[index].Set(data);
		}
		for (int index = 0; index < packageItems.Count; index++)
		{
			packageItems[index].data = null;
			packageItems[index].gameObject.SetActive(false);
		}
	}

	private void Load()
	{
		if (NoticeController.isWebTextLoaded)
		{
			isLoadSet = false;
			loadingCircle.Hide();
			SetAllItems();
		}
		else
		{
			isLoadSet = true;
			loadingCircle.Show();
		}
	}

	private void CheckInstantiatePackageItems()
	{
		// Runs only while the list is empty, so repeated calls never clone the sample again.
		if (packageItems.Count <= 0)
		{
			int count = PackageDatas.alllist.Count;
			for (int index = 0; index < count; index++)
			{
				PackageData data = PackageDatas.alllist[index];
				MenuShopItemPackage package = (MenuShopItemPackage)Instantiate(packageSample);
				package.index = data.packageIndex;
				package.isGunPack = data.isAreaGun;
				package.gunIndex = data.gunIndex;
				package.FuckName = data.name;
                package.gameObject.name = "package_" + package.index + ":" + package.FuckName;
				package.transform.parent = packageGrid.transform;
				package.transform.localScale = Vector3.one;
				package.transform.localPosition = Vector3.zero;
				string atlasName = string.Empty;
				
				// Fully upgraded packages use a suffixed sprite name. For example, index 3 picks
				// menu_package_3_AllMax; otherwise it picks menu_package_3.
				if (data.isAllMax)
				{
					atlasName = "menu_package_" + package.index + "_AllMax";
				}
				else
				{
					atlasName = "menu_package_" + package.index;
				}
				MenuPackageSales.ChooseAtlas(atlas, package.IconSprite, atlasName);
				package.IconSprite.MakePixelPerfect();
				Vector3 sc = package.IconSprite.transform.localScale;
				// Shrinks the pixel-perfect icon to 95% of its native size.
				sc *= 0.95f;
				package.IconSprite.transform.localScale = sc;
				package.titleLabel.text = package.FuckName;
				string newReward = CommonTools.ConvertRewardString(data.rewardString);
				string[] reward = newReward.Split('\n');
				int length = reward.Length;
				string rewardString = string.Empty;
				int temptag = 0;
				// Rebuilds the reward text line by line through GetGunChineseName, adding a
				// newline only between entries. For example, two lines give one separator and no
				// trailing break.
				foreach (string name in reward)
				{
					rewardString += ProfileGunData.GetGunChineseName(name);
					temptag += 1;
					if (temptag < length )
					{
						rewardString += "\n";
					}
				}
				package.rewardLabel.text = rewardString;
				package.costLabel.text = data.price + "元";
				packageItems.Add(package);
			}
			// Asks the grid to lay out the new children on its next update.
			packageGrid.repositionNow = true;
		}
	}
	
	public void SetAllItems()
	{
		CheckInstantiatePackageItems();
		int i;
		for (int index = 0; index < cashItems.Length; index++)
		{
			i = cashItems[index].index;
			CurrencyData data = CurrencyDatas.GetAvailGoldByIndex(i);
			cashItems[index].Set(data);
		}
		for (int index = 0; index < goldItems.Length; index++)
		{
			i = goldItems[index].index;
			CurrencyData data = CurrencyDatas.GetAvailGemByIndex(i);
			goldItems[index].Set(data);
		}
		List<PackageData> list = PackageDatas.GetAvailablePackages();
		// Clearing every item's data first means that non-gun packages missing from the available
		// list end up hidden when Set runs.
		for (int index = 0; index < packageItems.Count; index++)
		{
			packageItems[index].data = null;
		}
		foreach (PackageData data in list)
		{
			// Expects every available package index to have a cloned item from alllist, since
			// GetPackageByIndex returns null otherwise.
			MenuShopItemPackage mpackage = GetPackageByIndex(data.packageIndex);
			mpackage.data = data;
		}
		for (int index = 0; index < packageItems.Count; index++)
		{
			packageItems[index].Set();
		}
		packageGrid.repositionNow = true;
	}

	public MenuShopItemPackage GetPackageByIndex(int index)
	{
		// Searches linearly by package index and returns the first match, or null if there is
		// none.
		foreach (MenuShopItemPackage package in packageItems)
		{
			if (package.index == index)
			{
				return package;
			}
		}
		return null;
	}
	
	public void ShowCash()
	{
		// HideAll resets every tab, so exactly one tab and its content end up selected before
		// Show.
		HideAll();
		cashObj.SetActive(true);
		cashTab.SetChecked(true);
		Show();
	}
	
	public void ShowGold()
	{
		HideAll();
		goldObj.SetActive(true);
		goldTab.SetChecked(true);
		Show();
	}
	
	public void ShowPackage()
	{
		HideAll();
		packageObj.SetActive(true);
		packageTab.SetChecked(true);
		Show();
	}
	
	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);

		// Once the player has bought gold, the energy tips are hidden and both currency grids lay
		// themselves out again to close the gap.
		if (Profile.isUserBuyGold)
		{
			energyTipObj1.SetActive(false);
			energyTipObj2.SetActive(false);
			cashGrid.repositionNow = true;
			goldGrid.repositionNow = true;
		}

		gameObject.SetActive(true);
		
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.dampShakTimes = 1.5f;
		scaleTweener.Play(true);

		ResetAllItems();

		Load();

		// Scrolls the package list back to its start when the package tab is the one opening.
		if (packageObj.activeInHierarchy)
		{
			UIDraggablePanel draggablePanel = Menu.INSTANCE.mShop.packageObj.GetComponent<UIDraggablePanel>();
			draggablePanel.ResetPosition();
		}
	}
	
	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);
		
		Menu.INSTANCE.ReverseTag();
	}

	private void HideAll()
	{
		cashObj.SetActive(false);
		goldObj.SetActive(false);
		packageObj.SetActive(false);

		cashTab.SetChecked(false);
		goldTab.SetChecked(false);
		packageTab.SetChecked(false);
		// freegoldTab has no content object of its own, so selecting it shows no list.
		freegoldTab.SetChecked(false);
	}

	public void TabCashClick()
	{
		HideAll();
		cashObj.SetActive(true);
		cashTab.SetChecked(true);
		AudioManager.INSTANCE.Play("UI/tab");
	}

	public void TabGoldClick()
	{
		HideAll();
		goldObj.SetActive(true);
		goldTab.SetChecked(true);
		AudioManager.INSTANCE.Play("UI/tab");
	}

	public void TabPackageClick()
	{
		HideAll();
		packageObj.SetActive(true);
		packageTab.SetChecked(true);
		AudioManager.INSTANCE.Play("UI/tab");
	}

	public void TabFreeGoldClick()
	{
		HideAll();
		freegoldTab.SetChecked(true);
		AudioManager.INSTANCE.Play("UI/tab");
	}
	
	public void CloseClick()
	{
		Hide();
		AudioManager.INSTANCE.Play("UI/button2");
	}
	
	public override void BackClick()
	{
		CloseClick();
	}
	
	public void TipsClick()
	{
		MessageBox.INSTANCE.Show(MessageBox.TAG_ENERGY_UPGRADE, 0, 0, 0);
		AudioManager.INSTANCE.Play("UI/button2");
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
		gameObject.SetActive(false);
	}
	
	private void Update()
	{
		if ((Input.GetKeyDown(KeyCode.Escape)) && Menu.isTouchable && !Constants.isTutorial)
		{
			if (Menu.INSTANCE.currentMenuTag == TAG)
			{
				if (MessageBox.INSTANCE.rootObj.activeSelf)
				{
					MessageBox.INSTANCE.BackClick();
				}
				else
				{
					BackClick();
				}
			}
		}
		// Completes a deferred Load: once the web text arrives, the circle hides and the items are
		// filled a single time.
		if (isLoadSet && NoticeController.isWebTextLoaded)
		{
			isLoadSet = false;
			loadingCircle.Hide();
			SetAllItems();
			Debug.Log("hide");
		}
	}

	public void RefreshAll()
	{
		// Skips the refresh while the shop is inactive, since the next Show fills the items again
		// anyway.
		if (gameObject.activeInHierarchy)
		{
			Menu.INSTANCE.mShop.SetAllItems();
		}
	}
}
