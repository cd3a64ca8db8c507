using System;
using UnityEngine;

/// <summary>
/// One skin button of the upgrade screen; its place in MenuUpgradeInfos.textureButtons is the skin
/// (textureLevel - 1). A tap asks the upgrade screen to put that skin on.
/// </summary>
public class MenuUpgradeTextureButton : MonoBehaviour
{
	public GameObject lockedObj;
	public GameObject checkedObj;

	public void SetLocked(bool isLocked)
	{
		lockedObj.SetActive(isLocked);
	}

	public void SetChecked(bool isChecked)
	{
		checkedObj.SetActive(isChecked);
	}

	void OnClick()
	{
		MenuUpgrade upgrade = Menu.INSTANCE.mUpgrade;
		upgrade.TextureClick(Array.IndexOf(upgrade.weaponInfos.textureButtons, this));
	}
}
