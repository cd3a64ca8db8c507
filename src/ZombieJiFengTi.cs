/*
 * Drives one kind of zombie through a state machine that Update runs each frame: idle hands off to
 * move, move turns into frenzy walk once the target is within startFrenzyDist, and frenzy walk
 * turns into frenzy attack within slowdownDistance. Frenzy attack drops back to frenzy walk when
 * the target strays from the agent's destination. The state methods only set currentSpeed, and
 * OnAnimatorMove turns it into position and facing. Hit lowers hp, may stagger the zombie and
 * forces frenzy, while the animation event AnimatorSeeFrenzyAttack deals the damage. The shared
 * checkTimeCount, timer and isFrenzyed carry state across these calls.
 */
using UnityEngine;

/// <summary>
/// 集奉体
/// </summary>
public class ZombieJiFengTi : ZombieAbs
{
	/// <summary>
	/// These must differ from the base class's STATE_IDLE and STATE_MOVE, since Update switches on
	/// all of them together.
	/// </summary>
	private const int STATE_FRENZY_WALK = 102;
	private const int STATE_FRENZY_ATTACK = 103;
	private const int STATE_DIE = 104;
	
	/// <summary>
	/// Countdown shared by ProcessMove, which reloads it to 2 s, and ProcessFrenzyWalk, which
	/// reloads it to 0.05 s; OnFrenzy zeroes it so the first frenzy check runs at once.
	/// </summary>
	private float checkTimeCount = 0;
	
	private Transform rightHandTrans;
	
	/// <summary>
	/// Lets OnFrenzy act once per SetProp, so CallToRage and the speed change are not repeated on
	/// every hit.
	/// </summary>
	private bool isFrenzyed = false;
	
	private bool canbeHit;
	
	private float startFrenzyDist = 40f;
	
	private float startSpeedMin = 3f;
	private float startSpeedMax = 4f;
	
	public ZombieJiFengTi()
	{
	}

	void Start ()
	{
		//负责播放动画的Animator组件
		anim.runtimeAnimatorController = LocomotionResources.Get("wd.jifengti");

		SetProp();
	}
	
	/// <summary>
	/// Resets per-spawn state, rolling desireSpeed in 3–4 and anim.speed in 0.9–1.1, finds the hand
	/// bone and turns the zombie to face the hero.
	/// </summary>
	public virtual void SetProp()
	{
		canbeHit = true;

		dangerLevel = 10;

		state = STATE_IDLE;
		
		desireSpeed = UnityEngine.Random.Range(startSpeedMin, startSpeedMax);
		
		acc = 10;
		
		anim.speed = UnityEngine.Random.Range(0.9f, 1.1f);
		
		slowdownDistance = 8f;
		
		isFrenzyed = false;
		
		// On an exact name match the last one found wins; with no match rightHandTrans stays null
		// and ShowAttackBlood shows nothing.
		Transform[] bList = GetComponentsInChildren<Transform>();
		for (int i = 0; i < bList.Length; ++i)
		{
			if (bList[i].name.Equals("Bip01 R Hand"))
			{
				rightHandTrans = bList[i];
			}
		}
		
		Vector3 lookAtPoint = HeroController.INSTANCE.transform.position;
		// Flattening the height makes LookAt turn only around the vertical axis.
		lookAtPoint.y = transform.position.y;
		transform.LookAt(lookAtPoint);
	}
	
	public override void Update()
	{
		base.Update();
		
		// A dead zombie runs no state logic, and the Speed parameter below keeps its last value.
		if (hp <= 0) return;
		
		switch(state)
		{
		case STATE_IDLE:
			ProcessIdle();
			break;
		case STATE_MOVE:
			ProcessMove();
			break;
		case STATE_FRENZY_WALK:
			ProcessFrenzyWalk();
			break;
		case STATE_FRENZY_ATTACK:
			ProcessFrenzyAttack();
			break;
		case STATE_DIE:
			break;
		}
		
		anim.SetFloat("Speed", currentSpeed);
	}


