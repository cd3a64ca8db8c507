using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Xunit;

// Waves, the JiFengTi zombie, the escort targets and the WuduanBoss1, in the mission scene.
public class ZombieTests : IDisposable
{
	readonly GameWorld world = new GameWorld();

	public ZombieTests()
	{
		StgZombieBornDealer.hpMul = 1f;
		ZombieTarget.targets.Clear();
	}

	public void Dispose()
	{
		world.Dispose();
	}

	// A mission of this stage as the menu starts it: the loader scene fetches the animators, builds the mission scene
	// and hands over to the hero.
	HeroController LoadMission(string configureName, string gun = "M629")
	{
		GameWeaponController.gun1Name = gun;
		Scenes.Build("first");
		UnityEngine.Object.Destroy(GameObject.Find("GameSplash"));
		Constants.isTutorial = false;
		StgDataConfigure config = new StgDataConfigure();
		config.configureName = configureName;
		GameStgLoader.stgConfig = config;
		Application.LoadLevel("_gameLoader");
		Assert.True(GameWorld.Wait(() => HeroController.INSTANCE != null && HeroController.INSTANCE.isLoaded));
		return HeroController.INSTANCE;
	}

	// A zombie of the stage's dealer, as a boss's summon makes it: one of the given type and behaviour at position.
	internal static ZombieAbs Spawn(int type, int behaviour, Vector3 position)
	{
		ZombieAbs born = null;
		new ZombieBornPoolCopyed(new StgZombieWave { type = type, behaviour = behaviour, minCount = 1, maxCount = 1, position = position }, 1f).Update(z => { }, z => born = z);
		return born;
	}

	[Fact]
	public void J27_StageWavesSpawnTheirZombiesWithBehaviourAndStats()
	{
		StgZombieBornDealer.hpMul = 1.5f;
		HeroController hero = LoadMission("siege_00_00");
		StgZombieBornDealer dealer = GameObject.Find("Stage").GetComponent<StgZombieBornDealer>();

		// The first wave (type 0 "zombie", behaviour 2 WalkerSlow, 3 of them) starts after 2 s, one every 1 to 2 s.
		Engine.Step(30 * 1);
		Assert.Empty(StgZombieBornDealer.zombies);
		Engine.Step(30 * 7);
		Assert.Equal(3, StgZombieBornDealer.zombies.Count);
		Assert.Equal(3, dealer.nowCount);
		foreach (ZombieAbs z in StgZombieBornDealer.zombies)
		{
			Assert.IsType<ZombieWalkerSlow>(z);
			Assert.Equal("zombie", z.typeName);
			Assert.Equal(150f, z.hp);
			Assert.Equal(5f, z.attackDmg);
			Assert.Equal(1f, z.startAttackInterval);
			Assert.Equal(2f, z.attackInterval);
			Assert.Same(dealer.transform, z.transform.parent);
			Assert.Equal(ZombieAbs.STATE_MOVE, z.state);
		}
		// They walk to the hero.
		List<float> far = StgZombieBornDealer.zombies.ConvertAll(z => Vector3.Distance(z.transform.position, hero.transform.position));
		Engine.Step(30);
		for (int i = 0; i < 3; i++)
			Assert.True(Vector3.Distance(StgZombieBornDealer.zombies[i].transform.position, hero.transform.position) < far[i] - 0.5f);

		// The second wave (behaviour 3 WalkerFast) starts at 10 s.
		Engine.Step(30 * 4);
		Assert.Contains(StgZombieBornDealer.zombies, z => z is ZombieWalkerFast);

		// A killed zombie leaves the dealer's list.
		ZombieAbs first = StgZombieBornDealer.zombies[0];
		first.Hit(200f, Vector2.zero, Vector2.zero, 1f);
		Engine.Step();
		Assert.True(first.isDead);
		Assert.DoesNotContain(first, StgZombieBornDealer.zombies);
	}

