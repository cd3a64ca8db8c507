/*
 * Newcomer reward. Show adds one of each of four items and saves each. OK then either returns to
 * the first page or, during the tutorial, equips grenade and inject in the profile and in
 * GameMenuController, before confirming the box.
 */
using UnityEngine;

public class MessageBoxNewComerReward : MonoBehaviour
{
    private string[] rewardItemNames = new string[] 
    { 
        "grenade", "bloodbox", "inject", "bullet" 
    };

    /// <summary>
    /// Each call adds one more of every listed item.
    /// </summary>
    public void Show()
    {
        for (int i = 0; i < rewardItemNames.Length; ++i)
        {
            ProfileItemData itemData = ProfileItemConfigs.GetItemData(rewardItemNames[i]);
            itemData.countSafe.Value += 1;
            Profile.UpdateItem(rewardItemNames[i]);
        }
        AudioManager.INSTANCE.Play("UI/equip");
    }

    public void OKClick()
    {
        if (!Constants.isTutorial)
        {
            Menu.INSTANCE.mMission.Hide();
            Menu.INSTANCE.mFirstpage.Show();
            Menu.INSTANCE.mBottomBar.Show();
            Menu.INSTANCE.mBottomBar.bFirstpage.Show();
        }
        else
        {
            // The same two names go to both the saved profile and GameMenuController, so the item
            // slots match both there and in saved data.
            Profile.Item1Name = "grenade";
            Profile.Item2Name = "inject";
            Profile.UpdateEqiupment();
            GameMenuController.item1Name = "grenade";
            GameMenuController.item2Name = "inject";
            AudioManager.INSTANCE.Play("UI/equip");
            
        }
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button2");
    }
}
