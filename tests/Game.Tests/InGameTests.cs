using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// J26: a mission loads through the loader scene, as the menu's overlay and the splash start it, and its screens run.
public class InGameTests : IDisposable
{
	readonly GameWorld world = new GameWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	// The mission as GameSplash sets up the tutorial's, then the loader scene that MenuOverlay loads.
	HeroController LoadMission(bool tutorial, string item1, string item2)
	{
		Scenes.Build("first");
		UnityEngine.Object.Destroy(GameObject.Find("GameSplash"));
		Constants.isTutorial = tutorial;
		GameStgLoader.missionName = CMissionName.MainLine;
		StgDataConfigure config = new StgDataConfigure();
		config.configureName = "siege_00_00";
		GameStgLoader.stgConfig = config;
		GameStgLoader.baseReward.Value = 3000;
		GameWeaponController.gun1Name = "M629";
		// The tutorial's shots are ten times as strong.
		GameWeaponController.dmgReduce = tutorial ? 0.1f : 1f;
		GameMenuController.item1Name = item1;
		GameMenuController.item2Name = item2;
		Application.LoadLevel("_gameLoader");
		Assert.True(GameWorld.Wait(() => HeroController.INSTANCE != null && HeroController.INSTANCE.isLoaded && GameObject.Find("GameStgLoader") == null));
		Engine.Step();
		return HeroController.INSTANCE;
	}

	static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	// A drag on the touch pad that turns the view onto the point: 0.1 degree a pixel at sensitivity 1.
	internal static void Aim(Vector3 point)
	{
		Transform view = GameCameraController.INSTANCE.mainCameraTrans;
		Vector3 d = point - view.position;
		double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
		double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
		Vector3 now = view.localEulerAngles;
		double turn = ((yaw - now.y) % 360 + 540) % 360 - 180;
		double tilt = pitch - (now.x > 180 ? now.x - 360 : now.x);
		GameObject.Find("GameMenu/touchPad").SendMessage("OnDrag", new Vector2((float)(turn / 0.1 / Profile.sensitive), (float)(-tilt / 0.1 / Profile.sensitive)));
	}

	// The view kept on the head of the first zombie, the fire button held while there is one, until done.
	internal static bool Fight(Func<bool> done, int frames)
	{
		GameObject fire = GameObject.Find("GameMenu/fireButton");
		bool ok = Engine.StepUntil(delegate
		{
			bool any = StgZombieBornDealer.zombies.Count > 0;
			if (any)
				Aim(StgZombieBornDealer.zombies[0].transform.FindChild("head").position);
			fire.SendMessage("OnPress", any);
			return done();
		}, frames);
		fire.SendMessage("OnPress", false);
		return ok;
	}

	// One shot at the point.
	internal static void Shoot(Vector3 point)
	{
		Aim(point);
		GameObject.Find("GameMenu/fireButton").SendMessage("OnPress", true);
		Engine.Step();
		GameObject.Find("GameMenu/fireButton").SendMessage("OnPress", false);
	}

	[Fact]
	public void MissionLoadsWithGunReadoutAndEndsWithTheRewardShown()
	{
		HeroController hero = LoadMission(false, string.Empty, string.Empty);
		Assert.Null(GameObject.Find("GameMenu/tutorial"));

		Assert.Equal("M629", hero.weaponController.nowWeapon.weaponName);
		Assert.Equal("6/18", Label("GameMenu/topbarGun/bulletCountLabel"));
		Assert.Equal("M629左轮", Label("GameMenu/topbarGun/gunName"));
		hero.weaponController.AddAmmoBox();
		Engine.Step();
		Assert.Equal("999/999", Label("GameMenu/topbarGun/bulletCountLabel"));

		int cash = Profile.Cash;
		hero.MissionCompleted();
		hero.MissionCompleted();
		Assert.Equal(cash + 3000, Profile.Cash);
		Engine.Step(100);
		Assert.Equal("3000g0c", GameMenu.INSTANCE.sniperSucceed.totalCountTweener.cachedLabel.text);
		Assert.False(GameMenu.INSTANCE.gameController.canControl);
	}

	// Held, the fire button fires the gun in hand at its rate; an empty clip reloads from the rest, and with nothing left
	// the gun stops. The change button takes the other gun.
	[Fact]
	public void GunFiresAtItsRateReloadsFromTheRestAndStopsEmpty()
	{
		GameWeaponController.gun2Name = "DE";
		HeroController hero = LoadMission(false, string.Empty, string.Empty);
		GameObject fire = GameObject.Find("GameMenu/fireButton");
		fire.SendMessage("OnPress", true);
		Engine.Step();
		Assert.Equal("5/18", Label("GameMenu/topbarGun/bulletCountLabel"));
		// 1.7 shots a second: the clip is empty in 3 s, and reloads for 2.5 s.
		Engine.Step(30 * 3);
		Assert.Equal("0/18", Label("GameMenu/topbarGun/bulletCountLabel"));
		Engine.Step(30 * 2);
		Assert.Equal("0/18", Label("GameMenu/topbarGun/bulletCountLabel"));
		Assert.True(Engine.StepUntil(() => Label("GameMenu/topbarGun/bulletCountLabel") == "5/12", 30));
		Assert.True(Engine.StepUntil(() => Label("GameMenu/topbarGun/bulletCountLabel") == "0/0", 30 * 30));
		Engine.Step(30 * 5);
		Assert.Equal("0/0", Label("GameMenu/topbarGun/bulletCountLabel"));

		GameObject.Find("GameMenu/changeButton").SendMessage("OnPress", true);
		Engine.Step();
		Assert.Equal("DE", hero.weaponController.nowWeapon.weaponName);
		Assert.Equal("6/21", Label("GameMenu/topbarGun/bulletCountLabel"));
	}

