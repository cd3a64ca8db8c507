/*
 * Keeps a loading panel faded in while any loads are still pending. AddLoader adds one to the
 * count and fades the panel in if it is not shown. RemoveLoader takes one away; when the count
 * reaches zero it fades the panel out after a half-second delay. HideEnd then deactivates the
 * object once that fade ends.
 */
using UnityEngine;

//队列式加载器
public class MenuLoadingController : MenuAbs
{
    public TweenUIPanel panelTweener;
    private int semaphore = 0;
    public int Semaphore
    {
        get
        {
            return semaphore;
        }
    }
    private bool isDisplayed = false;

    //添加一个加载标识
    public void AddLoader()
    {
        semaphore++;
        if (!isDisplayed)
        {
            Show();
        }
    }

    //移除一个加载标识
    public void RemoveLoader()
    {
        // The count is clamped back to zero. Extra removals still call Hide, so the panel never
        // stays up because the count went negative.
        semaphore--;
        if (semaphore <= 0)
        {
            semaphore = 0;
            Hide();
        }
    }

    public override void Show()
    {
        base.Show();
        isDisplayed = true;
        gameObject.SetActive(true);
        // Starting from the current alpha lets a fade-in that interrupts a running fade-out
        // continue from where it was, without jumping.
        panelTweener.from = panelTweener.alpha;
        panelTweener.to = 1;
        panelTweener.duration = 0.25f;
        panelTweener.delay = 0;
        panelTweener.ResetStart();
        panelTweener.ResetStart();
        // Clearing the finish callback stops a fade-out that is being replaced from later calling
        // HideEnd and deactivating the shown panel.
        panelTweener.callWhenFinished = string.Empty;
        panelTweener.Play(true);
    }
    public override void Hide()
    {
        isDisplayed = false;
        panelTweener.from = panelTweener.alpha;
        panelTweener.to = 0;
        panelTweener.duration = 0.25f;
        panelTweener.delay = 0.5f;
        panelTweener.ResetStart();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.Play(true);
    }
    public void HideEnd()
    {
        gameObject.SetActive(false);
    }
}
