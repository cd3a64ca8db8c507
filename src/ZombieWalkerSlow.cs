using UnityEngine;

/// <summary>
/// The plain zombie: wakes, walks to the hero (or its ZombieTarget) and attacks. The other behaviours
/// derive from it and set their speed, animator controller and whether they wait asleep.
/// </summary>
public class ZombieWalkerSlow : ZombieAbs
{
	protected string controllerName = "Common1";
	// Controllers that have a "Mirror" twin pick one of the two at random.
	protected bool hasMirror = true;
	// A fixed walker keeps desireSpeed as set; the others vary it by up to 10%.
	protected bool isFixedSpeed;

	public ZombieWalkerSlow()
	{
		desireSpeed = 1f;
	}

	protected void Start()
	{
		isMirror = hasMirror && UnityEngine.Random.Range(0, 2) == 1;
		if (controllerName != null)
		{
			anim.runtimeAnimatorController = LocomotionResources.Get(controllerName + (isMirror ? "Mirror" : string.Empty));
		}
		if (isMirror) attackForce.x = -attackForce.x;
		if (!isFixedSpeed) desireSpeed *= UnityEngine.Random.Range(0.9f, 1.1f);
		anim.speed = UnityEngine.Random.Range(0.9f, 1.1f);
	}

	public override void Update()
	{
		base.Update();
		if (hp <= 0) return;
		switch (state)
		{
		case STATE_IDLE:
			ProcessIdle();
			break;
		case STATE_MOVE:
			ProcessMove();
			break;
		case STATE_ATTACK:
			ProcessAttack();
			break;
		}
		anim.SetFloat("Speed", currentSpeed);
	}
}
