/*
 * Event popup for the "Ghost" gun. canShow rate-limits it and suppresses it once the gun is owned,
 * and OK confirms the box, then opens the assault-rifle arsenal with Ghost selected.
 */
using UnityEngine;

public class MessageBoxHalloween : MonoBehaviour
{
	private const float showInterval = 300f;
	/// <summary>
	/// Starting at -showInterval lets the first check pass right after startup.
	/// </summary>
	private static float lastShowTime = -showInterval;

	public static bool canShow
	{
		// Reading canShow has a side effect: a true result records the time, so the next true
		// comes at least 300 seconds of real time later. An owned Ghost returns false without
		// restarting that timer.
		get
		{
			// check time
			if (Time.realtimeSinceStartup - lastShowTime < showInterval)
				return false;
			// check is owned
			if (ProfileGunData.GetGunData("Ghost").isOwned) 
                return false;

			lastShowTime = Time.realtimeSinceStartup;
			return true;
		}
	}

	public void CloseClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");

        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(ProfileGunConfigs.ARifleArray);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(1);
        Menu.INSTANCE.mArsenalWeapon.Show("Ghost");
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(ProfileGunConfigs.ARifleArray, 2);
        Menu.INSTANCE.mBottomBar.Show();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mMission.Hide();
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
    }
}
