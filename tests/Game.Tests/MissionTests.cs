using System;
using UnityEngine;
using Xunit;

// The mission map and the mission event, through the menu scene and the server stand-in.
public class MissionTests : IDisposable
{
	readonly GameWorld world = new GameWorld();

	public MissionTests()
	{
		ArsenalTests.OpenMenu(world);
	}

	public void Dispose()
	{
		world.Dispose();
	}

	static MenuMission Mission
	{
		get { return Menu.INSTANCE.mMission; }
	}

	static MenuMissionMap ShownMap()
	{
		foreach (MenuMissionMap map in Mission.maps)
			if (map.gameObject.activeSelf && map.panelTweener.callWhenFinished != "HideEnd")
				return map;
		return null;
	}

	static void ShowMission()
	{
		ArsenalTests.OpenFirstPage();
		ArsenalTests.Tap(Menu.INSTANCE.mFirstpage, "MissionsClick");
	}

	// A flick on the shown map: left shows the next area, right the previous one.
	static void Swipe(float dx)
	{
		GameCameraTouchPad pad = ShownMap().touchpad;
		pad.onDown(Vector2.zero);
		pad.onDrag(new Vector2(dx, 0));
		pad.onUp(Vector2.zero);
		Engine.Step(15);
	}

	[Fact]
	public void J20_PickMissionSeeGunFitAndStartDespiteLowPower()
	{
		ProfileStgData area0 = ProfileStgData.GetStgData(0);
		area0.mainMissionIndex = 3;
		area0.selectedMainMissionIndex = 2;
		ShowMission();
		MenuMissionMap map = ShownMap();
		Assert.Equal(0, map.mapIndex);
		Assert.True(map.missionPoints[(int)CMissionName.Sniper].gameObject.activeSelf);

		// The sniper mission takes sniper rifles only: M629 does not suit it.
		ArsenalTests.Tap(map.missionPoints[(int)CMissionName.Sniper], "OnClick");
		Assert.Equal((int)CMissionName.Sniper, area0.selectedMissionType);
		Assert.False(Mission.missionInfo.gun1Info.isOk);
		Assert.False(GameWeaponController.isGun1Right);

		// The third main mission asks for 200, M629 has 153: the warning, and a handicap (1.25 while the other slot is not
		// below the power; 1.7 only when both are).
		ArsenalTests.Tap(map.missionPoints[(int)CMissionName.MainLine], "OnClick");
		Assert.True(Mission.missionInfo.gun1Info.isOk);
		Assert.Equal(1.25f, GameWeaponController.gun1Reduce);
		Assert.True(Mission.missionInfo.gun1WarningObj.activeSelf);

		// Its bundles (and the guns') download from the point first.
		MenuMissionPoint point = map.missionPoints[(int)CMissionName.MainLine];
		Assert.True(point.downloadObj.activeSelf);
		ArsenalTests.Tap(point, "DownloadClick");
		Assert.True(GameWorld.Wait(() => !point.downloadObj.activeSelf));

		int energy = Profile.Energy;
		ArsenalTests.Tap(Mission, "PlayClick");
		Assert.True(MessageBox.INSTANCE.mSuggestion.gameObject.activeSelf);
		Assert.Equal(energy, Profile.Energy);
		ArsenalTests.Tap(MessageBox.INSTANCE.mSuggestion, "ProceedClick");
		Assert.Equal(energy - 1, Profile.Energy);
		Assert.Equal(CMissionName.MainLine, GameStgLoader.missionName);
		Assert.Equal("siege_00_02", GameStgLoader.stgConfig.configureName);
		Assert.Equal(2000, GameStgLoader.baseReward.Value);
		Assert.Equal("M629", GameWeaponController.gun1Name);
		// The overlay fades into the loading scene.
		Assert.True(GameWorld.Wait(() => GameObject.Find("Menu") == null));
	}

