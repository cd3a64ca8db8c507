/*
 * Weapon-slot picker. For each equipped slot whose weapon needs no download, SetText loads a
 * preview through MenuWeaponLoader. The loader's callbacks render it into that slot's texture and
 * name label, and slots without a preview show a plus sprite instead. Gun1Click and Gun2Click put
 * weaponName into the chosen slot, swapping the slots when it already sits in the other one, and
 * store its power from ProfileGunData.GetScore. HideWeapons tears down the previews held in
 * loader1 and loader2.
 */
using System;
using UnityEngine;

public class MessageBoxEquipGun : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel contentLabel;
	public GameObject addSpriteObj1;
	public GameObject addSpriteObj2;
	public UITexture gun1Texture;
	public UITexture gun2Texture;
	public UILabel gun1Name;
	public UILabel gun2Name;

	public string weaponName = string.Empty;
	private MenuWeaponLoader loader1;
	private MenuWeaponLoader loader2;

	public void SetText(string title, string content)
	{
		titleLabel.text = title;
		contentLabel.text = content;

		//解决换武器后,显示旧武器贴图的问题
		gun1Texture.gameObject.SetActive(false);
		gun2Texture.gameObject.SetActive(false);

		bool previewGun1 = false;
		bool previewGun2 = false;
		// An empty name means an empty slot. No loader is fetched, so loader1 keeps whatever a
		// previous SetText stored, and HideWeapons still acts on it.
		if(!Profile.Gun1Name.Equals(string.Empty))
		{
			loader1 = MenuWeaponLoader.GetLoader(Profile.Gun1Name);
			// Weapons that would need a download are not loaded here, and their slot shows the
			// plus sprite.
			if(!loader1.shouldDownload)
			{
				previewGun1 = true;
				loader1.loadFailedDelegate = LoadFailed1;
				loader1.loadEndDelegate = LoadEnd1;
				loader1.instantiateEndDelegate = InstantiateEnd1;
				// Delegates are set before Load so the callbacks reach this box. LoadEnd1 starts
				// texture instantiation, and InstantiateEnd1 then shows the result.
				loader1.Load();
			}
		}
		if(!Profile.Gun2Name.Equals(string.Empty))
		{
			loader2 = MenuWeaponLoader.GetLoader(Profile.Gun2Name);
			if(!loader2.shouldDownload)
			{
				previewGun2 = true;
				loader2.loadFailedDelegate = LoadFailed2;
				loader2.loadEndDelegate = LoadEnd2;
				loader2.instantiateEndDelegate = InstantiateEnd2;
				loader2.Load();
			}
		}

		if(previewGun1)
		{
			addSpriteObj1.SetActive(false);
		}
		else
		{
			addSpriteObj1.SetActive(true);
		}
		if(previewGun2)
		{
			addSpriteObj2.SetActive(false);
		}
		else
		{
			addSpriteObj2.SetActive(true);
		}
	}

	public void HideWeapons()
	{
		if(loader1 != null)
		{
			// If the loader's weapon is equipped in either slot, only DestroyWeapon is called. In
			// the else branch, the slot texture is hidden and ReleaseAndDestroyWeapon is used.
			if(loader1.weaponName.Equals(Profile.Gun1Name) || loader1.weaponName.Equals(Profile.Gun2Name) || loader1.Equals(weaponName))
			{
				loader1.DestroyWeapon();
			}
			else
			{
				gun1Texture.gameObject.SetActive(false);
				loader1.ReleaseAndDestroyWeapon();
			}
		}
		if(loader2 != null)
		{
			if(loader2.weaponName.Equals(Profile.Gun1Name) || loader2.weaponName.Equals(Profile.Gun2Name) || loader2.Equals(weaponName))
			{
				loader2.DestroyWeapon();
			}
			else
			{
				gun2Texture.gameObject.SetActive(false);
				loader2.ReleaseAndDestroyWeapon();
			}
		}
	}

	public void Gun1Click()
	{
	    // Equipping the weapon already in slot 2 first moves slot 1's gun and power into slot 2.
	    // With slot 1 = A, slot 2 = B and weaponName = B, the result is slot 1 = B and slot 2 = A.
	    if(Profile.Gun2Name.Equals(weaponName))
	    {
	        Profile.Gun2Name = Profile.Gun1Name;
	        Profile.Gun2Power = Profile.Gun1Power;
	    }
	    Profile.Gun1Name = weaponName;
	    Profile.Gun1Power = ProfileGunData.GetScore(Profile.Gun1Name);
		Profile.UpdateEqiupment();
		MessageBox.INSTANCE.OKClick();
		AudioManager.INSTANCE.Play("UI/button2");
		AudioManager.INSTANCE.Play("UI/equip");
	}

	public void Gun2Click()
	{
        if (Profile.Gun1Name.Equals(weaponName))
        {
            Profile.Gun1Name = Profile.Gun2Name;
            Profile.Gun1Power = Profile.Gun2Power;
        }
	    Profile.Gun2Name = weaponName;
	    Profile.Gun2Power = ProfileGunData.GetScore(Profile.Gun2Name);
		Profile.UpdateEqiupment();
		MessageBox.INSTANCE.OKClick();
		AudioManager.INSTANCE.Play("UI/button2");
		AudioManager.INSTANCE.Play("UI/equip");
	}

	public void CancelClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	private void LoadFailed1(MenuWeaponLoader loader)
	{
		// On failure the loader is released and nothing is shown, so the slot's texture stays
		// hidden.
		Debug.Log(loader.failedError);
		loader.ReleaseAndDestroyWeapon();
	}
	private void LoadEnd1(MenuWeaponLoader loader)
	{
		// Bundle load finished. This builds the preview texture, which calls InstantiateEnd1 when
		// done.
		loader.StartInstantiateTexture();
	}
	private void InstantiateEnd1(MenuWeaponLoader loader)
	{
		gun1Texture.gameObject.SetActive(true);
		gun1Texture.mainTexture = loader.uit;
		gun1Texture.MakePixelPerfect();

		gun1Name.gameObject.SetActive(true);
		gun1Name.text = ProfileGunData.GetGunChineseName(loader.weaponName);
	}

	private void LoadFailed2(MenuWeaponLoader loader)
	{
		Debug.Log(loader.failedError);
		loader.ReleaseAndDestroyWeapon();
	}
	private void LoadEnd2(MenuWeaponLoader loader)
	{
		loader.StartInstantiateTexture();
	}
	private void InstantiateEnd2(MenuWeaponLoader loader)
	{
		gun2Texture.gameObject.SetActive(true);
		gun2Texture.mainTexture = loader.uit;
		gun2Texture.MakePixelPerfect();

		gun2Name.gameObject.SetActive(true);
		gun2Name.text = ProfileGunData.GetGunChineseName(loader.weaponName);
	}
}
