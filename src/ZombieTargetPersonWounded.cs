/*
 * Runs a wounded person target that walks to targetPos and completes the mission one second after
 * arriving. Update runs IDLE, MOVE, SCARED and ARRIVED. HitByHero, reached from the hero's hits
 * through a collider helper, stops the walk and holds it in SCARED for scaredTime before moving
 * on. Hit only lowers hp and updates the health mark; hp at or below 0 ends in death and mission
 * failure. LateUpdate scales and turns the health mark the same way as the porter target.
 */
using UnityEngine;

public class ZombieTargetPersonWounded : ZombieTarget {

    private const float arriveDistance = 1f;

    public const int STATE_IDLE = 0;
    public const int STATE_MOVE = 1;
    public const int STATE_SCARED = 2;
    public const int STATE_ARRIVED = 3;


    public TweenMatMainColor colorTweener;

    // 血量显示
    public Transform hpMarkTrans;
    public UILabel hpMarkLabel;
    public UISprite hpMarkFillSprite;

    public Transform talkViewSample;


    // 动画组件
    private Animator anim;

    // 导航代理
    private NavMeshAgent _agent;


    private float currentSpeed;

    private float lastScaredTime;

    private bool isDead;
    private bool isHurt;


    private float timer;

    // 状态
    [HideInInspector]
    public int state;


    private float hp = 200f;            // 血量
    private float maxHp = 200f;
    private float hurtHp = 100f;

    private float desireSpeed = 1f;  // 最大速度
    private float acc = 1f;         // 加速度

    /// <summary>
    /// Length in seconds of the SCARED pause before walking resumes.
    /// </summary>
    private float scaredTime = 5f;  // 逃跑时间
    private float minScaredTime = 4f;   //最小逃跑时间
    private float maxScaredTime = 6f;   //最大逃跑时间

    /// <summary>
    /// After a scare, further hero hits are ignored for this many seconds.
    /// </summary>
    private float scaredInterval = 2f;  // 触发逃跑时间

