using System;
using UnityEngine;

/// <summary>
/// Zombie base: hp and hits, the walk to the hero or a ZombieTarget on the NavMeshAgent, the attack and
/// the death. Update fades the hit flash and handles death; each behaviour runs its own states.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
public abstract class ZombieAbs : MonoBehaviour
{
	public const int STATE_IDLE = 0;
	public const int STATE_MOVE = 1;
	public const int STATE_ATTACK = 2;

	// Zombies this close to one that rages are woken by it.
	const float rageDistance = 30f;

	public float hp = 100;
	public float attackDmg = 5;
	public float startAttackInterval = 1;
	public float attackInterval = 2;
	public string typeName = string.Empty;
	// The ZombieTarget the zombie goes for; null for the hero.
	[HideInInspector]
	public Transform target;
	public Action<ZombieAbs> zombieDieDelegate;

	[HideInInspector]
	public int state = STATE_IDLE;
	[HideInInspector]
	public bool isDead;
	public int dangerLevel = 1;

	protected Animator anim;
	protected NavMeshAgent agent;
	protected bool isMirror;
	// A sleeping zombie stays idle until a shot or a raging zombie wakes it.
	protected bool isSleeping;

	protected float timer;
	protected float desireSpeed = 1f;
	protected float currentSpeed;
	protected float acc = 2f;
	protected float slowdownDistance = 2f;
	protected float repathDistance = 1f;
	protected float walkSoundTimer;
	protected float walkSoundInterval = 1f;
	protected float stepSoundInterval = 1f;
	protected Vector3 attackForce = new Vector3(0.5f, 0.5f, 0.5f);
	protected float attackedSeed = 0.5f;
	protected float attackedSeedMax = 0.7f;
	protected float minAttackedInterval = 1.5f;
	protected float lastAttackTime = -100f;
	protected float lastAttackedTime = -100f;
	float multiImage;

	protected void Awake()
	{
		anim = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
	}

	/// <summary>
	/// The first frame with hp at zero or below kills the zombie: its death animation, then zombieDieDelegate.
	/// </summary>
	public virtual void Update()
	{
		if (multiImage > 0)
		{
			multiImage = Mathf.Max(0, multiImage - Time.deltaTime);
			anim.SetFloat("MultiImage", multiImage);
		}
		if (isDead || hp > 0) return;
		isDead = true;
		currentSpeed = 0;
		agent.Stop();
		PlayDieAnim();
		if (zombieDieDelegate != null) zombieDieDelegate(this);
		Destroy(gameObject, 5f);
	}

	public void WakeUp()
	{
		isSleeping = false;
	}

	/// <summary>
	/// Wakes the zombies near this one.
	/// </summary>
	public void CallToRage()
	{
		foreach (ZombieAbs z in StgZombieBornDealer.zombies)
		{
			if (z != null && Vector3.Distance(z.transform.position, transform.position) <= rageDistance) z.WakeUp();
		}
	}

	protected Transform AttackTarget()
	{
		return target != null ? target : HeroController.INSTANCE.transform;
	}

	protected virtual void ProcessIdle()
	{
		if (isSleeping) return;
		state = STATE_MOVE;
		agent.Resume();
		agent.SetDestination(AttackTarget().position);
		ZombieAudioManager.Play("Zombie/approach" + TypeSuffix(typeName), ZombieAudioType.APPROACH);
	}

