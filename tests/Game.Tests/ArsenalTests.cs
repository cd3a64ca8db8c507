using System;
using UnityEngine;
using Xunit;

// The arsenal, items and weapon upgrades, through the menu scene.
public class ArsenalTests : IDisposable
{
	readonly GameWorld world = new GameWorld();

	public ArsenalTests()
	{
		OpenMenu(world);
	}

	public void Dispose()
	{
		world.Dispose();
	}

	// The menu as the game opens it, with the data GameSplash.DoStart loads behind the activation gate.
	internal static void OpenMenu(GameWorld world)
	{
		WordResources.Load();
		StgDataMapResource.LoadAll();
		Menu menu = world.BuildMenu();
		MissionActPlayerDatas.Set("act0", null);
		// The day's reward opens over a new profile's menu: closed, so that it does not come up later.
		Assert.True(GameWorld.Wait(() => menu.mDailyReward.gameObject.activeSelf));
		menu.mDailyReward.CloseClick();
	}

	// A tap on a button wired to method, then time for the tweens it starts.
	internal static void Tap(Component target, string method, object value = null)
	{
		target.gameObject.SendMessage(method, value);
		Engine.Step(15);
	}

	// From the main menu to the first page (arsenal, upgrades, missions).
	internal static void OpenFirstPage()
	{
		Tap(Menu.INSTANCE.mMain, "PlayClick");
	}

	static MessageBox Box
	{
		get { return MessageBox.INSTANCE; }
	}

	[Fact]
	public void J8_BuyRifleWithCoinsOrGemsAndEquipIt()
	{
		Menu menu = Menu.INSTANCE;
		Profile.UpdateCash(5000 - Profile.Cash);
		Profile.UpdateGold(10 - Profile.Gold);
		OpenFirstPage();
		Tap(menu.mFirstpage, "ArsenalClick");
		Tap(menu.mArsenal, "AssaultRifleClick");
		Assert.Equal("MP5", menu.mArsenalWeapon.weaponName);

		// 30 gems for MP5 with 10: the offer to buy the missing 20.
		Tap(menu.mArsenalWeapon.weaponInfos, "GoldBuyClick");
		Assert.True(Box.mNoMoney.gameObject.activeSelf);
		Assert.Equal("宝石不足，是否花费2元购买200宝石？", Box.mNoMoney.titleLabel.text);
		Tap(Box.mNoMoney, "CancelClick");

		Tap(menu.mArsenalWeapon.weaponInfos, "CashBuyClick");
		Assert.True(Box.mConfirm.gameObject.activeSelf);
		Tap(Box.mConfirm, "OKClick");
		Assert.Equal(2000, Profile.Cash);
		Assert.True(ProfileGunData.GetGunData("MP5").isOwned);

		// The equip box follows; slot 2 takes the new gun.
		Assert.True(Box.mEquipGun.gameObject.activeSelf);
		Tap(Box.mEquipGun, "Gun2Click");
		Assert.Equal("M629", Profile.Gun1Name);
		Assert.Equal("MP5", Profile.Gun2Name);
		Assert.Equal(ProfileGunData.GetScore("MP5"), Profile.Gun2Power);
		Assert.Equal("MP5", CEncryptTool.GetString("c07c63c6257c1ad4"));

		// The weapon screen opened on a named gun records its tag: the back key returns to the arsenal.
		Assert.Equal(MenuArsenalWeapon.MTag, menu.currentMenuTag);
		Engine.Back();
		Engine.Step(15);
		Assert.True(menu.mArsenal.gameObject.activeSelf);
		Assert.False(menu.mArsenalWeapon.gameObject.activeSelf);
		Assert.Equal(MenuArsenal.MTag, menu.currentMenuTag);
	}

