/*
 * Popup shown after a boss is beaten. Show mirrors the boss-appear popup but plays a win sound.
 * Refresh reads the entry one below ProfileStgData.currentBlock and shows its art, message and
 * title beside the next area. For the last block it hides the next-area arrow and the buy prompt.
 * Update fires a delayed gunshot effect once, and BuyClick opens the arsenal on the rifle picked
 * for the current block.
 */
using UnityEngine;
using System;


public class MenuBossDefeat : MenuAbs
{
	public const int MTag = 1011;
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
	public GameObject buyObj;
	public GameObject titleObj;
	
	public GameObject bulletObj;
	public UISprite iconSprite;
	public UILabel contentLabel2;
	public CameraShakeEffect shakeEffect;
	public Transform currentLevelTrans;
	public UISprite currentLevel;
	public UILabel currentLevelLabel;
	public UISprite nextLevel;
	public UILabel nextLevelLabel;
	public UISprite arrow;
	float timer;
	
	
	
	public static bool isToShow = false;
	
	string[] contentStrs2 = new string[]
		{
		"终于击败了这个怪物了","希望再也不要去这个监狱了","终于不用当心身后的突袭者了","邪恶的埃德加被击败了，稍事休整，新的区域正在探索中！"
		
		};
	
	
	private void Refresh()
	{
		// currentBlock must be at least 1 here; block 1 gives index 0, so the popup shows
		// contentStrs2[0], missionTitle[0] and the "level_bg_1" background.
		int index = ProfileStgData.currentBlock - 1;
		iconSprite.spriteName = index + "";
		iconSprite.MakePixelPerfect();
		contentLabel2.text = contentStrs2[index];
		
		currentLevel.spriteName = "level_bg_" + ProfileStgData.currentBlock;
		currentLevelLabel.text = MenuMissionMap.missionTitle[index];
		// From block 3 on there is no next area: the next sprite, label and arrow are hidden and
		// the current card moves to x 154.
		if (ProfileStgData.currentBlock >= 3)
		{
			nextLevel.gameObject.SetActive(false);
			nextLevelLabel.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			currentLevelTrans.transform.localPosition = new Vector3(154, 0, 0);
		}
		else
		{
			nextLevel.spriteName = "level_bg_" + (ProfileStgData.currentBlock + 1);
			// Otherwise block 2 gives index 1, showing "level_bg_3" and missionTitle[2] as the
			// next area.
			nextLevelLabel.text = MenuMissionMap.missionTitle[index + 1];
		}
		
		// Index 2 means block 3, the same case that hides the next area, so the buy prompt and
		// title are hidden too.
		if (index == 2)
		{
			buyObj.SetActive(false);
			titleObj.SetActive(false);
		}
	}
	
	void Update()
	{
		// Unscaled time keeps this counting while Time.timeScale is zero.
		timer += Time.unscaledDeltaTime;
		// The activeSelf check makes the shot, its second shot 0.2 seconds later, and the shake
		// run only once while bulletObj stays active.
		if (timer > 1f && !this.bulletObj.activeSelf)
		{
			this.bulletObj.SetActive(true);
			AudioManager.INSTANCE.Play("Gun/fire");
			AudioManager.INSTANCE.PlayDelay("Gun/fire", 0.2f);
			shakeEffect.StartShake(5f, 5, 0, 0.04f, 10, 5);
		}
		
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
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play();
		
		
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.duration = 0.35f;
		scaleTweener.dampShakTimes = 1.1f;
		scaleTweener.Play();
		
		AudioManager.INSTANCE.Play("Bg/win");
		
		Refresh();
	}

	
	
	public override void Hide()
	{
		// Starting from the current alpha avoids a jump when Hide interrupts the fade-in.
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
