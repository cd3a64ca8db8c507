/*
 * Fills a confirm dialog's title, description and price labels, picks a currency icon from a type
 * string and an optional picture from an integer type, and forwards OK and Cancel presses to the
 * MessageBox singleton with a click sound. SetText and ShowImg are independent and each touches
 * only its own widgets, so a caller that needs both sets both before the box appears.
 */
using UnityEngine;

public class MessageBoxConfirm : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel desLabel;
    public UILabel priceLabel;
    public UISprite icon;
    public UISprite img;
    public UIAtlas atlas1;
    public UIAtlas atlas2;

    public void SetText(string title, string des, string price, string type)
    {
        titleLabel.text = title;
        desLabel.text = des;
        priceLabel.text = price;

        // Only the three listed strings change the icon. Any other value, including null, leaves
        // icon visibility, sprite and description position as the previous dialog left them. With
        // an icon shown, the description sits at x = -70 to make room. "缺少" hides the icon and
        // puts the description back at x = 0.
        switch (type)
        {
            case ("宝石"):
                icon.gameObject.SetActive(true);
                icon.spriteName = "menu_icon_gold";
                icon.transform.localScale = new Vector3(38, 35, 1);
                desLabel.transform.localPosition = new Vector3(-70, -65, -10);
                break;
            case ("金币"):
                icon.gameObject.SetActive(true);
                icon.spriteName = "menu_icon_cash";
                icon.transform.localScale = new Vector3(27, 29, 1);
                desLabel.transform.localPosition = new Vector3(-70, -65, -10);
                break;
            case ("缺少"):
                icon.gameObject.SetActive(false);
                desLabel.transform.localPosition = new Vector3(0, -65, -10);
                break;
        }
    }

    public void ShowImg(int type, string name)
    {
        // Types 0 and 1 draw the same "gamemenu_"-prefixed sprite from atlas1. Type 2 draws a
        // "menu_"-prefixed sprite from atlas2, so name "x" shows "menu_x". Type 3 hides the
        // picture, and type 4 shows a fixed sprite that ignores name. Any other value leaves img
        // unchanged.
        switch (type)
        {
            case (0):
                img.gameObject.SetActive(true);
                img.atlas = atlas1;
                img.spriteName = "gamemenu_" + name;
                // Resizes the widget to the newly chosen sprite's native size, since sprites
                // differ in dimensions.
                img.MakePixelPerfect();
                break;
            case (1):
                img.gameObject.SetActive(true);
                img.atlas = atlas1;
                img.spriteName = "gamemenu_" + name;
                img.MakePixelPerfect();
                break;
            case (2):
                img.gameObject.SetActive(true);
                img.atlas = atlas2;
                img.spriteName = "menu_" + name;
                img.MakePixelPerfect();
                break;
            case (3):
                img.gameObject.SetActive(false);
                break;
            case (4):
                img.gameObject.SetActive(true);
                img.atlas = atlas2;
                img.spriteName = "warm_big";
                img.MakePixelPerfect();
                break;
        }
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }
}
