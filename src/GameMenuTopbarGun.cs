/*
 * Each frame refreshes the top-bar ammo count and weapon name from the hero's current weapon, and
 * swaps the gun picture only when that weapon changes.
 */
using UnityEngine;

public class GameMenuTopbarGun : MonoBehaviour 
{
	public UITexture gunTexture;
	public UILabel bulletCountLabel;
	
	public UILabel gunName;
	
	private GameWeapon current;
	
	void Update()
	{
		SetBullet();
		
		SetName ();
		
		GameWeapon now=HeroController.INSTANCE.weaponController.nowWeapon;
		
		if(current!=now)
		{
			current=now;
			
			gunTexture.mainTexture=now.uiGunTexture;
			gunTexture.MakePixelPerfect();

			gunTexture.gameObject.SetActive(true);
		}
	}
	
	void SetBullet()
	{
		GameWeapon weapon=HeroController.INSTANCE.weaponController.nowWeapon;
		
		if(weapon==null)
		{
			bulletCountLabel.text=string.Empty;
		}
		else if(GameWeaponController.isAmmoBoxOn)
		{
			// While the ammo box is on, a fixed 999/999 is shown.
			bulletCountLabel.text="999/999";
		}
		else
		{
			// Shows clip ammo over reserve, so 90 in total with 30 in the clip reads "30/60".
			bulletCountLabel.text=weapon.currentClipBullet.Value+"/"+(weapon.currentBullet.Value-weapon.currentClipBullet.Value);
		}
	}
	
	void SetName()
	{
		GameWeapon weapon=HeroController.INSTANCE.weaponController.nowWeapon;
		
		if(weapon==null)
		{
			gunName.text=string.Empty;
		}
		else
		{
			gunName.text=ProfileGunData.GetGunChineseName(weapon.weaponName);
		}
	}
}
