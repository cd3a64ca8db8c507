/*
 * Logic-graph nodes that each run one action of a WuduanBoss1 boss. On start, a node takes the
 * boss from LogicRoot.bossInstance and, except for the scale node, passes itself to the boss's
 * matching Init method before starting the action. The node then stays active until the boss calls
 * back, and the callback calls DoFinish. Every OnUpdate body is empty, so the boss, not the node,
 * drives the action over time.
 */
using System.Collections.Generic;
using UnityEngine;

[Category("Zombie/WuduanBoss1")]
public class WuduanBoss1HammerNode : LogicNode
{
    public float duration = 5;
    public float damage = 1;
    ZombieWuduanBoss1 boss1;

    public override void OnUpdateStart()
    {
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombieWuduanBoss1)
        {
            boss1 = LogicRoot.bossInstance as ZombieWuduanBoss1;
        }
        // The boss receives this node before Hammer starts, so it has the node's duration and
        // damage values for this attack.
        boss1.BossHammerInit(this);
        // The node does not finish here; it finishes only when the boss invokes this completion
        // callback.
        boss1.Hammer(() =>
        {
            DoFinish();
        });
    }

    public override void OnCreated()
    {

    }

    public override void OnUpdate(float ftime,float fdeltaTime)
    {

    }

}

[Category("Zombie/WuduanBoss1")]
public class WuduanBoss1MissileNode : LogicNode
{
    public List<Vector3> landPositionList;
    public float startMissileInterval = 2;
    public float missileInterval = 5;
    public float missileDamage = 1;
    public float damageRange = 5;
    public int attackCount = 1;

    private ZombieWuduanBoss1 wuduanBoss1;

    public override void OnUpdateStart()
    {
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombieWuduanBoss1)
        {
            wuduanBoss1 = LogicRoot.bossInstance as ZombieWuduanBoss1;
        }
        // Missile init takes this node, which carries the landing positions, intervals, damage,
        // range and attack count used by the volley.
        wuduanBoss1.BossMissileInit(this);
        wuduanBoss1.Missile(() =>
        {
            DoFinish();
        });
    }

    public override void OnCreated()
    {

    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }

    /// <summary>
    /// Lets other code end the node directly without waiting for the boss's completion callback.
    /// </summary>
    public void Finish()
    {
        DoFinish();
    }

}

[Category("Zombie/WuduanBoss1")]
public class WuduanBoss1MoveNode : LogicNode
{
    public float walkSpeed = 8;
    public Vector3 bossPosition;
    private ZombieWuduanBoss1 wuduanBoss1;

    public override void OnUpdateStart()
    {
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombieWuduanBoss1)
        {
            wuduanBoss1 = LogicRoot.bossInstance as ZombieWuduanBoss1;
        }
        wuduanBoss1.BossMoveInit(this);
        // The node finishes when the boss reports that it has reached bossPosition through the
        // callback.
        wuduanBoss1.MoveTo(bossPosition, () =>
        {
            DoFinish();
        });
    }

    public override void OnCreated()
    {

    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }

    public void Finish()
    {
        DoFinish();
    }
}

[Category("Zombie/WuduanBoss1")]
public class WuduanBoss1MoveToHeroNode : LogicNode
{
    public float walkSpeed = 8;
    public float startAttackInterval = 1;
    public float attackInterval = 4;
    public float dmg = 10;
    public int attackCount = 8;
    public float keepMoveTime = 8;
    public ZombieWuduanBoss1 boss;

    public override void OnUpdateStart()
    {
        boss = LogicRoot.bossInstance as ZombieWuduanBoss1;
        boss.MoveToHeroInit(this);
        // DoFinish is passed as a method group, which has the same effect as the lambdas used by
        // the other nodes.
        boss.MoveToHero(DoFinish);
    }

    public override void OnUpdate(float ftime,float fdeltaTime)
    {
        
    }

}

[Category("Zombie/WuduanBoss1")]
public class WuduanBoss1ScaleNode : LogicNode
{
    public float scale;
    private ZombieWuduanBoss1 wuduanBoss1;
    public override void OnUpdateStart()
    {
        if (LogicRoot.bossInstance != null && LogicRoot.bossInstance is ZombieWuduanBoss1)
        {
            wuduanBoss1 = LogicRoot.bossInstance as ZombieWuduanBoss1;
        }

        // Scale is applied without a callback, so the node finishes within this same start call.
        wuduanBoss1.Scale(scale);
        DoFinish();
    }

    public override void OnCreated()
    {

    }

    public override void OnUpdate(float ftime, float fdeltaTime)
    {

    }

    public void Finish()
    {
        DoFinish();
    }

}
