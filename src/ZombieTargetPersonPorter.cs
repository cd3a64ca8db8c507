/*
 * Runs a scripted porter that carries items between two points. Update drives a state machine:
 * IDLE sets the path to targetPos, MOVE ramps speed until arrival, and PICKUP spawns an item under
 * itemParentTrans. MOVE_CARRY then heads to targetPos2, and PUTDOWN releases the item. After that
 * it loops back to IDLE or, once targetItemCount trips are done, enters ARRIVED and reports
 * mission completion. OnAnimatorMove moves the body from the animator's Speed value. Hit lowers hp
 * and may play a flinch; Update turns hp at or below 0 into death and mission failure.
 */
using UnityEngine;
using System;


public class ZombieTargetPersonPorter : ZombieTarget {

    /// <summary>
    /// Value attackedSeed is reset to after a flinch plays, leaving a 30% chance for the next one.
    /// </summary>
    private const float attackedSeedMax = 0.7f;
    private const float minAttackedInterval = 3f;
    /// <summary>
    /// Shared cooldown for every speech bubble, whether spawned from pickup, putdown or Hit.
    /// </summary>
    private const float minTalkViewShowInterval = 5f;
    private const float arriveDistance = 1f;

    public const int STATE_IDLE = 0;
    public const int STATE_MOVE = 1;
    public const int STATE_PICKUP = 2;
    public const int STATE_MOVE_CARRY = 3;
    public const int STATE_PUTDOWN = 4;
    public const int STATE_ARRIVED = 5;


    public TweenMatMainColor colorTweener;

    // 血量显示
    public Transform hpMarkTrans;
    public UILabel hpMarkLabel;
    public UISprite hpMarkFillSprite;

    public Transform talkViewSample;
    public Transform itemParentTrans;


    // 动画组件
    private Animator anim;

    // 导航代理
    private NavMeshAgent _agent;


    private Transform itemTrans;
    private Transform itemTransSample;

    /// <summary>
    /// Counts finished trips. PUTDOWN compares it against targetItemCount to pick the bubble text
    /// and to decide between another trip and ARRIVED.
    /// </summary>
    private int alreadyFinished = 0; // 已经搬完的数量

    private float currentSpeed;

    private float lastAttackedTime;
    private float lastTalkViewShowTime;

    private bool isDead;
    private bool isHurt;


    private float timer;

    // 状态
    [HideInInspector]
    public int state;

    // 物品名称
    private string itemName = "WoodenBox";
    private int targetItemCount = 3;

    private float hp = 200f;            // 血量
    private float maxHp = 200f;
    /// <summary>
    /// Threshold for the one-time red tint. Show sets it to half of maxHp.
    /// </summary>
    private float hurtHp = 100f;
    
    private float desireSpeed = 1f;  // 最大速度
    private float acc = 1f;         // 加速度
    

    /// <summary>
    /// Seconds after a flinch during which OnAnimatorMove holds the porter in place.
    /// </summary>
    private float hitRecoverTime = 1f; // 被击多久后后恢复行走
    
    /// <summary>
    /// Hit plays a flinch when a random value in 0..1 exceeds this. Each miss lowers it by 0.2,
    /// making the next flinch likelier.
    /// </summary>
    private float attackedSeed = 0.5f;   // 被攻击触发 attacked动画的概率

    public NavMeshAgent agent
    {
        get
        {
            // Fetched on first use and enabled at that point.
            if (_agent == null)
            {
                _agent = GetComponent<NavMeshAgent>();
                _agent.enabled = true;
            }
            return _agent;
        }
    }

    public override void Show()
    {
        if (endDelegate != null)
        {
            endDelegate();
        }

        // Parses behaviour as "hp,speed,item,count". Values parsed before a failure are kept and
        // the rest stay at defaults. Example: "300,1.5" sets maxHp and hp to 300, hurtHp to 150
        // and speed to 1.5; reading args[2] then throws and is swallowed, leaving WoodenBox and 3.
        string[] args = behaviour.Split(',');
        try
        {
            maxHp = float.Parse(args[0]);
            hp = maxHp;
            hurtHp = maxHp / 2f;
       
            desireSpeed = float.Parse(args[1]);

            string name = args[2];
            // An item name is accepted only if its carry prefab exists, so an unknown name keeps
            // the current one.
            if(PrefabResources.Get("Item/Carry/" + name) != null)
            {
                itemName = name;
            }
            targetItemCount = int.Parse(args[3]);
           
        }
        catch (Exception)
        {
        }
        
    }

