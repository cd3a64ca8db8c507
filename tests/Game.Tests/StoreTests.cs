/*
 * Exercises the menu scene's purchases and rewards. The constructor builds the menu on a fresh
 * GameWorld, each test drives screens with clicks, SendMessage and Engine.Step frames, and the
 * world is disposed afterwards. On the device store a purchase goes through only after
 * AndroidDevice.PayNextPurchase is called, and one without it is logged as not paid; DeviceStore
 * first switches the channel off third-party payments. Profile balances, PurchaseTimesData, the
 * month-card controller and the event screens are read back to check what was credited. Two tests
 * swap the world's server for one built on a copied data folder with one reply file rewritten.
 */
using System;
using UnityEngine;
using Xunit;

// The shop and the store (J12), sale packs (J13), energy (J14), the month card (J15), the daily
// login reward (J16), achievements (J17), the top-up and spending events (J18), through the menu scene and the server
// stand-in.
public class StoreTests : IDisposable
{
	readonly GameWorld world = new GameWorld();
	readonly Menu menu;

	public StoreTests()
	{
		// Built here so every fact starts on the built menu of its own world.
		menu = world.BuildMenu();
	}

	public void Dispose()
	{
		world.Dispose();
	}

	// A channel without third-party payments: the device's own store takes the payment.
	static void DeviceStore()
	{
		// The channel data is static, so the switch holds for the rest of the test. The picker
		// test does not call this and expects third-party methods to be on.
		ChinaConfigure.data.haveThirdPay = false;
	}

	[Fact]
	public void ShopCreditsOnlyWhatTheDevicePaysAndRefusesASecondOnceOnlyPack()
	{
		DeviceStore();
		menu.mShop.ShowCash();
		Engine.Step(10);
		int cash = Profile.Cash;

		using (ConsoleLog log = new ConsoleLog())
		{
			// Unpaid by the device, the purchase credits no cash and records no spending.
			menu.mShop.CashClick(CurrencyData.GOLD_6);
			Engine.Step(3);
			Assert.Contains("purchase zf3d_buy_gold_0 not paid", log.Text);
		}
		Assert.Equal(cash, Profile.Cash);
		Assert.Equal(0f, PurchaseTimesData.INSTANCE().GetTotalPurchasePrice());

		AndroidDevice.PayNextPurchase();
		menu.mShop.CashClick(CurrencyData.GOLD_6);
		Engine.Step(3);
		// GOLD_6 costs 6 and credits 60000 cash. The total purchase price becomes 6 and the user
		// is marked as a buyer.
		Assert.Equal(cash + 60000, Profile.Cash);
		Assert.Equal(6f, PurchaseTimesData.INSTANCE().GetTotalPurchasePrice());
		Assert.True(Profile.isUserBuy);

		int gold = Profile.Gold;
		AndroidDevice.PayNextPurchase();
		// The XinRenIndex pack, paid once, adds 300 gold and records one purchase of it.
		menu.mShop.PackageClick(PackageDatas.XinRenIndex);
		Engine.Step(3);
		Assert.Equal(gold + 300, Profile.Gold);
		Assert.Equal(1, PurchaseTimesData.INSTANCE().GetPackagePurchaseTimes(PackageDatas.XinRenIndex));

		using (ConsoleLog log = new ConsoleLog())
		{
			// A second click is refused before any store request: the log holds the once-only
			// toast and no package purchase id.
			menu.mShop.PackageClick(PackageDatas.XinRenIndex);
			Engine.Step(3);
			Assert.Contains("此种礼包只能购买一次", log.Text);
			Assert.DoesNotContain("zf3d_buy_package", log.Text);
		}
		// Nor does the shop offer it again; a pack sold many times stays.
		menu.mShop.ShowPackage();
		Engine.Step(10);
		Assert.False(menu.mShop.GetPackageByIndex(PackageDatas.XinRenIndex).gameObject.activeSelf);
		Assert.True(menu.mShop.GetPackageByIndex(PackageDatas.DaoJuIndex).gameObject.activeSelf);
	}