	[Fact]
	public void J27_ZombiesThatWaitAsleepWakeAtAShot()
	{
		LoadMission("siege_00_00");
		ZombieAbs wander = Spawn(0, 0, new Vector3(20, 0, 40));
		ZombieAbs eater = Spawn(0, 12, new Vector3(-20, 0, 40));
		ZombieAbs walker = Spawn(0, 2, new Vector3(0, 0, 30));
		Assert.IsType<ZombieWander>(wander);
		Assert.IsType<ZombieEat>(eater);
		Engine.Step(30 * 3);
		Assert.Equal(ZombieAbs.STATE_IDLE, wander.state);
		Assert.Equal(ZombieAbs.STATE_IDLE, eater.state);
		Assert.Equal(new Vector3(20, 0.3f, 40), wander.transform.position);

		InGameTests.Shoot(walker.transform.FindChild("body").position);
		Engine.Step(2);
		Assert.Equal(ZombieAbs.STATE_MOVE, wander.state);
		Assert.Equal(ZombieAbs.STATE_MOVE, eater.state);
	}

	[Fact]
	public void J27_StageEventWritesAndReadsItsXml()
	{
		StgEventConversation conversation = new StgEventConversation { isBlock = true, delay = 1.5f };
		conversation.ConversationAdd("小心!");
		conversation.ConversationAdd("僵尸来了", 0);
		XmlDocument doc = new XmlDocument();
		XmlElement element = conversation.ToXmlElement(doc);
		Assert.Equal("0", element.GetAttribute("Type"));

		StgEventAbs back = StgEventConversation.ToStgEvent(element);
		Assert.Equal(StgEventType.Conversation, back.type);
		Assert.True(back.isBlock);
		Assert.Equal(1.5f, back.delay);
		Assert.Equal(new List<string> { "僵尸来了", "小心!" }, back.ConversationContents);
		Assert.Equal(string.Empty, back.ConversationContent(2));

		// A wrong index is logged and changes nothing.
		back.ConversationAdd("走", 3);
		back.ConversationRemove(2);
		Assert.Equal(new List<string> { "僵尸来了", "小心!" }, back.ConversationContents);
	}

	// The player shoots down every zombie of the stage but the kind watched.
	static bool ShootAllBut<T>()
	{
		foreach (ZombieAbs z in StgZombieBornDealer.zombies.ToArray())
			if (!(z is T))
				z.Hit(10000f, Vector2.zero, Vector2.zero, 1f);
		return true;
	}