	[Fact]
	public void J9_FeaturedWeaponAtItsCutAndDailyOfferAtEightTenths()
	{
		Menu menu = Menu.INSTANCE;
		Profile.UpdateGold(1000 - Profile.Gold);
		OpenFirstPage();
		Tap(menu.mFirstpage, "ArsenalClick");
		// The server's sale: AK47 first, at a cut of 0.15.
		MenuArsenalFeature feature = menu.mArsenal.arsenalFeature;
		Assert.True(GameWorld.Wait(() => feature.buttonObj.activeSelf));
		Assert.Equal("AK47", feature.weaponData.WEAPON_ID);
		Assert.NotNull(feature.featureTex.mainTexture);
		Assert.Equal("8.5\u6298", feature.cutoffLabel.text);

		Tap(feature, "FeatureBuyClick");
		Tap(Box.mConfirm, "OKClick");
		// AK47 costs 100 gems, 85 at a cut of 0.15; the empty second slot takes it.
		Assert.Equal(915, Profile.Gold);
		Assert.True(ProfileGunData.GetGunData("AK47").isOwned);
		Assert.Equal("AK47", Profile.Gun2Name);
		Assert.True(feature.ownedObj.activeSelf);

		// The mission screen opens the day's offer: the next weapon to learn (AK47 is owned now, so it shows XM1014 at
		// 150 * 0.8 gems).
		ProfileStgData.GetStgData(0).weaponLearnMissionIndex = 1;
		Tap(menu.mArsenal, "BackClick");
		Tap(menu.mFirstpage, "MissionsClick");
		Assert.True(GameWorld.Wait(() => menu.mDailyWeaponOffer.weaponObj != null));
		Assert.Equal("120g", menu.mDailyWeaponOffer.newPriceLabel.text);
		Tap(menu.mDailyWeaponOffer, "BuyClick");
		Tap(Box.mConfirm, "OKClick");
		Assert.Equal(795, Profile.Gold);
		Assert.True(ProfileGunData.GetGunData("XM1014").isOwned);
		// The offer closes on the weapon screen, whose back key returns to the missions.
		Assert.False(menu.mDailyWeaponOffer.gameObject.activeSelf);
		Assert.Equal("XM1014", menu.mArsenalWeapon.weaponName);
		Engine.Back();
		Engine.Step(15);
		Assert.True(menu.mMission.gameObject.activeSelf);
	}

	// J9: the offer opens with the day's first mission screen only; when its weapon is owned it stays shut and gives
	// the tag back, so the back key still leaves the mission screen.
	[Fact]
	public void DailyOfferOpensOnceADayAndAnOwnedWeaponLeavesTheBackKeyWorking()
	{
		Menu menu = Menu.INSTANCE;
		ProfileGunData.GetGunData(Constants.learnWeapons[0]).isOwned = true;
		OpenFirstPage();
		Tap(menu.mFirstpage, "MissionsClick");
		Assert.False(menu.mDailyWeaponOffer.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, menu.currentMenuTag);
		Engine.Back();
		Engine.Step(15);
		Assert.True(menu.mFirstpage.gameObject.activeSelf);

		ProfileGunData.GetGunData(Constants.learnWeapons[0]).isOwned = false;
		Tap(menu.mFirstpage, "MissionsClick");
		Assert.False(menu.mDailyWeaponOffer.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, menu.currentMenuTag);
	}

	[Fact]
	public void J10_ItemsBoughtWithTheDiscountEquippedAndEaten()
	{
		Menu menu = Menu.INSTANCE;
		MenuShop.discountData = DiscountData.MapJson("{\"grenade\":0.25}");
		Profile.UpdateGold(100 - Profile.Gold);
		ProfileItemData grenade = ProfileItemConfigs.GetItemData("grenade");
		int count = grenade.countSafe.Value;
		int price = (int)(grenade.costInt.Value / 1.25f);

		menu.mArsenalItem.Show();
		menu.mArsenalItem.ShowItem("grenade");
		Engine.Step(15);
		Tap(menu.mArsenalItem, "BuyClick");
		Tap(Box.mConfirm, "OKClick");
		Assert.Equal(100 - price, Profile.Gold);
		Assert.Equal(count + 1, grenade.countSafe.Value);
		// Not equipped yet: the equip box follows.
		Assert.True(Box.mEquipItem.gameObject.activeSelf);
		Tap(Box.mEquipItem, "Item1Click");
		Assert.Equal("grenade", Profile.Item1Name);

		// A small energy pack gives one energy; the box stays for more until energy is full.
		ProfileItemConfigs.GetItemData("energypacks").countSafe.Value = 1;
		Profile.Energy = 3;
		menu.mArsenalItem.ShowItem("energypacks");
		Engine.Step(5);
		Tap(menu.mArsenalItem, "UseClick");
		Tap(Box.mEatFood, "Item1Click");
		Assert.Equal(4, Profile.Energy);
		Assert.Equal(0, ProfileItemConfigs.GetItemData("energypacks").countSafe.Value);
		Assert.True(Box.rootObj.activeSelf);
	}