	[Fact]
	public void WithThirdPartyPaymentsThePickerOffersTheBuildsMethodsAndCreditsNothing()
	{
		int gold = Profile.Gold;
		// With third-party payments, the GEM_15 click opens the picker at price 15 instead of
		// charging. Of its five methods the second, third and fifth show, and the sample row stays
		// hidden.
		menu.mShop.GoldClick(CurrencyData.GEM_15);
		Engine.Step(10);
		MenuSelectBuy picker = menu.mSelectBuy;
		Assert.True(picker.gameObject.activeSelf);
		Assert.Equal("15 元", picker.priceLabel.text);
		Assert.Equal(new[] { false, true, true, false, true }, picker.itemList.ConvertAll(i => i.gameObject.activeSelf).ToArray());
		Assert.False(picker.sample.gameObject.activeSelf);

		using (ConsoleLog log = new ConsoleLog())
		{
			// Choosing the method at Constants.WeiXinIndex logs 'click 2' and the reply handler's
			// call. The picker then closes, and no gold is credited because no payment came back.
			picker.itemList[Constants.WeiXinIndex].SendMessage("OnClick");
			Engine.Step(90);
			Assert.Contains("click 2", log.Text);
			Assert.Contains("RecieveCode(Umessage)", log.Text);
		}
		Assert.False(picker.gameObject.activeSelf);
		Assert.Equal(gold, Profile.Gold);
	}

	[Fact]
	public void OwningTheAK47StartsTheNextGunPackSaleWithItsCountdownUntilItEnds()
	{
		Assert.Null(SaleControl.current);
		// Owning the AK47 and updating it moves the gun-pack sale to index 1, and the AK47 pack is
		// no longer offered.
		ProfileGunData.GetGunData("AK47").isOwned = true;
		Profile.UpdateGun("AK47");
		Assert.Equal(1, SaleControl.current.saleIndex);

		menu.mShop.ShowPackage();
		Engine.Step(10);
		Assert.False(menu.mShop.GetPackageByIndex(PackageDatas.AK47Index).gameObject.activeSelf);
		menu.mShop.GetPackageByIndex(PackageDatas.JingYinIndex).Click();
		Engine.Step(45);
		MenuPackageSales sales = menu.mPackageSales;
		Assert.True(sales.gameObject.activeSelf);
		Assert.Equal("精英礼包", sales.titleLabel.text);
		// The sale window is 48 hours, so right after it starts the countdown reads 47:59:xx.
		Assert.StartsWith("47:59:", sales.timeLabel.text);

		// Moving the start 48 hours back ends the window. The following frames advance the sale to
		// index 2 and close the open sale screen.
		SaleControl.packageStartTime = SaleControl.packageStartTime.AddHours(-48);
		Engine.Step(45);
		Assert.Equal(2, SaleControl.current.saleIndex);
		Assert.False(sales.gameObject.activeSelf);
	}

	[Fact]
	public void FestivalPackSellsOnceWhileItsFestivalRunsAndTheDayOncePackOnceADay()
	{
		DeviceStore();
		menu.mShop.ShowPackage();
		Engine.Step(10);
		MenuShopItemPackage festival = menu.mShop.GetPackageByIndex(13);
		Assert.True(festival.gameObject.activeSelf);
		festival.Click();
		Engine.Step(10);
		NormalPackSales normal = menu.mNormalPackageSales;
		Assert.Equal("春节礼包", normal.title.text);
		// The festival pack's countdown reads hours:mm:ss, with the hours not limited to two
		// digits. Its purchase adds ten hongbao items.
		Assert.Matches(@"^\d+:\d\d:\d\d$", normal.timeLabel.text);
		AndroidDevice.PayNextPurchase();
		normal.BuyClick();
		Engine.Step(10);
		Assert.Equal(10, ProfileItemConfigs.GetItemData("hongbao").countSafe.Value);
		MessageBox.INSTANCE.OKClick();
		Engine.Step(10);

		// The DayOnceIndex pack, once bought today, becomes unavailable, while the YijiaoIndex
		// pack stays available.
		Assert.True(PackageDatas.isPackageAvailable(PackageDatas.DayOnceIndex));
		menu.mShop.GetPackageByIndex(PackageDatas.DayOnceIndex).Click();
		Engine.Step(10);
		Assert.Equal("每日限购礼包", menu.mPackageSales.titleLabel.text);
		AndroidDevice.PayNextPurchase();
		menu.mPackageSales.BuyClick();
		Engine.Step(10);
		Assert.False(PackageDatas.isPackageAvailable(PackageDatas.DayOnceIndex));
		Assert.True(PackageDatas.isPackageAvailable(PackageDatas.YijiaoIndex));
	}