	// A shot takes the gun's damage over its slot's divisor (1.7 below the mission's power), doubled by the AP bullets, and
	// wakes a sleeping zombie. A kill by a shot on the head is a headshot (with a pistol, a pistol headshot too), three kills
	// in quick succession a treble kill, ten a ten-kill streak: the achievements show them after a restart.
	[Fact]
	public void ShotsHurtByTheGunsDivisorsAndKillsCountHeadshotsAndStreaks()
	{
		GameWeaponController.gun1Reduce = 1.7f;
		HeroController hero = LoadMission(false, string.Empty, string.Empty);
		ZombieAbs[] zombies = new ZombieAbs[3];
		for (int i = 0; i < zombies.Length; i++)
			zombies[i] = ZombieTests.Spawn(0, 0, new Vector3(3 * i - 3, 0, 20));
		Engine.Step();
		Shoot(zombies[0].transform.FindChild("body").position);
		Assert.Equal(100f - 90f / 1.7f, zombies[0].hp, 2);
		Engine.Step();
		Assert.Equal(ZombieAbs.STATE_MOVE, zombies[0].state);

		hero.weaponController.DoubleDmgClick();
		Engine.Step(20);
		Shoot(zombies[1].transform.FindChild("body").position);
		Assert.True(zombies[1].hp <= 0);
		Assert.True(Fight(() => Array.TrueForAll(zombies, z => z.isDead), 30 * 5));
		Assert.Equal(3, Profile.killCount.Value);
		Assert.Equal(2, Profile.headshotCount.Value);
		Assert.Equal(2, Profile.pistolHeadshotCount.Value);
		Assert.Equal(1, Profile.trebleKillCount.Value);
		// A streak of six quick kills is no ten-kill streak; one of ten is.
		Engine.Step(30 * 3);
		for (int i = 1; i <= 10; i++)
		{
			ZombieTests.Spawn(0, 0, new Vector3(0, 0, 20)).hp = 0;
			Engine.Step(2);
			Assert.Equal(i < 10 ? 0 : 1, Profile.mercilessKillCount.Value);
		}

		hero.Hit(150f, false);
		world.Restart();
		ArsenalTests.OpenMenu(world);
		Menu.INSTANCE.mMain.SendMessage("TrophiesClick");
		Engine.Step(10);
		MenuAchivementItem[] rows = Menu.INSTANCE.mAchivement.items;
		Assert.Equal(2f / 50, rows[1].percent, 3);
		Assert.Equal(2f / 10, rows[2].percent, 3);
		Assert.Equal(1f, rows[4].percent, 3);
		Assert.Equal(2f / 20, rows[8].percent, 3);
	}

	[Fact]
	public void ItemButtonsShareOneCooldown()
	{
		HeroController hero = LoadMission(false, "bloodbox", "grenade");
		ProfileItemConfigs.GetItemData("bloodbox").countSafe.Value = 2;
		ProfileItemConfigs.GetItemData("grenade").countSafe.Value = 1;
		GameObject item1 = GameObject.Find("GameMenu/gameController/item1View");
		GameObject item2 = GameObject.Find("GameMenu/gameController/item2View");

		hero.hp = 80;
		item1.SendMessage("OnClick");
		Assert.Equal(100, hero.hp);
		Assert.Equal(1, ProfileItemConfigs.GetItemData("bloodbox").countSafe.Value);
		Assert.Equal("1", Label("GameMenu/gameController/item1View/numLabel"));

		item2.SendMessage("OnClick");
		Assert.Equal(1, ProfileItemConfigs.GetItemData("grenade").countSafe.Value);
		Engine.Step(160);
		item2.SendMessage("OnClick");
		Assert.Equal(0, ProfileItemConfigs.GetItemData("grenade").countSafe.Value);
	}