	[Fact]
	public void ItemBoughtAtTheShownPriceWhenTheDiscountCountsAsNone()
	{
		Menu menu = Menu.INSTANCE;
		// A discount of 0.01 or less counts as none: grenade shows its full 20 gems.
		MenuShop.discountData = DiscountData.MapJson("{\"grenade\":0.01}");
		Profile.UpdateGold(100 - Profile.Gold);
		menu.mArsenalItem.Show();
		menu.mArsenalItem.ShowItem("grenade");
		Engine.Step(15);
		Assert.Equal("20", menu.mArsenalItem.priceLabel.text);
		Tap(menu.mArsenalItem, "BuyClick");
		Tap(Box.mConfirm, "OKClick");
		Assert.Equal(80, Profile.Gold);
	}

	static int Wealth()
	{
		int sum = Profile.Cash + Profile.Gold;
		foreach (string item in new[] { "bloodbox", "grenade", "bullet", "ammobox", "inject", "energypacks", "energypackb" })
			sum += ProfileItemConfigs.GetItemData(item).countSafe.Value;
		return sum;
	}

	[Fact]
	public void J10_FestivalGiftGivesOneOfItsPrizes()
	{
		Menu menu = Menu.INSTANCE;
		ProfileItemConfigs.GetItemData("socks").countSafe.Value = 1;
		menu.mArsenalItem.Show();
		menu.mArsenalItem.ShowItem("socks");
		Engine.Step(15);
		int wealth = Wealth();
		Tap(menu.mArsenalItem, "UseClick");
		Assert.Equal(0, ProfileItemConfigs.GetItemData("socks").countSafe.Value);
		Assert.True(Box.mReward.gameObject.activeSelf);
		Assert.True(Wealth() > wealth);
	}

	[Fact]
	public void J11_UpgradePartWithCoinsWaitOrFinishNowAndChooseSkin()
	{
		Menu menu = Menu.INSTANCE;
		MenuUpgrade upgrade = menu.mUpgrade;
		Profile.UpdateCash(10000 - Profile.Cash);
		Profile.UpdateGold(100 - Profile.Gold);
		ProfileGunData.GetGunData("MP5").isOwned = true;
		OpenFirstPage();
		Tap(menu.mFirstpage, "UpgradesClick");
		Assert.Equal("M629", upgrade.weaponName);
		// Two guns and the add tab: the bar's clip spans five tabs and a half.
		Assert.Equal(1100f, menu.mBottomBar.bUpgradeWeapon.panel.clipRange.z);
		ProfileGunData m629 = ProfileGunData.GetGunData("M629");

		// Stock level 1 takes no time: coins raise it at once.
		Tap(upgrade.weaponInfos, "CashUpgradeClick");
		Assert.Equal(9500, Profile.Cash);
		Assert.Equal(1, m629.levels[0]);

		// Level 2 takes 60 s: coins start the clock, finishing now costs gems for the time left.
		Tap(upgrade.weaponInfos, "CashUpgradeClick");
		Assert.Equal(8500, Profile.Cash);
		Assert.Equal(1, m629.levels[0]);
		Assert.True(m629.IsUpgrading(0));
		Assert.True(upgrade.weaponInfos.finishNowButtonObj.activeSelf);
		Tap(upgrade.weaponInfos, "FinishClick");
		Assert.Equal(90, Profile.Gold);
		Assert.Equal(2, m629.levels[0]);
		Assert.False(m629.IsUpgrading(0));
		Assert.Equal(ProfileGunData.GetScore("M629"), Profile.Gun1Power);

		// Muzzle: gems upgrade at once; then a coin upgrade whose time has run out is taken without gems.
		Tap(menu.mBottomBar.bUpgrade, "MuzzleClick");
		Tap(upgrade.weaponInfos, "GoldUpgradeClick");
		Assert.Equal(85, Profile.Gold);
		Assert.Equal(1, m629.levels[1]);
		Tap(upgrade.weaponInfos, "CashUpgradeClick");
		m629.upgradeStartTimeStrs[1] = DateTime.Now.AddSeconds(-61).ToString();
		Tap(upgrade.weaponInfos, "EquipArrivedClick");
		Assert.Equal(2, m629.levels[1]);
		Assert.Equal(85, Profile.Gold);

		// Skins: the second is locked until its bit is set.
		Tap(upgrade.weaponInfos.textureButtons[1], "OnClick");
		Assert.Equal(1, m629.textureLevel);
		m629.textureState |= 2;
		Tap(upgrade.weaponInfos.textureButtons[1], "OnClick");
		Assert.Equal(2, m629.textureLevel);
		Assert.True(upgrade.weaponInfos.textureButtons[1].checkedObj.activeSelf);

		// On a slow server the ring turns on while the other gun downloads.
		using (new SlowServer())
		{
			Tap(menu.mBottomBar.bUpgradeWeapon, "WeaponTabClick", Array.IndexOf(ProfileGunConfigs.OwnedArray, "MP5"));
			Assert.Equal("MP5", upgrade.weaponName);
			Assert.True(upgrade.loadingCircle.gameObject.activeSelf);
		}
	}

