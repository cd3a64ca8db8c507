/*
 * Shows the main menu's bottom bar by fading its panel alpha from 0 to 1 while sliding it up from
 * 100 units below its rest position, and reverses both on Hide. Only the alpha tween names a
 * finish method, so ShowEnd and HideEnd, which pass the event on to the MenuAbs delegates, follow
 * the fade.
 */
using UnityEngine;

/// <summary>
/// The main menu's bottom bar: fades and slides up on Show, back down on Hide.
/// </summary>
public class MenuBottomBarMain : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public TweenPosition posTweener;

	public override void Show()
	{
		base.Show();
		gameObject.SetActive(true);

		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = gameObject;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.Play(true);

		posTweener.from = new Vector3(0, -100, 0);
		posTweener.to = Vector3.zero;
		posTweener.ResetFactor();
		posTweener.ResetStart();
		posTweener.Play(true);
	}

	public override void Hide()
	{
		// Starting from the current alpha and position lets Hide cut into a running Show without a
		// jump.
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
		gameObject.SetActive(false);
		if (hideEndDelegate != null)
		{
			hideEndDelegate(this);
		}
	}
}