    public override string GetInfo()
    {
        return "血量，最大移动速度，物品名,  数量 （默认：血量200，最大移动速度1，物品名WoodenBox, 3";
    }

    void Start()
    {
        SetProp();
    }

    protected virtual void SetProp()
    {
        anim = GetComponent<Animator>();
        targets.Add(this);

        // Reads itemName as it is at Start, so a name from Show takes effect only if Show ran
        // first.
        itemTransSample = PrefabResources.Get("Item/Carry/" + itemName);

        state = STATE_IDLE;
    }


    protected virtual void Update()
    {
        if (isDead || !HeroController.INSTANCE.isLoaded)
        {
            return;
        }

        // isDead set here makes the early return above skip all later frames, so death and
        // MissionFailed happen once.
        if (hp <= 0)
        {
            PlayDieAnim();
            isDead = true;
            return;
        }


        // STATE_ARRIVED has no case, so after the last delivery the porter only keeps the hp
        // check.
        switch (state)
        {
            case STATE_IDLE:
                ProcessIdle();
                break;

            case STATE_MOVE:
                ProcessMove();
                break;

            case STATE_PICKUP:
                ProcessPickUp();
                break;

            case STATE_MOVE_CARRY:
                ProcessMoveCarry();
                break;

            case STATE_PUTDOWN:
                ProcessPutDown();
                break;
        }
    }

    /// <summary>
    /// Runs for a single frame and only sends the agent toward the pickup point; ProcessMove checks
    /// arrival from then on.
    /// </summary>
    protected virtual void ProcessIdle()
    {
        state = STATE_MOVE;
        anim.SetBool("IsCarry", false);
        agent.SetDestination(targetPos);
    }

    protected virtual void ProcessMove()
    {
        float distance = Vector3.Distance(targetPos, transform.position);

        if (distance <= arriveDistance)
        {
            agent.Stop();
            currentSpeed = 0.11f;
            anim.SetFloat("Speed", 0.11f);

            state = STATE_PICKUP;
            anim.CrossFade("PICKUP", 0.2f);

            timer = 0f;
        }
        else
        {
            // Speed rises by acc per second up to desireSpeed. With both at 1, full speed is
            // reached about one second after leaving 0.
            currentSpeed += acc * Time.deltaTime;
            currentSpeed = Mathf.Min(currentSpeed, desireSpeed);
            anim.SetFloat("Speed", currentSpeed);
        }

    }

    protected virtual void ProcessPickUp()
    {
        timer += Time.deltaTime;
        // The item appears 0.35 s into PICKUP, and the null check stops a second copy on later
        // frames. The state ends at 1.5 s.
        if(timer >= 0.35f && itemTrans == null)
        {
            itemTrans = Instantiate(itemTransSample) as Transform;
            itemTrans.parent = itemParentTrans;
            itemTrans.localPosition = Vector3.zero;
            itemTrans.localRotation = Quaternion.identity;
            itemTrans.localScale = Vector3.one;
            itemTrans.gameObject.SetActive(true);


            // talkView
            if((UnityEngine.Random.Range(0f, 1f) > 0.5f) && (Time.time - lastTalkViewShowTime >= minTalkViewShowInterval))
            {
                lastTalkViewShowTime = Time.time;

                Transform newTransform = Instantiate(talkViewSample) as Transform;
                newTransform.parent = talkViewSample.parent;
                newTransform.localPosition = talkViewSample.localPosition;
                newTransform.rotation = talkViewSample.rotation;
                newTransform.localScale = talkViewSample.localScale;
                newTransform.gameObject.SetActive(true);

                UILabel label = newTransform.GetComponentInChildren<UILabel>();
                label.text = (UnityEngine.Random.Range(0f, 1f) > 0.5f) ? "任务好艰巨!" : "好重啊！";
            }
        }


        if (timer >= 1.5f)
        {
            state = STATE_MOVE_CARRY;
            timer = 0;
            anim.SetBool("IsCarry", true);
            currentSpeed = 0.11f;
            anim.CrossFade("MOVE_CARRY", 0.2f);
            anim.SetFloat("Speed", 0.11f);
            agent.SetDestination(targetPos2);
        }
    }