	[Fact]
	public void TurnButtonShowsOnlyForZombiesAtLeastEightyDegreesOff()
	{
		LoadMission(false, "grenade", string.Empty);
		ProfileItemConfigs.GetItemData("grenade").countSafe.Value = 1;
		GameObject turn = GameObject.Find("GameMenu/enemyDirection").GetComponent<GameMenuEnemyDirection>().turnButtonObj;
		ZombieAbs zombie = new GameObject("zombie").AddComponent<ZombieWalkerSlow>();
		zombie.hp = 100;
		StgZombieBornDealer.zombies.Clear();
		StgZombieBornDealer.zombies.Add(zombie);
		Transform cam = GameCameraController.INSTANCE.mainCameraTrans;

		// A drag turns the view by the settings' sensitivity, 30 degrees up or down at most.
		GameObject pad = GameObject.Find("GameMenu/touchPad");
		pad.SendMessage("OnDrag", new Vector2(100, 0));
		Assert.Equal(10f, cam.localEulerAngles.y, 2);
		Profile.sensitive = 0.5f;
		pad.SendMessage("OnDrag", new Vector2(-100, 1000));
		Assert.Equal(5f, cam.localEulerAngles.y, 2);
		Assert.Equal(330f, cam.localEulerAngles.x, 2);
		pad.SendMessage("OnDrag", new Vector2(0, -600));
		Assert.Equal(0f, cam.localEulerAngles.x, 2);

		// 70 degrees off on the left: an arrow, but no quick turn.
		zombie.transform.position = cam.position + Quaternion.AngleAxis(-70, Vector3.up) * cam.forward * 10;
		Engine.Step();
		Assert.False(turn.activeSelf);

		zombie.transform.position = cam.position + Quaternion.AngleAxis(-100, Vector3.up) * cam.forward * 10;
		Engine.Step(30);
		Assert.True(turn.activeSelf);

		float yaw = cam.localEulerAngles.y;
		GameObject.Find("GameMenu/enemyDirection").SendMessage("TurnClick");
		Engine.Step(30);
		Assert.NotEqual(yaw, cam.localEulerAngles.y);
		// The guns look the new way: a grenade thrown now lands by the zombie.
		GameObject.Find("GameMenu/gameController/item1View").SendMessage("OnClick");
		Engine.Step(60);
		Assert.True(zombie.hp <= 0);
	}

	[Fact]
	public void TutorialPressesWalkTheStepsAndEndTheTutorialForGood()
	{
		LoadMission(true, string.Empty, string.Empty);
		Constants.tutorialStep = 0;
		Tutorial tutorial = GameObject.Find("GameMenu/tutorial").GetComponent<Tutorial>();
		tutorial.Refresh();
		GameObject step0 = tutorial.steps[0];
		GameObject step1 = tutorial.steps[1];
		Assert.True(step0.activeSelf);

		// A step presses the fire button while it shows: two shots of the M629's six.
		step0.SendMessage("OnPress", true);
		Engine.Step(40);
		Assert.Equal("4/18", Label("GameMenu/topbarGun/bulletCountLabel"));
		Assert.False(step0.activeSelf);
		Assert.True(step1.activeSelf);
		Assert.Equal(1, Constants.tutorialStep);

		step1.SendMessage("OnPress", true);
		Engine.Step(40);
		Assert.False(Constants.isTutorial);
		Assert.False(CEncryptTool.GetBool("4bffx61175f674f5", true));

		// Its zombies shot as they come, the tutorial is won; its continue reaches the menu, on the next main mission.
		Assert.True(Fight(() => GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf, 30 * 40));
		Engine.Step(100);
		GameMenu.INSTANCE.sniperSucceed.SendMessage("ContinueClick");
		Assert.True(GameWorld.Wait(() => Menu.INSTANCE != null && GameObject.Find("MenuLoader") == null));
		Engine.Step(30);
		Assert.True(Menu.INSTANCE.mMission.gameObject.activeSelf);
		Assert.Equal(1, ProfileStgData.GetStgData(0).selectedMainMissionIndex);
	}

	// J31: the mission camera fits its field of view to the screen and counts the frames of each second of real time; the
	// screen's flashes span the screen and the gun bar scales with its aspect.
	[Fact]
	public void MissionFitsItsCameraAndBarsToTheScreenAndCountsFrames()
	{
		LoadMission(false, string.Empty, string.Empty);
		Camera camera = GameCameraController.INSTANCE.sceneCamera;
		Transform flashes = GameObject.Find("GameMenu/screenEffect").transform;
		Transform gunBar = GameObject.Find("GameMenu/topbarGun").transform;
		Assert.Equal(60f, camera.fieldOfView, 3);
		Assert.Equal(11.378f, flashes.localScale.x, 3);
		Assert.Equal(6.4f, flashes.localScale.y, 3);

		// On a 4:3 screen (0.75 of 16:9).
		Screen.SetResolution(1024, 768, true);
		Engine.Step();
		Assert.Equal(44.05f, camera.fieldOfView, 2);
		Assert.Equal(8.533f, flashes.localScale.x, 3);
		Assert.Equal(0.75f, gunBar.localScale.x, 3);

		// Whenever the last second ended, the next whole one holds four frames of 0.3 s, the game's time scale aside.
		Time.timeScale = 0f;
		Engine.Step(8, 0.3f);
		FieldInfo fps = typeof(CameraFPS).GetField("fps", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(4, fps.GetValue(camera.GetComponent<CameraFPS>()));
	}
}
