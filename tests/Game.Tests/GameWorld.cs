using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// A start of the game as a new process has it: a clean world, the statics of the classes that keep state between scenes
// reset, a temporary PlayerPrefs file and bundle cache, and the server stand-in (GameServerHost) unless a test starts its own.
sealed class GameWorld : IDisposable
{
	static readonly Type[] stateful = {
		typeof(Profile), typeof(ProfileGunData), typeof(ProfileItemConfigs), typeof(ProfileStgData), typeof(CEncryptTool),
		typeof(ChinaConfigure), typeof(CurrencyDatas), typeof(NoticeDatas), typeof(NoticeController), typeof(PackageDatas),
		typeof(PurchaseTimesData), typeof(MoneyRecords), typeof(NoticeProgressDatas), typeof(SaleControl), typeof(IabController),
		typeof(ResourcesAdv), typeof(LocomotionResources), typeof(GameSplashResource), typeof(DailyRewardData), typeof(MenuShop),
		typeof(TickCounter), typeof(MenuSetttings), typeof(MenuDailyReward), typeof(Constants), typeof(StgDataMapResource),
		typeof(GameWeaponController)
	};

	public readonly string prefsPath = Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N") + ".json");
	readonly string cachePath = Path.Combine(Path.GetTempPath(), "game-cache-" + Guid.NewGuid().ToString("N"));
	public GameServerHost server;

	public GameWorld(bool withServer = true)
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
				DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, typeof(GameWorld).Module, true);
				ILGenerator il = cctor.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)cctor.CreateDelegate(typeof(Action)))();
			}
		}
		PlayerPrefs.path = prefsPath;
		Caching.path = cachePath;
	}

	// A restart into the first scene: its CEncryptTool, then ActivityMessage whose Awake runs Profile.LoadAll.
	public void Boot()
	{
		Restart();
		Scenes.Build("first");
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
		Assert.True(Wait(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded && MonthCardController.INSTANCE.isLoaded && LocomotionResources.isLoad),
			"web " + NoticeController.isWebTextLoaded + " notices " + NoticeDatas.isLoaded + " card " + MonthCardController.INSTANCE.isLoaded + " loco " + LocomotionResources.isLoad);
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
		// A download that outlives the test may still be writing its bundle here: then the folder stays behind.
		try {
			Directory.Delete(cachePath, true);
		} catch (IOException) {
		}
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
