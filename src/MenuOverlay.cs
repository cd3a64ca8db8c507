/*
 * Fades an overlay in from transparent. When the fade finishes it loads the _gameLoader scene and
 * stops the background music. Hide does nothing.
 */
using UnityEngine;

public class MenuOverlay : MenuAbs
{
    public TweenUIPanel panelTweener;

    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.Play(true);
    }
    public override void Hide()
    {

    }
    public void ShowEnd()
    {
        Application.LoadLevel("_gameLoader");
        AudioManager.INSTANCE.StopBG();
    }
}
