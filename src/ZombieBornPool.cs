/*
 * Spawns the zombies of one wave definition over time. The constructor rolls how many to spawn and
 * the first gap, and resolves the type and behaviour records once. Update, called once per frame
 * with the dealer, waits out the wave delay and then spawns one zombie whenever the gap elapses,
 * re-rolling the gap each time, until the count is reached. Each spawn is created through the
 * dealer, placed at random around the wave position, given a behaviour component and stats, wired
 * to the dealer's death handler, and added to the dealer's static zombie list.
 */
using System;
using UnityEngine;


class ZombieBornPool
{
    public int type;
    public int behaviour;
    public float delay;
    public int count;
    public float minInterval;
    public float maxInterval;
    public float interval;
    public Vector3 position;
    /// <summary>
    /// Half-width of the square spawn area around position on the x and z axes.
    /// </summary>
    public float range;
    /// <summary>
    /// Counts seconds toward delay while waiting, then toward interval between spawns.
    /// </summary>
    public float timer;
    public bool isWaiting;

    /// <summary>
    /// Zombies spawned so far by this pool; spawning stops once it reaches count.
    /// </summary>
    int nowCount;
    ZombieTypeItem typeItem;
    ZombieBehaviourItem behaviourItem;

    public ZombieBornPool(StgZombieWave wave)
    {
        this.isWaiting = true;
        this.type = wave.type;
        this.behaviour = wave.behaviour;
        this.delay = wave.waveDelay;
        // The int overload of Random.Range excludes its maximum, so the +1 makes maxCount
        // reachable: min 3 and max 5 gives 3, 4 or 5.
        this.count = UnityEngine.Random.Range(wave.minCount , wave.maxCount + 1);
        this.minInterval = wave.minInterval;
        this.maxInterval = wave.maxInterval;
        this.interval = UnityEngine.Random.Range(minInterval, maxInterval);
        this.position = wave.position;
        this.range = wave.range;
        this.timer = 0;

        // Resolved once here, so every zombie from this pool shares the same type and behaviour
        // records.
        typeItem = ZombieTypeManager.GetZombieType(type);
        behaviourItem = ZombieTypeManager.GetZombieBehaviour(behaviour);
    }

    public void Update(StgZombieBornDealer zombieDealer)
    {
        if (isWaiting)
        {
            timer += Time.deltaTime;
            if (timer >= delay)
            {
                isWaiting = false;
                // Setting the timer far past any interval lets the spawn check below succeed in
                // this same frame. With a delay of 2, the first zombie appears at about 2 seconds
                // rather than 2 seconds plus one interval.
                timer = 10000;
            }
        }

        if (!isWaiting)
        {
            if (nowCount < count)
            {
                timer += Time.deltaTime;
                // At most one zombie spawns per frame; the timer resets to 0 rather than carrying
                // over the excess, so a long frame never catches up with several spawns.
                if (timer >= interval)
                {
                    timer = 0;
                    interval = UnityEngine.Random.Range(minInterval, maxInterval);
                    CreateZombie(zombieDealer);
                    nowCount++;
                    // The dealer's counter is also incremented, so it totals spawns across every
                    // pool that uses it.
                    zombieDealer.nowCount++;
                }
            }   
        }   
    }