	[Fact]
	public void LockedAreaCannotStartAndBundlesMissingAskForDownload()
	{
		ShowMission();
		// A swipe right on the first area springs back into place.
		Swipe(300);
		Assert.Equal(0, ShownMap().mapIndex);
		Assert.Equal(0f, ShownMap().transform.localPosition.x, 3);
		Swipe(-300);
		MenuMissionMap map = ShownMap();
		Assert.Equal(1, map.mapIndex);
		Assert.True(map.lockedObj.activeSelf);
		Assert.False(Mission.startButtonObj.activeSelf);
		ArsenalTests.Tap(Mission, "PlayClick");
		Assert.False(MessageBox.INSTANCE.rootObj.activeSelf);

		// Back on area 0 the first mission (power 100, M629 has 153) needs its bundles: the download box opens, no energy is spent.
		Swipe(300);
		int energy = Profile.Energy;
		ArsenalTests.Tap(Mission, "PlayClick");
		Assert.True(MessageBox.INSTANCE.mDownloadAssets.gameObject.activeSelf);
		Assert.Equal(energy, Profile.Energy);
	}

	[Fact]
	public void J20_NewMissionTipsShowInTurnAndClearOncePicked()
	{
		ProfileStgData.GetStgData(0).mainMissionIndex = 3;
		ShowMission();
		// One tip at a time: the money mission's; picking its point clears it and the event's shows.
		Assert.True(ShownMap().moneyEasyTipObj.activeSelf);
		ArsenalTests.Tap(ShownMap().missionPoints[(int)CMissionName.MoneyEasy], "OnClick");
		Assert.False(ShownMap().moneyEasyTipObj.activeSelf);
		Assert.True(ShownMap().activityTipObj.activeSelf);

		// After a restart it stays cleared.
		world.Restart();
		ArsenalTests.OpenMenu(world);
		ProfileStgData.GetStgData(0).mainMissionIndex = 3;
		ShowMission();
		Assert.False(ShownMap().moneyEasyTipObj.activeSelf);
		Assert.True(ShownMap().activityTipObj.activeSelf);

		// The event's point has no highlight of its own: picking it puts out the money mission's.
		ArsenalTests.Tap(ShownMap().missionPoints[(int)CMissionName.MoneyEasy], "OnClick");
		Assert.True(ShownMap().money.enabled);
		ArsenalTests.Tap(ShownMap().missionPoints[(int)CMissionName.ACTIVITY], "OnClick");
		Assert.Equal((int)CMissionName.ACTIVITY, ProfileStgData.GetStgData(0).selectedMissionType);
		Assert.False(ShownMap().money.enabled);
	}