    protected virtual void ProcessMoveCarry()
    {

        float distance = Vector3.Distance(targetPos2, transform.position);

        // Carry arrival uses a strict less-than, while the empty walk in ProcessMove accepts
        // exactly arriveDistance.
        if (distance < arriveDistance)
        {
            agent.Stop();
            currentSpeed = 0f;
            anim.SetFloat("Speed", 0f);
            state = STATE_PUTDOWN;

            anim.CrossFade("PUTDOWN", 0.1f);
            timer = 0;
        }
        else
        {
            currentSpeed += acc * Time.deltaTime;
            currentSpeed = Mathf.Min(currentSpeed, desireSpeed);
            anim.SetFloat("Speed", currentSpeed);
        }

    }


    protected virtual void ProcessPutDown()
    {
        timer += Time.deltaTime;

        if (timer >= 0.5f && itemTrans != null)
        {
            // Unparenting and turning off kinematic lets physics take over the item once it is
            // released 0.5 s into PUTDOWN.
            itemTrans.parent = null;

            if (itemTrans.rigidbody != null)
            {
                itemTrans.rigidbody.isKinematic = false;
            }

            itemTrans = null;


            // talkView
            if ((UnityEngine.Random.Range(0f, 1f) > 0.5f) && (Time.time - lastTalkViewShowTime >= minTalkViewShowInterval))
            {
                lastTalkViewShowTime = Time.time;

                Transform newTransform = Instantiate(talkViewSample) as Transform;
                newTransform.parent = talkViewSample.parent;
                newTransform.localPosition = talkViewSample.localPosition;
                newTransform.rotation = talkViewSample.rotation;
                newTransform.localScale = talkViewSample.localScale;
                newTransform.gameObject.SetActive(true);

                UILabel label = newTransform.GetComponentInChildren<UILabel>();
                // Checked before the increment below, so it holds the trips finished before this
                // one. With a count of 3, the first, second and third deliveries each take a
                // different branch.
                if(alreadyFinished >= targetItemCount - 1)
                {
                    label.text = (UnityEngine.Random.Range(0f, 1f) > 0.5f) ? "我们成功啦" : "这活以后别找我干";
                }
                else if(alreadyFinished > 0)
                {
                    label.text = (UnityEngine.Random.Range(0f, 1f) > 0.5f) ? "还有东西要搬" : "好累啊";
                }
                else
                {
                    label.text = "搬完一部分了";
                }
            }



        }

        // At 2 s the trip counts. Once the target count is met, the porter stops in ARRIVED and
        // reports success; otherwise IDLE starts the next trip.
        if (timer >= 2.0f)
        {
            alreadyFinished++;

            if (alreadyFinished >= targetItemCount)
            {
                state = STATE_ARRIVED;
                timer = 0;

                anim.SetBool("IsCarry", false);
                currentSpeed = 0f;
                anim.SetFloat("Speed", 0f);

                HeroController.INSTANCE.MissionCompleted();
            }
            else
            {
                state = STATE_IDLE;
                timer = 0;
                anim.SetBool("IsCarry", false);
                currentSpeed = 0f;
                anim.SetFloat("Speed", 0f);
            }
        }
    }





    public override void Hit(float dmg)
    {
        // Damage is applied in every state, even when the early return below skips the reaction.
        hp -= dmg;


        if(isDead || (state != STATE_MOVE_CARRY && state != STATE_MOVE))
        {
            return;
        }

        if((state == STATE_MOVE_CARRY || state == STATE_MOVE))
        {
            // Example: seed 0.5 gives a 50% chance. A miss lowers it to 0.3, so the next chance is
            // 70%. Hits within 3 seconds of the last flinch also take the miss branch and lower
            // the seed.
            if (UnityEngine.Random.Range(0f, 1f) > attackedSeed && Time.time - lastAttackedTime >= minAttackedInterval)
            {
                lastAttackedTime = Time.time;
                attackedSeed = attackedSeedMax;
                if (state == STATE_MOVE)
                {
                    anim.CrossFade("ATTACKED", 0.01f);
                }
                else
                {
                    anim.CrossFade("CARRY_ATTACKED", 0.01f);
                }

            }
            else
            {
                attackedSeed -= 0.2f;
            }
        }
       


        // Tints once, when hp first falls to half of maxHp. The tint is stronger the lower hp is:
        // at 100 of 200, the colour is halfway from white to (1, 0.4, 0.4).
        if (!isHurt && hp <= hurtHp)
        {
            if (colorTweener != null)
            {
                colorTweener.enabled = true;

                colorTweener.to = Color.Lerp(Color.white, new Color(1f, 0.4f, 0.4f), 1f - (hp / maxHp));
                hpMarkFillSprite.color = Color.red;
                hpMarkLabel.color = Color.red;

                isHurt = true;
            }
        }


        // Plays a one-shot pulse on the health label for every hit that gets past the state check.
        TweenScale ts = hpMarkLabel.GetComponent<TweenScale>();
        if (ts != null)
        {
            ts.isPingPongLoop = false;
            ts.ResetFactor();
            ts.ResetStart();
            ts.Play(true);
        }

        // talkView
        if ((UnityEngine.Random.Range(0f, 1f) > 0.3f) && (Time.time - lastTalkViewShowTime >= minTalkViewShowInterval))
        {
            lastTalkViewShowTime = Time.time;

            Transform newTransform = Instantiate(talkViewSample) as Transform;
            newTransform.parent = talkViewSample.parent;
            newTransform.localPosition = talkViewSample.localPosition;
            newTransform.rotation = talkViewSample.rotation;
            newTransform.localScale = talkViewSample.localScale;
            newTransform.gameObject.SetActive(true);

            UILabel label = newTransform.GetComponentInChildren<UILabel>();
            label.text = (UnityEngine.Random.Range(0f, 1f) > 0.5f) ? "救，救命啊！" : "不要让僵尸打我!";
        }
    }

