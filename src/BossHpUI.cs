using UnityEngine;

/// <summary>
/// The boss hp bar of the game menu: SetBoss shows it filled as the boss's hp, Dismiss hides it.
/// </summary>
public class BossHpUI : MonoBehaviour
{
	public static BossHpUI _INSTANCE;

	public static BossHpUI INSTANCE
	{
		get { return _INSTANCE; }
	}

	public UISprite hpSprite;

	BossInterface boss;

	void Awake()
	{
		_INSTANCE = this;
		hpSprite.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (_INSTANCE == this) _INSTANCE = null;
	}

	public void SetBoss(Transform boss)
	{
		this.boss = boss.GetComponent<ZombieAbs>() as BossInterface;
		hpSprite.gameObject.SetActive(true);
	}

	void Update()
	{
		if (boss != null) hpSprite.fillAmount = boss.BossHpPercent();
	}

	public void Dismiss()
	{
		boss = null;
		hpSprite.gameObject.SetActive(false);
	}
}
