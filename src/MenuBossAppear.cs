/*
 * Popup raised when a boss appears. Show fades the panel in, bounces its scale, plays a sound, and
 * fills the boss art, scene art, scene title and description from ProfileStgData.currentBlock.
 * Hide fades out from the current alpha and restores the menu's previous tag, and HideEnd then
 * deactivates the object. BuyClick picks a rifle for the block and opens the arsenal weapon screen
 * with that rifle selected.
 */
using UnityEngine;
using System;

public class MenuBossAppear : MenuAbs
{
	public const int MTag = 1012;
	public override int TAG
	{
		get
		{
			return MTag;
		}
	}
	
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public TweenScale scaleTweener;
	
	public UISprite bossIcon;
	public UILabel bossDescript;
	public UISprite sceneIcon;
	public UILabel sceneName;
	
	/// <summary>
	/// Indexed by currentBlock, so only blocks 0 to 3 have a description here.
	/// </summary>
	string[] words = new string[]
	{
		"真是一个棘手的怪物，打倒它需要精心准备","你已经被罪犯发现，快逃吧！","这可能是人类最不愿意遇到的怪物，永远不要在黑暗中回头！","埃德加博士为了拯救人类在自己身上试验疫苗，如今的它已是恐怖的怪物。"
	};
		
	
	float timer;
	
	public static bool isToShow = false;	
	
	private void Refresh()
	{
		int index = ProfileStgData.currentBlock;
		bossIcon.spriteName = index + "";
		sceneName.text = MenuMissionMap.missionTitle[index];
		// Scene backgrounds are numbered from one but the boss icon is not: block 0 gives icon "0"
		// and "level_bg_1".
		sceneIcon.spriteName = "level_bg_" + (index + 1);
		bossIcon.MakePixelPerfect();
		bossDescript.text = words[index];
	}
	
	public override void Show()
	{
		base.Show();
		isToShow = false;
		Menu.SetTouchable(false);
		gameObject.SetActive(true);
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		// The tweener calls this method by name on eventReceiver when the fade ends, so ShowEnd
		// must keep that exact name.
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play();
		
		
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.duration = 0.35f;
		scaleTweener.dampShakTimes = 1.1f;
		scaleTweener.Play();
		
		AudioManager.INSTANCE.Play("Zombie/die_mf");
		
		Refresh();
	}

	
	
	public override void Hide()
	{
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play();
		
		Menu.INSTANCE.ReverseTag();
	}
	
	
	
	
	public void ShowEnd()
	{
		
		if (showEndDelegate != null)
			showEndDelegate(this);
	}
	
	public void HideEnd()
	{
		this.gameObject.SetActive(false);
	}
	
	public void CloseClick()
	{
		Hide();
		AudioManager.INSTANCE.Play("UI/button2");
	}
	
	public override void BackClick ()
	{
		CloseClick();
	}
	
	public void BuyClick()
	{
		
		
		// Blocks other than 0 to 2 keep the SCAR default.
		string gunName = "SCAR";
		switch (ProfileStgData.currentBlock)
		{
		case 0:
			gunName = "AK47";
			break;
		case 1:
			gunName = "M4A1";
			break;
		case 2:
			gunName = "SCAR";
			break;
		}
		string[] names = ProfileGunConfigs.ARifleArray;
		// If the name is not in ARifleArray, the strip opens at its first entry.
		int index = 0;
		for (int i = 0; i < names.Length; i ++)
		{
			if (names[i].Equals(gunName))
			{
				index = i;
				break;
			}
		}
		
		// Hidden first: its tag goes back before the weapon screen records its own.
		Hide();
		Menu.INSTANCE.mBg.Show();
		Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(names);
		
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(1);
		
		Menu.INSTANCE.mArsenalWeapon.Show(gunName);
		Menu.INSTANCE.mBottomBar.Show();
		Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
		Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(names, index);
		
		Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();
		
		Menu.INSTANCE.mMission.Hide();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
