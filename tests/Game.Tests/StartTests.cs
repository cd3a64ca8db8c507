using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// A start of the game as a new process has it: a clean world, the statics of the classes that keep state between scenes
// reset, a temporary PlayerPrefs file and bundle cache, and the server stand-in (GameServerHost).
sealed class StoreWorld : IDisposable
{
	static readonly Type[] stateful = {
		typeof(Profile), typeof(ProfileGunData), typeof(ProfileItemConfigs), typeof(ProfileStgData), typeof(CEncryptTool),
		typeof(ChinaConfigure), typeof(CurrencyDatas), typeof(NoticeDatas), typeof(NoticeController), typeof(PackageDatas),
		typeof(PurchaseTimesData), typeof(MoneyRecords), typeof(NoticeProgressDatas), typeof(SaleControl), typeof(IabController),
		typeof(ResourcesAdv), typeof(LocomotionResources), typeof(GameSplashResource), typeof(DailyRewardData), typeof(MenuShop),
		typeof(TickCounter), typeof(MenuSetttings), typeof(MenuDailyReward), typeof(Constants)
	};

	public readonly string prefsPath = Path.Combine(Path.GetTempPath(), "store-prefs-" + Guid.NewGuid().ToString("N") + ".json");
	readonly string cachePath = Path.Combine(Path.GetTempPath(), "store-cache-" + Guid.NewGuid().ToString("N"));
	public GameServerHost server;

	public StoreWorld(bool withServer = true)
	{
		Restart();
		if (withServer)
			server = new GameServerHost();
	}

	// A restart: the same PlayerPrefs file and cache, everything else as new.
	public void Restart()
	{
		Engine.Reset();
		foreach (Type t in stateful)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)
			{
				// ConstructorInfo.Invoke does not run a type initializer again: call it.
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(StoreWorld).Module, true);
				ILGenerator il = cctor.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)cctor.CreateDelegate(typeof(Action)))();
			}
		}
		PlayerPrefs.path = prefsPath;
		Caching.path = cachePath;
	}

	// The first scene's singletons (the profile loaded, the server's data asked for) and what the splash loads behind the
	// gate, then the menu scene.
	public Menu BuildMenu()
	{
		Scenes.Build("first");
		GameObject splash = GameObject.Find("GameSplash");
		splash.SetActive(false);
		UnityEngine.Object.Destroy(splash);
		LocomotionResources.LoadAll();
		Assert.True(Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded && MonthCardController.INSTANCE.isLoaded && LocomotionResources.isLoad));
		Constants.isTutorial = false;
		Scenes.Build("MenuScene");
		Engine.Step(10);
		return Menu.INSTANCE;
	}

	// Steps frames until done, the game's clock keeping up with the real one (the requests' timeouts are real time).
	public static bool Wait(Func<bool> done)
	{
		return Engine.StepUntil(done, 4000, 0.005f);
	}

	public void Dispose()
	{
		if (server != null)
			server.Dispose();
		Engine.Reset();
		File.Delete(prefsPath);
		if (Directory.Exists(cachePath))
			Directory.Delete(cachePath, true);
	}

}

// What the game writes to the console (Debug.Log, the device's log) while it is open.
sealed class ConsoleLog : IDisposable
{
	readonly TextWriter old = Console.Out;
	readonly StringWriter log = new StringWriter();

	public ConsoleLog()
	{
		Console.SetOut(log);
	}

	public string Text
	{
		get { return log.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(old);
	}
}

// Team STORE (issue 7): the start from the splash (J1), the server's switches (J3), notices (J4), asset bundles (J5).
public class StartTests : IDisposable
{
	readonly StoreWorld world = new StoreWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	GameSplash StartToGate(List<string> labels)
	{
		Scenes.Build("first");
		GameObject splash = GameObject.Find("GameSplash");
		UILabel info = splash.GetComponent<GameSplashResource>().infoLabel;
		GameSplash gameSplash = splash.GetComponent<GameSplash>();
		Assert.True(StoreWorld.Wait(() => { labels.Add(info.text); return gameSplash.child.activeSelf; }), string.Join("|", new HashSet<string>(labels)));
		return gameSplash;
	}

	[Fact]
	public void FirstSceneDownloadsTheBasicBundlesLoadsAndStopsAtTheGate()
	{
		List<string> labels = new List<string>();
		GameSplash splash = StartToGate(labels);

		int size = 0;
		foreach (int s in Constants.basicBundleSize)
			size += s;
		Assert.Contains(labels, t => t != null && t.StartsWith("下载中:") && t.EndsWith("/" + (size / 1024f).ToString("#0.00M")));
		Assert.Equal("下载完成，开始加载", labels[labels.Count - 1]);
		foreach (string bundle in Constants.basicBundle)
			Assert.True(AssetBundleLoader.IsCached(bundle));
		Assert.True(ResourcesAdv.isLoad);
		Assert.False(string.IsNullOrEmpty(Profile.userID));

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
			gate.SendMessage("OKClick");
			Assert.Contains("ToastUtil.Show(UnityEngine.AndroidJavaObject, 请输入激活码, 1)", log.Text);
		}

