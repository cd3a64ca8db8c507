/*
 * Container for the bottom bar's sub-bars. Show activates it and slides it from y -120 to its rest
 * position, and Hide slides it back down from wherever it is. The tweener calls ShowEnd or HideEnd
 * by name, and these notify the owner's delegates; HideEnd deactivates the object before
 * notifying.
 */
using UnityEngine;

public class MenuBottomBar : MenuAbs
{
	public TweenPosition posTweener;
	
	public MenuBottomBarMain bMain;
	
	public MenuBottomBarFirstpage bFirstpage;
	public MenuBottomBarArsenal bArsenal;
	public MenuBottomBarUpgrade bUpgrade;
	
	public MenuBottomBarUpgradeWeapon bUpgradeWeapon;
	public MenuBottomBarArsenalWeapon bArsenalWeapon;
	public MenuBottomBarArsenalItem bArsenalItem;
	
	public MenuBottomWeaponTypeBar bWeaponTypeBar;
	
	public override void Show ()
	{
		base.Show();
		gameObject.SetActive(true);
		
		posTweener.from = new Vector3(0, -120, 0);
		posTweener.to = Vector3.zero;
		posTweener.ResetFactor();
		posTweener.ResetStart();
		posTweener.eventReceiver = this.gameObject;
        posTweener.callWhenFinished = "ShowEnd";
		posTweener.Play();
	}
	
	public override void Hide ()
	{
		// Starting at the current position keeps a hide during the slide-in smooth.
		posTweener.from = this.transform.localPosition;
		posTweener.to = new Vector3(0, -120, 0);
		posTweener.ResetFactor();
		posTweener.ResetStart();
		posTweener.eventReceiver = this.gameObject;
        posTweener.callWhenFinished = "HideEnd";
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
