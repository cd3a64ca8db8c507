/*
 * Checks the saved profile and the data tables. Each test gets a fresh GameWorld without the
 * server and builds the first scene, which loads the profile. Tests that change the profile call
 * world.Boot, which resets the statics and loads again from the same PlayerPrefs file, then assert
 * what came back. The gun, item, word and stage tests read their tables directly. All of it shares
 * the one world, so tests run one at a time.
 */
using System;
using UnityEngine;
using Xunit;

// The profile (J2) and the data tables the screens read.
public class DataTests : IDisposable
{
	readonly GameWorld world = new GameWorld(false);

	public DataTests()
	{
		// Every test starts with the default profile already loaded by this scene.
		Scenes.Build("first");
	}

	public void Dispose()
	{
		// Deletes the temporary PlayerPrefs file and cache, so no test sees another's saved
		// profile.
		world.Dispose();
	}

	[Fact]
	public void NewProfileGetsDefaultsAndKeepsThem()
	{
		// The id is read before the restart so the reload can be shown to reuse it rather than
		// make a new one.
		string id = Profile.userID;
		Assert.True(Guid.TryParse(id, out _));
		Assert.Equal(AndroidUtil.MODEL, Profile.userDeviceName);

		world.Boot();

		Assert.Equal(id, Profile.userID);
		Assert.True(ProfileGunData.GetGunData("M629").isOwned);
		Assert.False(ProfileGunData.GetGunData("MP5").isOwned);
		Assert.False(ProfileStgData.GetStgData(0).isLocked);
		Assert.True(ProfileStgData.GetStgData(1).isLocked);
		Assert.Equal("M629", Profile.Gun1Name);
		// 153 is also the M629's score with all six parts at level 0, as GetScore shows below.
		Assert.Equal(153, Profile.Gun1Power);
	}

	[Fact]
	public void ValuesWrittenThroughUpdateComeBackAfterRestart()
	{
		// Compared as offsets from the loaded balances, since UpdateCash and UpdateGold add to
		// them.
		int cash = Profile.Cash + 1234, gold = Profile.Gold + 56;
		Profile.UpdateCash(1234);
		Profile.UpdateGold(56);
		Profile.Exp = 789;
		Profile.Energy = 5;
		Profile.userName = "玩家一号";
		Profile.Language = "English";
		Profile.runCount = 3;
		DateTime energyTime = new DateTime(2026, 1, 2, 3, 4, 5);
		Profile.lastUpdateEnergyTime = energyTime;
		// Each group of changes is followed by the Update call for its section. The test proves
		// only that the pair survives a restart.
		Profile.UpdateBase();
		Profile.Gun2Name = "MP5";
		Profile.Item1Name = "grenade";
		Profile.UpdateEqiupment();
		ProfileGunData gun = ProfileGunData.GetGunData("MP5");
		gun.isOwned = true;
		gun.levels[2] = 4;
		// The upgrade start time is kept as text per part slot and read back as a DateTime by
		// UpgradeStartTime.
		gun.upgradeStartTimeStrs[2] = energyTime.ToString();
		gun.textureState = 5;
		Profile.UpdateGun("MP5");
		ProfileItemConfigs.GetItemData("bloodbox").countSafe.Value = 7;
		Profile.UpdateItem("bloodbox");
		ProfileStgData stg = ProfileStgData.GetStgData(1);
		stg.isLocked = false;
		stg.mainMissionIndex = 2;
		ProfileStgData.currentBlock = 1;
		Profile.UpdateStg(1);
		Profile.killCount.Value = 99;
		Profile.UpdateAchievement();
		Profile.achivRewardState[3, 10] = 1;
		Profile.UpdateAchivState(3, 10);
		Profile.sensitive = 0.5f;
		Profile.musicEnable = false;
		Profile.UpdateSettings();
		ProfileStgData.missionBossChecked = true;
		Profile.UpdateTips();
		Profile.dailyCasinoCount = 4;
		Profile.dailyRewardState[8] = 1;
		Profile.UpdateDailyTask();
		Profile.STutorial_Sniper = true;
		Profile.UpdateSTutorial();

		world.Boot();

		Assert.Equal(cash, Profile.Cash);
		Assert.Equal(gold, Profile.Gold);
		Assert.Equal(789, Profile.Exp);
		Assert.Equal(5, Profile.Energy);
		Assert.Equal("玩家一号", Profile.userName);
		Assert.Equal("English", Profile.Language);
		Assert.Equal(3, Profile.runCount);
		Assert.Equal(energyTime, Profile.lastUpdateEnergyTime);
		Assert.Equal("MP5", Profile.Gun2Name);
		Assert.Equal("grenade", Profile.Item1Name);
		gun = ProfileGunData.GetGunData("MP5");
		Assert.True(gun.isOwned);
		Assert.Equal(4, gun.levels[2]);
		Assert.Equal(energyTime, gun.UpgradeStartTime(2));
		// Slot 1 never got a start time, so it is not upgrading.
		Assert.False(gun.IsUpgrading(1));
		Assert.Equal(5, gun.textureState);
		Assert.Equal(7, ProfileItemConfigs.GetItemData("bloodbox").countSafe.Value);
		Assert.False(ProfileStgData.GetStgData(1).isLocked);
		Assert.Equal(2, ProfileStgData.GetStgData(1).mainMissionIndex);
		// The map data loads when the profile first asks for it: the newest mission is picked.
		Assert.Equal(2, ProfileStgData.GetStgData(1).selectedMainMissionIndex);
		Assert.Equal(1, ProfileStgData.currentBlock);
		Assert.Equal(99, Profile.killCount.Value);
		Assert.Equal(1, Profile.achivRewardState[3, 10]);
		Assert.Equal(0.5f, Profile.sensitive);
		Assert.False(Profile.musicEnable);
		Assert.True(ProfileStgData.missionBossChecked);
		Assert.Equal(4, Profile.dailyCasinoCount);
		Assert.Equal(1, Profile.dailyRewardState[8]);
		Assert.True(Profile.STutorial_Sniper);
	}