		gate.SendMessage("ShowDialog");
		Engine.Type("ZF3D-2026");
		Engine.Step(2);
		Assert.Equal("ZF3D-2026", gate.codeLabel.text);
		using (ConsoleLog log = new ConsoleLog())
		{
			gate.SendMessage("OKClick");
			Assert.True(StoreWorld.Wait(() => log.Text.Contains("兑换码无效")));
		}
		Assert.True(gate.gameObject.activeSelf);
		Assert.False(splash.menuLoader.gameObject.activeSelf);

		gate.SendMessage("CancelClick");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void NoticeControllerTakesTheServerTimeSwitchesContactsAndDiscounts()
	{
		Scenes.Build("first");
		GameObject.Find("GameSplash").SetActive(false);
		Assert.True(StoreWorld.Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded));
		Engine.Step(10);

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
		world.Restart();
		Scenes.Build("first");
		Assert.Equal("800000000", NoticeDatas.contactData.QQ);
	}

	[Fact]
	public void NoticesAreFetchedCachedShownWithImagesAndEventsCountDown()
	{
		Menu menu = world.BuildMenu();
		Assert.Equal(new[] { 1, 3, 4, 2, 5 }, NoticeDatas.dataList.ConvertAll(d => d.id).ToArray());
		Assert.NotNull(NoticeDatas.GetTexture(NoticeDatas.dataList[0].noticeImage));

		int secondsLeft = -1;
		TickCounter.map["3"].TickAction += (t, s) => secondsLeft = t;
		Engine.Step(40);
		long end = long.Parse(((NoticeData_Steps)NoticeDatas.msgObjectDict[3]).EndTime);
		Assert.InRange(secondsLeft, (end - NoticeDatas.GetApplicationMilliSecond(NoticeDatas.ApplicationNowTime)) / 1000 - 5, int.MaxValue);

		Assert.True(NoticeDatas.HaveNewNotice);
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
		Assert.True(StoreWorld.Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded));
		Assert.False(NoticeDatas.HaveNewNotice);

		// The next start without the server shows the notices it cached.
		world.server.Dispose();
		world.server = null;
		world.Restart();
		Scenes.Build("first");
		StoreWorld.Wait(() => NoticeDatas.isLoaded);
		Assert.Equal(5, NoticeDatas.dataList.Count);
		Assert.True(TickCounter.map.ContainsKey("4"));
	}

	[Fact]
	public void MonthCardClaimsFollowTheServersRecordOneADaySinceTheDayOfPurchase()
	{
		string data = GameServerHost.CopyData();
		long bought = NoticeDatas.GetApplicationMilliSecond(DateTime.UtcNow.AddHours(8).AddDays(-3));
		File.WriteAllText(Path.Combine(data, "recordmcard.txt"), "{\"boughtTime\":" + bought + ",\"totalCount\":7,\"leastDayCount\":5}");
		world.server.Dispose();
		world.server = new GameServerHost(data);
		Scenes.Build("first");
		GameObject.Find("GameSplash").SetActive(false);
		Assert.True(StoreWorld.Wait(() => MonthCardController.INSTANCE.isLoaded && NoticeController.isWebTextLoaded));

		// Bought 3 days ago with 2 days claimed: today and yesterday are due.
		MonthCardController card = MonthCardController.INSTANCE;
		Assert.Equal(2, card.localData.recievedCount);
		Assert.Equal(2, card.canReceiveNumber);
		Assert.False(card.CanBuyMonthCard());
		Directory.Delete(data, true);
	}

	[Fact]
	public void MissingBundlesAreDownloadedOnRequestWithRetryAndTheCacheClears()
	{
		Menu menu = world.BuildMenu();
		world.server.Dispose();
		MessageBoxDownloadAssets box = MessageBox.INSTANCE.mDownloadAssets;
		Assert.True(MessageBoxDownloadAssets.IsNeedDownload("AK47,MP5"));

		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_DOWNLOAD_ASSETS, 0, 0, 0, "AK47,MP5");
		Engine.Step(40);
		box.OKClick();
		Assert.True(StoreWorld.Wait(() => box.errorObject.activeSelf));

		world.server = new GameServerHost();
		box.OKClick();
		Assert.True(StoreWorld.Wait(() => !MessageBox.INSTANCE.rootObj.activeSelf));
		Assert.False(MessageBoxDownloadAssets.IsNeedDownload("AK47,MP5"));

		menu.mSettings.Show();
		Engine.Step(10);
		menu.mSettings.SendMessage("ClearClick");
		Engine.Step(40);
		MessageBox.INSTANCE.OKClick();
		Assert.True(MessageBoxDownloadAssets.IsNeedDownload("AK47"));
	}
}
