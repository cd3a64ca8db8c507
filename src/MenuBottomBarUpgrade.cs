/*
 * Bottom bar on the upgrade screen, with one tab for each weapon part. Each click handler passes
 * the press on to the upgrade screen. That screen can then mark a tab through TweenTo or clear
 * every tab through ResetCheck. Show and Hide only fade the panel, unlike the first-page bar. The
 * fade tween's finish callback calls ShowEnd or HideEnd, which fire the MenuAbs delegates.
 */
using UnityEngine;

public class MenuBottomBarUpgrade : MenuAbs
{
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenPosition posTweener;
    public MenuUpgradeTab[] upgradeTabs;
    private int targetIndex;

    public void ResetCheck()
    {
        // No tab has index -1, so every tab gets unchecked.
        SetCheck(-1);
    }

    private void SetCheck(int index)
    {
        // Only the tab at the matching index is checked, so at most one is selected. An index past
        // the end unchecks them all.
        for (int i = 0; i < upgradeTabs.Length; i++)
        {
            if (i == index)
            {
                upgradeTabs[i].SetCheck(true);
            }
            else
            {
                upgradeTabs[i].SetCheck(false);
            }
        }
    }

    public void TweenTo(int index)
    {
        // The index is stored in targetIndex as well as applied at once.
        targetIndex = index;
        SetCheck(targetIndex);
    }

    private void TweenPart()
    {
        SetCheck(targetIndex);
    }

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
        // The fade starts from the panel's current alpha, so a fade-out partway through a fade-in
        // carries on smoothly.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();

        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";

        panelTweener.Play(true);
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

        if (hideEndDelegate != null)
        {
            hideEndDelegate(this);
        }
    }

    public void StockClick()
    {
        Menu.INSTANCE.mUpgrade.StockClick();
    }

    public void MuzzleClick()
    {
        Menu.INSTANCE.mUpgrade.MuzzleClick();
    }

    public void BulletClick()
    {
        Menu.INSTANCE.mUpgrade.BulletClick();
    }

    public void BodyClick()
    {
        Menu.INSTANCE.mUpgrade.BodyClick();
    }

    public void ScopeClick()
    {
        Menu.INSTANCE.mUpgrade.ScopeClick();
    }

    public void ClipClick()
    {
        Menu.INSTANCE.mUpgrade.ClipClick();
    }
}
