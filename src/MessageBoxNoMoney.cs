/*
 * Builds a prompt for a currency pack that covers a shortfall, and starts the in-app purchase of
 * that pack on confirm. SetText must run before OKClick, because it stores the pack that OKClick
 * buys.
 */
using UnityEngine;

public class MessageBoxNoMoney : MonoBehaviour
{
    public UILabel titleLabel;
    public UISprite iconSprite;
    public string message = string.Empty;
    private CurrencyData moneyData;

    public void SetText(int moneyType, int moneyAmount)
    {
        // A moneyType of 0 means gold and 1 means gem; any other value stays gold.
        CurrencyType type = CurrencyType.Gold;
        if (moneyType == 0)
        {
            type = CurrencyType.Gold;
        }
        else if (moneyType == 1)
        {
            type = CurrencyType.Gem;
        }
        moneyData = CurrencyDatas.GetCurrencyForSomeMoney(type, moneyAmount);
        Debug.Log("moneyData " + moneyData.price);
        titleLabel.text = string.Format(message, type == CurrencyType.Gold ? "金币" : "宝石", moneyData.price, moneyData.amount + moneyData.amountAdd);

        // The pack index is zero-based, while the sprite names start at 1.
        iconSprite.spriteName = (type == CurrencyType.Gold ? "menu_cash_" : "menu_gold_") + (moneyData.index + 1);
        iconSprite.MakePixelPerfect();

        Vector3 scale = iconSprite.transform.localScale;
        // Caps the icon height at 150 and scales every axis by the same ratio; a height of 300
        // gives a ratio of 0.5.
        float scaleToHeight = Mathf.Min(scale.y, 150);
        if(scale.y != scaleToHeight)
        {
            float ratio = scaleToHeight / scale.y;
            scale = scale * ratio;
            iconSprite.transform.localScale = scale;
        }
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        if (moneyData != null)
        {
            IabController.purchaseSuccessAct = null;
            IabController.Purchase((int)moneyData.type == 0 ? "cash" : "gold", moneyData.index);
            // Cleared so a second click buys nothing until SetText runs again.
            moneyData = null;
        }
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

}
