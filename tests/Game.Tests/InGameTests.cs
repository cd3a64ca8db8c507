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
		GameWeaponController.gun2Name = string.Empty;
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
		LoadMission(false, string.Empty, string.Empty);
		GameObject turn = GameObject.Find("GameMenu/enemyDirection").GetComponent<GameMenuEnemyDirection>().turnButtonObj;
		ZombieAbs zombie = new GameObject("zombie").AddComponent<ZombieWalkerSlow>();
		zombie.hp = 100;
		StgZombieBornDealer.zombies.Clear();
		StgZombieBornDealer.zombies.Add(zombie);
		Transform cam = GameCameraController.INSTANCE.mainCameraTrans;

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

		step0.SendMessage("OnPress", true);
		Engine.Step(40);
		Assert.False(step0.activeSelf);
		Assert.True(step1.activeSelf);
		Assert.Equal(1, Constants.tutorialStep);

		step1.SendMessage("OnPress", true);
		Engine.Step(40);
		Assert.False(Constants.isTutorial);
		Assert.False(CEncryptTool.GetBool("4bffx61175f674f5", true));

		// Its zombies shot as they come, the tutorial is won; its continue reaches the menu, on the next main mission.
		Assert.True(Engine.StepUntil(delegate
		{
			foreach (ZombieAbs z in StgZombieBornDealer.zombies.ToArray())
				z.Hit(1000f, Vector2.zero, Vector2.zero, 1f);
			return GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf;
		}, 30 * 40));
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