    void OnAnimatorMove()
    {
        // Defining this callback means the animator's own root motion is not applied. The porter
        // is pushed along its forward axis at Speed × 2 when empty and Speed × 1 when carrying.
        if (state == STATE_MOVE || state == STATE_MOVE_CARRY)
        {
            // No movement within hitRecoverTime of the last flinch, giving the flinch time to
            // play.
            if(isDead || Time.time - lastAttackedTime < hitRecoverTime)
            {
                return;
            }

            Vector3 move = transform.position;
            float speedUp = 2f;
            if (state == STATE_MOVE_CARRY)
            {
                speedUp = 1f;
            }

            move += anim.GetFloat("Speed") * speedUp * Time.deltaTime * transform.forward;
            transform.position = move;
        }
        
    }

    protected virtual void PlayDieAnim()
    {
        if (itemTrans != null)
        {
            itemTrans.parent = null;

            if (itemTrans.rigidbody != null)
            {
                itemTrans.rigidbody.isKinematic = false;
                // A carried item is thrown with a random force: sideways −3..3, up 3..5, each
                // scaled by 60.
                itemTrans.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(3f, 5f), UnityEngine.Random.Range(-3f, 3f)) * 60f);
            }

            itemTrans = null;
        }

        anim.CrossFade("DIE", 0.15f);
        anim.speed = UnityEngine.Random.Range(0.85f, 1f);

        // Losing the porter fails the mission.
        HeroController.INSTANCE.MissionFailed();
    }


    void LateUpdate()
    {
        if(hpMarkTrans != null)
        {
            // Keeps the mark upright. Levelling the camera position to the mark's height makes
            // LookAt turn it only about the vertical axis.
            hpMarkTrans.up = Vector3.up;
            Vector3 target = GameCameraController.INSTANCE.mainCameraTrans.position;
            float fov = GameCameraController.INSTANCE.sceneCamera.fieldOfView;
            float dist = Vector3.Distance(target, hpMarkTrans.position);
            target.y = hpMarkTrans.position.y;

            hpMarkTrans.LookAt(target);
            // Size grows with distance so the mark stays readable. Example: at 20 units and a
            // field of view of 58 or more, 0.013 becomes 0.013^0.9 ≈ 0.020.
            float scaleFactor = 0.00065f * dist;
            
          

            if (fov < 58f)
            {
                // Narrower fields of view shrink the mark by (2·sin(fov/2))^0.85. At 58 degrees
                // this factor is about 0.97.
                scaleFactor *= Mathf.Pow(Mathf.Sin(Mathf.Deg2Rad * fov * 0.5f) * 2f, 0.85f);
            }
            
            scaleFactor = Mathf.Pow(scaleFactor, 0.9f);
          

            hpMarkTrans.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);

       
        }

        // 血量显示
        if(hpMarkLabel != null)
        {
            float rate = hp / maxHp;
            if (rate < 0)
            {
                rate = 0f;
            }

            // Rounding up keeps a living porter from showing 0%: 1 hp of 200 shows 1%. Negative hp
            // is clamped so it shows 0%.
            hpMarkLabel.text = Mathf.CeilToInt(rate * 100f) + "%";
            hpMarkFillSprite.fillAmount = rate;
        }
    }
}
