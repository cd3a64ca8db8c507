/*
 * Arsenal category bar: Show fades it in while sliding it up from y -100, and Hide reverses both.
 * Each category button forwards straight to the matching method on Menu.INSTANCE.mArsenal.
 */
using UnityEngine;

public class MenuBottomBarArsenal : MenuAbs
{
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	
	public TweenPosition posTweener;
	
	public override void Show ()
	{
		base.Show();
		gameObject.SetActive(true);
		
		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetFactor();
		panelTweener.ResetStart();
		panelTweener.eventReceiver = this.gameObject;
		// Only the fade reports its end; the slide has no receiver, so ShowEnd and HideEnd follow
		// the panel alpha tween.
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
		
		// Both hide tweens start from current values, so hiding mid-show continues from where the
		// bar is.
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
        // Deactivation comes before the delegate, so the owner sees the bar already inactive.
        this.gameObject.SetActive(false);
        if (hideEndDelegate != null)
		    hideEndDelegate(this);
	}
	
	public void AssaultRifleClick()
	{
		Menu.INSTANCE.mArsenal.AssaultRifleClick();
	}
	
	public void SniperRifleClick()
	{
		Menu.INSTANCE.mArsenal.SniperRifleClick();
	}
	
	public void ShotgunClick()
	{
		Menu.INSTANCE.mArsenal.ShotgunClick();
	}
	
	public void PistolClick()
	{
		Menu.INSTANCE.mArsenal.PistolClick();
	}
	
	public void ItemClick()
	{
		Menu.INSTANCE.mArsenal.ItemClick();
	}
}
