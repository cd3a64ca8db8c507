// Stand-in of the Unity scene files and of the prefabs that carry the game's components: their objects, components and inspector values built from code; the wiring stands for the references a scene or prefab file held.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// Builds the scene now: the scene's objects wake (Awake, OnEnable) in creation order once all are made and wired.
	public static void Build(string name)
	{
		List<Component> outer = Engine.Suspend();
		int first = Engine.objects.Count;
		try
		{
			switch (name)
			{
				case "first": First(); break;
				case "MenuScene": MenuScene(); break;
				case "_gameLoader": GameLoader(); break;
				case "Mission": Mission(); break;
				default: Debug.LogError("Level '" + name + "' couldn't be loaded"); break;
			}
			foreach (GameObject go in Engine.objects.GetRange(first, Engine.objects.Count - first))
				if (go.transform.parent == null)
					Wire(go);
		}
		finally
		{
			Engine.Resume(outer);
		}
	}

	static void First()
	{
		CEncryptTool enc = Root("CEncryptTool", typeof(CEncryptTool)).GetComponent<CEncryptTool>();
		enc.secretArray = new string[] { "abcdefghijklmnopqrstuvwxyzABCDEF" };
		enc.operationsArray = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 };
		enc.fillAmount = new string[] { "                                " };
		Root("ActivityMessage", typeof(ActivityMessage));
		Root("NoticeController", typeof(NoticeController));
		Root("MonthCardController", typeof(MonthCardController));
		Root("AtlasResources", typeof(AtlasResources)).GetComponent<AtlasResources>().atlasList = new UIAtlas[0];
		Root("IabController", typeof(IabController));
		Root("AudioManager", typeof(AudioManager));
		Root("GiftController", typeof(GiftController));

		GameObject splash = Root("GameSplash", typeof(UIPanel), typeof(GameSplashResource), typeof(GameSplash));
		GameSplash gameSplash = splash.GetComponent<GameSplash>();
		GameSplashBonjour bonjour = Add<GameSplashBonjour>(splash, "child", false);
		bonjour.splashTitle = "激活码";
		bonjour.splashContent = "请输入激活码";
		bonjour.emptyCode = "请输入激活码";
		gameSplash.child = bonjour.gameObject;
		gameSplash.gameLoader = Add<GameStgLoader>(splash, "gameLoader", false);
		gameSplash.menuLoader = Add<MenuLoader>(splash, "menuLoader", false);
	}

	static void MenuScene()
	{
		GameObject root = Root("Menu", typeof(Menu));
		Menu menu = root.GetComponent<Menu>();
		MenuMain main = Add<MenuMain>(root, "mMain");
		menu.mMain = main;
		main.leftbar = Add<MenuLeftBar>(main.gameObject, "leftbar");
		main.leftbar.yiJiaoSales = Add<YiJiaoSales>(root, "yiJiaoSales");
		Add<MenuBossAppear>(root, "bossAppear");
		Add<MenuBossDefeat>(root, "bossDefeat");
		Add<MenuRate>(root, "rate");
		Add<MenuDataRevert>(root, "dataRevert");
		MenuMission mission = Add<MenuMission>(root, "mMission");
		menu.mMission = mission;
		menu.mBossAppear = root.transform.FindChild("bossAppear").GetComponent<MenuBossAppear>();
		menu.mBossDefeat = root.transform.FindChild("bossDefeat").GetComponent<MenuBossDefeat>();
		menu.mRate = root.transform.FindChild("rate").GetComponent<MenuRate>();
		menu.mDataRevert = root.transform.FindChild("dataRevert").GetComponent<MenuDataRevert>();
		mission.overlay = Add<MenuOverlay>(root, "overlay");
		MenuVersionChecker checker = Add<MenuVersionChecker>(root, "versionChecker");
		MenuCameraController cameras = Add<MenuCameraController>(root, "mCameraController");
		menu.mCameraController = cameras;
		cameras.gunCamera2 = Child(cameras.gameObject, "gunCamera2", false);
		cameras.cam2Shake = cameras.gunCamera2.AddComponent<CameraShakeEffect>();
		Wire(root);

		// Screens start hidden: a screen's Show turns it on. The version checker polls while only its prompt is hidden.
		foreach (MenuAbs screen in root.GetComponentsInChildren<MenuAbs>(true))
			screen.gameObject.SetActive(screen == checker);
		checker.obj.SetActive(false);
		foreach (MenuLoadingCircle circle in root.GetComponentsInChildren<MenuLoadingCircle>(true))
			circle.gameObject.SetActive(false);
		menu.bigLoadingCircle.gameObject.SetActive(false);
		menu.mBg.gameObject.SetActive(false);
		menu.mSelectBuy.gameObject.SetActive(false);
		cameras.humanCamera.SetActive(false);
		cameras.gunCamera3.SetActive(false);
		cameras.gunCamera4.SetActive(false);
		menu.goldEffect.goldSample.gameObject.SetActive(false);
		menu.goldEffect.jewelSample.gameObject.SetActive(false);
		menu.goldEffect.goldTarget.localPosition = new Vector3(-300, 330, 0);
		menu.goldEffect.jewelTarget.localPosition = new Vector3(0, 330, 0);
		// Fitted to the screen: the scene camera's size, the backdrop across the full width, the top bar at the top edge.
		cameras.sceneCamera.AddComponent<ScaleCamSizeByUIRatio>();
		menu.mBg.gameObject.AddComponent<ScaleByUIFullX>();
		menu.mTopbar.gameObject.AddComponent<OffsetByPercent>().percentY = 0.5f;

		// Templates the screens clone: hidden, carrying the component the clones need.
		Action<Component, Type> template = delegate(Component sample, Type type)
		{
			sample.gameObject.AddComponent(type);
			Wire(sample.gameObject);
			sample.gameObject.SetActive(false);
		};
		MenuBottomBar bars = menu.mBottomBar;
		template(bars.bArsenalItem.itemSampleTrans, typeof(MenuArsenalItemTab));
		template(bars.bArsenalWeapon.gunSampleTrans, typeof(MenuArsenalWeaponTab));
		template(bars.bUpgradeWeapon.gunSampleTrans, typeof(MenuBottomUpgradeWeaponTab));
		template(menu.mMenuConsume.progressPrefab.transform, typeof(ProgressRewardItem));
		template(menu.mMenuRecharge.progressPrefab.transform, typeof(ProgressRewardItem));
		menu.mMenuConsume.progressPrefab.GetComponent<ProgressRewardItem>().type = NoticeType.CONSUME;
		menu.mMenuRecharge.progressPrefab.GetComponent<ProgressRewardItem>().type = NoticeType.RECHARGE;
		// The main page's top-up and spending event buttons, and the top bar's pack button.
		foreach (NoticeType type in new NoticeType[] { NoticeType.RECHARGE, NoticeType.CONSUME })
		{
			ChinaAct act = Add<ChinaAct>(main.gameObject, "act" + type);
			act.type = type;
			Wire(act.gameObject);
		}
		Add<MenuTopbarPack>(menu.mTopbar.gameObject, "pack");
		// The main page's month card button, with its badge.
		Add<MonthCardButton>(main.gameObject, "monthCard");
		foreach (MenuMissionActLeaderBoard board in root.GetComponentsInChildren<MenuMissionActLeaderBoard>(true))
			template(board.itemSampleTrans, typeof(MenuMissionActLeaderBoarderItem));
		foreach (MenuMissionActLeaderBoardPrev board in root.GetComponentsInChildren<MenuMissionActLeaderBoardPrev>(true))
			template(board.itemSampleTrans, typeof(MenuMissionActLeaderBoarderItem));
		foreach (MenuMissionActMilestone milestone in root.GetComponentsInChildren<MenuMissionActMilestone>(true))
			template(milestone.itemSampleTrans, typeof(MenuMissionActMilestoneItem));
		foreach (MenuMissionActRank rank in root.GetComponentsInChildren<MenuMissionActRank>(true))
		{
			template(rank.itemSampleTrans123, typeof(MenuMissionActRankItem));
			template(rank.itemSampleTrans45678, typeof(MenuMissionActRankItem));
		}
		menu.mShop.packageObj.AddComponent<UIDraggablePanel>();
		menu.mSelectBuy.sample.gameObject.AddComponent<UISprite>();
		menu.mSelectBuy.sample.gameObject.SetActive(false);
		menu.mDailyReward.sample.gameObject.SetActive(false);
		root.transform.FindChild("bossDefeat").GetComponent<MenuBossDefeat>().bulletObj.SetActive(false);

		// Rows and tabs: the weapon types (4 guns and items), the six gun parts, three skins, five upgrade stars, the shop's
		// coin and gem offers, the eleven achievements, the event's four tabs and eight reward slots, and the mission map's
		// two pages (one per area shown, and the next) with a point per mission type.
		bars.bWeaponTypeBar.tabs = new MenuBottomWeaponTypeTab[5];
		bars.bUpgrade.upgradeTabs = new MenuUpgradeTab[6];
		foreach (MenuUpgradeInfos infos in root.GetComponentsInChildren<MenuUpgradeInfos>(true))
			infos.textureButtons = new MenuUpgradeTextureButton[3];
		foreach (MenuUpgradeStars stars in root.GetComponentsInChildren<MenuUpgradeStars>(true))
			stars.sprites = new UISprite[5];
		menu.mShop.cashItems = new MenuShopItemCommon[5];
		menu.mShop.goldItems = new MenuShopItemCommon[6];
		menu.mAchivement.items = new MenuAchivementItem[11];
		menu.mMissionAct.tabs = new MenuMissionActTab[4];
		foreach (MenuMissionActLeaderBoardPrev board in root.GetComponentsInChildren<MenuMissionActLeaderBoardPrev>(true))
			board.rewardItems = new MenuMissionActRewardItem[8];
		mission.bgAtlas = new UIAtlas[ProfileStgData.totalMap];
		mission.maps = new MenuMissionMap[2];
		mission.indexBar.sprites = new UISprite[ProfileStgData.totalMap];
		mission.indexBar.actSprites = new UISprite[4];
		Wire(root);
		for (int i = 0; i < bars.bUpgrade.upgradeTabs.Length; i++)
			bars.bUpgrade.upgradeTabs[i].index = i;
		for (int i = 0; i < menu.mShop.cashItems.Length; i++)
			menu.mShop.cashItems[i].index = i;
		for (int i = 0; i < menu.mShop.goldItems.Length; i++)
		{
			menu.mShop.goldItems[i].index = i;
			menu.mShop.goldItems[i].type = 1;
		}
		for (int i = 0; i < menu.mAchivement.items.Length; i++)
			menu.mAchivement.items[i].achiveType = i;
		foreach (MenuMissionMap map in mission.maps)
		{
			map.missionPoints = new MenuMissionPoint[6];
			map.bgSprites = new UISprite[1];
			map.posTweener = map.gameObject.AddComponent<TweenPosition>();
			Wire(map.gameObject);
			for (int i = 0; i < map.missionPoints.Length; i++)
				map.missionPoints[i].missionName = (CMissionName)i;
			// The lock text is part of the locked look, which the map shows on a locked area only.
			map.lockLabel.transform.parent = map.lockedObj.transform;
		}
		// The page dots' event markers show once the area's event records arrive.
		foreach (UISprite act in mission.indexBar.actSprites)
			act.gameObject.SetActive(false);

		menu.mSettings.sensitiveSlider.startX = -100f;
		menu.mSettings.sensitiveSlider.endX = 100f;
		// Labels in the player's language: the energy packs' names on their sales screen.
		UILabel smallName = Add<UILabel>(menu.mEnergySales.gameObject, "smallName");
		smallName.text = "energypacks";
		smallName.gameObject.AddComponent<LocalizeSelf>();
		Add<UILabel>(menu.mEnergySales.gameObject, "bigName").gameObject.AddComponent<LocalizationLabel>().wordId = "energypackb";

		MenuSettingsLanguage language = menu.mSettings.mLanguage;
		language.items = new MenuSettingsLanguageItem[ProfileLanguageConfigs.LanguagesAppearance.Length];
		Wire(language.gameObject);
		language.items[0].Language = "Chinese";
		language.items[1].Language = "English";
		for (int i = 0; i < language.items.Length; i++)
			language.items[i].label.text = ProfileLanguageConfigs.LanguagesAppearance[i];

		// The message box: its panels lie under rootObj, which shows while a message is open.
		GameObject boxObj = Root("MessageBox", typeof(MessageBox));
		MessageBox box = boxObj.GetComponent<MessageBox>();
		box.rootObj = Child(boxObj, "rootObj", false);
		foreach (FieldInfo f in typeof(MessageBox).GetFields())
			if (f.Name.StartsWith("m") && typeof(MonoBehaviour).IsAssignableFrom(f.FieldType))
				f.SetValue(box, Child(box.rootObj, f.Name, false).AddComponent(f.FieldType));
		box.mReward.itemSampleTrans = Add<MenuMissionActRewardItem>(box.mReward.gameObject, "itemSample", false).transform;
		Wire(boxObj);
		box.mNoMoney.message = "{0}不足，是否花费{1}元购买{2}{0}？";
		// The level-up panel: its bullets start hidden (a shot fires as each is switched on); the box's pop-in ends in its TweenEnd.
		foreach (GameObject bullet in new GameObject[] { box.mLevelUp.bullet1Obj, box.mLevelUp.bullet2Obj, box.mLevelUp.bullet3Obj })
			bullet.SetActive(false);
		box.scaleTweener.eventReceiver = box.mLevelUp.gameObject;
		box.scaleTweener.callWhenFinished = "TweenEnd";

		// The screens' tweens wait for their Play; the code sets their duration where it differs.
		foreach (GameObject tree in new GameObject[] { root, boxObj })
			foreach (UITweener tween in tree.GetComponentsInChildren<UITweener>(true))
			{
				tween.duration = 0.3f;
				tween.enabled = false;
			}
	}

	static void GameLoader()
	{
		Root("GameStgLoader", typeof(GameStgLoader));
	}

	static void Mission()
	{
		HeroController hero = Root("Hero", typeof(HeroController)).GetComponent<HeroController>();
		GameWeaponController weapon = hero.weaponController = Add<GameWeaponController>(hero.gameObject, "weaponController");
		// The cameras at the hero's eyes, above the ground he and the zombies stand on; both turn with the view.
		GameCameraController camera = Root("Camera", typeof(GameCameraController)).GetComponent<GameCameraController>();
		camera.mainCameraTrans = Child(camera.gameObject, "mainCamera", true).transform;
		camera.sceneCamera = Add<Camera>(camera.mainCameraTrans.gameObject, "sceneCamera");
		camera.gunCamera = Add<Camera>(camera.mainCameraTrans.gameObject, "gunCamera");
		camera.transform.position = new Vector3(0, 1.7f, 0);
		camera.sceneCamera.gameObject.AddComponent<ScaleFovByUIRatio>();
		camera.sceneCamera.gameObject.AddComponent<CameraFPS>();
		StgZombieBornDealer dealer = Root("Stage", typeof(StgZombieBornDealer)).GetComponent<StgZombieBornDealer>();

		// The escort targets' prefabs (switched off), by NPC behaviour: a person with its animator, agent, hp mark, talk
		// bubble (with its label) and the parts the hero's shots reach; the porter also has the hands it carries with.
		ZombieTargetPersonWounded wounded = Child(null, "PersonWounded", false, typeof(Animator), typeof(NavMeshAgent), typeof(ZombieTargetPersonWounded)).GetComponent<ZombieTargetPersonWounded>();
		Parts(wounded.gameObject, typeof(ZombieTargetPersonWoundedCollider));
		ZombieTargetPersonPorter porter = Child(null, "PersonPorter", false, typeof(Animator), typeof(NavMeshAgent), typeof(ZombieTargetPersonPorter)).GetComponent<ZombieTargetPersonPorter>();
		Parts(porter.gameObject, typeof(GameItemInteractive));
		Wire(wounded.gameObject);
		Wire(porter.gameObject);
		foreach (Transform talk in new Transform[] { wounded.talkViewSample, porter.talkViewSample })
		{
			Add<UILabel>(talk.gameObject, "label");
			talk.gameObject.SetActive(false);
		}
		wounded.colorTweener.enabled = false;
		porter.colorTweener.enabled = false;
		dealer.npcPrefabs = new ZombieTarget[] { wounded, porter };

		GameObject ui = Root("GameMenu", typeof(UIRoot), typeof(GameMenu));
		GameMenu menu = ui.GetComponent<GameMenu>();
		// The touch pad turns the view; the fire button and the change button work the guns.
		camera.touchPad = Add<GameCameraTouchPad>(ui, "touchPad");
		weapon.fireButton = Add<GameCameraTouchPad>(ui, "fireButton");
		weapon.changeButton = Add<GameCameraTouchPad>(ui, "changeButton");
		Add<GameMenuTopbarGun>(ui, "topbarGun").gameObject.AddComponent<ScaleByUIRatio>();
		GameMenuEnemyDirection direction = Add<GameMenuEnemyDirection>(ui, "enemyDirection");
		direction.sampleView = Add<GameMenuEnemyDirectionView>(direction.gameObject, "sampleView", false).transform;
		GameItemBloodBoxEffect bloodBox = Add<GameItemBloodBoxEffect>(ui, "bloodBoxEffect");
		GameMenuKillSpecialEffect killEffect = Add<GameMenuKillSpecialEffect>(ui, "killSpecialEffect");
		Add<BossHpUI>(ui, "bossHpUI");
		C_SCREEN_EFFECT.ScreenEffect screenEffect = Add<C_SCREEN_EFFECT.ScreenEffect>(ui, "screenEffect");
		screenEffect.effects = new TweenUIAlpha[1];
		screenEffect.gameObject.AddComponent<ScaleByUIFullY>().IsConstraint = false;
		GameMenuEndSniperSucceed succeed = Add<GameMenuEndSniperSucceed>(ui, "sniperSucceed", false);
		menu.sniperSucceed = succeed;
		if (Constants.isTutorial)
		{
			Tutorial tutorial = Add<Tutorial>(ui, "tutorial");
			tutorial.steps = new GameObject[2];
			for (int i = 0; i < tutorial.steps.Length; i++)
			{
				TutorialPress press = Add<TutorialPress>(tutorial.gameObject, "step" + i, false);
				press.itemObj = press.gameObject;
				press.target = weapon.fireButton.gameObject;
				tutorial.steps[i] = press.gameObject;
			}
		}
		Wire(ui);

		// What shows only when something happens starts hidden; the tweens wait to be played.
		foreach (UITweener tweener in ui.GetComponentsInChildren<UITweener>(true))
			tweener.enabled = false;
		direction.turnButtonObj.SetActive(false);
		bloodBox.effectObj.SetActive(false);
		killEffect.nameSprite.gameObject.SetActive(false);
		menu.talkController.talkLabel.gameObject.SetActive(false);
		foreach (TweenUIAlpha effect in screenEffect.effects)
			effect.gameObject.SetActive(false);
		foreach (GameObject part in new GameObject[] { succeed.bloodBgObj, succeed.particleObj, succeed.titleObj, succeed.continueObj, succeed.countObj })
			part.SetActive(false);
	}

	// The prefabs that carry the game's components, as their prefab files held them, for Resources.Load; null for
	// the others (art). A prefab is an asset: never woken; its copies are.
	public static GameObject Prefab(string path)
	{
		List<Component> outer = Engine.Suspend();
		GameObject go = null;
		try
		{
			switch (path)
			{
				case "UI/gamemenu_boxcopper_shop": go = BoxShop("boxcopper"); break;
				case "UI/gamemenu_boxsilver_shop": go = BoxShop("boxsilver"); break;
				case "UI/gamemenu_boxgold_shop": go = BoxShop("boxgold"); break;
				case "UI/boxcopper_record": go = BoxRecord("boxcopper", new float[] { 40, 25, 15, 10, 10 }, "cash,500", "cash,1000", "gold,5", "grenade,1", "bloodbox,1"); break;
				case "UI/boxsilver_record": go = BoxRecord("boxsilver", new float[] { 35, 25, 20, 15, 5 }, "cash,2000", "gold,20", "bullet,2", "ammobox,2", "boxcopper,2"); break;
				case "UI/boxgold_record": go = BoxRecord("boxgold", new float[] { 30, 30, 25, 15 }, "cash,8000", "gold,100", "inject,3", "boxsilver,2"); break;
				case "Zombie/WuduanBoss1": go = WuduanBoss1(); break;
				case "Add/WuduanBoss1Ball": go = Root("WuduanBoss1Ball", typeof(GameItemWuduanBossBall)); break;
				default:
					// A zombie: its animator, agent and parts; the wave adds its behaviour.
					if (path.StartsWith("Zombie/"))
						Parts(go = Root(path.Substring(7), typeof(Animator), typeof(NavMeshAgent)), typeof(ZombieCollider));
					break;
			}
			if (go != null)
			{
				Wire(go);
				Engine.MakeAsset(go);
			}
		}
		finally
		{
			Engine.Resume(outer);
		}
		return go;
	}

	// The arsenal's box: the model comes forward and turns (its own tweens, not the slide-in tween the arsenal puts on the root),
	// then plays OPEN, whose event reaches the box through the model's relay.
	static GameObject BoxShop(string itemName)
	{
		GameObject root = Root("gamemenu_" + itemName + "_shop", typeof(MenuArsenalItemBox));
		MenuArsenalItemBox box = root.GetComponent<MenuArsenalItemBox>();
		box.itemName = itemName;
		GameObject model = Child(root, "box", true, typeof(Animator), typeof(MenuArsenalItemBoxAnim), typeof(TweenPosition), typeof(TweenRotation));
		model.GetComponent<MenuArsenalItemBoxAnim>().itemBox = box;
		box.anim = model.GetComponent<Animator>();
		box.anim.enabled = false;
		box.posTweener = model.GetComponent<TweenPosition>();
		box.posTweener.to = new Vector3(0, 0, -1);
		box.posTweener.eventReceiver = root;
		box.posTweener.callWhenFinished = "AnimEnd";
		box.rotTweener = model.GetComponent<TweenRotation>();
		box.rotTweener.to = new Vector3(0, 360, 0);
		foreach (UITweener tween in new UITweener[] { box.posTweener, box.rotTweener })
		{
			tween.duration = 0.5f;
			tween.enabled = false;
		}
		box.light2Obj = Child(root, "light2", false);
		return root;
	}

	// A box's prizes: reward strings and their weights.
	static GameObject BoxRecord(string itemName, float[] weights, params string[] rewards)
	{
		ProfileBoxRecord record = Root(itemName + "_record", typeof(ProfileBoxRecord)).GetComponent<ProfileBoxRecord>();
		record.rewards = rewards;
		record.weights = weights;
		return record.gameObject;
	}

	// The boss: its bones, shadow and dust, and its script of logic nodes (move, grow, chase and strike, slam, missiles).
	static GameObject WuduanBoss1()
	{
		GameObject go = Root("WuduanBoss1", typeof(Animator), typeof(NavMeshAgent), typeof(ShadowProjector), typeof(ZombieWuduanBoss1));
		foreach (string bone in new string[] { "Bip01 R Hand", "Bip001 Head", "MISSILE" })
			Child(go, bone, true);
		go.GetComponent<ZombieWuduanBoss1>().bossDust = Add<MeshFogControl>(go, "dust");
		Parts(go, typeof(ZombieCollider));
		LogicRoot logic = Add<LogicRoot>(go, "logic");
		logic.nodes.Add(new WuduanBoss1MoveNode { bossPosition = new Vector3(20, 0, 40) });
		logic.nodes.Add(new WuduanBoss1ScaleNode { scale = 1.5f });
		logic.nodes.Add(new WuduanBoss1MoveToHeroNode { attackCount = 2 });
		logic.nodes.Add(new WuduanBoss1HammerNode { duration = 3, damage = 10 });
		logic.nodes.Add(new WuduanBoss1MissileNode { landPositionList = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 5), new Vector3(-10, 0, 5) } });
		return go;
	}

	// The body and the head of someone the hero's shots reach: a ball each, at a person's height.
	static void Parts(GameObject go, Type part)
	{
		Child(go, "body", true, typeof(SphereCollider), part).transform.localPosition = new Vector3(0, 1f, 0);
		GameObject head = Child(go, "head", true, typeof(SphereCollider), part);
		head.transform.localPosition = new Vector3(0, 1.65f, 0);
		head.GetComponent<SphereCollider>().radius = 0.15f;
		if (part == typeof(ZombieCollider))
			head.GetComponent<ZombieCollider>().isHead = true;
	}

	public static GameObject Root(string name, params Type[] components) { return Child(null, name, true, components); }

	public static GameObject Child(GameObject parent, string name, bool active, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null)
			go.transform.parent = parent.transform;
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Child(parent, name, active, typeof(T)).GetComponent<T>();
	}

	// Fills the inspector fields of every component in the tree that the scene code left empty.
	public static void Wire(GameObject root)
	{
		foreach (Component c in root.GetComponentsInChildren<Component>(true))
			WireFields(c);
	}

	static void WireFields(Component c)
	{
		for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					continue;
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (ft.IsArray && v == null)
					f.SetValue(c, v = Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && v == null)
					f.SetValue(c, v = Activator.CreateInstance(ft));
				else if (ft == typeof(string) && v == null)
					f.SetValue(c, "");
				if (f.IsDefined(typeof(HideInInspector), true))
					continue;
				if (ft.IsArray)
				{
					Array a = (Array)v;
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) == null)
							a.SetValue(Target(c, ft.GetElementType(), f.Name + "[" + i + "]"), i);
				}
				else if (v == null)
					f.SetValue(c, Target(c, ft, f.Name));
			}
	}

	// What a reference of that type points at: the component on the object or an ancestor, else a new child carrying it.
	static object Target(Component owner, Type type, string name)
	{
		if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
			return null;
		if (type != typeof(GameObject) && type != typeof(Transform))
			for (Transform t = owner.transform; t != null; t = t.parent)
			{
				Component on = t.gameObject.Find(type);
				if (on != null)
					return on;
			}
		GameObject child = Child(owner.gameObject, name, true);
		if (type == typeof(GameObject))
			return child;
		Component made = type == typeof(Transform) ? child.transform : child.AddComponent(type);
		Wire(child);
		return made;
	}
}