	protected virtual void ProcessMove()
	{
		Transform t = AttackTarget();
		if (Vector3.Distance(t.position, agent.destination) > repathDistance)
		{
			agent.SetDestination(t.position);
		}
		if (Time.time - lastAttackedTime >= minAttackedInterval)
		{
			currentSpeed = Mathf.Min(currentSpeed + acc * Time.deltaTime, desireSpeed);
		}
		// The agent finds the way; the zombie goes it at its own speed, turning toward it.
		Vector3 way = agent.desiredVelocity;
		agent.velocity = way.normalized * currentSpeed;
		if (way != Vector3.zero)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(way), 0.2f);
		}
		walkSoundTimer += Time.deltaTime;
		if (walkSoundTimer >= walkSoundInterval)
		{
			walkSoundTimer = 0;
			walkSoundInterval = UnityEngine.Random.Range(0.5f, 3f);
			ZombieAudioManager.Play("Zombie/walk" + TypeSuffix(typeName), ZombieAudioType.WALK);
		}
		if (Vector3.Distance(t.position, transform.position) <= slowdownDistance)
		{
			agent.Stop();
			state = STATE_ATTACK;
			// The first attack comes startAttackInterval after arrival.
			timer = attackInterval - startAttackInterval;
		}
	}

	/// <summary>
	/// Strikes every attackInterval: the hero, or the nearest ZombieTarget when that is the target. A target
	/// out of reach sends the zombie walking again.
	/// </summary>
	protected virtual void ProcessAttack()
	{
		currentSpeed = Mathf.Max(0, currentSpeed - 10 * acc * Time.deltaTime);
		Transform t = AttackTarget();
		if (Vector3.Distance(t.position, transform.position) > slowdownDistance + repathDistance)
		{
			state = STATE_MOVE;
			agent.Resume();
			return;
		}
		timer += Time.deltaTime;
		if (timer < attackInterval) return;
		timer = 0;
		lastAttackTime = Time.time;
		anim.CrossFade("attack", 0.1f);
		ZombieAudioManager.Play("Zombie/attack" + TypeSuffix(typeName), ZombieAudioType.ATTACK);
		if (target == null || target == HeroController.INSTANCE.transform)
		{
			GameCameraController.INSTANCE.ApplyForce(attackForce);
			HeroController.INSTANCE.Hit(attackDmg, isMirror);
			ShowAttackBlood(0, false, UnityEngine.Random.Range(25, 35));
		}
		else
		{
			ZombieTarget zt = ZombieTarget.Get(transform.position);
			if (zt != null) zt.Hit(attackDmg);
		}
	}

	/// <summary>
	/// Costs hp, flashes, may stagger (likelier with each hit that does not), and the noise wakes the stage.
	/// </summary>
	public virtual void Hit(float dmg, Vector2 attackedBlend, Vector2 attackedForce, float basePower)
	{
		hp -= dmg;
		SetMultiImage(0.1f);
		if (isDead) return;
		if (isMirror)
		{
			attackedBlend.x = -attackedBlend.x;
		}
		if (UnityEngine.Random.Range(0f, 1f) > attackedSeed && Time.time - lastAttackedTime > minAttackedInterval)
		{
			anim.SetFloat("HitX", attackedBlend.x);
			anim.SetFloat("HitY", attackedBlend.y);
			anim.CrossFade("hit", 0.05f);
			lastAttackedTime = Time.time;
			attackedSeed = attackedSeedMax;
			currentSpeed = 0;
			ZombieAudioManager.Play("Zombie/attacked" + TypeSuffix(typeName), ZombieAudioType.HIT);
		}
		else
		{
			attackedSeed -= 0.2f;
		}
		WakeUp();
		StgZombieBornDealer.WakeUpAllZombies();
	}

	/// <summary>
	/// Puts the attack's blood on the screen; the base has no hand to place it by, so it goes to the centre.
	/// </summary>
	public virtual void ShowAttackBlood(int dir, bool isMirror, float angle)
	{
		ZombieAttackBlood.Show("Effect/ZombieAttack", Vector3.zero, dir, angle);
	}

	public virtual void PlayDieAnim()
	{
		anim.CrossFade("die", 0.15f);
		anim.speed = UnityEngine.Random.Range(attackedSeedMax, 1f);
		ZombieAudioManager.Play("Zombie/die" + TypeSuffix(typeName), ZombieAudioType.HIT);
	}

	/// <summary>
	/// The hit flash: the animator's "MultiImage" level, which fades back to 0 over the next frames.
	/// </summary>
	protected void SetMultiImage(float value)
	{
		multiImage = value;
		anim.SetFloat("MultiImage", value);
	}

	/// <summary>
	/// The part of a sound path that tells zombie types apart: "_" and the type name.
	/// </summary>
	protected string TypeSuffix(string typeName)
	{
		return string.IsNullOrEmpty(typeName) ? string.Empty : "_" + typeName;
	}
}
