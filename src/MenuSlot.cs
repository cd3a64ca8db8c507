/*
 * Fades the slot popup's panel in over 0.2 s and out over 0.15 s from its current alpha. The close
 * button and the Escape key both reach Hide through CloseClick, which plays its sound, and Hide
 * calls Menu.ReverseTag as the fade starts.
 */
using UnityEngine;

/// <summary>
/// The slot popup opened from the main menu; it closes by its button or the back key.
/// </summary>
public class MenuSlot : MenuAbs
{
	public const int MTag = 1004;
	public override int TAG { get { return MTag; } }

	public UIPanel panel;
	public TweenUIPanel panelTweener;

	public override void Show()
	{
		base.Show();
		Menu.SetTouchable(false);
		gameObject.SetActive(true);

		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);
	}

	public override void Hide()
	{
		// Starting from the current alpha keeps a close during the fade-in from jumping.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);

		Menu.INSTANCE.ReverseTag();
	}

	public override void BackClick()
	{
		CloseClick();
	}

	public void CloseClick()
	{
		Hide();
		AudioManager.INSTANCE.Play("UI/button2");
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
		// Only deactivates; no hideEndDelegate is called.
		gameObject.SetActive(false);
	}

	void Update()
	{
		// An open message box takes the Escape press first, so one press closes it and a later one
		// closes the popup.
		if (Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag == MTag)
		{
			if (MessageBox.INSTANCE.rootObj.activeSelf)
			{
				MessageBox.INSTANCE.BackClick();
			}
			else
			{
				BackClick();
			}
		}
	}
}