	[Fact]
	public void J21_LeaderboardOwnRankMilestoneAndLastEventRewards()
	{
		ProfileStgData.GetStgData(0).mainMissionIndex = 2;
		ShowMission();
		Assert.True(GameWorld.Wait(() => MissionActPlayerDatas.Get("act0") != null));
		MenuMissionAct act = Menu.INSTANCE.mMissionAct;
		ArsenalTests.Tap(Mission, "ActClick");
		Assert.True(act.gameObject.activeSelf);

		// The board in the server's order, and the own rank from the record.
		Assert.True(GameWorld.Wait(() => act.leaderBoard.itemList.Count == 3 && act.leaderBoard.rankLabel.text == "排名: 2"));
		Assert.Equal("1   狙击手", act.leaderBoard.itemList[0].nameLabel.text);
		Assert.Equal("总分:6200", act.leaderBoard.totalScoreLabel.text);

		// Total 6200 reaches the 1000 milestone: its claim goes to the server and grants cash and gems.
		ArsenalTests.Tap(act, "MilestoneClick");
		int cash = Profile.Cash;
		int gold = Profile.Gold;
		MenuMissionActMilestoneItem first = act.missionMilestone.itemList[0];
		Assert.True(first.rewardObj.activeSelf);
		ArsenalTests.Tap(first, "RewardClick");
		Assert.True(GameWorld.Wait(() => MissionActPlayerDatas.Get("act0").IsMilestoneRewarded(0)));
		Engine.Step(15);
		Assert.Equal(cash + 2000, Profile.Cash);
		Assert.Equal(gold + 20, Profile.Gold);
		Assert.True(first.rewardedObj.activeSelf);
		ArsenalTests.Tap(MessageBox.INSTANCE, "OKClick");

		// Last event: rank 3 and its rewards, claimed at once.
		ArsenalTests.Tap(act, "PrevClick");
		Assert.True(GameWorld.Wait(() => act.leaderBoardPrev.rewardButtonObj.activeSelf && act.leaderBoardPrev.opDataList.Count == 3));
		Assert.Equal("排名: 3", act.leaderBoardPrev.rankLabel.text);
		Assert.Equal("狙击手", act.leaderBoardPrev.opDataList[0].playerName);
		int boxes = ProfileItemConfigs.GetItemData("boxsilver").countSafe.Value;
		ArsenalTests.Tap(act.leaderBoardPrev, "RewardClick");
		Assert.True(GameWorld.Wait(() => !act.leaderBoardPrev.rewardButtonObj.activeSelf));
		Engine.Step(15);
		Assert.Equal(gold + 220, Profile.Gold);
		Assert.Equal(boxes + 1, ProfileItemConfigs.GetItemData("boxsilver").countSafe.Value);
		Assert.Equal(string.Empty, act.leaderBoardPrev.historyData.GetRewardString());
	}

	[Fact]
	public void LeaderboardThatFailsToLoadShowsNoOldRows()
	{
		ProfileStgData.GetStgData(0).mainMissionIndex = 2;
		ShowMission();
		Assert.True(GameWorld.Wait(() => MissionActPlayerDatas.Get("act0") != null));
		MenuMissionAct act = Menu.INSTANCE.mMissionAct;
		ArsenalTests.Tap(Mission, "ActClick");
		Assert.True(GameWorld.Wait(() => act.leaderBoard.itemList.Count == 3));
		ArsenalTests.Tap(act, "CloseClick");

		// The server is gone: the board's request fails and its rows stay hidden.
		world.server.Dispose();
		world.server = null;
		ArsenalTests.Tap(Mission, "ActClick");
		Assert.True(GameWorld.Wait(() => !act.leaderBoard.loadingCirlce.gameObject.activeSelf));
		Engine.Step(5);
		Assert.All(act.leaderBoard.itemList, item => Assert.False(item.gameObject.activeSelf));
	}

	// The checked mission of the shown area, its bundles downloaded, started from the map (despite low power); the mission
	// scene once its hero is in.
	static HeroController Play(CMissionName type)
	{
		MenuMissionPoint point = ShownMap().missionPoints[(int)type];
		ArsenalTests.Tap(point, "OnClick");
		ArsenalTests.Tap(point, "DownloadClick");
		Assert.True(GameWorld.Wait(() => !point.downloadObj.activeSelf));
		ArsenalTests.Tap(Mission, "PlayClick");
		if (MessageBox.INSTANCE.mSuggestion.gameObject.activeSelf)
			ArsenalTests.Tap(MessageBox.INSTANCE.mSuggestion, "ProceedClick");
		Assert.True(GameWorld.Wait(() => HeroController.INSTANCE != null && HeroController.INSTANCE.isLoaded));
		return HeroController.INSTANCE;
	}

	// The success screen's continue, then the menu scene as it starts: on the mission map, unless the data-reverted notice
	// is to show.
	static void Continue()
	{
		Engine.Step(100);
		ArsenalTests.Tap(GameMenu.INSTANCE.sniperSucceed, "ContinueClick");
		Assert.True(GameWorld.Wait(() => Menu.INSTANCE != null && GameObject.Find("MenuLoader") == null));
		Engine.Step(30);
		Assert.Equal(!MenuDataRevert.isToShow, Mission.gameObject.activeSelf);
	}

