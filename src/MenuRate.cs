/*
 * Shows the rating prompt under tag 1014. It blocks menu touches, fades and scale-bounces in, and
 * calls showEndDelegate when the fade finishes. Either button marks the profile as rated, plays a
 * click and fades the prompt out. The rate button opens the rating page, and the close button
 * opens the low-rating message box instead.
 */
using UnityEngine;

public class MenuRate : MenuAbs
{
    public const int MTag = 1014;
    public override int TAG
    {
        get { return MTag; }
    }
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenScale scaleTweener;

    public UILabel title;

    void Refresh()
    {
        // The title is rebuilt on every Show from the configured game name.
        title.text = "喜欢玩《" + ChinaConfigure.GameName + "》吗？";
    }

    public override void Show()
    {
        base.Show();
        Menu.SetTouchable(false);
        gameObject.SetActive(true);

        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.2f;
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);

        scaleTweener.ResetStart();
        scaleTweener.ResetFactor();
        scaleTweener.duration = 0.35f;
        // The scale tween is restarted from its own start and factor, so each Show bounces in the
        // same way, even after an earlier Hide.
        scaleTweener.dampShakTimes = 1.1f;
        scaleTweener.Play(true);

        Refresh();
    }
    public override void Hide()
    {
        // Fading from the panel's current alpha avoids a jump if Hide is called while the fade-in
        // is still running.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetStart();
        panelTweener.ResetFactor();
        panelTweener.duration = 0.15f;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.eventReceiver = gameObject;
        panelTweener.Play(true);

        // ReverseTag runs at once, while the fade-out is still playing, not when HideEnd
        // deactivates the object.
        Menu.INSTANCE.ReverseTag();
    }
    public void ShowEnd()
    {
        if (showEndDelegate != null)
        {
            showEndDelegate(this);
        }
    }
    public void HideEnd()
    {
        gameObject.SetActive(false);
    }
    public void RateClick()
    {
        Profile.isRated = true;
        Lantevan.BannerAd.BannerUtil.ToRate();
        Hide();
        AudioManager.INSTANCE.Play("UI/button2");
    }
    /// <summary>
    /// Not liked: the rate-low box offers a mail to the makers instead.
    /// </summary>
    public void CloseClick()
    {
        Profile.isRated = true;
        Hide();
        MessageBox.INSTANCE.Show(MessageBox.TAG_RATE_LOW, 0, 0, 0);
        AudioManager.INSTANCE.Play("UI/button2");
    }
}