	private void OnAnimatorMove()
	{
		// Position is moved here by code in the two walking states only, and it stays frozen for
		// minAttackedInterval after a stagger in Hit. For example, at currentSpeed 4 in frenzy
		// walk it moves 4 × 1.75 = 7 units per second.
		if (state == STATE_FRENZY_WALK || state == STATE_MOVE)
		{
			if (Time.time - lastAttackedTime < minAttackedInterval)
				return;
			
			float extraScale = 1f;  //速度缩放值
			
			if (state == STATE_FRENZY_WALK)
			{
				extraScale = 1.75f;
			}

	        Vector3 p = transform.position;
	
	        if (currentSpeed > 0)
	        {
	            p += transform.forward * currentSpeed * extraScale * Time.deltaTime;
	        }
			
	        transform.position = p;
	
	        // LookRotation needs a non-zero direction, so turning is skipped while the agent wants
	        // no motion; Slerp at 0.2 per frame smooths the turn.
	        if (agent.desiredVelocity == Vector3.zero) return;
	
			Quaternion rot = Quaternion.LookRotation(agent.desiredVelocity);
	        transform.rotation = Quaternion.Slerp(transform.rotation, rot, 0.2f);
		}
	}
	
	public override void ShowAttackBlood(int dir, bool isMirror, float angle)
	{
		if (rightHandTrans == null) return;
		
		Vector3 rhwp = rightHandTrans.position;
		// Subtracting 0.5 centres the viewport point, so x and y run from -0.5 to 0.5 around the
		// screen middle.
		Vector3 cameraPort = GameCameraController.INSTANCE.sceneCamera.WorldToViewportPoint(rhwp) - new Vector3(0.5f, 0.5f, 0);
		
		UIRoot root = GameMenu.INSTANCE.gameObject.GetComponent<UIRoot>();
		
		// Scales to the UI root's virtual size. With activeHeight 640 on a 1280×720 screen, pScale
		// is 0.889 and the width is 1137.8. A hand at viewport x 0.75 lands at 0.25 × 1137.8 ≈ 284
		// units right of centre.
		float pScale = (float)root.activeHeight / (float)Screen.height;
		float screenWidth = Screen.width * pScale;
		float screenHeight = Screen.height * pScale;
		
		Vector3 hitPos = new Vector3(screenWidth * cameraPort.x, screenHeight * cameraPort.y, cameraPort.z);
		
		ZombieAttackBlood.Show("Effect/ZombieAttack", hitPos, dir, angle);
	}
	
	protected override void ProcessIdle()
	{
		// Idle lasts a single frame; the wander sound plays once on entering move.
		state = STATE_MOVE;
		//走路
		//闲置语音
		ZombieAudioManager.Play("Zombie/zpolluter/wander", ZombieAudioType.WALK);
	}
	
	protected override void ProcessMove()
	{
		if (agent == null || !agent.enabled)
			return;

        Transform t = target;

        if (t == null)
        {
            t = HeroController.INSTANCE.transform;
        }

        //如果target位置改变超过一定距离，需要重新定义目标点
		if (Vector3.Distance(t.position, agent.destination) > 15f)
        {
			agent.SetDestination(t.position);
        }
		
		float dist = Vector3.Distance(t.position, transform.position);
		
		// Speeds up by acc per second up to desireSpeed; with acc 10 it reaches 3.5 from rest in
		// 0.35 s.
		currentSpeed = currentSpeed + acc * Time.deltaTime;
		currentSpeed = Mathf.Min(currentSpeed, desireSpeed);
		
		walkSoundTimer += Time.deltaTime;
		
		checkTimeCount -= Time.deltaTime;
		// checkTimeCount starts at 0, so the distance test runs on the first move frame and then
		// every 2 s.
		if (checkTimeCount < 0)
		{
			checkTimeCount = 2f;
			
			Vector3 targetPos = t.position;
			Vector3 mosPos = transform.position;
			float dist2 = Vector3.Distance(targetPos, mosPos);
			if (dist2 <= startFrenzyDist)
			{
				timer = 0;
				state = STATE_FRENZY_WALK;
				
				OnFrenzy();
			}
		}
		
		//走路声音
		if (walkSoundTimer >= walkSoundInterval)
		{
			walkSoundTimer = 0;
			walkSoundInterval = UnityEngine.Random.Range(0.5f, 3f);
			ZombieAudioManager.Play("Zombie/zpolluter/wander", ZombieAudioType.WALK);
		}
	}
	