	[Fact]
	public void CheckAppDataFlagsEachBalanceAndPurchaseAboveItsLimit()
	{
		ProfileItemData boxgold = ProfileItemConfigs.GetItemData("boxgold");
		PurchaseTimesData bought = PurchaseTimesData.INSTANCE();
		// atLimit and above pair up by index. Each limit is allowed, and one unit more trips the
		// check; for the total price, half a unit more does.
		Action[] atLimit = { () => Profile.Gold = 20000000, () => Profile.Cash = 900000000, () => boxgold.countSafe.Value = 1000,
			() => bought.goldItem4 = 7, () => bought.totalPrice = 1100 };
		Action[] above = { () => Profile.Gold = 20000001, () => Profile.Cash = 900000001, () => boxgold.countSafe.Value = 1001,
			() => bought.goldItem4 = 8, () => bought.totalPrice = 1100.5 };
		for (int i = 0; i < atLimit.Length; i++)
		{
			// Every balance is zeroed before each pair, so only the value under test can trip the
			// check.
			Profile.Gold = Profile.Cash = boxgold.countSafe.Value = bought.goldItem4 = 0;
			bought.totalPrice = 0;
			Profile.isCountBack = false;
			atLimit[i]();
			Profile.CheckAppData(false);
			Assert.False(Profile.isCountBack);
			above[i]();
			Assert.False(Profile.CheckAppData(false));
			Assert.True(Profile.isCountBack);
			// Tripping the check always starts the countdown at 20.
			Assert.Equal(20, Profile.CountBackCount);
		}
		bought.goldItem4 = 0;
		bought.totalPrice = 0;
		// The flag is still set after the restart, so it was saved.
		world.Boot();
		Assert.True(Profile.isCountBack);
	}

	[Fact]
	public void CheckAppDataWipesTheProfileAfterTwentySuccessfulGames()
	{
		Profile.Gold = 20000001;
		Assert.False(Profile.CheckAppData(false));
		// The first call flags the profile at 20. Each call with true counts down one, so after 19
		// calls the count is 1, which survives Boot.
		for (int i = 0; i < 19; i++)
			Assert.False(Profile.CheckAppData(true));
		world.Boot();
		Assert.Equal(1, Profile.CountBackCount);
		string id = Profile.userID;

		// The twentieth call wipes the profile and returns true. One key holds a SimpleDecode-able
		// JSON copy carrying the old userID, a second key exists, and a key stored under its
		// SimpleEncode form is gone.
		Assert.True(Profile.CheckAppData(true));
		string backup = CEncryptTool.SimpleDecode(PlayerPrefs.GetString("4bffb61175f674f5"));
		Assert.Equal(id, (string)LitJson.JsonMapper.ToObject(backup)["userID"]);
		Assert.True(PlayerPrefs.HasKey("YnrMl1H0DP7znvXGMGrKtlOlzZQX4bPq"));
		Assert.False(PlayerPrefs.HasKey(CEncryptTool.SimpleEncode("tBGjIPfVxieNwpuToDFEm3vsBgG7kgmj")));
	}

