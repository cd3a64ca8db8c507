/*
 * Drives the game's start through the first scene against a local server host. StartToGate runs
 * the splash until its gate child shows, and the tests then check the download progress, the
 * gate's code exchange, the server's switches and contact data, the notices and their countdowns,
 * the month-card record and bundle downloads on request. Each test builds its own GameWorld and
 * disposes it afterwards. Several tests copy the server's data into a folder, overwrite one reply
 * file, start a host on that copy and delete the folder at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The start from the splash (J1), the server's switches (J3), notices (J4), asset bundles (J5).
public class StartTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new class instance for every fact, so each test gets its own world; tests
	/// dispose, clear or replace its server.
	/// </summary>
	readonly GameWorld world = new GameWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	/// <summary>
	/// Builds the first scene, then waits until the splash's child (the gate) becomes active,
	/// adding the info label's text to the caller's list on every poll. If the wait fails, the
	/// message joins the distinct texts with '|'. The list keeps order and duplicates, so its last
	/// entry is the last text seen before the gate opened.
	/// </summary>
	GameSplash StartToGate(List<string> labels)
	{
		Scenes.Build("first");
		GameObject splash = GameObject.Find("GameSplash");
		UILabel info = splash.GetComponent<GameSplashResource>().infoLabel;
		GameSplash gameSplash = splash.GetComponent<GameSplash>();
		Assert.True(GameWorld.Wait(() => { labels.Add(info.text); return gameSplash.child.activeSelf; }), string.Join("|", new HashSet<string>(labels)));
		return gameSplash;
	}

	[Fact]
	public void FirstSceneDownloadsTheBasicBundlesLoadsAndStopsAtTheGate()
	{
		List<string> labels = new List<string>();
		GameSplash splash = StartToGate(labels);

		// Adds up the basic bundle sizes. The progress label must end with '/' followed by that
		// total divided by 1024, to two decimals, and 'M'. For example, a total of 3072 gives
		// '/3.00M'.
		int size = 0;
		foreach (int s in Constants.basicBundleSize)
			size += s;
		Assert.Contains(labels, t => t != null && t.StartsWith("下载中:") && t.EndsWith("/" + (size / 1024f).ToString("#0.00M")));
		Assert.Equal("下载完成，开始加载", labels[labels.Count - 1]);
		foreach (string bundle in Constants.basicBundle)
			Assert.True(AssetBundleLoader.IsCached(bundle));
		Assert.True(ResourcesAdv.isLoad);
		Assert.False(string.IsNullOrEmpty(Profile.userID));

		// Sixty more frames without a code leave the splash at the gate, with neither the menu
		// loader nor the game loader activated.
		Engine.Step(60);
		Assert.True(splash.child.activeSelf);
		Assert.False(splash.menuLoader.gameObject.activeSelf);
		Assert.False(splash.gameLoader.gameObject.activeSelf);
	}

	[Fact]
	public void TheGateSendsACodeToTheServerWhichRefusesItAndCancelQuits()
	{
		GameSplash splash = StartToGate(new List<string>());
		GameSplashBonjour gate = splash.child.GetComponent<GameSplashBonjour>();

		using (ConsoleLog log = new ConsoleLog())
		{
			// OK with nothing typed only raises the toast asking for a code, logged as the
			// ToastUtil.Show call with its arguments.
			gate.SendMessage("OKClick");
			Assert.Contains("ToastUtil.Show(UnityEngine.AndroidJavaObject, 请输入激活码, 1)", log.Text);
		}

		// The code sent is the one shown: without the characters above code 128.
		gate.SendMessage("ShowDialog");
		Engine.Type("ZF3D-2026测试X");
		Engine.Step(2);
		Assert.Equal("ZF3D-2026X", gate.codeLabel.text);
		using (ConsoleLog log = new ConsoleLog())
		{
			gate.SendMessage("OKClick");
			Assert.True(GameWorld.Wait(() => log.Text.Contains("兑换码无效")));
		}
		Assert.True(gate.gameObject.activeSelf);
		// The host is disposed before its Log is read, then cleared from the world. The request
		// must carry k=gift and a para that starts with the shown code followed by '_'.
		world.server.Dispose();
		Assert.Contains("k=gift&para=ZF3D-2026X_", world.server.Log);
		world.server = null;
		Assert.False(splash.menuLoader.gameObject.activeSelf);

		// Cancel at the gate quits instead of going on to the menu.
		gate.SendMessage("CancelClick");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NoticeControllerTakesTheServerTimeSwitchesContactsAndDiscounts()
	{
		Scenes.Build("first");
		// With the splash deactivated, the test only waits for the web text and the notice data to
		// load.
		GameObject.Find("GameSplash").SetActive(false);
		Assert.True(GameWorld.Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded));
		Engine.Step(10);

		// The application time must lie within 60 seconds of UTC+8.
		Assert.InRange((NoticeDatas.ApplicationNowTime - DateTime.UtcNow.AddHours(8)).TotalSeconds, -60, 60);
		Assert.False(CurrencyDatas.GetGemByIndex(CurrencyData.GEM_2).isForceHide);
		Assert.NotNull(CurrencyDatas.GetAvailGemByIndex(CurrencyData.GEM_2));
		Assert.False(PackageDatas.GetDataByIndex(PackageDatas.YijiaoIndex).isForceHide);
		Assert.True(Profile.isAddQQsShow);
		Assert.Equal("zf3qqs", Profile.qqsKey);
		Assert.True(Profile.isPackageAutoShow);
		Assert.False(Profile.isRiverCrab);
		Assert.Equal(0, PackageDatas.GetDataByIndex(PackageDatas.BaoXiangIndex).DayBuyCount);
		Assert.True(MenuSetttings.isShowGiftCode);
		Assert.Equal(0.25f, MenuShop.discountData.GetPropsDiscount("grenade"));
		Assert.Equal("800000000", NoticeDatas.contactData.QQ);

		// Offline, the contact data saved from the last answer is kept.
		world.server.Dispose();
		world.server = null;
		world.Boot();
		Assert.Equal("800000000", NoticeDatas.contactData.QQ);

		// A time reply that is not a number counts as none: the other loads still run and the time request ends.
		string data = GameServerHost.CopyData();
		// CopyData gives a writable copy of the server's files. Writing 'busy' into time.txt makes
		// the time reply non-numeric, and isOnload turning false shows that the time request still
		// ended.
		File.WriteAllText(Path.Combine(data, "time.txt"), "busy");
		world.server = new GameServerHost(data);
		world.Boot();
		GameObject.Find("GameSplash").SetActive(false);
		Assert.True(GameWorld.Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded && !NoticeDatas.isOnload));
		Directory.Delete(data, true);
	}

	[Fact]
	public void NoticesAreFetchedCachedShownWithImagesAndEventsCountDown()
	{
		Menu menu = world.BuildMenu();
		// The ids must arrive in the order 1, 3, 4, 2, 5, and the first notice's image must
		// already be loaded.
		Assert.Equal(new[] { 1, 3, 4, 2, 5 }, NoticeDatas.dataList.ConvertAll(d => d.id).ToArray());
		Assert.NotNull(NoticeDatas.GetTexture(NoticeDatas.dataList[0].noticeImage));

		int secondsLeft = -1;
		// The tick counter keyed "3" is notice 3's countdown, and its TickAction's first argument
		// is recorded as the seconds left.
		TickCounter.map["3"].TickAction += (t, s) => secondsLeft = t;
		Engine.Step(40);
		long end = long.Parse(((NoticeData_Steps)NoticeDatas.msgObjectDict[3]).EndTime);
		// The lower bound is notice 3's end in ms minus now in ms, divided by 1000, less 5 s of
		// slack. For example, an end 100000 ms after now requires at least 95.
		Assert.InRange(secondsLeft, (end - NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime)) / 1000 - 5, int.MaxValue);

		Assert.True(NoticeDatas.HaveNewNotice);
		// Opening the notices clears HaveNewNotice. The complain button reuses the same MenuNotice
		// panel, with the contact title and the contact number.
		menu.mMain.SendMessage("ClickNotice");
		Engine.Step(10);
		MenuNotice notice = menu.mMenuNotice;
		Assert.True(notice.gameObject.activeSelf);
		Assert.Equal("游戏公告", notice.titleLabel.text);
		Assert.True(notice.noticeTexture.gameObject.activeSelf);
		Assert.False(NoticeDatas.HaveNewNotice);
		notice.CloseClick();
		menu.mMain.SendMessage("ClickComplain");
		Engine.Step(10);
		Assert.Equal("联系客服", notice.titleLabel.text);
		Assert.Contains("客服QQ：800000000", notice.contentLabel.text);

		// The same list again brings nothing new.
		NoticeController.INSTANCE.LoadNotices();
		Assert.True(GameWorld.Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded));
		Assert.False(NoticeDatas.HaveNewNotice);

		// The next start without the server shows the notices it cached.
		world.server.Dispose();
		world.server = null;
		// A boot with no server still loads all five cached notices and registers notice 4's
		// countdown again.
		world.Boot();
		GameWorld.Wait(() => NoticeDatas.isLoaded);
		Assert.Equal(5, NoticeDatas.dataList.Count);
		Assert.True(TickCounter.map.ContainsKey("4"));
	}

	[Fact]
	public void MonthCardClaimsFollowTheServersRecordOneADaySinceTheDayOfPurchase()
	{
		string data = GameServerHost.CopyData();
		long bought = NoticeDatas.GetApplicationMilliSecond(DateTime.UtcNow.AddHours(8).AddDays(-3));
		// The record says the card was bought three days ago in UTC+8, with totalCount 7 and
		// leastDayCount 5, so 7 - 5 = 2 days have been claimed.
		File.WriteAllText(Path.Combine(data, "recordmcard.txt"), "{\"boughtTime\":" + bought + ",\"totalCount\":7,\"leastDayCount\":5}");
		world.server.Dispose();
		world.server = new GameServerHost(data);
		Scenes.Build("first");
		GameObject.Find("GameSplash").SetActive(false);
		Assert.True(GameWorld.Wait(() => MonthCardController.INSTANCE.isLoaded && NoticeController.isWebTextLoaded));

		// Bought 3 days ago with 2 days claimed: today and yesterday are due.
		MonthCardController card = MonthCardController.INSTANCE;
		Assert.Equal(2, card.localData.recievedCount);
		Assert.Equal(2, card.canReceiveNumber);
		// A card that is still running cannot be bought again.
		Assert.False(card.CanBuyMonthCard());
		Directory.Delete(data, true);
	}

	[Fact]
	public void MissingBundlesAreDownloadedOnRequestWithRetryAndTheCacheClears()
	{
		Menu menu = world.BuildMenu();
		// The server is gone before the first download, so that attempt ends on the box's error
		// object.
		world.server.Dispose();
		MessageBoxDownloadAssets box = MessageBox.INSTANCE.mDownloadAssets;
		Assert.True(MessageBoxDownloadAssets.IsNeedDownload("AK47,MP5"));

		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_DOWNLOAD_ASSETS, 0, 0, 0, "AK47,MP5");
		Engine.Step(40);
		box.OKClick();
		Assert.True(GameWorld.Wait(() => box.errorObject.activeSelf));

		// A fresh host serves the bundles. OK retries, and the box closes once both bundles are
		// cached.
		world.server = new GameServerHost();
		box.OKClick();
		Assert.True(GameWorld.Wait(() => !MessageBox.INSTANCE.rootObj.activeSelf));
		Assert.False(MessageBoxDownloadAssets.IsNeedDownload("AK47,MP5"));

		menu.mSettings.Show();
		Engine.Step(10);
		// ClearClick asks for confirmation. OK on the message box then clears the cache, so AK47
		// needs downloading again.
		menu.mSettings.SendMessage("ClearClick");
		Engine.Step(40);
		MessageBox.INSTANCE.OKClick();
		Assert.True(MessageBoxDownloadAssets.IsNeedDownload("AK47"));
	}
}