	[Fact]
	public void EnergyPacksAreBoughtWithDiscountedGemsAndEaten()
	{
		// The 100 gold covers the big pack's 16g price. Energy 2 makes the not-enough box lead to
		// the energy sales screen.
		Profile.UpdateGold(100);
		int gold = Profile.Gold;
		Profile.Energy = 2;
		Profile.UpdateEnergy();
		MessageBox.INSTANCE.Show(MessageBox.TAG_ENERGY_IS_NOT_ENOUGH, 0, 0, 0);
		Engine.Step(40);
		MessageBox.INSTANCE.OKClick();
		Engine.Step(10);
		Assert.True(menu.mEnergySales.gameObject.activeSelf);
		Assert.Equal("16g", menu.mEnergySales.PriceBig.text);

		menu.mEnergySales.BuyBig();
		Engine.Step(40);
		MessageBox.INSTANCE.OKClick();
		Engine.Step(10);
		Assert.Equal(gold - 16, Profile.Gold);
		Assert.Equal(1, ProfileItemConfigs.GetItemData("energypackb").countSafe.Value);
		Assert.True(MessageBox.INSTANCE.mEatFood.gameObject.activeInHierarchy);
		Engine.Step(40);

		// Item2Click eats the big pack: energy fills to EnergyMax and the pack count drops from 1
		// to 0.
		MessageBox.INSTANCE.mEatFood.Item2Click();
		Assert.Equal(Profile.EnergyMax, Profile.Energy);
		Assert.Equal(0, ProfileItemConfigs.GetItemData("energypackb").countSafe.Value);
	}

	[Fact]
	public void MonthCardIsOfferedBoughtThroughTheStoreAndItsDayClaimedFromTheServer()
	{
		DeviceStore();
		MonthCardController card = MonthCardController.INSTANCE;
		// CanBuyMonthCard changes state when called: asked twice in a row, it answers true and
		// then false.
		Assert.True(card.CanBuyMonthCard());
		Assert.False(card.CanBuyMonthCard());

		menu.mMenuMonthCard.Show();
		Engine.Step(10);
		Assert.Equal("0/0", menu.mMenuMonthCard.labelRemain.text);
		int gold = Profile.Gold;
		AndroidDevice.PayNextPurchase();
		menu.mMenuMonthCard.SendMessage("BuyCard");
		// The purchase waits for the server's record: totalCount 7, 3000 gold at once, remaining
		// 7/7 and the claim button shown.
		Assert.True(GameWorld.Wait(() => card.localData.totalCount == 7));
		Assert.Equal(gold + 3000, Profile.Gold);
		Assert.Equal("7/7", menu.mMenuMonthCard.labelRemain.text);
		Assert.True(menu.mMenuMonthCard.RewardButton.activeSelf);

		Engine.Step(40);
		MessageBox.INSTANCE.OKClick();
		// On a slow server the circle turns on until the answer comes; a failed one hides it.
		using (new SlowServer())
		{
			menu.mMenuMonthCard.SendMessage("RecieveCard");
			Engine.Step(15);
			Assert.True(menu.bigLoadingCircle.gameObject.activeSelf);
		}
		// Ending the slow server fails the pending claim and hides the circle. A second claim
		// succeeds with 600 more gold (3600 in all), leaves 6/7 remaining and nothing more to
		// claim today.
		Assert.True(GameWorld.Wait(() => !menu.bigLoadingCircle.gameObject.activeSelf));
		menu.mMenuMonthCard.SendMessage("RecieveCard");
		Assert.True(GameWorld.Wait(() => card.localData.recievedCount == 1));
		Assert.Equal(gold + 3600, Profile.Gold);
		Assert.Equal("6/7", menu.mMenuMonthCard.labelRemain.text);
		Assert.Equal(0, card.canReceiveNumber);
	}

