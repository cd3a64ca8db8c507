/*
 * Offers two energy items inside a low-energy dialog. OnEnable shows both stock counts, and each
 * item click spends one unit, raises energy, saves energy and item, redraws the count and the top
 * bar energy, and closes the dialog once energy reaches EnergyMax. With no stock left, a click
 * instead runs the shared dialog's OK action and plays an error sound. Each click, handled or not,
 * ends with the button sound.
 */
using UnityEngine;

public class MessageBoxNoEnergy : MonoBehaviour
{
    public const string item1Name = "energypacks";
    public const string item2Name = "energypackb";
    public UILabel titleLabel;    
    public UILabel contentLabel;

    public UISprite item1Sprite;
    public UISprite item2Sprite;
    public UILabel item1Label;
    public UILabel item2Label;

    void OnEnable()
    {
        int cnt1 = ProfileItemConfigs.GetItemData(item1Name).countSafe.Value;
        int cnt2 = ProfileItemConfigs.GetItemData(item2Name).countSafe.Value;
        // A count of zero or less gets the "[ff0000]" color tag so the label shows it in red; for
        // example, 0 becomes "[ff0000]0" while 3 stays "3".
        item1Label.text = (cnt1 <= 0 ? "[ff0000]" : string.Empty) + cnt1;
        item2Label.text = (cnt2 <= 0 ? "[ff0000]" : string.Empty) + cnt2;
    }

    public void Item1Click()
    {
        ProfileItemData data = ProfileItemConfigs.GetItemData(item1Name);
        if (data.countSafe.Value > 0)
        {
            data.countSafe.Value--;
            Profile.Energy++;
            // Adds one and then clamps, so with Energy 10 and EnergyMax 10 the value stays 10
            // while the item is still spent.
            Profile.Energy = Mathf.Min(Profile.Energy, Profile.EnergyMax);
            Profile.UpdateEnergy();
            Profile.UpdateItem(item1Name);
            AudioManager.INSTANCE.Play("Effect/eat");

            if (Profile.Energy >= Profile.EnergyMax)
            {
                MessageBox.INSTANCE.CancelClick();
            }

            int cnt1 = data.countSafe.Value;
            item1Label.text = (cnt1 <= 0 ? "[ff0000]" : string.Empty) + cnt1;

            Menu.INSTANCE.mTopbar.ResetEnergy();
        }
        else
        {
            MessageBox.INSTANCE.OKClick();
            AudioManager.INSTANCE.Play("Effect/error");
        }
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public void Item2Click()
    {
        ProfileItemData data = ProfileItemConfigs.GetItemData(item2Name);
        if (data.countSafe.Value > 0)
        {
            data.countSafe.Value--;
            // Sets energy straight to EnergyMax instead of adding one; for example, 3 of 10
            // becomes 10.
            Profile.Energy = Profile.EnergyMax;
            Profile.UpdateEnergy();
            Profile.UpdateItem(item2Name);
            AudioManager.INSTANCE.Play("Effect/eat");

            if (Profile.Energy >= Profile.EnergyMax)
            {
                MessageBox.INSTANCE.CancelClick();
            }

            int cnt2 = data.countSafe.Value;
            item2Label.text = (cnt2 <= 0 ? "[ff0000]" : string.Empty) + cnt2;

            Menu.INSTANCE.mTopbar.ResetEnergy();
        }
        else
        {
            MessageBox.INSTANCE.OKClick();
            AudioManager.INSTANCE.Play("Effect/error");
        }
        AudioManager.INSTANCE.Play("UI/button2");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }
}
