using UnityEngine;

/// <summary>
/// Message box panel telling that a gun's skin is unlocked; OK goes on to the skin.
/// </summary>
public class MessageBoxTextureUnlocked : MonoBehaviour
{
	public UILabel gunLabel;

	public void SetGun(string gunName, int textureIndex)
	{
		gameObject.SetActive(true);
		gunLabel.text = ProfileGunData.GetGunChineseName(gunName);
	}

	public void OKClick()
	{
		MessageBox.INSTANCE.OKClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public void CloseClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
