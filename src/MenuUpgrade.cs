using System;
using UnityEngine;

/// <summary>
/// Upgrade screen: shows an owned gun with its six parts (0 Stock, 1 Muzzle, 2 Bullet, 3 Body,
/// 4 Scope, 5 Clip). A part goes up one level (at most 5) for gems at once, or for coins after its
/// upgrade time, which gems can cut short. Skins are chosen here too; full level unlocks the third.
/// </summary>
public class MenuUpgrade : MenuAbs
{
	public const int MTag = 11;
	private const int levelMax = 5;

	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public MenuUpgradeInfos weaponInfos;
	public MenuUpgradeProps weaponProps;
	public MenuUpgradeCircle loadingCircle;
	public CameraShakeEffect shakeEffect;

	[HideInInspector]
	public string weaponName = string.Empty;

	private MenuWeaponLoader currentLoader;
	private int partIndex = 0;

	public override int TAG
	{
		get
		{
			return MTag;
		}
	}

	/// <summary>
	/// Reopens on the gun shown last, else on an equipped gun.
	/// </summary>
	public override void Show()
	{
		string name = weaponName;
		if (name.Equals(string.Empty))
		{
			name = Profile.Gun1Name.Equals(string.Empty) ? Profile.Gun2Name : Profile.Gun1Name;
		}
		Show(name);
	}

