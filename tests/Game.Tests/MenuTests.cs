using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menu scene, its screens, the message box, settings, language and the platform links.
public class MenuTests : IDisposable
{
	readonly GameWorld world = new GameWorld(false);
	readonly ConsoleLog log = new ConsoleLog();
	float loadProgress = -1f;
	bool loadEnded;

	// The game as a player past the tutorial starts it: the first scene's singletons and profile, then the splash's
	// MenuLoader loads the menu scene.
	public MenuTests()
	{
		Scenes.Build("first");
		Constants.isTutorial = false;
		MenuLoader loader = GameObject.Find("GameSplash").GetComponent<GameSplash>().menuLoader;
		loader.gameObject.SetActive(true);
		loader.loadRoutineDelegate += (l, progress) => loadProgress = progress;
		loader.loadEndDelegate += l => loadEnded = true;
		loader.StartLoad();
		Engine.Step(20);
	}

	public void Dispose()
	{
		log.Dispose();
		world.Dispose();
	}

	static Menu menu { get { return Menu.INSTANCE; } }
	static MessageBox box { get { return MessageBox.INSTANCE; } }

	static void Tap(string path, string method, object value = null)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, path);
		go.SendMessage(method, value);
		Engine.Step(20);
	}

	// A child of Menu, found also while hidden.
	static GameObject Screen(string name)
	{
		return menu.transform.FindChild(name).gameObject;
	}

	static void Back()
	{
		Engine.Back();
		Engine.Step(20);
	}

	static void Type(string line)
	{
		Assert.True(Engine.LineWanted);
		Engine.Type(line);
		Engine.Step(2);
	}

	// J7: the loader reports the menu scene loaded; the hero preview spins with a drag; the main menu's Play leads to the
	// first page and its bar to the arsenal and the missions; the back key returns page by page; the settings and
	// achievements popups open over the main menu and close with the back key.
	[Fact]
	public void MainMenuLeadsToTheScreensAndTheBackKeyReturns()
	{
		Assert.True(loadEnded);
		Assert.Equal(1f, loadProgress);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);
		Assert.True(menu.mMain.gameObject.activeSelf);
		Assert.True(menu.mBottomBar.bMain.gameObject.activeSelf);
		Tap("Menu/mMain/rotateTouchPad", "OnDrag", new Vector2(-40f, 0f));
		Assert.InRange(menu.mMain.rotateHeroRoot.localEulerAngles.y, 1f, 90f);

		Tap("Menu/mMain", "PlayClick");
		Assert.False(menu.mMain.gameObject.activeSelf);
		Assert.True(menu.mFirstpage.gameObject.activeSelf);
		Assert.True(menu.mBottomBar.bFirstpage.gameObject.activeSelf);
		Assert.False(menu.mBottomBar.bMain.gameObject.activeSelf);

		Tap("Menu/mBottomBar/bFirstpage", "ArsenalClick");
		Assert.True(menu.mArsenal.gameObject.activeSelf);
		Assert.True(menu.mBottomBar.bArsenal.gameObject.activeSelf);
		Assert.False(menu.mFirstpage.gameObject.activeSelf);
		Assert.Equal(MenuArsenal.MTag, menu.currentMenuTag);

		Back();
		Assert.True(menu.mFirstpage.gameObject.activeSelf);
		Assert.False(menu.mArsenal.gameObject.activeSelf);
		Tap("Menu/mBottomBar/bFirstpage", "MissionsClick");
		Assert.True(menu.mMission.gameObject.activeSelf);
		Assert.False(menu.mBottomBar.gameObject.activeSelf);
		// The day's first mission screen opens the weapon offer: the back key asks, OK closes it.
		Assert.True(menu.mDailyWeaponOffer.gameObject.activeSelf);
		Back();
		Tap("MessageBox", "OKClick");
		Back();
		Assert.True(menu.mFirstpage.gameObject.activeSelf);
		Back();
		Assert.True(menu.mMain.gameObject.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);

		Tap("Menu/mMain", "OptionsClick");
		Assert.True(menu.mSettings.gameObject.activeSelf);
		Back();
		Assert.False(menu.mSettings.gameObject.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);

		Tap("Menu/mMain", "TrophiesClick");
		Assert.True(menu.mAchivement.gameObject.activeSelf);
		Back();
		Assert.False(menu.mAchivement.gameObject.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);
	}

	// J7: a popup opened over a popup gives both tags back when each closes, so the screen below still takes the back key.
	[Fact]
	public void NestedPopupsGiveTheTagsBack()
	{
		Tap("Menu/mMain", "PlayClick");
		Tap("Menu/mBottomBar/bFirstpage", "ArsenalClick");
		menu.mShop.ShowPackage();
		Engine.Step(20);
		menu.mPackageSales._index = PackageDatas.HuiMieIndex;
		menu.mPackageSales.Show();
		Engine.Step(20);
		Assert.Equal(MenuPackageSales.MTag, menu.currentMenuTag);
		Back();
		Assert.Equal(MenuShop.MTag, menu.currentMenuTag);
		Back();
		Assert.False(menu.mShop.gameObject.activeSelf);
		Assert.Equal(MenuArsenal.MTag, menu.currentMenuTag);
		Assert.Equal(MenuFirstpage.MTag, menu.preMenuTag);
		Back();
		Assert.True(menu.mFirstpage.gameObject.activeSelf);
	}

	// J19: each tag shows its own panel of the message box, and Cancel closes it.
	[Fact]
	public void EachMessageTagShowsItsPanel()
	{
		var panels = new (int tag, Component panel)[] {
			(MessageBox.TAG_NOT_ENOUGH_MONEY, box.mConfirm), (MessageBox.TAG_BUY_ITEM, box.mConfirm),
			(MessageBox.TAG_EQUIP_ITEM, box.mEquipItem), (MessageBox.TAG_EAT_FOOD, box.mEatFood),
			(MessageBox.TAG_ENERGY_IS_FULL, box.mConfirmClose), (MessageBox.TAG_ENERGY_IS_NOT_ENOUGH, box.mNoEnergy),
			(MessageBox.TAG_SUGGESTION, box.mSuggestion), (MessageBox.TAG_UNLOCK_TEXTURE, box.mTexture),
			(MessageBox.TAG_UPGRADE_GUN_END, box.mUpgradeEnd), (MessageBox.TAG_RATE_LOW, box.mRateLow),
			(MessageBox.TAG_REFRESH_ACTIVITY, box.mCoolDown), (MessageBox.TAG_ENERGY_UPGRADE, box.mEnergyUpgrade),
			(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, box.mNoMoney), (MessageBox.TAG_JOIN_QQs, box.mJoinQQs) };
		foreach (var p in panels)
		{
			box.ShowWithMsg(p.tag, MessageBox.TYPE_GOLD, 10, 0, "M629");
			Engine.Step(20);
			Assert.True(box.rootObj.activeSelf);
			foreach (var other in panels)
				Assert.Equal(other.panel == p.panel, other.panel.gameObject.activeSelf);
			box.CancelClick();
			Engine.Step(20);
			Assert.False(box.rootObj.activeSelf);
		}
	}

	// J19: a reward string is credited entry by entry and shows in the top bar.
	[Fact]
	public void RewardMessageCreditsEachEntry()
	{
		int cash = Profile.Cash, gold = Profile.Gold;
		int grenades = ProfileItemConfigs.GetItemData("grenade").countSafe.Value;
		box.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, "cash,600;gold,30;grenade,2");
		Engine.Step(20);
		Assert.True(box.mReward.gameObject.activeSelf);
		Assert.Equal(cash + 600, Profile.Cash);
		Assert.Equal(gold + 30, Profile.Gold);
		Assert.Equal(grenades + 2, ProfileItemConfigs.GetItemData("grenade").countSafe.Value);
		Assert.Equal((cash + 600).ToString(), menu.mTopbar.cashLabel.text);
		box.OKClick();
		Engine.Step(20);
		Assert.False(box.rootObj.activeSelf);
		Assert.Equal(cash + 600, Profile.Cash);
	}

	// J19: reaching level 2 gives 50 gems and full energy, and its OK chains the newcomer gift: one of each battle item.
	[Fact]
	public void LevelUpGivesGemsAndEnergyThenTheNewcomerGift()
	{
		Profile.Exp = 30;
		Profile.Energy = 1;
		int gold = Profile.Gold;
		int injects = ProfileItemConfigs.GetItemData("inject").countSafe.Value;
		box.Show(MessageBox.TAG_LEVEL_UP, 0, 0, 0);
		Engine.Step(20);
		Assert.Equal(gold + 50, Profile.Gold);
		Assert.Equal(Profile.EnergyMax, Profile.Energy);
		Assert.Equal(Profile.EnergyMax + "/" + Profile.EnergyMax, menu.mTopbar.energyLabel.text);
		// Once the box has popped in, the new level shows and the three shots follow.
		Assert.Equal("第 2级", box.mLevelUp.levelLabel.text);
		Assert.False(box.mLevelUp.bullet1Obj.activeSelf);
		Engine.Step(20);
		Assert.True(box.mLevelUp.bullet3Obj.activeSelf);

		Tap("MessageBox/rootObj/mLevelUp", "OKClick");
		Assert.True(box.mNewComerReward.gameObject.activeSelf);
		Assert.Equal(injects + 1, ProfileItemConfigs.GetItemData("inject").countSafe.Value);
		Tap("MessageBox/rootObj/mNewComerReward", "OKClick");
		Assert.False(box.rootObj.activeSelf);
		Assert.True(menu.mFirstpage.gameObject.activeSelf);
	}

	// J19: the small energy pack that fills the energy closes the box.
	[Fact]
	public void EatingFoodTurnsPacksIntoEnergy()
	{
		ProfileItemData packs = ProfileItemConfigs.GetItemData("energypacks");
		packs.countSafe.Value = 1;
		Profile.Energy = Profile.EnergyMax - 1;
		box.Show(MessageBox.TAG_EAT_FOOD, 0, 0, 0);
		Engine.Step(20);
		Tap("MessageBox/rootObj/mEatFood", "Item1Click");
		Assert.Equal(Profile.EnergyMax, Profile.Energy);
		Assert.Equal(0, packs.countSafe.Value);
		Assert.False(box.rootObj.activeSelf);
	}

	// J22: music, sound and notifications switch and are stored; the slider's release sets the sensitivity (0..2).
	[Fact]
	public void SettingsSwitchesAndSensitivityAreStored()
	{
		Tap("Menu/mMain", "OptionsClick");
		Tap("Menu/mSettings", "MusicClick");
		Tap("Menu/mSettings", "SoundClick");
		Tap("Menu/mSettings", "NotificationClick");
		Assert.False(menu.mSettings.musicCheck.checkIcon.activeSelf);
		Assert.Null(AudioManager.INSTANCE.Play("UI/button1"));

		Tap("Menu/mSettings/sensitiveSlider", "OnDrag", new Vector2(50f, 0f));
		Tap("Menu/mSettings/sensitiveSlider", "OnPress", false);
		Assert.Equal(1.5f, Profile.sensitive, 3);

		Profile.musicEnable = Profile.soundEnable = Profile.notificationEnable = true;
		Profile.LoadSettings();
		Assert.False(Profile.musicEnable);
		Assert.False(Profile.soundEnable);
		Assert.False(Profile.notificationEnable);
		Assert.Equal(1.5f, Profile.sensitive, 3);
	}

	// J22: the name comes from the device's input box; a name with a bad word is refused, a clean one is kept and sent to
	// the game server.
	[Fact]
	public void PlayerNameFromTheInputBoxPassesTheWordFilter()
	{
		string name = Profile.userName;
		Tap("Menu/mMain", "OptionsClick");
		Tap("Menu/mSettings", "EditNameClick");
		Type("shitman");
		Assert.Equal(name, Profile.userName);
		Assert.Contains("请输入健康词汇", log.Text);

		using (GameServerHost server = new GameServerHost())
		{
			Tap("Menu/mSettings", "EditNameClick");
			Type("Sniper");
			Assert.Equal("Sniper", Profile.userName);
			Assert.Equal("Sniper", menu.mSettings.nameInputBox.contentLabel.text);
			Assert.True(Engine.StepUntil(() => menu.mLoadController.Semaphore == 0));
		}
		Profile.userName = string.Empty;
		Profile.LoadBase();
		Assert.Equal("Sniper", Profile.userName);
	}

	// J22: a gift code goes to the game server, which refuses it; the QQ group and the cache clearing ask first.
	[Fact]
	public void GiftCodeIsRefusedAndTheOtherSettingsAskFirst()
	{
		Tap("Menu/mMain", "OptionsClick");
		using (GameServerHost server = new GameServerHost())
		{
			LocomotionResources.LoadAll();
			Assert.True(Engine.StepUntil(() => LocomotionResources.isLoad));
			Tap("Menu/mSettings", "GiftClick");
			Type("ZF3D-2016");
			Assert.True(Engine.StepUntil(() => log.Text.Contains("兑换码无效")));
		}
		Assert.False(box.rootObj.activeSelf);

		Tap("Menu/mSettings", "ClickQQs");
		Assert.True(box.mJoinQQs.gameObject.activeSelf);
		Tap("MessageBox/rootObj/mJoinQQs", "OKClick");
		Assert.Equal(1, Profile.qqClickCount);

		Tap("Menu/mSettings", "ClearClick");
		Assert.True(box.mConfirm.gameObject.activeSelf);
		box.OKClick();
		Engine.Step(20);
		Assert.Contains("下载资源已清除", log.Text);
		Assert.False(LocomotionResources.isLoad);
	}

	// J23: choosing English re-localises the menu's labels, hidden screens included, and the settings show the choice.
	[Fact]
	public void ChoosingALanguageRelocalisesTheLabels()
	{
		Transform sales = menu.mEnergySales.transform;
		Tap("Menu/mMain", "OptionsClick");
		Tap("Menu/mSettings", "LanguageClick");
		Assert.True(menu.mSettings.mLanguage.gameObject.activeSelf);
		menu.mSettings.mLanguage.items[1].ClickItem();
		Engine.Step(5);
		Assert.Equal("English", Profile.Language);
		Assert.Equal("Small Energy Pack", sales.FindChild("smallName").GetComponent<UILabel>().text);
		Assert.Equal("Big Energy Pack", sales.FindChild("bigName").GetComponent<UILabel>().text);
		Assert.Equal("English", menu.mSettings.currentItem.label.text);
		Assert.True(menu.mSettings.mLanguage.items[1].checkObj.activeSelf);
		Assert.False(menu.mSettings.mLanguage.items[0].checkObj.activeSelf);
	}

	// J24: the back key on the main menu reaches the platform, whose answer opens the quit box; "ok" there quits.
	[Fact]
	public void BackOnTheMainMenuOpensTheQuitBox()
	{
		Back();
		Assert.False(Engine.quit);
		Type("cancel");
		Assert.False(Engine.quit);
		Back();
		Type("ok");
		Assert.True(Engine.quit);
	}

	// J24: rate, rate-low mail, more games and share go to the device; the data-reverted notice quits.
	[Fact]
	public void PlatformLinksGoToTheDevice()
	{
		GameObject rate = Screen("rate");
		rate.GetComponent<MenuRate>().Show();
		Engine.Step(20);
		Assert.Equal(MenuRate.MTag, menu.currentMenuTag);
		Tap("Menu/rate", "RateClick");
		Assert.Contains("BannerUtil.ToRate", log.Text);
		Assert.False(rate.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);

		box.Show(MessageBox.TAG_RATE_LOW, 0, 0, 0);
		Engine.Step(20);
		Tap("MessageBox/rootObj/mRateLow", "OKClick");
		Assert.Contains("MailUtil.sendMailToGM", log.Text);

		int messages = log.Text.Split("RecieveCode").Length;
		Tap("Menu/mMain", "ClickMoreGame");
		Tap("Menu/mMain", "ClickShare");
		Assert.Equal(messages + 2, log.Text.Split("RecieveCode").Length);

		Screen("dataRevert").GetComponent<MenuDataRevert>().Show();
		Tap("Menu/dataRevert", "OKClick");
		Assert.True(Engine.quit);
	}

	// J24: the version check asks the game server for the lowest version; a newer one opens the update prompt.
	[Fact]
	public void AnOlderVersionGetsTheUpdatePrompt()
	{
		MenuVersionChecker checker = Screen("versionChecker").GetComponent<MenuVersionChecker>();
		Assert.False(checker.obj.activeSelf);
		string data = Path.Combine(Path.GetTempPath(), "menu-server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "lvldbmsg_lowest_version.txt"), (Constants.gameVersionCode + 1).ToString());
		using (GameServerHost server = new GameServerHost(data))
		{
			// A minute on, the checker asks again; small frames leave the server its real time to answer.
			Engine.Step(1, 61f);
			Assert.True(Engine.StepUntil(() => checker.obj.activeSelf, 3000, 0.002f));
		}
		Directory.Delete(data, true);
		checker.UpdateClick();
		Assert.Contains("BannerUtil.toMarket", log.Text);
	}

	// J25: the boss warning shows the boss of the current area and closes; the boss-defeated popup leads to the rifles.
	[Fact]
	public void BossPopupsShowTheAreaAndLeadToTheRifles()
	{
		ProfileStgData.currentBlock = 1;
		MenuBossAppear.isToShow = true;
		MenuBossAppear appear = Screen("bossAppear").GetComponent<MenuBossAppear>();
		appear.Show();
		Engine.Step(20);
		Assert.False(MenuBossAppear.isToShow);
		Assert.Equal(MenuMissionMap.missionTitle[1], appear.sceneName.text);
		Tap("Menu/bossAppear", "CloseClick");
		Assert.False(appear.gameObject.activeSelf);
		Assert.Equal(MenuMain.MTag, menu.currentMenuTag);

		MenuBossDefeat defeat = Screen("bossDefeat").GetComponent<MenuBossDefeat>();
		Assert.False(defeat.bulletObj.activeSelf);
		defeat.Show();
		Engine.Step(40);
		Assert.True(defeat.bulletObj.activeSelf);
		Assert.Equal(MenuMissionMap.missionTitle[0], defeat.currentLevelLabel.text);
		Tap("Menu/bossDefeat", "BuyClick");
		Assert.False(defeat.gameObject.activeSelf);
		Assert.True(menu.mArsenalWeapon.gameObject.activeSelf);
		Assert.Equal("M4A1", menu.mArsenalWeapon.weaponName);
	}
}
