/*
 * Shows the button by turning it on and replaying its panel and scale tweens from the start, with
 * a single damped shake on the scale tween.
 */
using UnityEngine;

public class MenuMissionChangeButton : MonoBehaviour
{
    public TweenUIPanel panelTweener;
    public UILabel label;
    public TweenScale scaleTweener;

    public void Show()
    {
        gameObject.SetActive(true);

        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.Play(true);

        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.dampShakTimes = 1;
        scaleTweener.Play(true);
    }

    public void SetText(string text)
    {
        label.text = text;
    }
}
