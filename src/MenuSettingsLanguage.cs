/*
 * Language picker menu. Each item's click goes to ItemClick, which saves the new language and
 * starts a coroutine that re-localizes every localized component under the main menu, then updates
 * the check marks and the settings page. Show and Hide play fade and slide tweens, and HideEnd
 * deactivates the object once the fade-out finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuSettingsLanguage : MenuAbs {
    public UIPanel panel;
    public TweenUIPanels panelTweener;
    public TweenPosition posTweener;
    public MenuSettingsLanguageItem[] items;

    private void Awake () {
        // Handlers are attached once when the object wakes.
        for (int i=0;i<items.Length;i++){
            items[i].clickItemDelegate += ItemClick;
        }
    }

    private void RefreshCheck () {
        for (int i=0;i<items.Length;i++){
            items[i].ResetCheck();
        }
    }

    private void ItemClick(string language){
        AudioManager.INSTANCE.Play ("UI/tab");
        //clicked on current language
        if(Profile.Language.Equals(language)){
            return;
        }

        // A loading indicator stays up until the coroutine removes it. The language is saved
        // before re-localizing, so the components pick up the new value.
        Menu.INSTANCE.mLoadController.AddLoader();
        Profile.Language = language;
        Profile.UpdateBase();
        StartCoroutine("ChangeLanguageRoutine");
    }

    private System.Collections.IEnumerator ChangeLanguageRoutine () {
        // Inactive children are included so hidden menus are re-localized too. The two component
        // kinds are reset on separate frames, which spreads the work out.
        LocalizeSelf[] localSelfs = Menu.INSTANCE.GetComponentsInChildren<LocalizeSelf>(true);
        LocalizationLabel[] localLabels = Menu.INSTANCE.GetComponentsInChildren<LocalizationLabel>(true);
        for(int i=0;i<localSelfs.Length;i++){
            localSelfs[i].ResetLanguage();
        }

        yield return null;

        for(int i=0;i<localLabels.Length;i++){
            localLabels[i].ResetLanguage();
        }

        yield return null;
        Menu.INSTANCE.mLoadController.RemoveLoader ();

        RefreshCheck ();
        Menu.INSTANCE.mSettings.Refresh ();
    }


    public override void Show () {
        base.Show ();
        gameObject.SetActive(true);
        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);

        posTweener.duration = 0.3f;
        posTweener.ResetStart();
        posTweener.ResetFactor();
        posTweener.Play(true);

        RefreshCheck();
    }

    public override void Hide () {
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);

        // Plays the slide in reverse while the panel fades out.
        posTweener.Play(false);
        AudioManager.INSTANCE.Play ("UI/tab");
    }

    public void ShowEnd() {

    }

    public void HideEnd() {
        gameObject.SetActive(false);
    }
}
