using UnityEngine;

public class BigLoadingCircle : MonoBehaviour
{
	private const float fastSpeed = 600;
	private const float slowSpeed = 150;
	
	public UISprite sprite;
	public TweenUIPanel panelTween;

	private float speed = slowSpeed;
	
	void Update()
	{
		// Unscaled time keeps it spinning while the game is paused. It turns 600 degrees per
		// second while shown and 150 while fading out.
		sprite.transform.localEulerAngles += new Vector3(0, 0, speed * Time.unscaledDeltaTime);
	}
	
	public void Show()
	{		
		gameObject.SetActive(true);
		speed = fastSpeed;
		panelTween.from = 0;
		panelTween.to = 1;
		panelTween.ResetFactor();
		panelTween.ResetStart();
		// Cleared so a HideEnd left by an earlier Hide does not deactivate the circle once shown.
		panelTween.callWhenFinished = string.Empty;
		panelTween.Play(true);
	}
	
	public void Hide()
	{
		speed = slowSpeed;
		// The fade starts from the panel's current alpha, so hiding mid-fade does not jump.
		panelTween.from = panelTween.alpha;
		panelTween.to = 0;
		panelTween.delay = 0;
		panelTween.ResetFactor();
		panelTween.ResetStart();
		panelTween.eventReceiver = gameObject;
		panelTween.callWhenFinished = "HideEnd";
		panelTween.Play(true);
	}

	/// <summary>
	/// Switches visibility at once, with no fade and no speed change.
	/// </summary>
	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
	}
	
	public void HideEnd()
	{		
		gameObject.SetActive(false);
	}
}