	[Fact]
	public void GunStatsAndPricesFollowPartLevels()
	{
		GunLevels m4 = GunDataResources.GetGun("M4A1");
		// All six parts at level 0 give the base stats.
		GunAccessory base0 = m4.GetTotalAccessory(new int[6]);
		// Each stat grows by the part's level times its level-1 gain. For example, zoom at level 4
		// adds 4 * gains[3]. Part 5 at level 0 leaves reload time at base.
		int[] levels = { 1, 2, 3, 4, 5, 0 };
		GunAccessory total = m4.GetTotalAccessory(levels);
		float[] gains = { m4.GetFromMenu(1, 0).dmg.Value, m4.GetFromMenu(1, 1).frate, m4.GetFromMenu(1, 2).stable,
			m4.GetFromMenu(1, 3).zoom, m4.GetFromMenu(1, 4).clipVolume, m4.GetFromMenu(1, 5).reloadTime };
		Assert.Equal(base0.dmg.Value + gains[0], total.dmg.Value, 3);
		Assert.Equal(base0.frate + 2 * gains[1], total.frate, 3);
		Assert.Equal(base0.stable + 3 * gains[2], total.stable, 3);
		Assert.Equal(base0.zoom + 4 * gains[3], total.zoom, 3);
		Assert.Equal(base0.clipVolume + 5 * gains[4], total.clipVolume, 3);
		Assert.Equal(base0.reloadTime, total.reloadTime, 3);
		// Part levels leave the upgrade gold at the gun's original value.
		Assert.Equal(m4.origianlData.upgradeGold.Value, total.upgradeGold.Value);
		Assert.True(m4.origianlData.upgradeCash.Value > 0 && m4.origianlData.upgradeGold.Value > 0);

		// Level 3's zoom equals the level-1 gain, so each level adds the same step, while price
		// and time rise.
		GunAccessory lv2 = m4.GetFromMenu(2, 3), lv3 = m4.GetFromMenu(3, 3);
		Assert.Equal(gains[3], lv3.zoom);
		Assert.True(lv3.upgradeCash.Value > lv2.upgradeCash.Value && lv3.upgradeTime > lv2.upgradeTime);
		Assert.Equal(0f, m4.GetFromMenu(1, 0).upgradeTime);

		// The score is the rounded product of total damage and fire rate.
		Assert.Equal(Mathf.RoundToInt(total.dmg.Value * total.frate), ProfileGunData.GetScore("M4A1", levels));
		Assert.Equal(153, ProfileGunData.GetScore("M629", new int[6]));
		// An empty name scores 0, and a gun missing from the table gives null.
		Assert.Equal(0, ProfileGunData.GetScore(string.Empty));
		Assert.Null(GunDataResources.GetGun("UMP45"));
	}

	[Fact]
	public void ArsenalListsFestivalItemsOnlyWhileOwned()
	{
		// false lists every item. true hides festival items unless one is owned.
		string[] all = ProfileItemConfigs.GetItemNameArray(false);
		string[] shown = ProfileItemConfigs.GetItemNameArray(true);
		Assert.DoesNotContain("socks", shown);
		// GetItemIndex counts in the shown list, while an item's index counts in the full list.
		Assert.Equal(Array.IndexOf(shown, "boxgold"), ProfileItemConfigs.GetItemIndex("boxgold"));
		ProfileItemData socks = ProfileItemConfigs.GetItemData("socks");
		Assert.Equal(Array.IndexOf(all, "socks"), socks.index);
		// Owning one socks puts it in the list; hongbao, at zero, stays hidden.
		socks.countSafe.Value = 1;
		Assert.Contains("socks", ProfileItemConfigs.GetItemNameArray(true));
		Assert.DoesNotContain("hongbao", ProfileItemConfigs.GetItemNameArray(true));
		Assert.Equal(0, socks.costInt.Value);
		Assert.True(ProfileItemConfigs.GetItemData("energypackb").costInt.Value > ProfileItemConfigs.GetItemData("energypacks").costInt.Value);
		Assert.Equal(3, ProfileItemConfigs.GetItemData("boxsilver").dailyBuyCount);
	}

	[Fact]
	public void WordsFollowIdAndLanguage()
	{
		// GetWord needs the table loaded first.
		WordResources.Load();
		Assert.Equal("手雷", WordResources.GetWord("grenade", "Chinese"));
		Assert.Equal("Grenade", WordResources.GetWord("grenade", "English"));
		// An unknown id, or an unknown language, gives back the id itself.
		Assert.Equal("no-such-word", WordResources.GetWord("no-such-word", "English"));
		Assert.Equal("grenade", WordResources.GetWord("grenade", "French"));
		// A gun's Chinese name is the word for its upper-case id.
		Assert.Equal(WordResources.GetWord("GHOST", "Chinese"), ProfileGunData.GetGunChineseName("Ghost"));
		Assert.Equal(1, ProfileLanguageConfigs.GetIndex("English"));
	}

	[Fact]
	public void StageSelectionIsClampedToTheMapsMissions()
	{
		StgDataMapResource.LoadAll();
		int mainCount = StgDataMapResource.INSTANCE().MissionLength(0, CMissionName.MainLine);
		// Map 1 has no sniper missions.
		Assert.Equal(0, StgDataMapResource.INSTANCE().MissionLength(1, CMissionName.Sniper));
		ProfileStgData stg = new ProfileStgData();
		// An index 4 past the map's N main missions selects mission N - 1, and the money index of
		// 9 is kept within the map's own count.
		stg.mainMissionIndex = mainCount + 4;
		stg.moneyEasyMissionIndex = 9;
		ProfileStgData.SetStgData(0, stg);
		Assert.Equal(mainCount - 1, stg.selectedMainMissionIndex);
		Assert.InRange(stg.selectedMoneyEasyMissionIndex, 0, StgDataMapResource.INSTANCE().MissionLength(0, CMissionName.MoneyEasy) - 1);
	}
}
