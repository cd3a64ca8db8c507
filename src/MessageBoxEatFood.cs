/*
 * Energy-refill dialog offering two consumable packs, with their counts shown on enable. A small
 * pack adds one energy capped at EnergyMax, while a large pack sets energy to EnergyMax. Either
 * one saves the profile, refreshes the top bar, and closes the box once energy is full. Pressing a
 * pack with none left plays an error sound, fires the one-shot EatNoFoodAct callback with the pack
 * name, and cancels the box.
 */
using UnityEngine;
using System;

public class MessageBoxEatFood : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel contentLabel;
	public UISprite item1Sprite;
	public UISprite item2Sprite;
	public UILabel item1Label;
	public UILabel item2Label;

	public const string item1Name = "energypacks";
	public const string item2Name = "energypackb";

    /// <summary>
    /// Static hook assigned elsewhere; it is invoked at most once and then cleared, so it must be
    /// set again before each show that needs it.
    /// </summary>
    public static Action<string> EatNoFoodAct = null;

    private void OnEnable()
    {
        int count1 = ProfileItemConfigs.GetItemData(item1Name).countSafe.Value;
        int count2 = ProfileItemConfigs.GetItemData(item2Name).countSafe.Value;
        // The "[ff0000]" colour tag makes a zero or negative count show in red, e.g. "[ff0000]0".
        item1Label.text = (count1 <= 0 ? "[ff0000]" : string.Empty) + count1;
        item2Label.text = (count2 <= 0 ? "[ff0000]" : string.Empty) + count2;
    }

	public void Item1Click()
	{
        ProfileItemData data = ProfileItemConfigs.GetItemData(item1Name);
        if (data.countSafe.Value <= 0)
        {
            AudioManager.INSTANCE.Play("Effect/error");

            if (EatNoFoodAct != null)
            {
                EatNoFoodAct(item1Name);
                EatNoFoodAct = null;
            }
            CancelClick();
        }
        else if (Profile.Energy < Profile.EnergyMax)
        {
            data.countSafe.Value -= 1;
            Profile.Energy += 1;
            // Caps the +1 so energy cannot pass EnergyMax.
            Profile.Energy = Mathf.Min(Profile.Energy, Profile.EnergyMax);
            Profile.UpdateEnergy();
            Profile.UpdateItem(item1Name);
            AudioManager.INSTANCE.Play("Effect/eat");

            // The box closes only once energy reaches the maximum. Otherwise it stays open for
            // another pack, and the count label below is refreshed.
            if (Profile.Energy >= Profile.EnergyMax)
            {
                MessageBox.INSTANCE.OKClick();
            }

            int count = data.countSafe.Value;
            item1Label.text = (count <= 0 ? "[ff0000]" : string.Empty) + count;
            Menu.INSTANCE.mTopbar.ResetEnergy();
        }
        else
        {
            // Energy is already full: a toast appears and the box closes without using a pack.
            Toast.Show("体力已满，无需使用道具", 2);
            MessageBox.INSTANCE.OKClick();
        }
        // This click sound plays on every branch, after the error or eat sound.
        AudioManager.INSTANCE.Play("UI/button2");
	}

	public void Item2Click()
	{
        ProfileItemData data = ProfileItemConfigs.GetItemData(item2Name);
        if (data.countSafe.Value <= 0)
        {
            AudioManager.INSTANCE.Play("Effect/error");
            if (EatNoFoodAct != null)
            {
                EatNoFoodAct(item2Name);
                EatNoFoodAct = null;
            }
            CancelClick();
        }
        else if (Profile.Energy < Profile.EnergyMax)
        {
            data.countSafe.Value -= 1;
            Profile.Energy = Profile.EnergyMax;
            Profile.UpdateEnergy();
            Profile.UpdateItem(item2Name);
            AudioManager.INSTANCE.Play("Effect/eat");

            // Energy was just set to EnergyMax, so this check passes and the box closes after a
            // large pack is used.
            if (Profile.Energy >= Profile.EnergyMax)
            {
                MessageBox.INSTANCE.OKClick();
            }

            int count = data.countSafe.Value;
            item2Label.text = (count <= 0 ? "[ff0000]" : string.Empty) + count;
            Menu.INSTANCE.mTopbar.ResetEnergy();
        }
        else
        {
            Toast.Show("体力已满，无需使用道具", 2);
            MessageBox.INSTANCE.OKClick();
        }
        AudioManager.INSTANCE.Play("UI/button2");
	}

	public void CancelClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
