/*
 * Runs one boss zombie whose actions are started by external logic nodes: each node first calls a
 * matching Init method (BossMoveInit, MoveToHeroInit, BossHammerInit, BossMissileInit) and then an
 * action method with a completion callback. Update advances a per-state machine each frame, and
 * animator events (AnimatorEventHammer, AnimatorEventMissileFire, AnimatorEventAttackEnd) apply
 * the hammer, missile and melee effects at the right moment in their animations. OnAnimatorMove
 * turns the accumulated rotation and currentSpeed into the NavMeshAgent velocity. The fields
 * timer, currentSpeed, rotation and attackCount are shared by several states, so each action
 * resets the ones it relies on. PlayCall leads, after callDuration, to CreateZombieStart, whose
 * wave pools UpdateCreateZombie ticks every frame until all have spawned.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements BossInterface so the HP bar and logic nodes can query position, head point and HP
/// percent and drive the boss through its action methods.
/// </summary>
public class ZombieWuduanBoss1 : ZombieAbs, BossInterface
{
    /// <summary>
    /// Each clip name is appended to SOUND_ROOT to build the AudioManager path; of these, CALL,
    /// ATTACK, HURT and DIE are the ones played in this class.
    /// </summary>
    private const string SOUND_WALK = "b4001";
    private const string SOUND_CALL = "b4002";
    private const string SOUND_ATTACK = "b4005";
    private const string SOUND_HURT = "b4006";
    private const string SOUND_RANGE = "b4007";
    private const string SOUND_DIE = "b4008";
    private const string SOUND_ROOT = "Zombie/zdoctorboss/";

    /// <summary>
    /// STATE_IDLE and STATE_ATTACK, also used in Update, come from ZombieAbs; STATE_HAMMER only
    /// slows the boss until the hammer animation's event switches to STATE_HAMMER_HURT.
    /// </summary>
    private const int STATE_HAMMER = 98;
    private const int STATE_NULL = 99;
    private const int STATE_MOVETO_POINT = 100;
    private const int STATE_MOVETO_HERO = 101;
    private const int STATE_DIE = 105;
    private const int STATE_CALL = 106;
    private const int STATE_MISSILE = 107;

    private const int STATE_HAMMER_HURT = 981;

    /// <summary>
    /// Melee reach, multiplied by currentScale in ProcessAttack; at scale 1.5 the hero must get
    /// farther than 12 units before the boss chases again.
    /// </summary>
    private float needMoveDistance = 8f;
    /// <summary>
    /// Counts up in ProcessMove and is reset to 0 once it passes 1 second.
    /// </summary>
    private float checkTimeCount = 0;
    private Transform rightHandTrans;

    /// <summary>
    /// Set in SetProp to 1 and 12 seconds.
    /// </summary>
    [NonSerialized]
    public float startCallInterval;
    [NonSerialized]
    public float callInterval;
    private float hammerTimeCount = 0;

    /// <summary>
    /// Each wave is copied into a ZombieBornPoolCopyed by CreateZombieStart; callDuration is how
    /// many seconds STATE_CALL lasts before that happens.
    /// </summary>
    public List<StgZombieWave> waves = new List<StgZombieWave>();
    public float callDuration;
    private float missileRange;
    /// <summary>
    /// Decremented by OnActionEnd and held at zero or above.
    /// </summary>
    private float checkCallCount;
    private LogicNode currentNode;
    private bool isTargetHero;

    private bool hammerHit = false;

    /// <summary>
    /// A new list filled from the node's landing points, so every missile volley fires one ball at
    /// each of these points.
    /// </summary>
    private List<Vector3> missilePointList;
    private float startMissileInterval;
    private float missileInterval;
    private float missileDamage;
    private Action missileEndAct;
    public bool isCreateZombieActive;
    /// <summary>
    /// Indexed 0..WaveCount-1 by UpdateCreateZombie; cleared and refilled on every
    /// CreateZombieStart.
    /// </summary>
    private List<ZombieBornPoolCopyed> copyedPool = new List<ZombieBornPoolCopyed>();
    private int WaveCount;
    /// <summary>
    /// Multiplies both slowdownDistance (arrival) and needMoveDistance (melee reach), so a larger
    /// boss stops and swings from farther away.
    /// </summary>
    private float currentScale=1f;
    private Transform headTransform;
    private Transform missileTransform;
    private Vector3 bossUpPosition;
    /// <summary>
    /// Assigned by every Init method; Hit calls Finish on it at death, so some Init must run before
    /// the boss can be killed.
    /// </summary>
    private LogicRoot root;

    public MeshFogControl bossDust;

    /// <summary>
    /// RegistHpCut adds to these with +=, so several listeners can stack until ClearHpCutEvent
    /// drops them all.
    /// </summary>
    Action<float> cutHpAmount;
    Action<float> cutHpPercent;

    /// <summary>
    /// The starting hp captured in SetProp, used as the 100% mark by BossHpPercent.
    /// </summary>
    private float totalHp;
    private Vector3 moveTarget;
    /// <summary>
    /// Target orientation built up by Slerp in Update and OnAnimatorMove and written to the
    /// transform at the end of OnAnimatorMove each frame.
    /// </summary>
    private Quaternion rotation;
    private float turnTime;
    /// <summary>
    /// While positive, ProcessMove counts it down instead of accelerating.
    /// </summary>
    private float hurtTime;
    private AudioSource callAudio;
    private float lastHurtTime;

    /// <summary>
    /// The animator controller is assigned before SetProp, which sets the state and reads
    /// anim.speed.
    /// </summary>
    void Start()
    {
        anim.runtimeAnimatorController = LocomotionResources.Get("wd.boss");
        SetProp();
    }

    float hammerDuration;
    float hammerDmg;
    private Action hammerAction;

    /// <summary>
    /// nowCount rises through BornSuccess and is reset by each CreateZombieStart, while totalCount
    /// keeps adding every call's spawn counts.
    /// </summary>
    public int nowCount { get; set; }

    public int killCount { get; set; }

    public int totalCount { get; set; }

    /// <summary>
    /// Looks up the head bone once and caches it, then returns a point above it raised by twice the
    /// boss's y scale; head at y=3 with scale 1.5 gives y=6.
    /// </summary>
    public Vector3 BossUpPosition()
    {
        if (headTransform == null)
        {
            headTransform = MeshBakerUtil.GetGameObject(this.gameObject, "Bip001 Head").transform;
        }
        bossUpPosition = headTransform.position;
        bossUpPosition.y += transform.localScale.y * 2;
        return bossUpPosition;
    }

    /// <summary>
    /// hp 250 of a starting 1000 gives 0.25; an overkill that leaves hp negative clamps to 0.
    /// </summary>
    public float BossHpPercent()
    {
        return Mathf.Clamp01((hp) / totalHp);
    }

    public void RegistHpCut(Action<float> hpAmount, Action<float> hpPercent)
    {
        cutHpAmount += hpAmount;
        cutHpPercent += hpPercent;
    }

    public void ClearHpCutEvent()
    {
        cutHpAmount = null;
        cutHpPercent = null;
    }

    /// <summary>
    /// Sets walk speed and root before MoveTo is called.
    /// </summary>
    public void BossMoveInit(WuduanBoss1MoveNode parent)
    {
        this.desireSpeed = parent.walkSpeed;
        this.root = parent.root;
    }

    /// <summary>
    /// Clears hammerHit so each hammer deals its damage once; duration and damage are read in
    /// STATE_HAMMER_HURT.
    /// </summary>
    public void BossHammerInit(WuduanBoss1HammerNode node)
    {
        hammerHit = false;
        this.root = node.root;
        currentNode = node;
        hammerDuration = node.duration;
        hammerDmg = node.damage;
    }

    /// <summary>
    /// attackCount is overwritten here with the number of volleys; the melee attack uses the same
    /// field.
    /// </summary>
    public void BossMissileInit(WuduanBoss1MissileNode node)
    {
        this.root = node.root;
        currentNode = node;
        missilePointList = new List<Vector3>();
        missilePointList.AddRange(node.landPositionList);
        startMissileInterval = node.startMissileInterval;
        missileInterval = node.missileInterval;
        missileDamage = node.missileDamage;
        missileRange = node.damageRange;
        attackCount = node.attackCount;
    }

    /// <summary>
    /// Presetting timer lets the first volley fire startMissileInterval seconds after entry:
    /// interval 3 and start 1 give timer 2, which reaches 3 after one second.
    /// </summary>
    public void Missile(Action fmissileEnd)
    {
        timer = missileInterval - startMissileInterval;
        missileEndAct = fmissileEnd;
        state = STATE_MISSILE;
    }

    /// <summary>
    /// A null endAction keeps whatever callback was stored before; the crossfaded animation raises
    /// AnimatorEventHammer, which starts the damage phase.
    /// </summary>
    public void Hammer(Action endAction)
    {
        if (endAction != null)
        {
            hammerAction = endAction;
        }
        
        state = STATE_HAMMER;
        this.anim.CrossFade("hammer_attack", 0.1f);
    }

    /// <summary>
    /// Reverses AnimatorEventHammer: gives control back, stops the three shakes, pops the screen
    /// effect and stops the dust.
    /// </summary>
    void EndHammerEffect()
    {
        GameMenu.INSTANCE.gameController.canControl = true;
        GameCameraController.INSTANCE.EnableMove();
        GameCameraController.INSTANCE.cameraShake.StopShake(2);
        GameMenu.INSTANCE.camShake.StopShake(2);
        GameCameraController.INSTANCE.gunShake.StopShake(2);
        C_SCREEN_EFFECT.ScreenEffect.INSTANCE.PopEffect(C_SCREEN_EFFECT.CEffect.BossBomb, 1f, 1f);
        bossDust.SetRun(false);
    }

    public Vector3 BossPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Reads hp as the maximum, so hp must already be set when Start runs; the boss also registers
    /// itself with the HP UI and as LogicRoot.bossInstance.
    /// </summary>
    public virtual void SetProp()
    {
        dangerLevel = 1000;
        BossHpUI.INSTANCE.SetBoss(this.transform);
        // Far in the past so the first hit while moving can roll a stagger straight away.
        lastHurtTime = -100;
        LogicRoot.bossInstance = this;
        totalHp = hp;
        desireSpeed = 8;
        acc = UnityEngine.Random.Range(8f, 10f);
        startCallInterval = 1;
        callInterval = 12;
        anim.speed = UnityEngine.Random.Range(0.9f, 1.1f);
        slowdownDistance = 10;
        // Includes the root and all descendants; if several transforms share a name, the last one
        // found is kept.
        Transform[] children = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].name.Equals("Bip01 R Hand"))
            {
                rightHandTrans = children[i];
            }else if (children[i].name.Equals("MISSILE"))
            {
                missileTransform = children[i];
            }
        }

        ChangeState(STATE_NULL);
        this.GetComponent<ShadowProjector>().ShadowSize = 7f;
        bossDust = MeshBakerUtil.GetComponent<MeshFogControl>(gameObject);
        // Detached so the dust stays where AnimatorEventHammer places it instead of following the
        // boss.
        bossDust.transform.parent = null;
    }

    /// <summary>
    /// Turns 5% of the way toward the hero each frame and brakes at 10 units per second, so a speed
    /// of 3 reaches 0 in 0.3 seconds.
    /// </summary>
    protected override void ProcessIdle()
    {
        Vector3 targetPoint = HeroController.INSTANCE.transform.position;
        Vector3 dir = targetPoint - this.transform.position;
        dir.y = 0;
        rotation = Quaternion.Slerp(rotation, Quaternion.LookRotation(dir), 0.05f);
        currentSpeed = Mathf.Max(0, currentSpeed - 10 * Time.deltaTime);
        anim.SetFloat("Speed", currentSpeed);
    }

    public override void Update()
    {
        base.Update();
        // A dead boss also skips the animator speed update and the spawn pools below.
        if (hp <= 0) return;
        switch (state)
        {
            case STATE_NULL:
                currentSpeed -= 10 * Time.deltaTime;
                currentSpeed = Mathf.Max(currentSpeed, 0);
                Vector3 targetPoint = HeroController.INSTANCE.transform.position;
                Vector3 dir = targetPoint - this.transform.position;
                dir.y = 0;
                rotation = Quaternion.Slerp(rotation, Quaternion.LookRotation(dir), 0.05f);
                break;
            case STATE_IDLE:
                ProcessIdle();

                break;
            case STATE_MOVETO_POINT:
                timer += Time.deltaTime;
                
                ProcessMove();
                break;
            case STATE_ATTACK:
                timer += Time.deltaTime;
                ProcessAttack();
                break;
            // Chasing accelerates at 2 units per second up to desireSpeed; after keepMoveTime
            // seconds without arrival the chase gives up, clears attackCount and runs
            // moveAttackAction once.
            case STATE_MOVETO_HERO:
                timer += Time.deltaTime;
                currentSpeed += 2 * Time.deltaTime;
                currentSpeed = Mathf.Clamp(currentSpeed, 0, desireSpeed);
                currentTrackTime += Time.deltaTime;
                {
                    if (currentTrackTime >= keepMoveTime)
                    {
                        attackCount = 0;
                        ChangeState(STATE_NULL);
                        if (moveAttackAction != null)
                        {
                            moveAttackAction();
                            moveAttackAction = null;
                        }
                    }
                    else
                    {
                        ProcessMove();
                    }
                }
                break;
            case STATE_CALL:
                timer += Time.deltaTime;
                // After callDuration seconds the call ends, spawning starts and OnActionEnd moves
                // the boss to idle.
                if (timer > callDuration)
                {
                    timer = 0;
                    anim.CrossFade("callEnd", 0.3f);
                    CreateZombieStart();
                    OnActionEnd();
                }
                break;
            case STATE_MISSILE:
                timer += Time.deltaTime;
                ProcessMissile();
                break;
            case STATE_HAMMER:
                currentSpeed -= 10 * Time.deltaTime;
                currentSpeed = Mathf.Max(currentSpeed, 0);
                break;
            case STATE_HAMMER_HURT:
                hammerTimeCount += Time.deltaTime;
                // Damage lands once, in the last second of the hammer: with duration 3 the hero is
                // hit on the first frame past 2 seconds, and a duration of 1 or less hits on the
                // first frame.
                if (!hammerHit && hammerTimeCount + 1.0f > hammerDuration)
                {
                    hammerHit = true;
                    HeroController.INSTANCE.Hit(hammerDmg, false);
                }

                // Effects are undone before the callback runs, and the callback is cleared so it
                // cannot fire twice.
                if(hammerTimeCount > hammerDuration)
                {
                    EndHammerEffect();
                    hammerAction();
                    hammerAction = null;
                    state = STATE_NULL;
                }
                break;
            default:

                break;
        }

        anim.SetFloat("Speed", currentSpeed);
        // Ratio for the animator, e.g. 4 of a desired 8 gives 0.5.
        anim.SetFloat("SpeedPercent", currentSpeed / desireSpeed);

        // Runs every frame; it returns at once unless spawning is active.
        UpdateCreateZombie();
    }

    void OnActionEnd()
    {
        ChangeState(STATE_IDLE);
        checkCallCount = Mathf.Max(0, checkCallCount - 1);
    }

    public void ChangeState(int newState)
    {
        state = newState;
    }

    /// <summary>
    /// Applies movement every frame in every state: velocity follows the facing direction scaled by
    /// currentSpeed and the animation's SpeedCurve, so stride timing shapes the pace.
    /// </summary>
    void OnAnimatorMove()
    {
        switch (state)
        {
            case STATE_MOVETO_POINT:
                Vector3 desiredVelocity = agent.desiredVelocity;
                desiredVelocity.y = 0;
                // The threshold avoids LookRotation on a zero vector when the agent has no
                // direction.
                if (desiredVelocity.sqrMagnitude > 0.01f)
                {
                    rotation = AbsTween.SLerp(rotation, Quaternion.LookRotation(desiredVelocity), 0.05f);
                }
                break;
            case STATE_ATTACK:
                {
                    Vector3 targetPoint = HeroController.INSTANCE.transform.position;
                    Vector3 dir = targetPoint - this.transform.position;
                    dir.y = 0;
                    if (dir.sqrMagnitude > 0.01f)
                    {
                        // Turning while attacking is slower (1% per frame) than while walking
                        // (5%).
                        rotation = AbsTween.SLerp(rotation, Quaternion.LookRotation(dir), 0.01f);
                    }
                }
                break;
            case STATE_MOVETO_HERO:
                {
                    desiredVelocity = agent.desiredVelocity;
                    desiredVelocity.y = 0;
                    if (desiredVelocity.sqrMagnitude > 0.01f)
                    {
                        rotation = AbsTween.SLerp(rotation, Quaternion.LookRotation(desiredVelocity), 0.05f);
                    }
                }
                break;
            case STATE_NULL:
                break;
            default:
                break;
        }

        // 更新速度
        agent.velocity = transform.forward * currentSpeed * anim.GetFloat("SpeedCurve");
        transform.rotation = rotation;

    }

    //屏幕产生血迹
    public override void ShowAttackBlood(int dir, bool isMirror, float angle)
    {
        if (rightHandTrans == null)
        {
            return;
        }
        Vector3 wordPos = rightHandTrans.position;
        //包含负数
        Vector3 p = GameCameraController.INSTANCE.sceneCamera.WorldToViewportPoint(wordPos) - new Vector3(0.5f, 0.5f, 0);
        UIRoot uiRoot = GameMenu.INSTANCE.GetComponent<UIRoot>();
        float screenToUI_Ratio = (float)uiRoot.activeHeight / Screen.height;
        float w = Screen.width * screenToUI_Ratio;
        float h = Screen.height * screenToUI_Ratio;
        
        Vector3 screenPos = new Vector3(w*p.x, h*p.y, p.z);
        ZombieAttackBlood.Show("Effect/ZombieAttack",screenPos, dir, angle);
    }

    /// <summary>
    /// Scales uniformly; arrival and melee distances scale with it through currentScale.
    /// </summary>
    public void Scale(float value)
    {
        currentScale = value;
        transform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }

    /// <summary>
    /// The combined delegate sets STATE_NULL before calling endAction, so endAction may start the
    /// next action without being overwritten.
    /// </summary>
    public void MoveTo(Vector3 position, Action endAction)
    {
        isTargetHero = false;
        ChangeState(STATE_MOVETO_POINT);
        moveTarget = position;
        agent.Resume();
        agent.SetDestination(moveTarget);
        moveEndAction = () =>
            {
                ChangeState(STATE_NULL);
            };

        moveEndAction += endAction;
    }

    /// <summary>
    /// Must precede MoveToHero, which relies on the attack interval, count and keepMoveTime set
    /// here.
    /// </summary>
    public void MoveToHeroInit(WuduanBoss1MoveToHeroNode moveHeroNode)
    {
        this.desireSpeed = moveHeroNode.walkSpeed;
        this.root = moveHeroNode.root;
        startAttackInterval = moveHeroNode.startAttackInterval;
        attackInterval = moveHeroNode.attackInterval;
        attackDmg = moveHeroNode.dmg;
        attackCount = moveHeroNode.attackCount;
        keepMoveTime = moveHeroNode.keepMoveTime;
    }

    Action moveEndAction;
    int attackCount;
    float keepMoveTime;
    float currentTrackTime;
    private Action moveAttackAction;
    /// <summary>
    /// A non-null attackEndAct starts a fresh engagement: on arrival timer is preset so the first
    /// swing comes after startAttackInterval (interval 2, start 0.5 give timer 1.5). A null call
    /// from ProcessAttack keeps the stored callback, and timer keeps the value it counted during
    /// the chase.
    /// </summary>
    public void MoveToHero(Action attackEndAct)
    {
        currentTrackTime = 0f;
        isTargetHero = true;
        moveTarget = HeroController.INSTANCE.transform.position;
        ChangeState(STATE_MOVETO_HERO);
        // Stops the summon sound so it does not run on while the boss chases.
        if (callAudio != null && callAudio.isPlaying)
        {
            callAudio.Stop();
        }
        bool haveStartInterval = attackEndAct != null;
        moveEndAction = () =>
            {
                if (haveStartInterval)
                {
                    timer = attackInterval - startAttackInterval;
                }
                ChangeState(STATE_ATTACK);
            };
        if (attackEndAct != null)
        {
            this.moveAttackAction = attackEndAct;
        }
    }

    /// <summary>
    /// Arrival is checked against slowdownDistance times scale (10 at scale 1.2 means 12 units); on
    /// arrival the state becomes NULL and then moveEndAction may set a new one, such as
    /// STATE_ATTACK.
    /// </summary>
    protected override void ProcessMove()
    {
        if (agent != null && agent.enabled)
        {
            if(hurtTime > 0)
            {
                hurtTime -= Time.deltaTime;
            }
            else
            {
                currentSpeed += acc * Time.deltaTime;
            }

            if (isTargetHero)
            {
                if(HeroController.INSTANCE != null)
                {
                    moveTarget = HeroController.INSTANCE.transform.position;
                }
            }

            currentSpeed = Mathf.Min(currentSpeed, desireSpeed);

            //移动 并且存储当前方位
            if (Vector3.Distance(moveTarget, this.agent.destination) > repathDistance)
            {
                agent.SetDestination(moveTarget);
            }
            
            {
                float moveDistance = Vector3.Distance(moveTarget, transform.position);
                if (moveDistance < slowdownDistance * currentScale)
                {
                    ChangeState(STATE_NULL);
                    moveEndAction();
                }
            }
            
            walkSoundTimer += Time.deltaTime;

            checkTimeCount += Time.deltaTime;
            if(checkTimeCount > 1)
            {
                checkTimeCount = 0;
            }

            // Only resets the timer and picks the next interval between 0.5 and 3 seconds.
            if (walkSoundTimer >= stepSoundInterval)
            {
                walkSoundTimer = 0;
                stepSoundInterval = UnityEngine.Random.Range(0.5f, 3f);
            }

            anim.SetFloat("Speed", currentSpeed);
        }
    }

    /// <summary>
    /// Brakes and turns 3% toward the hero per frame, writing the rotation to the transform
    /// directly.
    /// </summary>
    private void ProcessTurnHero()
    {
        currentSpeed -= acc * Time.deltaTime;
        currentSpeed = Mathf.Max(currentSpeed, 0);
        Vector3 relativePos = HeroController.INSTANCE.transform.position - transform.position;
        relativePos.y = 0;
        if (relativePos.sqrMagnitude > 0.01f)
        {
            Quaternion newRotation = Quaternion.LookRotation(relativePos);
            rotation = AbsTween.SLerp(rotation, newRotation, 0.03f);
            transform.rotation = rotation;
        }
        anim.SetFloat("Speed", currentSpeed);
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Keeps the AudioSource so MoveToHero can stop it.
    /// </summary>
    public bool PlayCall()
    {
        timer = 0;
        ChangeState(STATE_CALL);
        callAudio = AudioManager.INSTANCE.Play(SOUND_ROOT + SOUND_CALL, Vector3.zero, false);
        return true;
    }
    
    /// <summary>
    /// Starts a swing every attackInterval seconds; the damage comes later from
    /// AnimatorEventAttackEnd in that animation. If the hero gets out of reach, chasing resumes
    /// with the callback kept.
    /// </summary>
    protected override void ProcessAttack()
    {
        currentSpeed -= acc * Time.deltaTime;
        currentSpeed = Mathf.Max(currentSpeed, 0);
        if (timer > attackInterval)
        {
            timer = 0;
            anim.CrossFade("attack", 0.2f);
            AudioManager.INSTANCE.Play(SOUND_ROOT + SOUND_ATTACK, Vector3.zero);
        }
        float dis = Vector3.Distance(HeroController.INSTANCE.transform.position, this.transform.position);
        if (dis > needMoveDistance * currentScale)
        {
            MoveToHero(null);
        }
    }

    /// <summary>
    /// Starts the missile animation every missileInterval seconds; the balls are spawned by
    /// AnimatorEventMissileFire.
    /// </summary>
    void ProcessMissile()
    {
        currentSpeed -= acc * Time.deltaTime;
        currentSpeed = Mathf.Max(currentSpeed, 0);
        {
            if (timer >= missileInterval)
            {
                anim.CrossFade("missile", 0.1f);
                timer = 0;
            }
        }
    }

    public override void Hit(float dmg, Vector2 attackedBlend, Vector2 attackedForce, float basePower)
    {
        // Ignores hits after death, so the death sequence and root.Finish run once.
        if (hp <= 0) return;
        hp -= dmg;
        if (hp <= 0)
        {
            //死亡
            if(BossHpUI._INSTANCE != null)
            {
                BossHpUI._INSTANCE.Dismiss();
            }
            currentSpeed = 0;
            AudioManager.INSTANCE.Play(SOUND_ROOT + SOUND_DIE, Vector3.zero);
            anim.CrossFade("die", 0.2f);
            ChangeState(STATE_DIE);
            root.Finish();
            
        }

        if (hp > 0)
        {
            if (state == STATE_MOVETO_POINT || state == STATE_MOVETO_HERO)
            {
                // While walking, a stagger roll happens at most once per 2 seconds and succeeds
                // 30% of the time; hits at 5 s and 6 s give one roll, and the next comes after 7
                // s.
                if (Time.time - lastHurtTime > 2.0f)
                {
                    if (UnityEngine.Random.Range(0f, 1f) > 0.7F)
                    {
                        anim.CrossFade("hit", 0.2f);
                        AudioManager.INSTANCE.Play(SOUND_ROOT + SOUND_HURT, Vector3.zero);
                        currentSpeed = 0;
                    }

                    lastHurtTime = Time.time;
                }
            }
        }

        if (isDead)
        {
            SetMultiImage(0.1f);
            return;
        }

        if (isMirror)
        {
            attackedBlend.x = -attackedBlend.x;
            attackedForce.x = -attackedForce.x;
        }
        // Hits slow a fast boss by a factor of 1.1 with a floor of 0.15: with desireSpeed 8, a
        // speed of 6 drops to 5.45.
        if (currentSpeed > desireSpeed / 2.0f)
        {
            currentSpeed = currentSpeed / 1.1f;
            currentSpeed = Mathf.Max(0.15f, currentSpeed);
            anim.SetFloat("Speed", currentSpeed);
        }

        SetMultiImage(0.1f);
    }

    public override void PlayDieAnim()
    {
        GameUIGoldBoomEffect.Show(GameMenu.INSTANCE.effect2PanelTrans, 50, new Vector3(0, 75, 0));
        anim.CrossFade("die", 0.15f);
        // Plays the death animation at a random speed between attackedSeedMax and 1.
        anim.speed = UnityEngine.Random.Range(attackedSeedMax, 1.0f);
        ZombieAudioManager.Play("Zombie/die" + TypeSuffix(this.typeName), ZombieAudioType.HIT);
    }

    /// <summary>
    /// Raised by the hammer animation: starts STATE_HAMMER_HURT, places the dust at the boss, locks
    /// player control, shakes the camera and gun, shows a talk line and a screen effect, and
    /// restarts hammerTimeCount; EndHammerEffect undoes these.
    /// </summary>
    void AnimatorEventHammer()
    {
        state = STATE_HAMMER_HURT;
        bossDust.transform.position = transform.position;
        bossDust.SetRun(true);
        GameMenu.INSTANCE.gameController.canControl = false;
        GameCameraController.INSTANCE.cameraShake.StartShake(0.3f, 0.9f, 0.3f, 0.08f, 2,3);
        GameCameraController.INSTANCE.gunShake.StartShake(0.015f, 0.015f, 0.01f, 0.05f, 2.0f, 3);
        GameMenu.INSTANCE.talkController.Talk("强大的风压让我几乎窒息!");
        C_SCREEN_EFFECT.ScreenEffect.INSTANCE.PushEffect(C_SCREEN_EFFECT.CEffect.BossBomb, 0.1f, 1.0f);
        hammerTimeCount = 0;
        AudioManager.INSTANCE.Play("Zombie/zironman/step", 2);
    }

    void AnimatorEventMissileFire()
    {
        // Launches one ball per landing point from the MISSILE child, each carrying the volley's
        // range and damage.
        var missileCount = missilePointList.Count;
        for (int i = 0; i < missileCount; i++)
        {
            var point = missilePointList[i];

            Transform ballTrans = Instantiate(PrefabResources.Get("Add/WuduanBoss1Ball")) as Transform;
            var ball = ballTrans.GetComponent<GameItemWuduanBossBall>();
            ball.transform.position = missileTransform.position;
            ball.gameObject.SetActive(true);
            ball.Shoot(point, missileRange, missileDamage, () =>
            {

            }, () => 
            {

            });
            
        }
        // attackCount counts volleys; with 3, the third event returns to STATE_NULL and runs
        // missileEndAct once.
        attackCount--;
        if(attackCount <= 0)
        {
            ChangeState(STATE_NULL);
            if(missileEndAct != null)
            {
                missileEndAct();
                missileEndAct = null;
            }
        }
    }

    void AnimatorEventAttackEnd()
    {
        // The camera push is the force without its y and z, 1.2 times as strong; the stored force
        // stays as it is, so every swing pushes alike.
        Vector3 quakeVec = attackForce;
        quakeVec.y = 0;
        quakeVec.z = 0;
        quakeVec = quakeVec * 1.2f;
        // Hero hits count down attackCount and end the engagement at zero; the other branch
        // damages the ZombieTarget returned for the boss position and leaves attackCount
        // unchanged.
        if (target == null || target == HeroController.INSTANCE.transform)
        {
            {
                
                GameCameraController.INSTANCE.ApplyForce(quakeVec);
                HeroController.INSTANCE.Hit(attackDmg, isMirror);
                ShowAttackBlood(0, false, UnityEngine.Random.Range(25, 35));
                
            }

            attackCount--;
            if(attackCount <= 0)
            {
                ChangeState(STATE_NULL);
                if (moveAttackAction != null)
                {
                    moveAttackAction();
                    moveAttackAction = null;
                }
            }
        }
        else
        {
            ZombieTarget zt = ZombieTarget.Get(this.transform.position);
            if (zt != null)
            {
                zt.Hit(attackDmg);
            }

        }
    }

    /// <summary>
    /// Every wave is copied at factor 1.0; totalCount adds each copy's count while nowCount starts
    /// again from 0.
    /// </summary>
    public void CreateZombieStart()
    {
        isCreateZombieActive = true;
        copyedPool.Clear();
        WaveCount = waves.Count;
        for (int i = 0; i < WaveCount; i++)
        {
            ZombieBornPoolCopyed copyed = new ZombieBornPoolCopyed(waves[i], 1.0f);
            totalCount += copyed.count;
            copyedPool.Add(copyed);
        }
        nowCount = 0;
    }

    void BornSuccess(ZombieAbs abs)
    {
        nowCount++;
    }

    /// <summary>
    /// Pools are ticked in order and the loop stops at the first unfinished one, so later waves
    /// only update once earlier ones have spawned everything. With no waves, spawning switches off
    /// on the first update.
    /// </summary>
    void UpdateCreateZombie()
    {
        if (isCreateZombieActive)
        {
            bool isAllBorn = true;
            for (int i = 0; i < WaveCount; i++)
            {
                ZombieBornPoolCopyed copyed = copyedPool[i];
                copyed.Update(HandleZombieDie, BornSuccess);
                if (copyed.nowCount < copyed.count)
                {
                    isAllBorn = false;
                    break;
                }
            }
            if (isAllBorn)
            {
                isCreateZombieActive = false;
            }
        }
    }

    /// <summary>
    /// Removes a summoned zombie that died from the shared StgZombieBornDealer list.
    /// </summary>
    public void HandleZombieDie(ZombieAbs abs)
    {
        StgZombieBornDealer.zombies.Remove(abs);
    }

    public void SetBossPower(float hp, float damage, float score, float size)
    {
    }
}
