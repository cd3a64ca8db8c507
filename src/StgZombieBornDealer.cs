using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The stage's spawner: the waves of the stage being played (Resources/GameData/Stages/ + its configureName,
/// a JSON list of StgZombieWave) each run as a ZombieBornPool once the hero is loaded; the living zombies
/// are kept in zombies. The stage's NPCs (the same name + "_npc", a JSON list of StgNPC), if it has any,
/// are placed before the waves, and the mission is theirs to win; without them it is won once every
/// wave is out and all its zombies are dead.
/// </summary>
public class StgZombieBornDealer : MonoBehaviour
{
	public static StgZombieBornDealer INSTANCE;
	public static List<ZombieAbs> zombies = new List<ZombieAbs>();
	// Kills this close after the one before make a multi-kill.
	const float multiKillTime = 2f;

	// Stage difficulty: every spawned zombie's hp is multiplied by it.
	public static float hpMul = 1f;
	// Set when a wave brings zombies that wait asleep, so a shot has someone to wake.
	public static bool isWanderExist;

	// Zombies spawned so far on this stage.
	[HideInInspector]
	public int nowCount;

	// The kills and headshots of this mission in reward units: a special zombie (dangerLevel above 1) is worth more.
	[HideInInspector]
	public int killReward;
	[HideInInspector]
	public int headshotReward;

	// The escort targets by NPC behaviour (NPCBehaviours): the wounded person, the porter.
	public ZombieTarget[] npcPrefabs;

	List<ZombieBornPool> pools = new List<ZombieBornPool>();
	int npcCount;
	// Zombies of the stage's own waves: how many they bring, how many are out.
	int totalCount;
	int bornCount;
	int killStreak;
	float lastKillTime = -100f;

	void Awake()
	{
		INSTANCE = this;
		zombies.Clear();
		isWanderExist = false;
	}

	void Start()
	{
		TextAsset npcs = Resources.Load("GameData/Stages/" + GameStgLoader.stgConfig.configureName + "_npc", typeof(TextAsset)) as TextAsset;
		if (npcs != null)
		{
			foreach (StgNPC npc in JsonMapper.ToObject<List<StgNPC>>(npcs.text))
			{
				CreateNPC(npc);
			}
		}
		TextAsset ta = Resources.Load("GameData/Stages/" + GameStgLoader.stgConfig.configureName, typeof(TextAsset)) as TextAsset;
		foreach (StgZombieWave wave in JsonMapper.ToObject<List<StgZombieWave>>(ta.text))
		{
			ZombieBornPool pool = new ZombieBornPool(wave);
			pools.Add(pool);
			totalCount += pool.count;
		}
	}

	void Update()
	{
		if (!HeroController.INSTANCE.isLoaded) return;
		// Only the pools add to zombies here, so what they add is what they brought out.
		int before = zombies.Count;
		foreach (ZombieBornPool pool in pools)
		{
			pool.Update(this);
		}
		bornCount += zombies.Count - before;
		if (npcCount == 0 && bornCount >= totalCount && zombies.Count == 0)
		{
			HeroController.INSTANCE.MissionCompleted();
		}
	}

	/// <summary>
	/// A copy of the NPC's prefab where the stage puts it, with its settings, going where it goes.
	/// </summary>
	void CreateNPC(StgNPC npc)
	{
		ZombieTarget target = Instantiate(npcPrefabs[npc.behaviour]) as ZombieTarget;
		target.transform.position = npc.position;
		target.behaviour = npc.config;
		target.targetPos = npc.targetPos;
		target.targetPos2 = npc.targetPos2;
		target.Show();
		target.gameObject.SetActive(true);
		npcCount++;
	}

	/// <summary>
	/// A copy of the prefab under the dealer, switched off until the pool has set it up.
	/// </summary>
	public Transform CreateZombie(Transform prefab)
	{
		Transform zombie = Instantiate(prefab) as Transform;
		zombie.gameObject.SetActive(false);
		zombie.parent = transform;
		return zombie;
	}

	public void HandleZombieDie(ZombieAbs zombie)
	{
		zombies.Remove(zombie);
		Profile.killCount.Value++;
		killReward += zombie.dangerLevel > 1 ? Constants.specialKillReward : Constants.killReward;
		killStreak = Time.time - lastKillTime <= multiKillTime ? killStreak + 1 : 1;
		lastKillTime = Time.time;
		if (killStreak == 3)
		{
			Profile.trebleKillCount.Value++;
		}
		else if (killStreak == 5)
		{
			Profile.quintupleKillCount.Value++;
		}
		else if (killStreak == 10)
		{
			Profile.mercilessKillCount.Value++;
		}
	}

	/// <summary>
	/// A kill by a shot on the head; a pistol's counts also as a pistol headshot.
	/// </summary>
	public void HandleHeadshot(ZombieAbs zombie)
	{
		headshotReward += zombie.dangerLevel > 1 ? Constants.specialHeadShotReward : Constants.headShotReward;
		Profile.headshotCount.Value++;
		if (ProfileGunConfigs.GetGunType(HeroController.INSTANCE.weaponController.nowWeapon.weaponName) == 0)
		{
			Profile.pistolHeadshotCount.Value++;
		}
	}

	/// <summary>
	/// Wakes every sleeping zombie; nothing to do unless a wave brought some.
	/// </summary>
	public static void WakeUpAllZombies()
	{
		if (!isWanderExist) return;
		isWanderExist = false;
		foreach (ZombieAbs zombie in zombies)
		{
			zombie.WakeUp();
		}
	}
}