	[Fact]
	public void J26_MissionWonWithTheGunKeepsItsProgressAndTheMapOffersTheNext()
	{
		ShowMission();
		int cash = Profile.Cash;
		Play(CMissionName.MainLine);
		Assert.Equal("siege_00_00", GameStgLoader.stgConfig.configureName);

		// The M629 alone, each zombie shot in the head as it comes: the mission pays 1000, a kill 2 and a headshot 3.33.
		Assert.True(InGameTests.Fight(() => GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf, 30 * 60));
		int kills = Profile.killCount.Value;
		Assert.InRange(kills, 5, 6);
		Assert.Equal(kills, Profile.headshotCount.Value);
		int bonus = kills * 2 + (int)(kills * 1000 / 300f);
		Assert.Equal(cash + 1000 + bonus, Profile.Cash);
		Engine.Step(100);
		Assert.Equal("1000g" + bonus + "c", GameMenu.INSTANCE.sniperSucceed.totalCountTweener.cachedLabel.text);

		// Back in the menu: the next main mission is picked, and the 30 experience make level 2.
		Continue();
		Assert.Equal("siege_00_01", Mission.currentChecked.GetConfigure().configureName);
		Assert.Equal(2, CommonTools.GetLevel(Profile.Exp));
		Assert.True(MessageBox.INSTANCE.mLevelUp.gameObject.activeSelf);
		Assert.Equal("2", Menu.INSTANCE.mTopbar.levelLabel.text);

		// After a restart the map still offers it, and the kills are kept.
		world.Restart();
		ArsenalTests.OpenMenu(world);
		Assert.Equal(1, ProfileStgData.GetStgData(0).selectedMainMissionIndex);
		Assert.Equal(kills, Profile.killCount.Value);
	}

	// A sniper mission: its sleeping zombies, 60 m off, are shot with a sniper rifle.
	[Fact]
	public void SniperMissionIsWonByShotsAtSixtyMetres()
	{
		ProfileStgData.GetStgData(0).mainMissionIndex = 3;
		Profile.Gun2Name = "AWM";
		ShowMission();
		Play(CMissionName.Sniper);
		Assert.Equal("AWM", HeroController.INSTANCE.weaponController.nowWeapon.weaponName);
		Assert.True(Engine.StepUntil(() => StgZombieBornDealer.zombies.Count == 3, 30 * 5));
		Assert.InRange(StgZombieBornDealer.zombies[0].transform.position.z, 50f, 70f);
		Assert.True(InGameTests.Fight(() => GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf, 30 * 30));
		Assert.Equal(3, Profile.killCount.Value);
	}