	public void Show(string weaponName)
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		Menu.INSTANCE.mCameraController.ShowCameraGun2();
		ShowWeapon(weaponName);
	}

	public void ShowWeapon(string weaponName)
	{
		HideWeapon();
		this.weaponName = weaponName;
		SelectPart(partIndex);

		loadingCircle.Show();
		// A loader still downloading this gun is taken over; its callbacks now come here.
		MenuWeaponLoader loader = MenuWeaponLoader.GetDownloadingLoader(weaponName);
		bool isNew = loader == null;
		if (isNew)
		{
			loader = MenuWeaponLoader.GetLoader(weaponName);
		}
		loader.loadEndDelegate = LoadEnd;
		loader.loadFailedDelegate = LoadFailed;
		loader.instantiateEndDelegate = InstantiateEnd;
		currentLoader = loader;
		if (isNew)
		{
			loader.Load();
		}
	}

	private void HideWeapon()
	{
		if (currentLoader != null)
		{
			ReleaseLoader(currentLoader);
			currentLoader = null;
		}
	}

	/// <summary>
	/// Equipped guns keep their bundle loaded; others let it go.
	/// </summary>
	private void ReleaseLoader(MenuWeaponLoader loader)
	{
		if (loader.weaponName.Equals(Profile.Gun1Name) || loader.weaponName.Equals(Profile.Gun2Name))
		{
			loader.DestroyWeapon();
		}
		else
		{
			loader.ReleaseAndDestroyWeapon();
		}
	}

	void LoadEnd(MenuWeaponLoader loader)
	{
		if (loader == currentLoader)
		{
			loader.StartInstantiate();
		}
		else
		{
			ReleaseLoader(loader);
		}
	}

	void LoadFailed(MenuWeaponLoader loader)
	{
		Debug.LogError(loader.failedError);
		if (loader == currentLoader)
		{
			loadingCircle.Hide();
			currentLoader = null;
		}
		loader.ReleaseAndDestroyWeapon();
	}

	void InstantiateEnd(MenuWeaponLoader loader)
	{
		if (loader == currentLoader)
		{
			loader.weaponInstance.SetActive(true);
			loadingCircle.Hide();
		}
		else
		{
			ReleaseLoader(loader);
		}
	}

	private void SelectPart(int index)
	{
		partIndex = index;
		Menu.INSTANCE.mBottomBar.bUpgrade.TweenTo(index);
		RefreshInfo();
	}

	/// <summary>
	/// Stars, prices or countdown, stats with the next level's gain, skins and the equip state of
	/// the chosen part.
	/// </summary>
	private void RefreshInfo()
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
		GunLevels gunLevels = GunDataResources.GetGun(weaponName);
		int level = gunData.levels[partIndex];
		weaponInfos.SetGunName(weaponName);
		weaponInfos.upgradeStars.SetStars(level);
		if (level >= levelMax)
		{
			weaponInfos.SetLevelMax();
			weaponProps.SetProps(weaponName, gunLevels.GetTotalAccessory(gunData.levels), gunData.levels);
		}
		else
		{
			int[] nextLevels = (int[])gunData.levels.Clone();
			nextLevels[partIndex]++;
			GunAccessory next = gunLevels.GetFromMenu(nextLevels[partIndex], partIndex);
			weaponInfos.SetUpgrade(partIndex, next.upgradeCash.Value, next.upgradeGold.Value, next.upgradeTime);
			weaponProps.SetProps(weaponName, gunData.levels, nextLevels, gunLevels.GetTotalAccessory(gunData.levels), gunLevels.GetTotalAccessory(nextLevels));
		}
		weaponInfos.SetTextureButtons(gunData.textureState, gunData.textureLevel);
	}

	/// <summary>
	/// The next level of the chosen part, or null when it is at the top or already upgrading.
	/// </summary>
	private GunAccessory NextPartLevel()
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
		if (gunData.levels[partIndex] >= levelMax || gunData.IsUpgrading(partIndex))
		{
			return null;
		}
		return GunDataResources.GetGun(weaponName).GetFromMenu(gunData.levels[partIndex] + 1, partIndex);
	}

	/// <summary>
	/// Seconds left of the chosen part's running upgrade.
	/// </summary>
	private int RemainSeconds()
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
		GunAccessory next = GunDataResources.GetGun(weaponName).GetFromMenu(gunData.levels[partIndex] + 1, partIndex);
		return Mathf.RoundToInt(next.upgradeTime - gunData.UpgradePastSeconds(partIndex));
	}

	/// <summary>
	/// Coins start the upgrade clock; a part without upgrade time goes up at once. Short of coins,
	/// the offer to buy the missing amount opens.
	/// </summary>
	public void UpgradeWeaponCashClick()
	{
		GunAccessory next = NextPartLevel();
		if (next == null)
		{
			return;
		}
		int price = Mathf.RoundToInt(next.upgradeCash.Value);
		if (Profile.Cash < price)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_CASH, price - Profile.Cash, 0);
			return;
		}
		Profile.UpdateCash(-price);
		Menu.INSTANCE.goldEffect.Show(Mathf.Min(price / 100, 30));
		Menu.INSTANCE.mTopbar.RefreshMoney();
		AudioManager.INSTANCE.Play("UI/button2");
		if (Mathf.RoundToInt(next.upgradeTime) > 0)
		{
			ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
			gunData.upgradeStartTimeStrs[partIndex] = DateTime.Now.ToString();
			Profile.UpdateGun(weaponName);
			RefreshInfo();
		}
		else
		{
			LevelUp();
		}
	}

	/// <summary>
	/// Gems upgrade the part at once.
	/// </summary>
	public void UpgradeWeaponGoldClick()
	{
		GunAccessory next = NextPartLevel();
		if (next == null)
		{
			return;
		}
		int price = Mathf.RoundToInt(next.upgradeGold.Value);
		if (Profile.Gold < price)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, price - Profile.Gold, 0);
			return;
		}
		SpendGold(price);
		LevelUp();
	}

	/// <summary>
	/// Ends a running upgrade now for the gems its remaining time costs.
	/// </summary>
	public void FinishClick()
	{
		if (!ProfileGunData.GetGunData(weaponName).IsUpgrading(partIndex))
		{
			return;
		}
		int cost = CommonTools.GetTimeCostGold(RemainSeconds());
		if (Profile.Gold < cost)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_NOT_ENOUGH_MONEY_AND_BUY, MessageBox.TYPE_GOLD, cost - Profile.Gold, 0);
			return;
		}
		SpendGold(cost);
		Profile.finishRightNowCount++;
		Profile.UpdateBase();
		LevelUp();
	}

	/// <summary>
	/// Takes the part whose upgrade time has run out.
	/// </summary>
	public void EquipArrivedClick()
	{
		if (ProfileGunData.GetGunData(weaponName).IsUpgrading(partIndex) && RemainSeconds() <= 0)
		{
			AudioManager.INSTANCE.Play("UI/button2");
			LevelUp();
		}
	}

	private void SpendGold(int price)
	{
		Profile.UpdateGold(-price);
		Menu.INSTANCE.goldEffect.ShowJewel(Mathf.Min(price / 3, 30));
		Menu.INSTANCE.mTopbar.RefreshMoney();
		AudioManager.INSTANCE.Play("UI/button2");
	}

	/// <summary>
	/// Raises the chosen part one level, saves the gun and the power of its slot, and adds the
	/// star. Reaching full level on every part unlocks the third skin (texture state bit 4).
	/// </summary>
	private void LevelUp()
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
		gunData.levels[partIndex]++;
		gunData.upgradeStartTimeStrs[partIndex] = string.Empty;
		bool isFull = true;
		foreach (int level in gunData.levels)
		{
			if (level < levelMax)
			{
				isFull = false;
			}
		}
		bool isTextureUnlocked = isFull && (gunData.textureState & 4) == 0;
		if (isTextureUnlocked)
		{
			gunData.textureState |= 4;
		}
		Profile.UpdateGun(weaponName);
		if (weaponName.Equals(Profile.Gun1Name))
		{
			Profile.Gun1Power = ProfileGunData.GetScore(weaponName);
		}
		if (weaponName.Equals(Profile.Gun2Name))
		{
			Profile.Gun2Power = ProfileGunData.GetScore(weaponName);
		}
		Profile.UpdateEqiupment();

		RefreshInfo();
		weaponInfos.upgradeStars.SetStars(gunData.levels[partIndex] - 1);
		weaponInfos.upgradeStars.AddStar(weaponInfos.upgradeStars.transform.position);

		if (isTextureUnlocked)
		{
			MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_UNLOCK_TEXTURE, 0, 0, 0, weaponName);
		}
	}

	/// <summary>
	/// Puts skin index (0..2) on the gun if it is unlocked (texture state bit 1 &lt;&lt; index).
	/// </summary>
	public void TextureClick(int index)
	{
		ProfileGunData gunData = ProfileGunData.GetGunData(weaponName);
		if ((gunData.textureState & (1 << index)) == 0)
		{
			AudioManager.INSTANCE.Play("Effect/error");
			return;
		}
		gunData.textureLevel = index + 1;
		Profile.UpdateGun(weaponName);
		AudioManager.INSTANCE.Play("UI/button2");
		ShowWeapon(weaponName);
	}

	public void StockClick()
	{
		SelectPart(0);
	}

	public void MuzzleClick()
	{
		SelectPart(1);
	}

	public void BulletClick()
	{
		SelectPart(2);
	}

	public void BodyClick()
	{
		SelectPart(3);
	}

	public void ScopeClick()
	{
		SelectPart(4);
	}

	public void ClipClick()
	{
		SelectPart(5);
	}

	public void NextClick()
	{
		SelectPart((partIndex + 1) % 6);
	}

	public void EquipClick()
	{
		MessageBox.INSTANCE.Show(MessageBox.TAG_EQUIP_WEAPON, 0, 0, 0);
		AudioManager.INSTANCE.Play("UI/button2");
	}

	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
		HideWeapon();
	}

	/// <summary>
	/// Back to the mission screen when it opened this one, else to the first page.
	/// </summary>
	public override void BackClick()
	{
		Hide();
		Menu.INSTANCE.mBottomBar.bUpgrade.Hide();
		Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Hide();
		if (Menu.INSTANCE.preMenuTag == MenuMission.MTag)
		{
			Menu.INSTANCE.mMission.Show();
			Menu.INSTANCE.mBottomBar.Hide();
		}
		else
		{
			Menu.INSTANCE.mFirstpage.Show();
			Menu.INSTANCE.mBottomBar.bFirstpage.Show();
		}
	}

	public void ShowEnd()
	{
		if (showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}

	public void HideEnd()
	{
		gameObject.SetActive(false);
		if (hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
				AudioManager.INSTANCE.Play("UI/back");
			}
		}
	}
}