	[Fact]
	public void DailyRewardLoadsFromTheServerShowsTheWeekAndIsClaimed()
	{
		MenuDailyReward daily = menu.mDailyReward;
		Assert.True(GameWorld.Wait(() => daily.gameObject.activeSelf));
		// Seven day items are active on the daily reward screen.
		Assert.Equal(7, daily.GetComponentsInChildren<MenuDailyRewardItem>(false).Length);
		Assert.True(daily.rewardBtnObj.activeSelf);
		int cash = Profile.Cash;
		// The expected reward is day 2's reward with 'cash,1000' added. The loop takes the amount
		// from the last ';'-separated entry starting 'cash,', so 'cash,1500' gives 1500.
		string reward = CommonTools.AddReward(ProfileDailyRewardDatas.GetRewardData(2).ToString(), "cash,1000");

		daily.RewardClick();
		Assert.True(GameWorld.Wait(() => DailyRewardData.RewardCount == 3));
		int cashReward = 0;
		foreach (string r in reward.Split(';'))
			if (r.StartsWith("cash,"))
				cashReward = int.Parse(r.Substring(5));
		Assert.Equal(cash + cashReward, Profile.Cash);
		Assert.False(daily.rewardBtnObj.activeSelf);

		// A reply that is not JSON (an error page) fails the load: the wait ends with a toast.
		string data = GameServerHost.CopyData();
		// An HTML body in dlyrwd.txt makes the reply unreadable as JSON. After the toast, the load
		// controller's Semaphore must be back at 0.
		System.IO.File.WriteAllText(System.IO.Path.Combine(data, "dlyrwd.txt"), "<html>busy</html>");
		world.server.Dispose();
		world.server = new GameServerHost(data);
		using (ConsoleLog log = new ConsoleLog())
		{
			menu.mMain.DailyRewardClick();
			Assert.True(GameWorld.Wait(() => log.Text.Contains("无法获得每日奖励数据")));
		}
		Assert.Equal(0, menu.mLoadController.Semaphore);
		System.IO.Directory.Delete(data, true);
	}

	[Fact]
	public void AchievementsShowProgressAndAReachedTierIsClaimedOnce()
	{
		// 150 kills reach the first kills tier. 25 headshots give the second item a percent of
		// 0.5, so its target is 50.
		Profile.killCount.Value = 150;
		Profile.headshotCount.Value = 25;
		menu.mMain.SendMessage("TrophiesClick");
		Engine.Step(10);
		MenuAchivement screen = menu.mAchivement;
		MenuAchivementItem kills = screen.items[0];
		Assert.True(kills.isReached);
		Assert.True(screen.rewardButtonObj.activeSelf);
		Assert.Equal(0.5f, screen.items[1].percent, 3);

		int cash = Profile.Cash;
		// Claiming sets achivRewardState[0,0] to 1, adds cash and moves the kills item to tier
		// index 1 with a target of 500. The reward button then hides.
		screen.RewardClick();
		Assert.Equal(1, Profile.achivRewardState[0, 0]);
		Assert.True(Profile.Cash > cash);
		Assert.Equal(1, kills.achiveIndex);
		Assert.Equal(500, kills.achiveCount);
		Assert.False(screen.rewardButtonObj.activeSelf);
	}

	[Fact]
	public void TopUpAndSpendingEventsCountInTheirWindowAndPayEachStepOnce()
	{
		ChinaAct spend = menu.mMain.transform.FindChild("actCONSUME").GetComponent<ChinaAct>();
		ChinaAct topUp = menu.mMain.transform.FindChild("actRECHARGE").GetComponent<ChinaAct>();
		Assert.True(spend.button.activeSelf);
		Assert.False(spend.newSprite.activeSelf);

		// Gaining 300 and then spending 150 counts 150 toward the spending event, whose new mark
		// shows after the frames.
		Profile.UpdateGold(300);
		Profile.UpdateGold(-150);
		Engine.Step(40);
		Assert.True(spend.newSprite.activeSelf);

		spend.SendMessage("OnClick");
		Engine.Step(20);
		MenuConsume consume = menu.mMenuConsume;
		Assert.True(consume.gameObject.activeSelf);
		Assert.Equal("150g", consume.labelCurrentAmount.text);
		Assert.Equal(2, consume.list.Count);
		Assert.True(consume.list[0].rewardButton.activeSelf);
		Assert.True(consume.list[1].progressWord.gameObject.activeSelf);

		int cash = Profile.Cash;
		// The first step pays 10000 cash once and shows as rewarded. With nothing else claimable,
		// the new mark clears.
		consume.list[0].SendMessage("Reward");
		Assert.Equal(cash + 10000, Profile.Cash);
		Assert.True(consume.list[0].rewardedObj.activeSelf);
		Assert.False(spend.newSprite.activeSelf);

		DeviceStore();
		AndroidDevice.PayNextPurchase();
		// A paid GEM_6 top-up lights the top-up event's mark, and that event's screen shows 6 as
		// the current amount.
		menu.mShop.GoldClick(CurrencyData.GEM_6);
		Engine.Step(40);
		Assert.True(topUp.newSprite.activeSelf);
		MessageBox.INSTANCE.OKClick();
		consume.CloseClick();
		Engine.Step(10);
		topUp.SendMessage("OnClick");
		Engine.Step(20);
		Assert.Equal("6元", menu.mMenuRecharge.labelCurrentAmount.text);
	}

