/*
 * Horizontal strip of weapon tabs, laid out like the item strip. SetWeapons reuses or creates tabs
 * from gunSampleTrans, binds them to the gun names and their indexes, and places the strip on the
 * chosen gun. Slot n lies at drag offset -200*n. Clicking tweens to the tab and releasing snaps to
 * the nearest slot. Partway through each tween, SetChosen highlights the tab and has
 * mArsenalWeapon show that gun.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuBottomBarArsenalWeapon : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanels panelTweener;
	
	public TweenPosition posTweener;
	
	public TweenDragPanel dragPanelTweener;
	
	public UIGrid gunGrid;
	public UIPanel gridPanel;
	public Transform gunSampleTrans;
	
	string[] weaponNames;
	
	int currentIndex;
	int targetIndex;
	
	/// <summary>
	/// Pool reused across calls; tabs beyond the current list are deactivated, never destroyed.
	/// </summary>
	List<MenuArsenalWeaponTab> weaponTabs = new List<MenuArsenalWeaponTab>();
	
	public void SetWeapons(string[] names, int index)
	{
		currentIndex = index;
		targetIndex = index;
		
		this.weaponNames = names;
		
		if (weaponTabs.Count < weaponNames.Length)
		{
			int count = weaponNames.Length - weaponTabs.Count;
			for (int n = 0; n < count; n ++)
			{
				Transform trans = (Transform)Instantiate(this.gunSampleTrans);
				trans.parent = gunGrid.transform;
				trans.localPosition = new Vector3(0, 0, 0);
				trans.localEulerAngles = new Vector3(0, 0, 0);
				trans.localScale = new Vector3(1, 1, 1);
				
				weaponTabs.Add(trans.GetComponent<MenuArsenalWeaponTab>());
			}
		}
		
		for (int n = 0; n < weaponTabs.Count; n++)
		{
			if (n < weaponNames.Length)
			{
				weaponTabs[n].gameObject.SetActive(true);
				// Numeric names from "10" keep name order equal to index order for up to 90 tabs.
				weaponTabs[n].name = (10 + n) + "";
				weaponTabs[n].index = n;
				
				weaponTabs[n].clickDelegate = WeaponTabClick;
				weaponTabs[n].pressDelegate = WeaponTabPress;
				weaponTabs[n].releaseDelegate = WeaponTabRelease;
				// SetText also refreshes the owned tick and slot icon; ResetEquip reruns it to
				// update those marks.
				weaponTabs[n].SetText(weaponNames[n]);
			}
			else
			{
				weaponTabs[n].gameObject.SetActive(false);
			}
		}
		SetChosenWithoutShow();
		gunGrid.repositionNow = true;
		Vector4 range = gridPanel.clipRange;
		// For 4 guns the clip width is 200 * 7 - 40 + 100 = 1460.
		range.z = 200 * (weaponNames.Length * 2 - 1) - 40 + 100;
		gridPanel.clipRange = range;
		
		// No animation here: index 3 places the strip at -600 at once.
		dragPanelTweener.offset = - 200 * index;
	}
	
	public void ResetEquip()
	{
		for (int n = 0; n < weaponNames.Length; n++)
		{
			
			weaponTabs[n].SetText(weaponNames[n]);
		}
	}
	
	public void WeaponTabClick(int index)
	{	
		// Starting from the current offset, a 0.35 s DampOut tween moves to the clicked slot, with
		// WeaponTabTweenPart registered at partFactor 0.5.
		dragPanelTweener.from = dragPanelTweener.offset;
		dragPanelTweener.to = - 200 * index;
		dragPanelTweener.ResetFactor();
		dragPanelTweener.ResetStart();		
		dragPanelTweener.method = UITweener.Method.DampOut;
		dragPanelTweener.dampLog = 2.0f;
		dragPanelTweener.dampShakTimes = 0.75f;
		dragPanelTweener.duration = 0.35f;
		dragPanelTweener.eventReceiver = this.gameObject;
		dragPanelTweener.callWhenFinished = "WeaponTabTweenEnd";
		dragPanelTweener.partFactor = 0.5f;
		dragPanelTweener.tweenPartDelegate = WeaponTabTweenPart;
		
		targetIndex = index;
		
		dragPanelTweener.Play();	
		
		AudioManager.INSTANCE.Play("UI/tab");
		
		// The highlight and preview run at once on click, then again through WeaponTabTweenPart.
		SetChosen();
	}
	
	public void WeaponTabRelease(int index)
	{
		
		float tmpLength = float.MaxValue;
		float tmpOffset = dragPanelTweener.offset;
		// Nearest-slot search from the current offset, ignoring which tab was released: offset -90
		// is 90 from slot 0 and 110 from slot 1, so slot 0 wins.
		targetIndex = 0;
		for (int n = 0; n < weaponNames.Length; n ++)
		{
			float tmp = Mathf.Abs(- 200 * n - tmpOffset);
			if (tmp < tmpLength)
			{
				tmpLength = tmp;
				targetIndex = n;
			}
		}
		
		dragPanelTweener.from = dragPanelTweener.offset;
		dragPanelTweener.to = - 200 * targetIndex;
		dragPanelTweener.ResetFactor();
		dragPanelTweener.ResetStart();		
		// The snap is a shorter 0.2 s ease, with its part callback at 0.75.
		dragPanelTweener.method = UITweener.Method.EaseInOut;
		dragPanelTweener.dampLog = 2.0f;
		dragPanelTweener.dampShakTimes = 0.75f;
		dragPanelTweener.duration = 0.2f;
		dragPanelTweener.eventReceiver = this.gameObject;
		dragPanelTweener.callWhenFinished = "WeaponTabTweenEnd";
		dragPanelTweener.partFactor = 0.75f;
		dragPanelTweener.tweenPartDelegate = WeaponTabTweenPart;
		dragPanelTweener.Play();
	}
	
	public void WeaponTabPress(int index)
	{
		
	}
	
	public void WeaponTabTweenPart()
	{
		SetChosen();
	}
	
	public void WeaponTabTweenEnd()
	{
	}
	
	private void SetChosen()
	{
		SetChosenWithoutShow();
		// ShowWeapon gets the name at targetIndex, so SetWeapons must set weaponNames first.
		Menu.INSTANCE.mArsenalWeapon.ShowWeapon(weaponNames[targetIndex]);
	}
	
	private void SetChosenWithoutShow()
	{
		for (int n = 0; n < weaponNames.Length; n ++)
		{
			if (n != targetIndex)
			{
				weaponTabs[n].label.alpha = 0.4f;
				weaponTabs[n].bg.spriteName = "weapon_bg";
			}
			else
			{
				weaponTabs[n].label.alpha = 1f;
				// Only the target tab is at full alpha with the selected background.
				weaponTabs[n].bg.spriteName = "weapon_select";
			}
		}
	}
	
	public override void Show ()
	{
		base.Show();
		gameObject.SetActive(true);
		
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play();
		
		posTweener.from = new Vector3(0, -100, 0);
		posTweener.to = Vector3.zero;
		posTweener.ResetFactor();
		posTweener.ResetStart();
		posTweener.Play();
	}
	
	public override void Hide ()
	{
		// Fade and slide start from the current alpha and position; only the fade reports HideEnd.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.Play();
		
		posTweener.from = this.transform.localPosition;
		posTweener.to = new Vector3(0, -100, 0);
		posTweener.ResetFactor();
		posTweener.ResetStart();
		posTweener.Play();
	}
	
	public void ShowEnd()
	{
        if (showEndDelegate != null)
		    showEndDelegate(this);
	}
	
	public void HideEnd()
	{
        this.gameObject.SetActive(false);
        if (hideEndDelegate != null)
		    hideEndDelegate(this);
	}
}
