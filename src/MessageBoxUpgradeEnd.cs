using UnityEngine;

/// <summary>
/// Message box panel telling that the upgrade of the gun in a mission slot is done.
/// </summary>
public class MessageBoxUpgradeEnd : MonoBehaviour
{
	public UILabel gunLabel;

	public void Set(string msg, int index)
	{
		gunLabel.text = ProfileGunData.GetGunChineseName(msg);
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