	[Fact]
	public void UpgradeShortOfCoinsOffersThemAndFullLevelUnlocksTheThirdSkin()
	{
		MenuUpgrade upgrade = Menu.INSTANCE.mUpgrade;
		ProfileGunData m629 = ProfileGunData.GetGunData("M629");
		m629.levels = new int[] { 5, 5, 5, 5, 5, 4 };
		Profile.UpdateCash(100 - Profile.Cash);
		Profile.UpdateGold(1000 - Profile.Gold);
		OpenFirstPage();
		Tap(Menu.INSTANCE.mFirstpage, "UpgradesClick");
		Tap(Menu.INSTANCE.mBottomBar.bUpgrade, "ClipClick");

		Tap(upgrade.weaponInfos, "CashUpgradeClick");
		Assert.True(Box.mNoMoney.gameObject.activeSelf);
		Assert.Equal(100, Profile.Cash);
		Assert.Equal(4, m629.levels[5]);
		Tap(Box.mNoMoney, "CancelClick");

		Tap(upgrade.weaponInfos, "GoldUpgradeClick");
		Assert.Equal(920, Profile.Gold);
		Assert.Equal(5, m629.levels[5]);
		Assert.True(upgrade.weaponInfos.lvMaxObj.activeSelf);
		Assert.Equal(4 | 1, m629.textureState);
		// The unlock box's OK puts the new skin on.
		Tap(Box, "OKClick");
		Assert.Equal(3, m629.textureLevel);
	}

	[Fact]
	public void J10_CopperBoxBoughtAndUsedOpensAndGivesItsPrize()
	{
		Menu menu = Menu.INSTANCE;
		Profile.UpdateGold(100 - Profile.Gold);
		ProfileItemData copper = ProfileItemConfigs.GetItemData("boxcopper");
		menu.mArsenalItem.Show();
		menu.mArsenalItem.ShowItem("boxcopper");
		Engine.Step(30);
		Transform shown = GameObject.Find("gamemenu_boxcopper_shop(Clone)").transform;
		Assert.Equal(Vector3.zero, shown.localPosition);
		Tap(menu.mArsenalItem, "BuyClick");
		Tap(Box.mConfirm, "OKClick");
		Assert.Equal(70, Profile.Gold);
		Assert.Equal(1, copper.countSafe.Value);
		// The box on sale, slid in, does not open by itself.
		Engine.Step(60);
		Assert.True(GameObject.Find("gamemenu_boxcopper_shop(Clone)/light2") == null);

		// Used: a copy of the box comes forward and opens; its light, then its prize, credited, and the box is used up.
		int wealth = Wealth();
		Tap(menu.mArsenalItem, "UseClick");
		Assert.Equal(0, copper.countSafe.Value);
		Assert.Equal(1, Profile.dailyCopperBoxUseCount);
		Assert.False(shown.gameObject.activeSelf);
		Assert.True(Engine.StepUntil(() => Box.mReward.gameObject.activeSelf, 90));
		Assert.True(GameObject.Find("gamemenu_boxcopper_shop(Clone)(Clone)/light2") != null);
		Assert.True(Wealth() > wealth);
		Assert.Equal(1, Profile.copperOpenTimes);
		Engine.Step(30);

		// Closing the prize takes the opened box away and shows the box on sale again, sliding in.
		Box.OKClick();
		Engine.Step(30);
		Assert.True(GameObject.Find("gamemenu_boxcopper_shop(Clone)(Clone)") == null);
		Assert.True(shown.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, shown.localPosition);
	}
}
