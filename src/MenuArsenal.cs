/*
 * Runs the arsenal hub menu, whose buttons open a weapon category or the item list. Every click
 * handler sets MenuBottomWeaponTypeBar.lastTabIndex, checks the matching tab, hides this menu and
 * its bottom bar, shows the target view and plays a click sound. The tab indexes are 0 pistol, 1
 * assault rifle, 2 shotgun, 3 sniper and 4 items. Show and Hide fade the panel, and HideEnd
 * deactivates the object and raises hideEndDelegate. Back, including Escape when no message box is
 * open, returns to the first page.
 */
using System;
using UnityEngine;

public class MenuArsenal : MenuAbs
{
	public const int MTag = 10;
	public override int TAG {
		get {
			return MTag;
		}
	}

	public UIPanel panel;

	public TweenUIPanel panelTweener;

	public MenuArsenalFeature arsenalFeature;

    
    public void PistolClick()
    {
        MenuBottomWeaponTypeBar.lastTabIndex = 0;
        // Unlike the shotgun and rifle handlers, no weapon name is passed to Show and SetWeapons
        // is not called on the bottom bar.
        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(ProfileGunConfigs.PistolArray);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(0);
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mArsenal.Hide();
        Menu.INSTANCE.mArsenalWeapon.Show();
        
        Menu.INSTANCE.mBg.Show();

        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
        AudioManager.INSTANCE.Play("UI/button1");
        
    }

    public void ShotgunClick()
    {
        MenuBottomWeaponTypeBar.lastTabIndex = 2;
        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(ProfileGunConfigs.ShotgunArray);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(2);
        // The view preselects "M3" while the bottom bar starts at index 0, so the two agree only
        // when "M3" is first in ShotgunArray.
        Menu.INSTANCE.mArsenalWeapon.Show("M3");
        
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mArsenal.Hide();
        
        Menu.INSTANCE.mBg.Show();

        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(ProfileGunConfigs.ShotgunArray,0);
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
        AudioManager.INSTANCE.Play("UI/button1");
        
    }

    public void AssaultRifleClick()
    {
        MenuBottomWeaponTypeBar.lastTabIndex = 1;
        string name = "MP5";

        // currentBlock 0, 1 and 2 map to MP5, M4A1 and SCAR; any other value keeps the default
        // MP5.
        switch(ProfileStgData.currentBlock)
        {
            case 0:
                name = "MP5";
                break;
            case 1:
                name = "M4A1";
                break;
            case 2:
                name = "SCAR";
                break;
        }

        string[] arr = ProfileGunConfigs.ARifleArray;
        int index = 0;
        // This finds the chosen name's position so the bottom bar starts on the same weapon as the
        // view. For example, if SCAR is at position 2, the bar starts at 2; if the name is absent,
        // the index stays 0.
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i].Equals(name))
            {
                index = i; break;
            }
        }

        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(arr);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(1);
        Menu.INSTANCE.mArsenalWeapon.Show(name);
        
		// This is the only handler that shows mBottomBar itself and does not call mBg.Show.
		Menu.INSTANCE.mBottomBar.Show();
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(arr, index);
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();

        Menu.INSTANCE.mArsenal.Hide();
        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        AudioManager.INSTANCE.Play("UI/button1");
        
    }

    public void SniperRifleClick()
    {
        MenuBottomWeaponTypeBar.lastTabIndex = 3;
        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(ProfileGunConfigs.SRifleArray);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(3);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mArsenal.Hide();
        Menu.INSTANCE.mArsenalWeapon.Show();
        
        Menu.INSTANCE.mBg.Show();

        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
        AudioManager.INSTANCE.Play("UI/button1");
        
    }

    public void ItemClick()
    {
        MenuBottomWeaponTypeBar.lastTabIndex = 4;
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(4);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mArsenal.Hide();
        
        Menu.INSTANCE.mBg.Show();

        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        // names[0] requires at least one item. The view and the bottom bar both start on that
        // first item.
        string[] names = ProfileItemConfigs.GetItemNameArray(true);
        Menu.INSTANCE.mArsenalItem.Show();
        Menu.INSTANCE.mArsenalItem.ShowItem(names[0]);
        Menu.INSTANCE.mBottomBar.bArsenalItem.SetItems(names, 0);
        Menu.INSTANCE.mBottomBar.bArsenalItem.Show();
        AudioManager.INSTANCE.Play("UI/button1");
        
    }
	

	public override void Show ()
	{
		base.Show ();
		Menu.SetTouchable(false);
		
		this.gameObject.SetActive(true);
		
		// No duration is set here, so the tweener keeps whatever duration it already has.
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		
		this.arsenalFeature.Reset();
	}
	
	
	public override void Hide ()
	{
		// The fade-out starts from the current alpha, so an interrupted fade-in does not jump.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
		
	}

	public override void BackClick ()
	{
		// BackClick plays no sound itself; the Escape path in Update adds "UI/back".
		Menu.INSTANCE.mArsenal.Hide();
		Menu.INSTANCE.mFirstpage.Show();

        Menu.INSTANCE.mBottomBar.bArsenal.Hide();
        Menu.INSTANCE.mBottomBar.bFirstpage.Show();

	}
	
	public void ShowEnd()
	{
		if(showEndDelegate != null)
		{
			showEndDelegate(this);
		}
	}
	
	public void HideEnd()
	{
		this.gameObject.SetActive(false);
		// The delegate fires after the object is deactivated.
		if(hideEndDelegate!= null)
		{
			hideEndDelegate(this);
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if(MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}else{
				BackClick();
				AudioManager.INSTANCE.Play("UI/back");
			}
		}
	}

}
