using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The stage's spawner: the waves of the stage being played (Resources/GameData/Stages/ + its configureName,
/// a JSON list of StgZombieWave) each run as a ZombieBornPool once the hero is loaded; the living zombies
/// are kept in zombies.
/// </summary>
public class StgZombieBornDealer : MonoBehaviour
{
	public static StgZombieBornDealer INSTANCE;
	public static List<ZombieAbs> zombies = new List<ZombieAbs>();
	// Stage difficulty: every spawned zombie's hp is multiplied by it.
	public static float hpMul = 1f;
	// Set when a wave brings zombies that wait asleep, so a shot has someone to wake.
	public static bool isWanderExist;

	// Zombies spawned so far on this stage.
	[HideInInspector]
	public int nowCount;

	List<ZombieBornPool> pools = new List<ZombieBornPool>();

	void Awake()
	{
		INSTANCE = this;
		zombies.Clear();
		isWanderExist = false;
	}

	void Start()
	{
		TextAsset ta = Resources.Load("GameData/Stages/" + GameStgLoader.stgConfig.configureName, typeof(TextAsset)) as TextAsset;
		foreach (StgZombieWave wave in JsonMapper.ToObject<List<StgZombieWave>>(ta.text))
		{
			pools.Add(new ZombieBornPool(wave));
		}
	}

	void Update()
	{
		if (!HeroController.INSTANCE.isLoaded) return;
		foreach (ZombieBornPool pool in pools)
		{
			pool.Update(this);
		}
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
