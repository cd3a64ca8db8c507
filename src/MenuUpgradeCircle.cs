/*
 * Spins a ring sprite every frame and fades its alpha, spinning fast while shown and slow while
 * hiding; Hide fades it to zero and the tween then calls HideEnd, which deactivates the object.
 */
using UnityEngine;

public class MenuUpgradeCircle : MonoBehaviour
{
	private const float fastSpeed = 600f;

	private const float slowSpeed = 150f;

	public UISprite sprite;

	public TweenUIAlpha alphaTweener;

	private float speed = slowSpeed;

	private void Update()
	{
		// Unscaled time keeps it spinning even when the time scale is zero, turning 600 degrees
		// per second at fast speed.
		sprite.transform.localEulerAngles += new Vector3(0f, 0f, speed * Time.unscaledDeltaTime);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		speed = fastSpeed;
		// Starting from the current alpha lets a fade reverse partway through without a jump.
		alphaTweener.from = sprite.alpha;
		alphaTweener.to = 0.392f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		// Cleared so a HideEnd left by an earlier Hide does not deactivate the ring once shown.
		alphaTweener.callWhenFinished = string.Empty;
		alphaTweener.Play(true);
	}

	public void Hide()
	{
		speed = slowSpeed;
		alphaTweener.from = sprite.alpha;
		alphaTweener.to = 0f;
		alphaTweener.ResetFactor();
		alphaTweener.ResetStart();
		alphaTweener.eventReceiver = gameObject;
		alphaTweener.callWhenFinished = "HideEnd";
		alphaTweener.Play(true);
	}

	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive(isVisible);
	}

	public void HideEnd()
	{
		gameObject.SetActive(false);
	}
}
