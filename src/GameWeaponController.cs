using System.Collections.Generic;
using UnityEngine;

public class GameWeaponController : MonoBehaviour
{
	/// <summary>
	/// How long the ammo box, double damage and injection last.
	/// </summary>
	const float buffTime = 10f;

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

	List<GameWeapon> weapons = new List<GameWeapon>();

	float ammoBoxTimer = 0;
	float doubleDmgTimer = 0;
	float injectTimer = 0;

	/// <summary>
	/// Arms the hero with the mission's guns; the first one is in hand.
	/// </summary>
	public void EnableWeapon()
	{
		AddWeapon(gun1Name);
		AddWeapon(gun2Name);
		if (weapons.Count > 0)
		{
			nowWeapon = weapons[0];
			lastPlayedWeaponName = nowWeapon.weaponName;
		}
	}

	void AddWeapon(string gunName)
	{
		if (string.IsNullOrEmpty(gunName))
		{
			return;
		}
		GameWeapon weapon = new GameObject(gunName).AddComponent<GameWeapon>();
		weapon.transform.parent = transform;
		weapon.SetWeapon(gunName);
		weapons.Add(weapon);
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
	}
}
