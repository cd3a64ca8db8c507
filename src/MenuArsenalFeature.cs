/*
 * Shows one featured weapon on sale in the arsenal menu, with its picture, its discount and its
 * prices. Reset starts a chain of callbacks: it fetches and maps the feature data if none is held,
 * fetches the weapon's picture if none is cached, then loads and instantiates the weapon through
 * MenuWeaponLoader, and ShowContent reveals the panel only when that chain ends. weaponData is set
 * in Reset and read by every later step and by the click handlers, so those handlers assume Reset
 * has found data. FeatureBuyClick opens a MessageBox purchase, and BuyFeatureWeaponEnd marks the
 * gun owned, equips it and redraws the panel.
 */
using System;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;

public class MenuArsenalFeature : MonoBehaviour
{
	public UILabel titleLabel;

	public MenuLoadingCircle loadingCircle;

	public UITexture featureTex;

	public GameObject infoObj;

	public GameObject buttonObj;

	public GameObject ownedObj;

	public UILabel cutoffLabel;

	public UILabel priceLabel1;

	public UILabel priceLabel2;

	/// <summary>
	/// The chosen feature, set by Reset; when the loaded data holds none it is null and the panel
	/// stays hidden.
	/// </summary>
	public FeatureWeaponData weaponData;

	private string weaponString = "{'START_TIME':'1381342200187','END_TIME':'1381515000187','WEAPON':[{'WEAPON_ID':'AK47','PRIORITY':'1','CUTOFF_RATE':'0.15','IMG_NAME':'AK47.png'},{'WEAPON_ID':'M3','PRIORITY':'3','CUTOFF_RATE':'0.15','IMG_NAME':'M3.png'},{'WEAPON_ID':'M200','PRIORITY':'4','CUTOFF_RATE':'0.15','IMG_NAME':'M200.png'},{'WEAPON_ID':'M4A1','PRIORITY':'10','CUTOFF_RATE':'0.15','IMG_NAME':'M4A1.png'},{'WEAPON_ID':'XM1014','PRIORITY':'11','CUTOFF_RATE':'0.15','IMG_NAME':'XM1014.png'},{'WEAPON_ID':'DE','PRIORITY':'12','CUTOFF_RATE':'0.15','IMG_NAME':'DE.png'},{'WEAPON_ID':'M200','PRIORITY':'13','CUTOFF_RATE':'0.15','IMG_NAME':'M200.png'},{'WEAPON_ID':'SCAR','PRIORITY':'21','CUTOFF_RATE':'0.15','IMG_NAME':'SCAR.png'},{'WEAPON_ID':'EM','PRIORITY':'22','CUTOFF_RATE':'0.15','IMG_NAME':'EM.png'},{'WEAPON_ID':'CZ75','PRIORITY':'23','CUTOFF_RATE':'0.15','IMG_NAME':'CZ75.png'},{'WEAPON_ID':'MSR','PRIORITY':'24','CUTOFF_RATE':'0.15','IMG_NAME':'MSR.png'}],'currTime':'1476780478985'}";
	
	public void Reset()
	{
		// Content stays hidden and the circle stays up until the chain ends; a failed step only
		// hides the circle, so the panel stays blank.
		HideContent();
		loadingCircle.Show();
		if (FeatureWeaponDatas.isLoaded)
		{
			weaponData = FeatureWeaponDatas.GetFeatureWeaponData();
			// With no feature weapon there is nothing to show, so the circle goes away and the
			// content stays hidden.
			if (weaponData == null)
			{
				loadingCircle.Hide();
			}
			else if (FeatureWeaponDatas.GetTexture(weaponData.WEAPON_ID) == null)
			{
				// The picture is downloaded only when it is not cached; ImgRequestEnd stores it,
				// so a later Reset goes straight to LoadWeapon.
				WebImgRequest.Request(weaponData.IMG_NAME, ImgRequestEnd, ImgRequestFailed);
			}
			else
			{
				LoadWeapon();
			}
		}
		else
		{
			// When no feature data has been loaded, the sale is asked of the server; TextRequestEnd
			// maps it.
			WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=feature_weapon" + IabController.URLAddString(), TextRequestEnd, TextRequestFailed);
		}
	}

