/*
 * Row of weapon type tabs in the arsenal. A click checks that tab and either loads the matching
 * gun list into the arsenal weapon view or, for tab 4, switches to the item view. The static
 * lastTabIndex remembers the previous tab, so leaving tab 4 swaps the item screens back to the
 * weapon screens. Show fades the row in and refreshes each tab's owned count.
 */
using UnityEngine;

public class MenuBottomWeaponTypeBar : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public MenuBottomWeaponTypeTab[] tabs;
	
	/// <summary>
	/// Static, so it is shared by every bar and kept between shows; it starts at 0, the pistol
	/// case.
	/// </summary>
	public static int lastTabIndex;

	/// <summary>
	/// Hooks each tab's click to TabClicks and sets its index to its array position, which
	/// TabClicks and ResetOwn rely on.
	/// </summary>
	private void Awake()
	{
		for(int i = 0; i < tabs.Length; i++)
		{
			tabs[i].clickDelegate += TabClicks;
			tabs[i].index = i;
		}
	}

	/// <summary>
	/// Changes only the checked look; it neither runs TabClicks nor updates lastTabIndex.
	/// </summary>
	public void SetCheck(int index)
	{
		for(int i = 0; i < tabs.Length; i++)
		{
			if(i == index)
			{
				tabs[i].SetChecked(true);
			}
			else
			{
				tabs[i].SetChecked(false);
			}
		}
	}
	
	private void TabClicks(MenuBottomWeaponTypeTab tab)
	{
		for(int i = 0; i < tabs.Length; i++)
		{
			if(tabs[i] == tab)
			{
				tabs[i].SetChecked(true);
			}
			else
			{
				tabs[i].SetChecked(false);
			}
		}

		string[] arrayWeaponNames = null;
		bool isArsenalItemShowing = false;
		// Maps 1 to ARifleArray, 2 to ShotgunArray, 3 to SRifleArray, 4 to items with no array,
		// and any other index to PistolArray. Moving from tab 4 to a weapon tab sets
		// isArsenalItemShowing.
		switch(tab.index)
		{
		case 1:
			arrayWeaponNames = ProfileGunConfigs.ARifleArray;
			if(lastTabIndex == 4)
			{
				isArsenalItemShowing = true;
			}
			lastTabIndex = 1;
			break;
		case 2:
			arrayWeaponNames = ProfileGunConfigs.ShotgunArray;
			if(lastTabIndex == 4)
			{
				isArsenalItemShowing = true;
			}
			lastTabIndex = 2;
			break;
		case 3:
			arrayWeaponNames = ProfileGunConfigs.SRifleArray;
			if(lastTabIndex == 4)
			{
				isArsenalItemShowing = true;
			}
			lastTabIndex = 3;
			break;
		case 4:
			lastTabIndex = 4;
			break;
		default:
			arrayWeaponNames = ProfileGunConfigs.PistolArray;
			if(lastTabIndex == 4)
			{
				isArsenalItemShowing = true;
			}
			lastTabIndex = 0;
			break;
		}

		// Coming from the item view, hide it and its bar, then show the weapon bar and view with
		// the new list. Otherwise a weapon tab only reloads the list in the view already shown,
		// and tab 4 hides the weapon screens and calls the arsenal's ItemClick.
		if(isArsenalItemShowing)
		{
			Menu.INSTANCE.mArsenalItem.Hide();
			Menu.INSTANCE.mBottomBar.bArsenalItem.Hide();
			Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
			Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(arrayWeaponNames);
			Menu.INSTANCE.mArsenalWeapon.Show();
		}
		else
		{
			if(tab.index != 4)
			{			
				Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(arrayWeaponNames);
				Menu.INSTANCE.mArsenalWeapon.ShowWeapon();
			}
			else
			{
				Menu.INSTANCE.mArsenalWeapon.Hide();
				Menu.INSTANCE.mBottomBar.bArsenalWeapon.Hide();
				Menu.INSTANCE.mArsenal.ItemClick();
			}
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}

	/// <summary>
	/// Every tab except the last one in the array recounts its owned guns.
	/// </summary>
	public void ResetOwn()
	{
		for(int i = 0; i < tabs.Length - 1; i++)
		{
			tabs[i].ResetOwn();
		}
	}

	public override void Show()
	{
		base.Show();
		
		gameObject.SetActive(true);
		
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
		
		ResetOwn();
	}
	
	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play(true);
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
		gameObject.SetActive(false);
		
		if(hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}
}
