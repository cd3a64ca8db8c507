/*
 * Forwards a hit on this collider to the root's ZombieTargetPersonWounded as HitByHero, dropping
 * force, direction and position.
 */
using UnityEngine;

public class ZombieTargetPersonWoundedCollider : GameItemInteractive {

    public override void Hit(float dmg, float force, Vector3 forceDir, Vector3 postion, bool isHitByBullet)
    {
        Transform p = transform.root;
        ZombieTargetPersonWounded zomb = p.GetComponent<ZombieTargetPersonWounded>();
        if (zomb != null)
        {
            zomb.HitByHero(dmg);
        }
    }
}