	private void TextRequestEnd(WebTextRequest textRequest)
	{
		// Mapped, the data is loaded: Reset goes on as with data at hand.
		FeatureWeaponDatas.MapJson(textRequest.text.Trim());
		Reset();
	}

	private void TextRequestFailed(WebTextRequest textRequest)
	{
		loadingCircle.Hide();
		Debug.LogError(textRequest.url);
	}

	private void ImgRequestEnd(WebImgRequest imgRequest)
	{
		// Caches the picture under the weapon id, where ShowContent and later resets read it.
		FeatureWeaponDatas.SetTexture(weaponData.WEAPON_ID, imgRequest.texture);
		LoadWeapon();
	}

	private void ImgRequestFailed(WebImgRequest imgRequest)
	{
		loadingCircle.Hide();
		Debug.LogError(imgRequest.error);
	}

	private void LoadWeapon()
	{
		// The loader loads first, LoadWeaponEnd then starts instantiation, and
		// InstantiateWeaponEnd closes the chain.
		MenuWeaponLoader loader = MenuWeaponLoader.GetLoader(weaponData.WEAPON_ID);
		// A failed load ends the same way as a finished instantiation, so in both cases the circle
		// is hidden and the content shown.
		loader.loadFailedDelegate += InstantiateWeaponEnd;
		loader.instantiateEndDelegate += InstantiateWeaponEnd;
		loader.loadEndDelegate += LoadWeaponEnd;
		loader.Load();
	}

	private void LoadWeaponEnd(MenuWeaponLoader loader)
	{
		loader.StartInstantiate();
	}

	private void InstantiateWeaponEnd(MenuWeaponLoader loader)
	{
		loadingCircle.Hide();
		// DestroyWeapon is called as soon as instantiation ends; the panel then shows the cached
		// picture, not a model.
		loader.DestroyWeapon();
		ShowContent();
	}

	private void HideContent()
	{
		featureTex.gameObject.SetActive(false);
		infoObj.SetActive(false);
		buttonObj.SetActive(false);
		ownedObj.SetActive(false);
	}

	private void ShowContent()
	{
		featureTex.gameObject.SetActive(true);
		infoObj.SetActive(true);
		// Owned guns show the owned mark in place of the buy button; HideContent turned both off,
		// so only one comes back on.
		if (ProfileGunData.GetGunData(weaponData.WEAPON_ID).isOwned)
		{
			ownedObj.SetActive(true);
		}
		else
		{
			buttonObj.SetActive(true);
		}
		featureTex.mainTexture = FeatureWeaponDatas.GetTexture(weaponData.WEAPON_ID);
		featureTex.MakePixelPerfect();
		// Shows the sale as a tenths figure: a CUTOFF_RATE_FLOAT of 0.2 gives (1 - 0.2) * 10 =
		// 8.0, printed as "8.0" plus a suffix.
		cutoffLabel.text = ((1f - weaponData.CUTOFF_RATE_FLOAT) * 10f).ToString("0.0") + "\u6298";
		// Both prices show as question marks when the gun has no config or no level data.
		if (ProfileGunConfigs.IsExist(weaponData.WEAPON_ID))
		{
			GunLevels gun = GunDataResources.GetGun(weaponData.WEAPON_ID);
			if (gun == null)
			{
				priceLabel1.text = "?????";
				priceLabel2.text = "?????";
			}
			else
			{
				GunAccessory origianlData = gun.origianlData;
				priceLabel1.text = "\u539f\u4ef7\uff1a    " + Mathf.RoundToInt(origianlData.upgradeGold.Value);
				// The sale price rounds the base upgrade gold times the share kept, so 1000 gold
				// at a rate of 0.2 shows 1000 and 800.
				priceLabel2.text = "\u53ea\u8981       " + Mathf.RoundToInt(origianlData.upgradeGold.Value * (1f - weaponData.CUTOFF_RATE_FLOAT));
			}
		}
		else
		{
			priceLabel1.text = "?????";
			priceLabel2.text = "?????";
		}
	}

