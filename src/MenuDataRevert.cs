/*
 * Notice shown after the saved data was reset. Show fades the panel in over 0.2 s while a 0.5 s
 * scale tween runs. Confirming the notice closes the application.
 */
using UnityEngine;

public class MenuDataRevert : MenuAbs
{
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    // Set when a mission's end wiped the data; the menu shows the notice at its start.
    public static bool isToShow = false;

    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);

        panelTweener.from = 0f;
        panelTweener.to = 1f;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;

        panelTweener.Play(true);

        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.duration = 0.5f;
        scaleTweener.dampShakTimes = 1.0f;

        scaleTweener.Play(true);
    }

    void OKClick()
    {
        AudioManager.INSTANCE.Play("Effect/error");
        // Application.Quit has no effect in the Unity editor, so there the notice stays open after
        // the sound.
        Application.Quit();
    }
}
