/*
 * One entry in the language list. Set binds it to a language code, which serves as both the icon
 * sprite name and the key for the display name. ResetCheck shows the mark when the code matches
 * the saved language, and ClickItem passes the code to the subscribed handler.
 */
using System;
using UnityEngine;

public class MenuSettingsLanguageItem : MonoBehaviour {
    public UISprite iconSprite;
    public UILabel label;
    public GameObject checkObj;

    public System.Action<String> clickItemDelegate;

    public String Language = String.Empty;

    public void ResetCheck () {
        if(Profile.Language.Equals(Language))
        {
            checkObj.SetActive(true);
        }
        else
        {
            checkObj.SetActive(false);
        }
    }

    public void Set (String Language) {
        this.Language = Language;
        iconSprite.spriteName = Language;
        label.text = ProfileLanguageConfigs.LanguagesAppearance [ProfileLanguageConfigs.GetIndex (Language)];
    }

    public void ClickItem () {
        if(clickItemDelegate != null)
            clickItemDelegate(Language);
    }
}
