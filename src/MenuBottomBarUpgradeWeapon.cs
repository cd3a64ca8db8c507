/*
 * Builds and runs a sideways-scrolling bar for the upgrade menu, with one tab per owned weapon
 * plus an empty tab at the end. Both Show overloads fade the panel in and then call SetWeapons.
 * SetWeapons picks the current weapon, adds tabs to the reused list as needed, rebinds each tab's
 * index and callbacks, and then sizes the panel's clip range and drag offset so the current tab is
 * in view. A click on a weapon tab checks it and tells the upgrade view which weapon to show. A
 * click on the end tab switches to the arsenal rifle screens, and releasing a drag snaps the
 * offset to a tab edge.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuBottomBarUpgradeWeapon : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public TweenDragPanel dragPanelTweener;

	public UIGrid gunGrid;
	public Transform gunSampleTrans;

	/// <summary>
	/// When this is empty, SetWeapons falls back to the first equipped gun and then the second.
	/// Show(string) sets it, and the parameterless Show clears it.
	/// </summary>
	[HideInInspector]
	public string currentWeaponName = string.Empty;

	private string[] weaponNames;
	private List<MenuBottomUpgradeWeaponTab> weaponTabs = new List<MenuBottomUpgradeWeaponTab>();
	
	/// <summary>
	/// Position in weaponNames of the checked weapon tab. The end tab's -1 is never stored here.
	/// </summary>
	private  int currentIndex;

	public void SetWeapons()
	{
		weaponNames = ProfileGunConfigs.OwnedArray;
		if(currentWeaponName.Length <= 0)
		{
			currentWeaponName = Profile.Gun1Name;
		}
		if(currentWeaponName.Length <= 0)
		{
			currentWeaponName = Profile.Gun2Name;
		}

		// If no name matches, currentIndex keeps its value from the previous call, which is 0 on
		// first use.
		for(int i = 0; i < weaponNames.Length; i++)
		{
			if(weaponNames[i].Equals(currentWeaponName))
			{
				currentIndex = i;
                break;
			}
		}

		// Tabs are reused across calls and the list only grows; extra tabs are deactivated below.
		// For example, 3 owned weapons need 4 tabs, so with 2 existing tabs, 2 more are
		// instantiated.
		if(weaponTabs.Count < weaponNames.Length + 1)
		{
			int count = weaponNames.Length + 1 - weaponTabs.Count;
			for(int i = 0; i < count; i++)
			{
				// Each copy is put under the grid with a reset local transform, so the grid alone
				// decides where it goes.
				Transform weaponTab = Instantiate(gunSampleTrans) as Transform;
				weaponTab.parent = gunGrid.transform;
				weaponTab.localPosition = new Vector3(0, 0, 0);
				weaponTab.localEulerAngles = new Vector3(0, 0, 0);
				weaponTab.localScale = new Vector3(1, 1, 1);
				weaponTabs.Add(weaponTab.GetComponent<MenuBottomUpgradeWeaponTab>());
			}
		}
		
		for(int i = 0; i < weaponTabs.Count; i++)
		{
			if(i < weaponNames.Length)
			{
				weaponTabs[i].gameObject.SetActive(true);
				// Tab 0 is named "10", tab 1 "11", and so on in tab order.
				weaponTabs[i].name = (i + 10) + string.Empty;
				weaponTabs[i].index = i;
				weaponTabs[i].clickDelegate = WeaponTabClick;
				weaponTabs[i].pressDelegate = WeaponTabPress;
				weaponTabs[i].releaseDelegate = WeaponTabRelease;
				
				weaponTabs[i].SetName(weaponNames[i]);
				if(i == currentIndex)
				{
					weaponTabs[i].SetChecked(true);
				}
				else
				{
					weaponTabs[i].SetChecked(false);
				}
			}
			else if(i == weaponNames.Length)
			{
				weaponTabs[i].gameObject.SetActive(true);
				weaponTabs[i].name = (i + 10) + string.Empty;
				weaponTabs[i].index = -1;
				weaponTabs[i].clickDelegate = WeaponTabClick;
				weaponTabs[i].pressDelegate = WeaponTabPress;
				weaponTabs[i].releaseDelegate = WeaponTabRelease;
				
				weaponTabs[i].SetName(string.Empty);
			}
			else
			{
				weaponTabs[i].gameObject.SetActive(false);
			}
		}

		// Asks the grid to lay out the active tabs again, since their set may have changed.
		gunGrid.repositionNow = true;


		// At unit scale a tab is 200 wide and the view spans 5 tabs, so panelWidth is 1000.
		float itemWidth = 200 * panel.transform.localScale.x;
		float panelWidth = itemWidth * 5;
		Vector4 clipRange = panel.clipRange;
		// Up to four weapons, plus the end tab, fit without scrolling, so the clip stays fixed and
		// the offset is reset.
		if(weaponNames.Length <= 4)
		{
			clipRange.x = panelWidth / 2;
			clipRange.z = panelWidth + 100;
			dragPanelTweener.offset = 0;
			panel.clipRange = clipRange;
		}
		else
		{
			clipRange.x = panelWidth / 2;
			// The clip width grows by two tab-widths per weapon beyond four. For example, 6
			// weapons at unit scale give 1000 * ((6 - 4) * 2 + 5) / 5 = 1800.
			clipRange.z = panelWidth * ((weaponNames.Length - 4) * 2 + 5) / 5;
			panel.clipRange = clipRange;
			// The first four tabs stay put. From index 4 on, the bar shifts left so the current
			// tab sits in the fourth slot: index 6 at unit scale gives -200 * 3 = -600.
			if(currentIndex < 4)
			{
				dragPanelTweener.offset = 0;
			}
			else
			{
				dragPanelTweener.offset = -itemWidth * (currentIndex - 3);
			}
		}
	}

	/// <summary>
	/// Refreshes the label and equipped icon of each weapon tab without touching selection or
	/// layout. SetWeapons must have filled weaponNames and created the tabs first.
	/// </summary>
	public void ResetEquip()
	{
		for(int i = 0; i < weaponNames.Length; i++)
		{
			weaponTabs[i].SetName(weaponNames[i]);
		}
	}

	public void WeaponTabClick(int index)
	{
		// Clicking the tab that is already checked does nothing and plays no sound.
		if(currentIndex == index)
		{
			return;
		}

		// The end tab leaves the upgrade screens and opens the arsenal on the rifle list, with
		// type tab 1 checked and a rifle chosen by the current block.
		if(index == -1)
		{
			// M249 is used when the block is not 0 to 2. If the name is missing from ARifleArray,
			// rifleIndex stays 0.
			string rifleName = "M249";
			switch(ProfileStgData.currentBlock)
			{
			case 0:
				rifleName = "AK47";
				break;
			case 1:
				rifleName = "M4A1";
				break;
			case 2:
				rifleName = "SCAR";
				break;
			}
			string[] arifles = ProfileGunConfigs.ARifleArray;
			int rifleIndex = 0;
			for(int i = 0; i < arifles.Length; i++)
			{
				if(arifles[i].Equals(rifleName))
				{
					rifleIndex = i;
					break;
				}
			}
			
			Menu.INSTANCE.mUpgrade.Hide();
			Menu.INSTANCE.mBottomBar.bUpgrade.Hide();
			Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Hide();
			
			Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(arifles);
			Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(1);
			Menu.INSTANCE.mArsenalWeapon.Show(rifleName);
			Menu.INSTANCE.mBottomBar.Show();
			Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
			Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(arifles, rifleIndex);
			Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
		}
		else
		{
			// Only weapon tabs are rechecked; the end tab keeps its look.
			currentIndex = index;
			for(int i = 0; i < weaponNames.Length; i++)
			{
				if(i == currentIndex)
				{
					weaponTabs[i].SetChecked(true);
				}
				else
				{
					weaponTabs[i].SetChecked(false);
				}
			}
			Menu.INSTANCE.mUpgrade.ShowWeapon(weaponNames[currentIndex]);
		}
		AudioManager.INSTANCE.Play("UI/button2");
	}

	/// <summary>
	/// Snaps after a drag by picking the largest i whose edge -itemWidth*i is not left of the
	/// current offset. At width 200 and offset -450, the diffs for i = 0, 1, 2 are 450, 250 and 50,
	/// and i = 3 is rejected, so the bar snaps to -400. A positive offset rejects every i and snaps
	/// to 0.
	/// </summary>
	public void WeaponTabRelease(int index)
	{
		float nearestOffsetDiff = float.MaxValue;
		float currentOffset = dragPanelTweener.offset;
		int targetIndex = 0;
		float itemWidth = 200 * panel.transform.localScale.x;
		for(int i = 0; i < weaponNames.Length; i++)
		{					
			float diff = -itemWidth * i - currentOffset;			
			if(diff >= 0 && diff < nearestOffsetDiff)
			{						
				nearestOffsetDiff = diff;
				targetIndex = i;
			}	
		}
		
		// Tweens from the current offset to the chosen edge over 0.2 seconds, then calls
		// WeaponTabTweenEnd.
		dragPanelTweener.from = dragPanelTweener.offset;
		dragPanelTweener.to = -itemWidth * targetIndex;
		dragPanelTweener.ResetFactor();
		dragPanelTweener.ResetStart();
		dragPanelTweener.method = UITweener.Method.EaseInOut;
		dragPanelTweener.dampLog = 2f;
		dragPanelTweener.dampShakTimes = 0.75f;
		dragPanelTweener.duration = 0.2f;
		dragPanelTweener.eventReceiver = gameObject;
		dragPanelTweener.callWhenFinished = "WeaponTabTweenEnd";
		dragPanelTweener.Play(true);
	}

	public void WeaponTabPress(int index)
	{

	}

	public void WeaponTabTweenEnd()
	{

	}

	/// <summary>
	/// Fades in and rebuilds the tabs with weaponName checked. Unlike the parameterless Show, it
	/// does not call base.Show.
	/// </summary>
	public void Show(string weaponName)
	{
		gameObject.SetActive(true);
		
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);

		currentWeaponName = weaponName;

		SetWeapons();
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

		currentWeaponName = string.Empty;
		SetWeapons();
	}

	/// <summary>
	/// Fades out from the panel's present alpha; HideEnd then deactivates the object.
	/// </summary>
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

	/// <summary>
	/// Callbacks named through callWhenFinished; each forwards to the base class delegates if they
	/// are set.
	/// </summary>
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