	private void OnFrenzy()
	{
		if (!isFrenzyed)
		{
			// Zeroing the countdown makes ProcessFrenzyWalk test the attack distance on its next
			// frame.
			checkTimeCount = 0;
			isFrenzyed = true;
			//可以示警到附近的僵尸
			CallToRage();
			
			desireSpeed = desireSpeed * minAttackedInterval;
		}
	}
	
	/// <summary>
	/// 疯狂走路
	/// </summary>
	public void ProcessFrenzyWalk()
	{
        if (agent == null || !agent.enabled)
		{
			return;
		}
		
        Transform t = target;

        if (t == null)
        {
            t = HeroController.INSTANCE.transform;
        }

        if (Vector3.Distance(t.position, agent.destination) > repathDistance)
        {
			agent.SetDestination(t.position);
        }
		
		currentSpeed = currentSpeed + acc * Time.deltaTime;
		// In frenzy the cap is repathDistance times desireSpeed, not desireSpeed itself.
		currentSpeed = Mathf.Min(currentSpeed, repathDistance * desireSpeed);
		
		anim.SetFloat("Speed", currentSpeed);
		
		walkSoundTimer += Time.deltaTime;
		checkTimeCount -= Time.deltaTime;
		if (checkTimeCount <= 0)
		{
			checkTimeCount = 0.05f;
			float dist2 = Vector3.Distance(t.position, transform.position);
			if (dist2 <= slowdownDistance)
			{
				state = STATE_FRENZY_ATTACK;
				// For example, with attackInterval 2 and startAttackInterval 0.5, timer starts at
				// 1.5 and the first attack comes 0.5 s later.
				timer = attackInterval - startAttackInterval;  //以较快的攻击频次开始攻击
				ZombieAudioManager.Play("Zombie/zpolluter/born", ZombieAudioType.APPROACH);
			}
		}
		anim.SetFloat("Speed", currentSpeed);
		
		//走路声音
		if (walkSoundTimer >= walkSoundInterval)
		{
			walkSoundTimer = 0;
			walkSoundInterval = UnityEngine.Random.Range(0.5f, 3f);
			ZombieAudioManager.Play("Zombie/zpolluter/wander", ZombieAudioType.WALK);
		}
	}

	/// <summary>
	/// 狂暴攻击
	/// </summary>
	public void ProcessFrenzyAttack()
    {
        if (target == null)
        {
            // Unlike the walk states, this writes the hero into target itself, so target stays set
            // afterwards.
            target = HeroController.INSTANCE.transform;
        }
		
		//如果目标位置与寻路目标点的距离大于一定距离，切换到狂暴走路状态
		if (Vector3.Distance(target.position, agent.destination) > repathDistance)
        {
			state = STATE_FRENZY_WALK;
			
			OnFrenzy();
        }
		
		if (currentSpeed > 0)
		{
			// Brakes at 12 × acc per second, e.g. 120 with acc 10, which stops a speed of 4 in
			// about 0.03 s; Max clamps any overshoot to 0.
			currentSpeed = currentSpeed - 12 * acc * Time.deltaTime;
		}
		currentSpeed = Mathf.Max(0, currentSpeed);
		
		timer += Time.deltaTime;
		if (timer >= attackInterval)
		{
			timer = 0;
			// Only the animation starts here; damage lands when the clip calls
			// AnimatorSeeFrenzyAttack.
			anim.CrossFade("attack", 0.1f);
		}
	}
	