	[Fact]
	public void SpendingBeforeTheEventAndADayOncePackBoughtYesterdayDoNotCount()
	{
		DeviceStore();
		DateTime launch = NoticeDatas.ApplicationLaunchTime;
		// With the launch time set before the event, the 400 spent lies outside the spending
		// window and the day-once pack is dated to the earlier day. After the launch time is
		// restored, only the 50 spent now counts and the pack is buyable again.
		NoticeDatas.ApplicationLaunchTime = new DateTime(2025, 12, 31);
		Profile.UpdateGold(500);
		Profile.UpdateGold(-400);
		AndroidDevice.PayNextPurchase();
		IabController.Purchase("package", PackageDatas.DayOnceIndex);
		Engine.Step(3);
		Assert.False(PackageDatas.isPackageAvailable(PackageDatas.DayOnceIndex));

		NoticeDatas.ApplicationLaunchTime = launch;
		Profile.UpdateGold(-50);
		Assert.True(PackageDatas.isPackageAvailable(PackageDatas.DayOnceIndex));
		NoticeProgressData spending = NoticeProgressDatas.INSTANCE.GetRunning((int)NoticeType.CONSUME);
		Assert.Equal(50f, MoneyRecords.INSTANCE.GetGemAmount(spending.startTime, spending.endTime));
	}

	// J18: an event screen opened and closed twice no longer follows its countdown: the event ending while the shop is
	// up leaves the shop's tag, and the back key closes the shop.
	[Fact]
	public void AnEventEndingAfterItsScreenClosedLeavesTheShopsTag()
	{
		// The daily reward screen opens at start and must be closed before the event button is
		// used.
		Assert.True(GameWorld.Wait(() => menu.mDailyReward.gameObject.activeSelf));
		menu.mDailyReward.CloseClick();
		ChinaAct spend = GameObject.Find("Menu/mMain/actCONSUME").GetComponent<ChinaAct>();
		Assert.True(GameWorld.Wait(() => spend.button.activeSelf));
		for (int i = 0; i < 2; i++)
		{
			spend.SendMessage("OnClick");
			Engine.Step(20);
			Assert.True(menu.mMenuConsume.gameObject.activeSelf);
			menu.mMenuConsume.CloseClick();
			Engine.Step(20);
		}
		menu.mMain.SendMessage("PackagesClick");
		Engine.Step(20);
		Assert.Equal(MenuShop.MTag, menu.currentMenuTag);

		// A duration of 0 ends the spending event's countdown within the next frames.
		TickCounter.map[menu.mMenuConsume.progressData.noticeID + ""].duration = 0;
		Engine.Step(40);
		Assert.Equal(MenuShop.MTag, menu.currentMenuTag);
		Engine.Back();
		Engine.Step(20);
		Assert.False(menu.mShop.gameObject.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);
	}

	// J15: each start of a stored profile counts a login; the second start offers the month card once the day's reward
	// closes, the third does not; the main page's card button opens it on any start.
	[Fact]
	public void TheSecondStartOffersTheMonthCardAndTheMainPageButtonOpensIt()
	{
		Menu m = menu;
		// Each pass after the first restarts the world on the stored profile, so userLoginTimes
		// reads start - 1: 0, 1 and 2.
		for (int start = 1; start <= 3; start++)
		{
			if (start > 1)
			{
				world.Restart();
				m = world.BuildMenu();
			}
			Assert.True(GameWorld.Wait(() => m.mDailyReward.gameObject.activeSelf));
			m.mDailyReward.CloseClick();
			Engine.Step(20);
			Assert.Equal(start - 1, CEncryptTool.GetInt("userLoginTimes"));
			// Only the second start opens the month card once the daily reward closes.
			Assert.Equal(start == 2, m.mMenuMonthCard.gameObject.activeSelf);
		}
		GameObject button = GameObject.Find("Menu/mMain/monthCard");
		// After the third start the button's new marker is off, yet clicking it still opens the
		// card and sets MenuMonthCard.MTag.
		Assert.False(button.GetComponent<MonthCardButton>().newObject.activeSelf);
		button.SendMessage("OnClick");
		Engine.Step(20);
		Assert.True(m.mMenuMonthCard.gameObject.activeSelf);
		Assert.Equal(MenuMonthCard.MTag, m.currentMenuTag);
	}
}
