using System.Collections.Generic;
using UnityEngine;

public class GameWeaponController : MonoBehaviour
{
	/// <summary>
	/// How long the ammo box, double damage and injection last.
	/// </summary>
	const float buffTime = 10f;
	/// <summary>
	/// How far a shot reaches.
	/// </summary>
	const float shotRange = 1000f;

	public static string gun1Name = string.Empty;
	public static string gun2Name = string.Empty;
	public static bool isGun1Right = true;
	public static bool isGun2Right = true;
	/// <summary>
	/// Damage divisors for underpowered guns (1 when the gun suits the mission).
	/// </summary>
	public static float gun1Reduce = 1f;
	public static float gun2Reduce = 1f;
	public static float dmgReduce = 1f;
	public static bool isAmmoBoxOn = false;
	public static string lastPlayedWeaponName = string.Empty;

	[HideInInspector]
	public GameWeapon nowWeapon;

	public bool isDoubleDmg = false;
	public bool isInjected = false;

	/// <summary>
	/// Held down, the fire button fires the gun in hand; the change button takes the other gun.
	/// </summary>
	public GameCameraTouchPad fireButton;
	public GameCameraTouchPad changeButton;

	List<GameWeapon> weapons = new List<GameWeapon>();
	bool isFiring = false;

	float ammoBoxTimer = 0;
	float doubleDmgTimer = 0;
	float injectTimer = 0;

	void Start()
	{
		fireButton.onDown = delegate { isFiring = true; };
		fireButton.onUp = delegate { isFiring = false; };
		changeButton.onDown = delegate { ChangeWeapon(); };
	}

	/// <summary>
	/// Arms the hero with the mission's guns that suit it; the first one is in hand.
	/// </summary>
	public void EnableWeapon()
	{
		if (isGun1Right)
		{
			AddWeapon(gun1Name, gun1Reduce);
		}
		if (isGun2Right)
		{
			AddWeapon(gun2Name, gun2Reduce);
		}
		if (weapons.Count > 0)
		{
			nowWeapon = weapons[0];
			lastPlayedWeaponName = nowWeapon.weaponName;
		}
	}

	void AddWeapon(string gunName, float gunReduce)
	{
		if (string.IsNullOrEmpty(gunName))
		{
			return;
		}
		GameWeapon weapon = new GameObject(gunName).AddComponent<GameWeapon>();
		weapon.transform.parent = transform;
		weapon.SetWeapon(gunName);
		weapon.gunReduce = gunReduce;
		weapons.Add(weapon);
	}

	void ChangeWeapon()
	{
		if (weapons.Count > 1)
		{
			nowWeapon = weapons[nowWeapon == weapons[0] ? 1 : 0];
			lastPlayedWeaponName = nowWeapon.weaponName;
		}
	}

	/// <summary>
	/// A shot goes from the gun camera along its view; what it meets takes the gun's damage, less for a gun below the
	/// mission's power and doubled by the AP bullets.
	/// </summary>
	void Shoot()
	{
		Transform gunCamera = GameCameraController.INSTANCE.gunCamera.transform;
		RaycastHit hit;
		if (!Physics.Raycast(gunCamera.position, gunCamera.forward, out hit, shotRange, ~(1 << Constants.UILayer | 1 << Constants.WeaponLayer)))
		{
			return;
		}
		GameItemInteractive item = hit.collider.GetComponent<GameItemInteractive>();
		if (item != null)
		{
			float dmg = nowWeapon.gun.dmg.Value / nowWeapon.gunReduce / dmgReduce * (isDoubleDmg ? 2 : 1);
			item.Hit(dmg, 1f, gunCamera.forward, hit.point, true);
		}
	}

	public void AddAmmoBox()
	{
		ammoBoxTimer = buffTime;
		isAmmoBoxOn = true;
	}

	public void DoubleDmgClick()
	{
		doubleDmgTimer = buffTime;
		isDoubleDmg = true;
	}

	public void InjectClick()
	{
		injectTimer = buffTime;
		isInjected = true;
	}

	void Update()
	{
		ammoBoxTimer -= Time.deltaTime;
		doubleDmgTimer -= Time.deltaTime;
		injectTimer -= Time.deltaTime;
		isAmmoBoxOn = ammoBoxTimer > 0;
		isDoubleDmg = doubleDmgTimer > 0;
		isInjected = injectTimer > 0;
		if (nowWeapon != null && nowWeapon.UpdateFire(isFiring && GameMenu.INSTANCE.gameController.canControl))
		{
			Shoot();
		}
	}
}