	public override void Hit(float dmg, Vector2 attackedBlend, Vector2 attackedForce, float basePower)
	{
		if (!canbeHit) return;

		// hp drops before the isDead check, so damage still counts even when the rest of the
		// reaction is skipped.
		hp -= dmg;
		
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
		
		// Slows a fast zombie by dividing by 1.1, never below 0.15; at desireSpeed 3.5 a speed of
		// 4 becomes 3.64.
		if (currentSpeed > desireSpeed * 0.5f)
		{
			currentSpeed = currentSpeed / 1.1f;
			currentSpeed = Mathf.Max(currentSpeed, 0.15f);
			anim.SetFloat("Speed", currentSpeed);
			
			float delta = Mathf.Max(1f, 3f - currentSpeed) / 2f;
		}
		
		//闪烁效果
		SetMultiImage(0.1f);
		// Each failed roll lowers attackedSeed by 0.2 and makes the next stagger likelier: at 0.8
		// the chance is 20 %, after one miss 40 %. A stagger resets it to attackedSeedMax and
		// zeroes speed.
		if (UnityEngine.Random.Range(0f, 1f) > attackedSeed && Time.time - lastAttackedTime > minAttackedInterval)
		{
			anim.CrossFade("hit", 0.05f);
			lastAttackedTime = Time.time;
			attackedSeed = attackedSeedMax;
			currentSpeed = 0;
			ZombieAudioManager.Play("Zombie/zpolluter/attacked", ZombieAudioType.HIT);
		}
		else
		{
			attackedSeed -= 0.2f;
		}

		StgZombieBornDealer.WakeUpAllZombies();

		if (hp <= 0)
		{
			state = STATE_DIE;
			currentSpeed = 0;
		}
		
		// A hit while walking jumps straight into frenzy, and OnFrenzy runs on every accepted hit,
		// the killing one included.
		if (state == STATE_MOVE)
		{
			state = STATE_FRENZY_WALK;
		}
		
		OnFrenzy();
	}
	
	//动画调用的接口
	public void AnimatorSeeFrenzyAttack()
	{
		// Ignores repeat animation events within 0.5 s of the last one.
		if (Time.time - lastAttackTime < 0.5f) return;
		
		lastAttackTime = Time.time;
		
		// The camera gets the force without its vertical and depth parts, 1.2 times as strong; the
		// zombie's own force stays as it is, so every attack pushes alike.
		Vector3 tempAF = attackForce;
		tempAF.y = 0; //没有竖直扣血
		tempAF.z = 0;
		tempAF *= 1.2f;

		if (target == null || target == HeroController.INSTANCE.transform)
		{
			GameCameraController.INSTANCE.ApplyForce(tempAF);
            HeroController.INSTANCE.Hit(attackDmg, isMirror);

            // With integer arguments Random.Range leaves out the upper bound, so the angle is 25
            // to 34.
            ShowAttackBlood(0, false, UnityEngine.Random.Range(25, 35));
		}
		else
		{
			// Any target other than the hero is hit through whatever ZombieTarget.Get returns for
			// this position; a null result deals no damage.
			ZombieTarget zt = ZombieTarget.Get(transform.position);
			if (zt != null)
			{
				zt.Hit(attackDmg);
			}
		}
		
		ZombieAudioManager.Play("Zombie/zpolluter/attack", ZombieAudioType.ATTACK);
	}

    public override void PlayDieAnim()
    {
		// Plays the kill banner and a burst of 15 gold effects 120 units above the effect panel
		// before the die animation.
		GameMenuKillSpecialEffect.Show("polluter");
		GameUIGoldBoomEffect.Show(GameMenu.INSTANCE.effect2PanelTrans, 15, new Vector3(0f, 120f, 0f));
		
		anim.CrossFade("die", 0.15f);
		anim.speed = Random.Range(attackedSeedMax, 1f);
		ZombieAudioManager.Play("Zombie/zpolluter/die", ZombieAudioType.HIT);
    }
}