    public NavMeshAgent agent
    {
        get
        {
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

        // Parses behaviour as "hp,speed". If parsing fails partway, the values already parsed stay
        // and the rest keep their defaults.
        string[] args = behaviour.Split(',');
        try
        {
            maxHp = float.Parse(args[0]);
            hp = maxHp;
            hurtHp = maxHp / 2f;

            desireSpeed = float.Parse(args[1]);

        }
        catch (System.Exception)
        {
        }

    }

    public override string GetInfo()
    {
        return "血量，最大移动速度 （默认：血量200，最大移动速度1）";
    }

    void Start()
    {
        SetProp();
    }

    protected virtual void SetProp()
    {
        anim = GetComponent<Animator>();
        targets.Add(this);

        state = STATE_IDLE;
    }


    protected virtual void Update()
    {
        if (isDead || !HeroController.INSTANCE.isLoaded)
        {
            return;
        }

        // isDead stops every later Update, so death and MissionFailed run once.
        if (hp <= 0)
        {
            PlayDieAnim();
            isDead = true;
            return;
        }


        switch (state)
        {
            case STATE_IDLE:
                ProcessIdle();
                break;

            case STATE_MOVE:
                ProcessMove();
                break;

            case STATE_SCARED:
                ProcessScared();
                break;

            case STATE_ARRIVED:
                ProcessArrived();
                break;
        }
    }

    /// <summary>
    /// Runs one frame and only sends the agent toward targetPos; ProcessMove then checks arrival.
    /// </summary>
    protected virtual void ProcessIdle()
    {
        state = STATE_MOVE;
        agent.SetDestination(targetPos);
    }

    protected virtual void ProcessMove()
    {
        float distance = Vector3.Distance(targetPos, transform.position);

        // Arrival stops the agent and switches to ARRIVED, which no later hit or scare reaction in
        // Hit handles.
        if (distance <= arriveDistance)
        {
            agent.Stop();
            currentSpeed = 0f;
            anim.SetFloat("Speed", 0f);

            state = STATE_ARRIVED;
            anim.CrossFade("IDLE", 0.2f);

            timer = 0f;
        }
        else
        {
            // Speed rises by acc per second and stops at desireSpeed.
            currentSpeed += acc * Time.deltaTime;
            currentSpeed = Mathf.Min(currentSpeed, desireSpeed);
            anim.SetFloat("Speed", currentSpeed);
        }

    }

    protected virtual void ProcessScared()
    {
        
        timer += Time.deltaTime;
        // When the scare runs out, the agent resumes its path and the walk animation returns.
        if (timer >= scaredTime)
        {
            state = STATE_MOVE;
            
            agent.Resume();
            anim.CrossFade("MOVE", 0.4f);
            // Backdates the last scare so HitByHero allows the next one 0.5 s after resuming.
            // Example: resuming at t = 10 stores 8.5, and a hit at 10.4 gives 1.9, which is within
            // 2 and ignored.
            lastScaredTime = Time.time - scaredInterval + 0.5f;
        } 

    }

    protected virtual void ProcessArrived()
    {

        timer += Time.deltaTime;
        // After standing at the destination for one second, the mission is reported complete.
        if (timer >= 1f)
        {
            HeroController.INSTANCE.MissionCompleted();
        }
    }


    public virtual void HitByHero(float dmg)
    {
        // Hits within scaredInterval of the last scare do nothing, so a burst of hits yields one
        // scare.
        if (Time.time - lastScaredTime <= scaredInterval)
        {
            return;
        }

        lastScaredTime = Time.time;

        if (talkViewSample != null)
        {
            Transform newTransform = Instantiate(talkViewSample) as Transform;
            newTransform.parent = talkViewSample.parent;
            newTransform.localPosition = talkViewSample.localPosition;
            newTransform.rotation = talkViewSample.rotation;
            newTransform.localScale = talkViewSample.localScale;
            newTransform.gameObject.SetActive(true);
        }

        timer = 0;
        agent.Stop();
        currentSpeed = 0f;
        anim.SetFloat("Speed", 0f);
        // SCARED holds the target still, because OnAnimatorMove moves it only in MOVE.
        state = STATE_SCARED;
        anim.CrossFade("SCARED", 0.15f);

    }

    public override void Hit(float dmg)
    {
        // Damage counts even after arrival or death; only the tint and pulse are skipped then.
        hp -= dmg;

        if (isDead || state == STATE_ARRIVED)
        {
            return;
        }

        // The tint is set once, when hp first drops to half of maxHp, and is stronger the lower hp
        // is at that moment.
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

        TweenScale ts = hpMarkLabel.GetComponent<TweenScale>();
        if (ts != null)
        {
            ts.isPingPongLoop = false;
            ts.ResetFactor();
            ts.ResetStart();
            ts.Play(true);
        }
    }

    void OnAnimatorMove()
    {

        if (state == STATE_MOVE && !isDead)
        {
            Vector3 move = transform.position;

            // Pushed forward at 0.4 × Speed units per second; this callback replaces the
            // animator's own root motion.
            move += anim.GetFloat("Speed") * 0.4f * Time.deltaTime * transform.forward;
            transform.position = move;
        }

    }

    protected virtual void PlayDieAnim()
    {
        anim.CrossFade("DIE", 0.15f);
        anim.speed = Random.Range(0.85f, 1f);

        HeroController.INSTANCE.MissionFailed();
    }


    void LateUpdate()
    {
        if (hpMarkTrans != null)
        {
            hpMarkTrans.up = Vector3.up;
            Vector3 target = GameCameraController.INSTANCE.mainCameraTrans.position;
            float fov = GameCameraController.INSTANCE.sceneCamera.fieldOfView;
            float dist = Vector3.Distance(target, hpMarkTrans.position);
            target.y = hpMarkTrans.position.y;

            hpMarkTrans.LookAt(target);
            // Scale grows with camera distance: 20 units gives 0.013, which becomes about 0.020
            // after the 0.9 power when the field of view is 58 or more.
            float scaleFactor = 0.00065f * dist;



            if (fov < 58f)
            {
                scaleFactor *= Mathf.Pow(Mathf.Sin(Mathf.Deg2Rad * fov * 0.5f) * 2f, 0.85f);
            }

            scaleFactor = Mathf.Pow(scaleFactor, 0.9f);


            hpMarkTrans.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);


        }

        // 血量显示
        if (hpMarkLabel != null)
        {
            float rate = hp / maxHp;
            if (rate < 0)
            {
                rate = 0f;
            }

            // Rounding up shows 1% for any positive hp below 1% of max; negative hp shows 0%.
            hpMarkLabel.text = Mathf.CeilToInt(rate * 100f) + "%";
            hpMarkFillSprite.fillAmount = rate;
        }
    }
}
