/*
 * Button handlers for a box shown when weapon power is too low. Proceed continues, and on MainLine
 * it records the chapter. Cancel just closes the box. Upgrade closes the box and opens the upgrade
 * screen for an equipped weapon.
 */
using UnityEngine;

public class MessageBoxSuggestion : MonoBehaviour {

    public void ProceedClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play( "UI/button1" );

        // 战力不足强制进行关卡
        if (GameStgLoader.missionName == CMissionName.MainLine)
        {
            ProfileStgData stgData = ProfileStgData.GetStgData(ProfileStgData.selectedCurrentBlock);
            // The chapter code is block times 100 plus the main mission index: block 2 with
            // mission 5 gives 205.
            int nowChapter = ProfileStgData.selectedCurrentBlock * 100 + stgData.mainMissionIndex;
            RecordUtil.recordEvent( "Mission_Power_Insuff", "" + nowChapter);
        }
    }

    public void UpgradeClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play( "UI/button1" );

        // With both slots empty there is nothing to upgrade, so only the box is closed.
        if (Profile.Gun1Name.Equals(string.Empty) && Profile.Gun2Name.Equals(string.Empty))
        {
            // 没有武器
            return;
        }
        // Prefers the last played weapon while it is still equipped; otherwise it uses slot 1, or
        // slot 2 when slot 1 is empty.
        string lastPlayedWeaponName = GameWeaponController.lastPlayedWeaponName;
        if (lastPlayedWeaponName.Equals(string.Empty))
        {
            if (Profile.Gun1Name.Equals(string.Empty))
            {
                lastPlayedWeaponName = Profile.Gun2Name;
            }
            else
            {
                lastPlayedWeaponName = Profile.Gun1Name;
            }
        }
        if (!lastPlayedWeaponName.Equals(Profile.Gun1Name) && !lastPlayedWeaponName.Equals(Profile.Gun2Name))
        {
            if (Profile.Gun1Name.Equals(string.Empty))
            {
                lastPlayedWeaponName = Profile.Gun2Name;
            }
            else
            {
                lastPlayedWeaponName = Profile.Gun1Name;
            }
        }

        Menu.INSTANCE.mMission.Hide();
        Menu.INSTANCE.mUpgrade.Show(lastPlayedWeaponName);
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.Show();
        Menu.INSTANCE.mBottomBar.bUpgrade.Show();
        Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show(lastPlayedWeaponName);
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play( "UI/button1" );
    }

}
