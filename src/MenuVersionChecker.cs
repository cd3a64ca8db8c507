/*
 * While hidden, asks the server every 60 seconds for the lowest allowed version. It shows an
 * update prompt with a fade and a scale bounce once that version exceeds this build's version
 * code, and its button calls BannerUtil.toMarket.
 */
using UnityEngine;
using Lantevan.BannerAd;

public class MenuVersionChecker : MenuAbs
{
	private const float interval = 60;

	public GameObject obj;
	public UIPanel panel;
	public TweenUIPanel panelTweener;
	public TweenScale scaleTweener;
	
	/// <summary>
	/// Starting at -interval makes the first Update send a check immediately.
	/// </summary>
	private float lastCheckTime = -interval;

	public override void Show()
	{
		base.Show();

		obj.SetActive(true);

		panelTweener.from = 0;
		panelTweener.to = 1;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = this.gameObject;
		panelTweener.Play(true);
		
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.duration = 0.5f;
		scaleTweener.dampShakTimes = 1;
		scaleTweener.Play(true);
	}

	void Update()
	{
		// No checks run while the prompt object is active.
		if(obj.activeSelf)
		{
			return;
		}

		// Uses real time, so Time.timeScale does not affect polling. The time is recorded before
		// the request, so a failed or slow request still waits a full interval.
		if(Time.realtimeSinceStartup - lastCheckTime >= interval)
		{
			lastCheckTime = Time.realtimeSinceStartup;
			
			WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=lowest_version" + IabController.URLAddString(), RequestVersionEnd, RequestVersionFailed);
		}
	}

	private void RequestVersionEnd(WebTextRequest textRequest)
	{
		// A reply that does not parse is logged and counts as 0.
		int lowestVersion = 0;		
		string s = textRequest.text.Trim();
		try
		{
			lowestVersion = int.Parse(s);
		}
		catch(System.Exception e)
		{
			Debug.Log(e.StackTrace);
		}
		
		
		// Once shown, the prompt is not shown again, because Update stops polling while obj is
		// active.
		if(lowestVersion > Constants.gameVersionCode)
		{
			Show();
		}
	}

	private void RequestVersionFailed(WebTextRequest textRequest)
	{
		Debug.LogError(textRequest.error);
	}

	public void UpdateClick()
	{
		BannerUtil.toMarket();
	}
}
