using UnityEngine;

public class GameWeapon : MonoBehaviour
{
	/// <summary>
	/// Clips carried besides the one loaded.
	/// </summary>
	const int spareClips = 3;

	public string weaponName;
	public Texture uiGunTexture;

	/// <summary>
	/// All bullets, the loaded clip included.
	/// </summary>
	public SafeInt currentBullet = new SafeInt(0);
	public SafeInt currentClipBullet = new SafeInt(0);

	/// <summary>
	/// The gun's stats at its levels, and the damage divisor of the slot it was taken from.
	/// </summary>
	public GunAccessory gun;
	public float gunReduce = 1f;

	float fireTimer = 0;
	float reloadTimer = 0;

	public void SetWeapon(string name)
	{
		weaponName = name;
		uiGunTexture = ResourcesAdv.Load("Textures/Guns/" + name, typeof(Texture)) as Texture;

		gun = GunDataResources.GetGun(name).GetTotalAccessory(ProfileGunData.GetGunData(name).levels);
		int clip = (int)gun.clipVolume;
		currentClipBullet.Value = clip;
		currentBullet.Value = clip * (spareClips + 1);
	}

	/// <summary>
	/// Called each frame for the gun in hand: an empty clip reloads from the rest over reloadTime; while the trigger is
	/// held the gun fires at its rate, each shot taking a bullet (none while the ammo box is on). True when it fires.
	/// </summary>
	public bool UpdateFire(bool isTriggered)
	{
		fireTimer -= Time.deltaTime;
		if (currentClipBullet.Value <= 0 && !GameWeaponController.isAmmoBoxOn)
		{
			if (currentBullet.Value <= 0)
			{
				return false;
			}
			reloadTimer += Time.deltaTime;
			if (reloadTimer < gun.reloadTime)
			{
				return false;
			}
			reloadTimer = 0;
			currentClipBullet.Value = Mathf.Min((int)gun.clipVolume, currentBullet.Value);
		}
		if (!isTriggered || fireTimer > 0)
		{
			return false;
		}
		fireTimer = 1f / gun.frate;
		if (!GameWeaponController.isAmmoBoxOn)
		{
			currentClipBullet.Value--;
			currentBullet.Value--;
		}
		return true;
	}
}
