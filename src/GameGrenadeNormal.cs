using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A thrown grenade: it flies, falls to the ground the hero and the zombies stand on, lies there and
/// blows up after its fuse, hurting every living zombie in its radius.
/// </summary>
public class GameGrenadeNormal : MonoBehaviour
{
	const float speed = 15f;
	const float gravity = 9.8f;
	const float fuseTime = 1.5f;
	const float radius = 6f;
	const float dmg = 500f;

	Vector3 velocity;
	float timer = 0;

	public static void Throw(Vector3 position, Vector3 direction)
	{
		GameGrenadeNormal grenade = new GameObject("Grenade").AddComponent<GameGrenadeNormal>();
		grenade.transform.position = position;
		grenade.velocity = direction.normalized * speed;
	}

	void Update()
	{
		velocity += Vector3.up * (-gravity * Time.deltaTime);
		transform.position += velocity * Time.deltaTime;
		float ground = HeroController.INSTANCE.transform.position.y;
		if (transform.position.y <= ground)
		{
			transform.position = new Vector3(transform.position.x, ground, transform.position.z);
			velocity = Vector3.zero;
		}

		timer += Time.deltaTime;
		if (timer >= fuseTime)
		{
			// A copy: a zombie that dies may leave the list.
			foreach (ZombieAbs zombie in new List<ZombieAbs>(StgZombieBornDealer.zombies))
			{
				if (zombie.hp > 0 && Vector3.Distance(zombie.transform.position, transform.position) <= radius)
				{
					zombie.Hit(dmg, Vector2.zero, Vector2.zero, 1f);
				}
			}
			Destroy(gameObject);
		}
	}
}
