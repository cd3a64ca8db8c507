/*
 * Horizontal strip of item tabs. SetItems reuses or creates tabs from a sample, binds them to a
 * list of item names, and places the strip on the chosen index. Tabs sit 200 units apart, and the
 * drag tweener's offset selects one: index n sits at offset -200*n. A click tweens to that tab and
 * a release snaps to the nearest one. Partway through each tween, SetChosen highlights the tab and
 * asks mArsenalItem to show the item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuBottomBarArsenalItem : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanels panelTweener;
	
	public TweenPosition posTweener;
	
	public TweenDragPanel dragPanelTweener;
	
	public UIGrid itemGrid;
	public UIPanel gridPanel;
	public Transform itemSampleTrans;
	
	string[] itemNames;
	
	int currentIndex;
	int targetIndex;
	
	/// <summary>
	/// Pool of tab instances; it only ever grows, and extra tabs are kept inactive for later calls.
	/// </summary>
	List<MenuArsenalItemTab> itemTabs = new List<MenuArsenalItemTab>();
	
	public void SetItems(string[] names, int index)
	{
		currentIndex = index;
		targetIndex = index;
		
		this.itemNames = names;
		if (itemTabs.Count < itemNames.Length)
		{
			int count = itemNames.Length - itemTabs.Count;
			for (int n = 0; n < count; n ++)
			{
				// Clones of itemSampleTrans are parented to the grid and given identity local
				// transforms.
				Transform trans = (Transform)Instantiate(this.itemSampleTrans);
				trans.parent = itemGrid.transform;
				trans.localPosition = new Vector3(0, 0, 0);
				trans.localEulerAngles = new Vector3(0, 0, 0);
				trans.localScale = new Vector3(1, 1, 1);
				
				itemTabs.Add(trans.GetComponent<MenuArsenalItemTab>());
			}
		}
		
		for (int n = 0; n < itemTabs.Count; n++)
		{
			if (n < itemNames.Length)
			{
				itemTabs[n].gameObject.SetActive(true);
				// Names run "10", "11" and so on, so a sort by name follows index order for up to
				// 90 tabs.
				itemTabs[n].name = (10 + n) + "";
				itemTabs[n].index = n;
				itemTabs[n].clickDelegate = ItemTabClick;
				itemTabs[n].pressDelegate = ItemTabPress;
				itemTabs[n].releaseDelegate = ItemTabRelease;
				ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemNames[n]);
				itemTabs[n].SetText(itemNames[n], WordResources.GetWord(itemData.desc, "English").ToUpper());
			}
			else
			{
				itemTabs[n].gameObject.SetActive(false);
			}
		}
		SetChosenWithoutShow();
		itemGrid.repositionNow = true;
		Vector4 range = gridPanel.clipRange;
		// Clip width grows with the list: 3 items give 200 * 5 - 40 + 100 = 1060.
		range.z = 200 * (itemNames.Length * 2 - 1) - 40 + 100;
		gridPanel.clipRange = range;
		
		// Set directly, with no tween, so index 2 starts the strip at offset -400.
		dragPanelTweener.offset = - 200 * index;
	}
	
	public void ResetEquip()
	{
		// Relies on SetItems having run, so that itemNames is set and the pool holds at least that
		// many tabs.
		for (int n = 0; n < itemNames.Length; n++)
		{
			ProfileItemData itemData = ProfileItemConfigs.GetItemData(itemNames[n]);
			itemTabs[n].SetText(itemNames[n], WordResources.GetWord(itemData.desc, "English").ToUpper());
		}
	}
	
	public void ItemTabClick(int index)
	{	
		dragPanelTweener.from = dragPanelTweener.offset;
		dragPanelTweener.to = - 200 * index;
		dragPanelTweener.ResetFactor();
		dragPanelTweener.ResetStart();		
		dragPanelTweener.method = UITweener.Method.DampOut;
		dragPanelTweener.dampLog = 2.0f;
		dragPanelTweener.dampShakTimes = 0.75f;
		dragPanelTweener.duration = 0.35f;
		dragPanelTweener.eventReceiver = this.gameObject;
		dragPanelTweener.callWhenFinished = "ItemTabTweenEnd";
		dragPanelTweener.partFactor = 0.5f;
		dragPanelTweener.tweenPartDelegate = ItemTabTweenPart;
		
		// Set before Play so that ItemTabTweenPart highlights the clicked tab.
		targetIndex = index;
		
		dragPanelTweener.Play();	
		
		AudioManager.INSTANCE.Play("UI/tab");
		
		SetChosen();
	}
	
	public void ItemTabRelease(int index)
	{
		
		float tmpLength = float.MaxValue;
		float tmpOffset = dragPanelTweener.offset;
		// The tab's own index is ignored; the slot nearest the current offset wins. Offset -330 is
		// 130 from slot 1 and 70 from slot 2, so slot 2 is picked; ties keep the lower index.
		targetIndex = 0;
		for (int n = 0; n < itemNames.Length; n ++)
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
		dragPanelTweener.method = UITweener.Method.EaseInOut;
		dragPanelTweener.dampLog = 2.0f;
		dragPanelTweener.dampShakTimes = 0.75f;
		dragPanelTweener.duration = 0.2f;
		dragPanelTweener.eventReceiver = this.gameObject;
		dragPanelTweener.callWhenFinished = "ItemTabTweenEnd";
		dragPanelTweener.partFactor = 0.75f;
		dragPanelTweener.tweenPartDelegate = ItemTabTweenPart;
		dragPanelTweener.Play();
	}
	
	public void ItemTabPress(int index)
	{
		
	}
	
	public void ItemTabTweenPart()
	{
		SetChosen();
	}
	
	public void ItemTabTweenEnd()
	{
	}
	
	private void SetChosen()
	{
		SetChosenWithoutShow();
		// Both tab handlers pick a targetIndex within itemNames; SetItems takes its index as
		// given.
		Menu.INSTANCE.mArsenalItem.ShowItem(itemNames[targetIndex]);
	}
	
	private void SetChosenWithoutShow()
	{
		for (int n = 0; n < itemNames.Length; n ++)
		{
			if (n != targetIndex)
			{
				// Unselected tabs are dimmed to 40% alpha with the plain background.
				itemTabs[n].label.alpha = 0.4f;
				itemTabs[n].bg.spriteName = "weapon_bg";
			}
			else
			{
				itemTabs[n].label.alpha = 1f;
				itemTabs[n].bg.spriteName = "weapon_select";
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