	public void FeatureClick()
	{
		// Acts only once ShowContent has run, because the picture stays inactive until then.
		if (ProfileGunConfigs.IsExist(weaponData.WEAPON_ID) && featureTex.gameObject.activeInHierarchy)
		{
			int gunType = ProfileGunConfigs.GetGunType(weaponData.WEAPON_ID);
			string[] gunArray = ProfileGunConfigs.GetGunArray(gunType);
			// Stays 0 when the weapon is not in its type's array, so the first gun of that type is
			// selected.
			int nowWeaponIndex = 0;
			for (int i = 0; i < gunArray.Length; i++)
			{
				if (gunArray[i].Equals(weaponData.WEAPON_ID))
				{
					nowWeaponIndex = i;
					break;
				}
			}
			// Switches from the arsenal to the weapon page for this gun's type, with this gun
			// selected.
			Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(gunArray);
			Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(gunArray, nowWeaponIndex);
			Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(gunType);
			Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
			Menu.INSTANCE.mArsenal.Hide();
			Menu.INSTANCE.mArsenalWeapon.Show(weaponData.WEAPON_ID);
			Menu.INSTANCE.mBg.Show();
			Menu.INSTANCE.mBottomBar.bArsenal.Hide();
			Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
			AudioManager.INSTANCE.Play("UI/button1");
		}
	}

	public void FeatureBuyClick()
	{
		MessageBox.INSTANCE.setItemName(weaponData.WEAPON_ID);
		if (ProfileGunConfigs.IsExist(weaponData.WEAPON_ID))
		{
			GunLevels gun = GunDataResources.GetGun(weaponData.WEAPON_ID);
			if (gun == null)
			{
				int gunType = ProfileGunConfigs.GetGunType(weaponData.WEAPON_ID);
				string[] gunArray = ProfileGunConfigs.GetGunArray(gunType);
				int nowWeaponIndex = 0;
				for (int i = 0; i < gunArray.Length; i++)
				{
					if (gunArray[i].Equals(weaponData.WEAPON_ID))
					{
						nowWeaponIndex = i;
						break;
					}
				}
				Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(gunArray);
				Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(gunArray, nowWeaponIndex);
				Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(gunType);
				Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
				Menu.INSTANCE.mArsenal.Hide();
				Menu.INSTANCE.mArsenalWeapon.Show(weaponData.WEAPON_ID);
				Menu.INSTANCE.mBg.Show();
				Menu.INSTANCE.mBottomBar.bArsenal.Hide();
				Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
				AudioManager.INSTANCE.Play("UI/button2");
			}
			else
			{
				// This is the same figure that priceLabel2 shows.
				int price = Mathf.RoundToInt(gun.origianlData.upgradeGold.Value * (1f - weaponData.CUTOFF_RATE_FLOAT));
				if (Profile.Gold >= price)
				{
					MessageBox.INSTANCE.Show(MessageBox.TAG_BUY_FEATURE_WEAPON, MessageBox.TYPE_GOLD, price, 0);
				}
				else
				{
					// The amount passed is the shortfall in gold, not the price.
					MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, price - Profile.Gold, 0);
				}
				AudioManager.INSTANCE.Play("UI/button2");
			}
		}
	}

	public void BuyFeatureWeaponEnd()
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponData.WEAPON_ID);
		gunData.isOwned = true;
		Profile.UpdateGun(weaponData.WEAPON_ID);
		int index = 0;
		// Fills the first empty gun slot; when both slots are taken, index stays 0 and the first
		// slot is replaced.
		if (Profile.Gun1Name.Equals(string.Empty))
		{
			index = 0;
		}
		else if (Profile.Gun2Name.Equals(string.Empty))
		{
			index = 1;
		}
		switch (index)
		{
		case 0:
			Profile.Gun1Name = weaponData.WEAPON_ID;
			break;
		case 1:
			Profile.Gun2Name = weaponData.WEAPON_ID;
			break;
		}
		Profile.UpdateEqiupment();
		// Either asks to download the weapon's assets or refreshes all menus; in both cases the
		// panel is then redrawn to show the owned mark.
		if (MessageBoxDownloadAssets.IsNeedDownload(weaponData.WEAPON_ID))
		{
			MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_DOWNLOAD_ASSETS, 0, 0, 0, weaponData.WEAPON_ID);
		}
		else
		{
			Menu.INSTANCE.RefreshAll();
		}
		HideContent();
		ShowContent();
	}

	public void RefreshAll()
	{
		// Skipped while the panel is inactive, so a hidden panel sends no requests.
		if (base.gameObject.activeInHierarchy)
		{
			Reset();
		}
	}
}
