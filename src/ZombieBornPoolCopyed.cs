using System;

/// <summary>
/// A wave that a boss summons: a ZombieBornPool run through the stage's dealer, whose zombies also report
/// their birth and death to the boss, with their hp scaled.
/// </summary>
public class ZombieBornPoolCopyed
{
	public int count;
	public int nowCount;

	ZombieBornPool pool;
	float scale;

	public ZombieBornPoolCopyed(StgZombieWave wave, float scale)
	{
		pool = new ZombieBornPool(wave);
		count = pool.count;
		this.scale = scale;
	}

	public void Update(Action<ZombieAbs> dieAct, Action<ZombieAbs> bornAct)
	{
		int before = StgZombieBornDealer.zombies.Count;
		pool.Update(StgZombieBornDealer.INSTANCE);
		for (int i = before; i < StgZombieBornDealer.zombies.Count; i++)
		{
			ZombieAbs zombie = StgZombieBornDealer.zombies[i];
			zombie.hp *= scale;
			zombie.zombieDieDelegate += dieAct;
			nowCount++;
			bornAct(zombie);
		}
	}
}