    public void CreateZombie(StgZombieBornDealer zombieDealer)
    {
        Transform zombieObj = zombieDealer.CreateZombie(PrefabResources.Get("Zombie/" + typeItem.name));
        // Each of x and z gets an offset in [-range, range], and y is lifted by 0.3. With position
        // (10, 0, 5) and range 2, x falls in 8..12, y is 0.3, and z falls in 3..7.
        zombieObj.position = position + new Vector3(UnityEngine.Random.Range(-range, range), .3f, UnityEngine.Random.Range(-range, range));
        // Uses the int overload, so the yaw is a whole degree from 0 to 359.
        zombieObj.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);
        ZombieAbs zombie = AddBehaviour(zombieDealer, zombieObj.gameObject);
        zombie.typeName = typeItem.name;
        // The product is truncated to int: baseHp 100, hpAdd 1.5 and hpMul 2 give 300. This
        // replaces the hp assigned inside AddBehaviour.
        zombie.hp = (int)(typeItem.baseHp * behaviourItem.hpAdd * StgZombieBornDealer.hpMul);
        // Damage stays a float product and is not truncated like hp.
        zombie.attackDmg = typeItem.baseDmg * behaviourItem.dmgAdd ;
        zombie.startAttackInterval = typeItem.attackStartInterval;
        zombie.attackInterval = typeItem.attackInterval;
        // Subscribes the dealer's handler so the dealer can react when this zombie dies.
        zombie.zombieDieDelegate += zombieDealer.HandleZombieDie;
        // The object is activated only after its component, stats and delegate are in place.
        zombieObj.gameObject.SetActive(true);
        // A target is assigned only when ZombieTarget reports one exists; it is chosen by passing
        // the spawn position to ZombieTarget.Get.
        if (ZombieTarget.isExist == true) zombie.target = ZombieTarget.Get(zombieObj.position).transform;
        StgZombieBornDealer.zombies.Add(zombie);
    }

    /// <summary>
    /// Chooses the ZombieAbs subclass from the behaviour name and attaches it to the spawned
    /// object. The WanderSlow, WanderFast, Eat and Lay cases also set the dealer's static
    /// isWanderExist flag.
    /// </summary>
    ZombieAbs AddBehaviour(StgZombieBornDealer zombieDealer, GameObject zombieObj)
    {
        ZombieAbs zombie = null;
        // Names are matched exactly and case-sensitively, so a behaviour name must be spelled as
        // in one of these cases.
        switch (behaviourItem.name)
        {
            case "WanderSlow":
                zombie = zombieObj.AddComponent<ZombieWander>();
                StgZombieBornDealer.isWanderExist = true;
                break;
            case "WanderFast":
                zombie = zombieObj.AddComponent<ZombieWanderFast>();
                StgZombieBornDealer.isWanderExist = true;
                break;
            case "WalkerSlow":
                zombie = zombieObj.AddComponent<ZombieWalkerSlow>();
                break;
            case "WalkerFast":
                zombie = zombieObj.AddComponent<ZombieWalkerFast>();
                break;
            case "WalkSlowFixed":
                zombie = zombieObj.AddComponent<ZombieWalkerSlowFixed>();
                break;
            case "WalkFastFixed":
                zombie = zombieObj.AddComponent<ZombieWalkerFastFixed>();
                break;
            case "FatSlow":
                zombie = zombieObj.AddComponent<ZombieFatSlow>();
                break;
            case "FatFast":
                zombie = zombieObj.AddComponent<ZombieFatFast>();
                break;
            case "NurseSlow":
                zombie = zombieObj.AddComponent<ZombieNurseSlow>();
                break;
            case "NurseFast":
                zombie = zombieObj.AddComponent<ZombieNurseFast>();
                break;
            case "Crawl":
                zombie = zombieObj.AddComponent<ZombieCrawl>();
                break;
            case "Crouch":
                zombie = zombieObj.AddComponent<ZombieCrouch>();
                break;
            case "Eat":
                StgZombieBornDealer.isWanderExist = true;
                zombie = zombieObj.AddComponent<ZombieEat>();
                break;
            case "Fall":
                zombie = zombieObj.AddComponent<ZombieFall>();
                break;
            case "FallStand":
                zombie = zombieObj.AddComponent<ZombieFallStand>();
                break;
            case "FallCrawl":
                zombie = zombieObj.AddComponent<ZombieFallCrawl>();
                break;
            case "Lay":
                zombie = zombieObj.AddComponent<ZombieLay>();
                StgZombieBornDealer.isWanderExist = true;
                break;
            case "Reborn":
                zombie = zombieObj.AddComponent<ZombieReborn>();
                break;
            case "Door":
                zombie = zombieObj.AddComponent<ZombieDoor>();
                break;
            case "WeaponSlowSpanner":
                zombie = zombieObj.AddComponent<ZombieWeaponSpanner>();
                break;
            case "DogWeak":
                zombie = zombieObj.AddComponent<ZombieDogWeak>();
                break;
            case "Boss1":
                zombie = zombieObj.AddComponent<ZombieBoss1>();
                break;
            case "crystalPolluter_walk":
                zombie = zombieObj.AddComponent<ZombieCrystalPolluter>();
                break;
            case "Spoiler":
                zombie = zombieObj.AddComponent<ZombieSpoiler>();
                break;
            case "Jumper":
                zombie = zombieObj.AddComponent<ZombieJumper>();
                break;
            case "Screamer":
                zombie = zombieObj.AddComponent<ZombieScreamer>();
                break;
            case "IronMan":
                zombie = zombieObj.AddComponent<ZombieIronMan>();
                break;
            case "BossButcher":
                zombie = zombieObj.AddComponent<ZombieBossButcher>();
                break;
            case "prisonboss":
                zombie = zombieObj.AddComponent<ZombiePrisonBoss>();
                break;
            case "doctorboss":
                zombie = zombieObj.AddComponent<ZombieDoctorBoss>();
                break;
            case "jiayeziboss":
                zombie = zombieObj.AddComponent<ZombieJiayeziBoss>();
                break;
            case "WD.jifengti":
                zombie = zombieObj.AddComponent<ZombieJiFengTi>();
                break;
            case "WuduanBoss1":
                // This case fetches a component already on the prefab rather than adding a new
                // one.
                zombie = zombieObj.GetComponent<ZombieWuduanBoss1>();
                break;
        }
        zombie.hp = 10;
        return zombie;
    }
}
