using UnityEngine;

/// <summary>
/// A body or head part of a zombie or a boss: a hero's hit on it goes to the zombie it belongs to, which wakes. A
/// killing hit on the head is a headshot.
/// </summary>
public class ZombieCollider : GameItemInteractive
{
	public bool isHead;

	public override void Hit(float dmg, float force, Vector3 forceDir, Vector3 postion, bool isHitByBullet)
	{
		ZombieAbs zombie = transform.parent.GetComponent<ZombieAbs>();
		bool isAlive = zombie.hp > 0;
		zombie.Hit(dmg, new Vector2(forceDir.x, forceDir.y), new Vector2(forceDir.x, forceDir.z) * force, force);
		zombie.WakeUp();
		if (isAlive && zombie.hp <= 0 && isHead)
		{
			StgZombieBornDealer.INSTANCE.HandleHeadshot(zombie);
		}
	}
}
