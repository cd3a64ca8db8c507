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

	public void SetWeapon(string name)
	{
		weaponName = name;
		uiGunTexture = ResourcesAdv.Load("Textures/Guns/" + name, typeof(Texture)) as Texture;

		int clip = (int)GunDataResources.GetGun(name).GetTotalAccessory(ProfileGunData.GetGunData(name).levels).clipVolume;
		currentClipBullet.Value = clip;
		currentBullet.Value = clip * (spareClips + 1);
	}
}
