/*
 * Bottom bar on the menu's first page, with buttons that move to other menu screens. The Items
 * button builds the arsenal item view itself, and the other buttons pass straight on to the first
 * page. Show and Hide each run a fade and a slide together. The fade tween then calls ShowEnd or
 * HideEnd by name on this object, and those methods fire the delegates from MenuAbs.
 */
using UnityEngine;

public class MenuBottomBarFirstpage : MenuAbs
{
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public TweenPosition posTweener;

    public void ItemsClick()
    {
        // Opens on the first box type the player owns, checked gold, then silver, then copper. It
        // falls back to the grenade when all three counts are zero.
        string firstItem = "grenade";
        ProfileItemData boxGold = ProfileItemConfigs.GetItemData("boxgold");
        ProfileItemData boxSilver = ProfileItemConfigs.GetItemData("boxsilver");
        ProfileItemData boxCopper = ProfileItemConfigs.GetItemData("boxcopper");

        if (boxGold.countSafe.Value > 0)
        {
            firstItem = "boxgold";
        }
        else if (boxSilver.countSafe.Value > 0)
        {
            firstItem = "boxsilver";
        }
        else if (boxCopper.countSafe.Value > 0)
        {
            firstItem = "boxcopper";
        }

        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(4);
        // Setting the static lastTabIndex together with the visual check keeps tab 4 as the
        // remembered tab for later visits.
        MenuBottomWeaponTypeBar.lastTabIndex = 4;
        Menu.INSTANCE.mFirstpage.Hide();
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.bFirstpage.Hide();

        string[] arms = ProfileItemConfigs.GetItemNameArray(true);
        Menu.INSTANCE.mArsenalItem.Show();
        Menu.INSTANCE.mArsenalItem.ShowItem(firstItem);
        // The bar's selection is the index of the opened item in the same config list, so the
        // highlighted entry matches the item shown.
        Menu.INSTANCE.mBottomBar.bArsenalItem.SetItems(arms, ProfileItemConfigs.GetItemIndex(firstItem));
        Menu.INSTANCE.mBottomBar.bArsenalItem.Show();

        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void ArsenalClick()
    {
        Menu.INSTANCE.mFirstpage.ArsenalClick();
    }

    public void UpgradesClick()
    {
        Menu.INSTANCE.mFirstpage.UpgradesClick();
    }

    public void MissionsClick()
    {
        Menu.INSTANCE.mFirstpage.MissionsClick();
    }

    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);

        // The panel fades in from 0 to 1 while the bar slides up from y -100 to 0.
        panelTweener.from = 0;
        panelTweener.to = 1;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();

        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "ShowEnd";

        panelTweener.Play(true);

        posTweener.from = new Vector3(0, -100, 0);
        posTweener.to = new Vector3(0, 0, 0);
        posTweener.ResetFactor();
        posTweener.ResetStart();

        posTweener.Play(true);
    }

    public override void Hide()
    {
        // Both tweens start from the current alpha and position, so a Hide that interrupts a Show
        // has no jump.
        panelTweener.from = panel.alpha;
        panelTweener.to = 0;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();

        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";

        panelTweener.Play(true);

        posTweener.from = transform.localPosition;
        posTweener.to = new Vector3(0, -100, 0);
        posTweener.ResetFactor();
        posTweener.ResetStart();

        posTweener.Play(true);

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
        // The object is turned off only after the fade finishes, and the delegate runs afterwards.
        gameObject.SetActive(false);

        if (hideEndDelegate != null)
        {
            hideEndDelegate(this);
        }
    }
}