	[Fact]
	public void FirstBossWinOpensTheNextAreaAndAFailedMissionKeepsNoProgress()
	{
		// The third main mission won shows the area's boss point, and the boss warning on the way back.
		ProfileStgData area0 = ProfileStgData.GetStgData(0);
		area0.mainMissionIndex = 2;
		area0.selectedMainMissionIndex = 2;
		Profile.Gun1Name = "SCAR";
		ShowMission();
		HeroController hero = Play(CMissionName.MainLine);
		hero.MissionCompleted();
		Continue();
		Assert.Equal(3, area0.mainMissionIndex);
		Assert.True(Menu.INSTANCE.mBossAppear.gameObject.activeSelf);
		Assert.False(MenuBossAppear.isToShow);
		ArsenalTests.Tap(Menu.INSTANCE.mBossAppear, "CloseClick");

		// The boss stage, with a SCAR, is won when its last zombie, the boss, dies: area 2 opens and the boss-defeated popup
		// shows.
		hero = Play(CMissionName.Boss);
		Assert.True(InGameTests.Fight(() => StgZombieBornDealer.zombies.Exists(z => z.typeName == "zdoctorboss"), 30 * 20));
		Assert.False(GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf);
		Assert.True(InGameTests.Fight(() => GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf, 30 * 30));
		Assert.Equal(1, ProfileStgData.currentBlock);
		Assert.Equal(1, Profile.bossKillCount.Value);
		Continue();
		Assert.True(Menu.INSTANCE.mBossDefeat.gameObject.activeSelf);
		Assert.Equal(MenuMissionMap.missionTitle[1], Menu.INSTANCE.mBossDefeat.nextLevelLabel.text);
		// Its Buy (the level-up box over it closed) opens the weapon screen; the back key returns from it to the map, where
		// area 2 is open: no lock text, and no event marker past it.
		ArsenalTests.Tap(MessageBox.INSTANCE.mLevelUp, "OKClick");
		ArsenalTests.Tap(Menu.INSTANCE.mBossDefeat, "BuyClick");
		Assert.True(Menu.INSTANCE.mArsenalWeapon.gameObject.activeSelf);
		Engine.Back();
		Engine.Step(15);
		Assert.True(Mission.gameObject.activeSelf);
		MenuMissionMap map = ShownMap();
		Assert.Equal(1, map.mapIndex);
		Assert.False(map.lockedObj.activeSelf);
		Assert.False(map.lockLabel.gameObject.activeInHierarchy);
		Assert.False(Mission.indexBar.actSprites[2].gameObject.activeSelf);

		// A mission lost: no reward, no progress, and the menu comes back by itself; no prompt is pending.
		int cash = Profile.Cash;
		hero = Play(CMissionName.MainLine);
		hero.Hit(150f, false);
		Assert.True(GameWorld.Wait(() => Menu.INSTANCE != null && GameObject.Find("MenuLoader") == null));
		Engine.Step(30);
		Assert.True(Mission.gameObject.activeSelf);
		Assert.Equal(cash, Profile.Cash);
		Assert.Equal(0, ProfileStgData.GetStgData(1).mainMissionIndex);
		Assert.False(Menu.INSTANCE.mRate.gameObject.activeSelf);
		Assert.False(MessageBox.INSTANCE.rootObj.activeSelf);
	}

	[Fact]
	public void WeaponLearnCountsOnceADayTheRatePromptAsksOnceAndAWipeIsReported()
	{
		ProfileStgData area0 = ProfileStgData.GetStgData(0);
		area0.mainMissionIndex = 2;
		Profile.Exp = 60;
		ShowMission();

		// The first weapon-learn win of the day moves on to the next weapon and records the day the daily offer reads.
		Play(CMissionName.WeaponLearn).MissionCompleted();
		Assert.Equal(1, area0.weaponLearnMissionIndex);
		Assert.Equal(DateTime.Now.Date, ProfileStgData.weaponLearnDate.Date);
		Continue();

		// Not rated yet, nothing else pending: the rate prompt; not liking it offers the mail instead, and it asks no more.
		Assert.True(Menu.INSTANCE.mRate.gameObject.activeSelf);
		ArsenalTests.Tap(Menu.INSTANCE.mRate, "CloseClick");
		Assert.True(Profile.isRated);
		Assert.True(MessageBox.INSTANCE.mRateLow.gameObject.activeSelf);
		ArsenalTests.Tap(MessageBox.INSTANCE.mRateLow, "CancelClick");

		// Another win the same day keeps the weapon; a flagged profile at the end of its countdown is wiped, and the menu
		// reports it.
		Profile.isCountBack = true;
		Profile.CountBackCount = 1;
		Play(CMissionName.WeaponLearn).MissionCompleted();
		Assert.Equal(1, area0.weaponLearnMissionIndex);
		Continue();
		Assert.True(Menu.INSTANCE.mDataRevert.gameObject.activeSelf);
		Assert.False(Menu.INSTANCE.mRate.gameObject.activeSelf);
		Assert.False(Menu.INSTANCE.mDailyWeaponOffer.gameObject.activeSelf);
		Assert.Equal(string.Empty, CEncryptTool.GetString("tBGjIPfVxieNwpuToDFEm3vsBgG7kgmj", string.Empty));
	}
}
