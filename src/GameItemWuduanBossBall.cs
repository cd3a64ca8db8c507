using System;
using UnityEngine;

/// <summary>
/// The WuduanBoss1's missile: it flies in an arc to its landing point and hurts the hero if it lands within
/// range of him, then is gone.
/// </summary>
public class GameItemWuduanBossBall : MonoBehaviour
{
	const float flightTime = 1.5f;
	const float arcHeight = 8f;

	Vector3 from;
	Vector3 point;
	float range;
	float damage;
	Action hitAct;
	Action endAct;
	float timer;
	bool isFlying;

	public void Shoot(Vector3 point, float range, float damage, Action hitAct, Action endAct)
	{
		from = transform.position;
		this.point = point;
		this.range = range;
		this.damage = damage;
		this.hitAct = hitAct;
		this.endAct = endAct;
		timer = 0;
		isFlying = true;
	}

	void Update()
	{
		if (!isFlying) return;
		timer += Time.deltaTime;
		float p = Mathf.Clamp01(timer / flightTime);
		Vector3 pos = Vector3.Lerp(from, point, p);
		pos.y += arcHeight * 4 * p * (1 - p);
		transform.position = pos;
		if (p < 1) return;
		isFlying = false;
		if (Vector3.Distance(HeroController.INSTANCE.transform.position, point) <= range)
		{
			HeroController.INSTANCE.Hit(damage, false);
			hitAct();
		}
		endAct();
		Destroy(gameObject);
	}
}