	[Fact]
	public void J28_JiFengTiWalksFrenziesAttacksAndDies()
	{
		GameMenuController.item1Name = "grenade";
		ProfileItemConfigs.GetItemData("grenade").countSafe.Value = 1;
		HeroController hero = LoadMission("activity_00_00");
		// The activity stage's JiFengTi comes at 10 s (the walkers before it are shot): type 1 "zpolluter" with behaviour 31
		// "WD.jifengti", hp 150 x 3, damage 8 x 1.5.
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieJiFengTi>() && StgZombieBornDealer.zombies.Exists(k => k is ZombieJiFengTi)));
		ZombieAbs z = StgZombieBornDealer.zombies.Find(k => k is ZombieJiFengTi);
		Assert.Equal(450f, z.hp);
		Engine.Step(2);
		Assert.Equal(ZombieAbs.STATE_MOVE, z.state);

		// Within 40 of the hero it goes into its frenzy (102), within 8 it attacks (103).
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieJiFengTi>() && z.state == 102));
		Assert.InRange(Vector3.Distance(z.transform.position, hero.transform.position), 30f, 40f);
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieJiFengTi>() && z.state == 103));
		Assert.True(Vector3.Distance(z.transform.position, hero.transform.position) <= 8f);

		// The attack clip's event strikes the hero, once a blow.
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieJiFengTi>() && hero.hp < 100f, 60));
		Assert.Equal(100f - 12f, hero.hp);
		Engine.Step(10);
		Assert.Equal(100f - 12f, hero.hp);

		// Each later blow pushes the camera as hard as the one before: the zombie's force does not grow.
		Transform cam = GameCameraController.INSTANCE.mainCameraTrans;
		List<float> pushes = new List<float>();
		for (int i = 0; i < 30 * 20 && pushes.Count < 3; i++)
		{
			float hp = hero.hp, x = cam.localPosition.x;
			ShootAllBut<ZombieJiFengTi>();
			Engine.Step();
			if (hero.hp < hp)
				pushes.Add(cam.localPosition.x - x);
		}
		Assert.Equal(3, pushes.Count);
		Assert.Equal(pushes[0], pushes[2], 3);

		// A grenade from the item button, thrown its way, lands by it and kills it (500 against 450).
		GameObject.Find("GameMenu/gameController/item1View").SendMessage("OnClick");
		Assert.True(Engine.StepUntil(() => z.state == 104, 60));
		Engine.Step();
		Assert.True(z.isDead);
		Assert.DoesNotContain(z, StgZombieBornDealer.zombies);
		Engine.Step(30 * 6);
		Assert.True(z == null);
	}

	// An escort target from the stage's prefab of it, its settings given to Show.
	static T Person<T>(string behaviour, Vector3 position, Vector3 targetPos) where T : ZombieTarget
	{
		T person = (T)UnityEngine.Object.Instantiate(Array.Find(StgZombieBornDealer.INSTANCE.npcPrefabs, p => p is T));
		person.transform.position = position;
		person.behaviour = behaviour;
		person.targetPos = targetPos;
		person.Show();
		person.gameObject.SetActive(true);
		return person;
	}

	// The stage's escort target, once it has started.
	static T Placed<T>() where T : ZombieTarget
	{
		Engine.Step();
		return Assert.IsType<T>(Assert.Single(ZombieTarget.targets));
	}

	// Steps until done (at most the given seconds), the player keeping the escort target alive: every zombie is shot down.
	static bool StepGuarding(Func<bool> done, int seconds)
	{
		for (int i = 0; i < 30 * seconds && !done(); i++)
		{
			ShootAllBut<ZombieTarget>();
			Engine.Step();
		}
		return done();
	}

	[Fact]
	public void J29_WoundedPersonWalksIsScaredAndCompletesTheMission()
	{
		// The stage places the wounded person with its settings ("300,1") and its way; the zombies born go for it.
		HeroController hero = LoadMission("siege_00_02");
		ZombieTargetPersonWounded person = Placed<ZombieTargetPersonWounded>();
		Assert.Equal(new Vector3(20, 0, 20), person.targetPos);
		Engine.StepUntil(() => Time.time > 3f);
		Assert.Equal(ZombieTargetPersonWounded.STATE_MOVE, person.state);
		Assert.True(Engine.StepUntil(() => StgZombieBornDealer.zombies.Count > 0));
		Assert.Same(person.transform, StgZombieBornDealer.zombies[0].target);

		// A shot (on any part of it) scares it for 5 s and costs no hp; another shot within 2 s does not prolong it.
		InGameTests.Shoot(person.transform.FindChild("head").position);
		Assert.Equal(ZombieTargetPersonWounded.STATE_SCARED, person.state);
		Vector3 stopped = person.transform.position;
		Engine.Step(30);
		InGameTests.Shoot(person.transform.FindChild("body").position);
		Engine.Step(30 * 3);
		Assert.Equal(stopped, person.transform.position);
		Assert.Equal("100%", person.hpMarkLabel.text);
		Engine.Step(30 * 2);
		Assert.Equal(ZombieTargetPersonWounded.STATE_MOVE, person.state);

		// Kept alive, it walks the rest of its way (about 38) at its own pace, 0.4 a second, and wins the mission.
		float resumed = Time.time;
		Assert.True(StepGuarding(() => person.state == ZombieTargetPersonWounded.STATE_ARRIVED, 120));
		Assert.InRange(Time.time - resumed, 90f, 100f);
		Engine.Step(40);
		Assert.False(GameMenu.INSTANCE.gameController.canControl);
		Assert.True(GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf);
	}

	[Fact]
	public void J29_PorterCarriesItsCratesAndCompletesTheMission()
	{
		// The stage places the porter with its settings ("300,1,WoodenBox,2"): it fetches a crate at targetPos and carries
		// it to targetPos2, twice.
		HeroController hero = LoadMission("money_00_00");
		ZombieTargetPersonPorter porter = Placed<ZombieTargetPersonPorter>();
		Assert.True(StepGuarding(() => porter.state == ZombieTargetPersonPorter.STATE_PICKUP, 20));
		Assert.True(Vector3.Distance(porter.transform.position, new Vector3(10, 0, 10)) <= 1f);
		Engine.Step(15);
		Assert.Equal(1, porter.itemParentTrans.childCount);
		Assert.True(StepGuarding(() => porter.state == ZombieTargetPersonPorter.STATE_PUTDOWN, 30));
		Assert.True(Vector3.Distance(porter.transform.position, new Vector3(-10, 0, 10)) < 1f);
		Engine.Step(20);
		Assert.Equal(0, porter.itemParentTrans.childCount);
		Assert.True(GameMenu.INSTANCE.gameController.canControl);
		Assert.True(StepGuarding(() => porter.state == ZombieTargetPersonPorter.STATE_ARRIVED, 60));
		Assert.False(GameMenu.INSTANCE.gameController.canControl);
		Assert.True(GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf);
	}

	[Fact]
	public void J29_ZombiesGoForTheEscortTargetAndTheMissionFails()
	{
		HeroController hero = LoadMission("siege_00_00");
		ZombieTargetPersonWounded person = Person<ZombieTargetPersonWounded>("100,1", new Vector3(0, 0, -30), new Vector3(0, 0, -300));
		Engine.Step();
		// A zombie born while a target is on the stage goes for it, not for the hero.
		ZombieAbs z = Spawn(1, 31, new Vector3(0, 0, -10));
		Assert.Same(person.transform, z.target);
		Assert.True(Engine.StepUntil(() => z.state == 103));
		// It stops within 8 of the person, who walks on for the rest of that frame.
		Assert.True(Vector3.Distance(z.transform.position, person.transform.position) <= 8.1f);

		// Left to it, the person takes its blows (12 each); below half the mark turns red. At 0 the mission fails.
		Assert.True(Engine.StepUntil(() => person.hpMarkLabel.text == "40%"));
		Assert.NotEqual(Color.white, person.colorTweener.to);
		Assert.Equal(Color.red, person.hpMarkLabel.color);
		Assert.True(Engine.StepUntil(() => !GameMenu.INSTANCE.gameController.canControl));
		Assert.Equal("0%", person.hpMarkLabel.text);
		Assert.Equal(100f, hero.hp);
		Assert.False(GameMenu.INSTANCE.gameController.canControl);
		Assert.False(GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf);
	}

	// The boss stage of area 1: after its walkers (shot by the player) the WuduanBoss1 comes from its prefab at 8 s.
	ZombieWuduanBoss1 StageBoss()
	{
		LoadMission("boss_01_00", "SCAR");
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieWuduanBoss1>() && StgZombieBornDealer.zombies.Exists(k => k is ZombieWuduanBoss1), 30 * 10));
		return (ZombieWuduanBoss1)StgZombieBornDealer.zombies.Find(k => k is ZombieWuduanBoss1);
	}

	[Fact]
	public void J30_WuduanBoss1RunsItsLogicNodesAndDies()
	{
		ZombieWuduanBoss1 boss = StageBoss();
		HeroController hero = HeroController.INSTANCE;
		// Type 4 with behaviour 32: hp 2000 x 10.
		Assert.Equal(20000f, boss.hp);

		// Its nodes: move to its point, until within 10 of it.
		Engine.Step(2);
		Assert.Equal(100, boss.state);
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieWuduanBoss1>() && boss.state != 100));
		Assert.True(Vector3.Distance(boss.transform.position, new Vector3(20, 0, 40)) < 10f);
		// Grow to 1.5, then chase the hero to within 10 x 1.5 and strike twice (10 each), each blow by its clip's event.
		Engine.Step(2);
		Assert.Equal(Vector3.one * 1.5f, boss.transform.localScale);
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieWuduanBoss1>() && boss.state == 2));
		Assert.True(Vector3.Distance(boss.transform.position, hero.transform.position) < 15f);
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieWuduanBoss1>() && boss.state == 98, 30 * 12));
		Assert.Equal(80f, hero.hp);

		// The slam, when its clip lands, locks the player's control and hurts the hero once, 1 s before its end; then control
		// returns.
		Assert.True(Engine.StepUntil(() => !GameMenu.INSTANCE.gameController.canControl, 60));
		Engine.Step(30 * 2 + 3);
		Assert.Equal(70f, hero.hp);
		Assert.False(GameMenu.INSTANCE.gameController.canControl);
		Engine.Step(30);
		Assert.True(GameMenu.INSTANCE.gameController.canControl);

		// Missiles: the volley's event shoots a ball at every landing point; only the one landing by the hero hurts him.
		Assert.Equal(107, boss.state);
		Assert.True(Engine.StepUntil(() => ShootAllBut<ZombieWuduanBoss1>() && boss.state != 107, 30 * 3));
		Engine.Step(30 * 2);
		Assert.Equal(69f, hero.hp);
		// The script starts over.
		Assert.Equal(100, boss.state);

		// Hits show on the hp bar; the hero's gun kills it: the killing hit dismisses the bar and ends the script, the boss
		// leaves the stage's zombies and its death wins the mission.
		BossHpUI bar = BossHpUI.INSTANCE;
		boss.Hit(5000f, Vector2.zero, Vector2.zero, 1f);
		Engine.Step();
		Assert.Equal(0.75f, bar.hpSprite.fillAmount);
		Assert.True(InGameTests.Fight(() => boss.hp <= 0, 30 * 30));
		Assert.Equal(105, boss.state);
		Assert.False(bar.hpSprite.gameObject.activeSelf);
		Vector3 at = boss.transform.position;
		Engine.Step(30);
		Assert.True(boss.isDead);
		Assert.DoesNotContain(boss, StgZombieBornDealer.zombies);
		Assert.True(GameMenu.INSTANCE.sniperSucceed.gameObject.activeSelf);
		Assert.Equal(105, boss.state);
		Assert.Equal(at, boss.transform.position);
	}

	[Fact]
	public void J30_WuduanBoss1SummonsWaves()
	{
		ZombieWuduanBoss1 boss = StageBoss();
		boss.waves.Add(new StgZombieWave { type = 0, behaviour = 2, minCount = 2, maxCount = 2, minInterval = 1, maxInterval = 1, position = new Vector3(100, 0, 100) });
		boss.waves.Add(new StgZombieWave { type = 0, behaviour = 3, minCount = 1, maxCount = 1, position = new Vector3(100, 0, 100) });
		boss.callDuration = 1f;
		Engine.Step(2);

		// The call (a graph's call-method task): after callDuration its waves come out one after the other through the stage's
		// dealer.
		boss.PlayCall();
		Engine.Step(30 + 2);
		Assert.Equal(3, boss.totalCount);
		Assert.Equal(1, boss.nowCount);
		Engine.Step(30 * 2);
		Assert.Equal(3, boss.nowCount);
		List<ZombieAbs> summoned = StgZombieBornDealer.zombies.FindAll(z => Vector3.Distance(z.transform.position, new Vector3(100, 0, 100)) < 10f);
		Assert.Equal(2, summoned.FindAll(z => z.GetType() == typeof(ZombieWalkerSlow)).Count);
		Assert.Single(summoned.FindAll(z => z is ZombieWalkerFast));
		summoned[0].Hit(1000f, Vector2.zero, Vector2.zero, 1f);
		Engine.Step();
		Assert.DoesNotContain(summoned[0], StgZombieBornDealer.zombies);
	}
}
