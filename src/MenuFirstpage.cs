using UnityEngine;

/// <summary>
/// The page behind the main menu's Play: arsenal, upgrades and missions. Its bottom bar
/// (MenuBottomBarFirstpage) forwards its buttons here.
/// </summary>
public class MenuFirstpage : MenuAbs
{
	public const int MTag = 1;
	public override int TAG { get { return MTag; } }

	public UIPanel panel;
	public TweenUIPanel panelTweener;

	public void ArsenalClick()
	{
		Menu.INSTANCE.mFirstpage.Hide();
		Menu.INSTANCE.mBg.Show();
		Menu.INSTANCE.mArsenal.Show();
		Menu.INSTANCE.mBottomBar.bFirstpage.Hide();
		Menu.INSTANCE.mBottomBar.bArsenal.Show();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	/// <summary>
	/// Opens the upgrade screen on the gun in the first slot.
	/// </summary>
	public void UpgradesClick()
	{
		Menu.INSTANCE.mFirstpage.Hide();
		Menu.INSTANCE.mBg.Show();
		Menu.INSTANCE.mBottomBar.bUpgrade.Show();
		Menu.INSTANCE.mUpgrade.Show(Profile.Gun1Name);
		Menu.INSTANCE.mBottomBar.bUpgradeWeapon.Show(Profile.Gun1Name);
		Menu.INSTANCE.mBottomBar.bFirstpage.Hide();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	/// <summary>
	/// The mission map covers the screen, so the whole bottom bar goes.
	/// </summary>
	public void MissionsClick()
	{
		Menu.INSTANCE.mFirstpage.Hide();
		Menu.INSTANCE.mMission.Show();
		Menu.INSTANCE.mBottomBar.bFirstpage.Hide();
		Menu.INSTANCE.mBottomBar.Hide();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);

		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);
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

	/// <summary>
	/// Back to the main menu and its bottom bar.
	/// </summary>
	public override void BackClick()
	{
		Menu.INSTANCE.mFirstpage.Hide();
		Menu.INSTANCE.mMain.Show();
		Menu.INSTANCE.mBottomBar.bFirstpage.Hide();
		Menu.INSTANCE.mBottomBar.bMain.Show();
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

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
				AudioManager.INSTANCE.Play("UI/back");
			}
		}
	}
}
