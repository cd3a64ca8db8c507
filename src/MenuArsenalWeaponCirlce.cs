/*
 * A spinning loading circle with an optional download percentage. Show fades it in to alpha 0.392
 * with a fast spin. Hide slows the spin, fades to 0 and deactivates the object through HideEnd
 * once the tween ends.
 */
using UnityEngine;

public class MenuArsenalWeaponCirlce : MonoBehaviour {

    public UISprite sprite;
    public UILabel label;
    public UILabel downloadLabel;
    public TweenUIAlpha alphaTweener;
    private const float fastSpeed = 600.0f;
    private const float slowSpeed = 150.0f;
    private float speed = slowSpeed;

	void Update () {
        // Unscaled time keeps the circle turning even when Time.timeScale is zero.
        sprite.transform.localEulerAngles += new Vector3(0, 0, speed * Time.unscaledDeltaTime);
	}

    public void Show()
    {
        gameObject.SetActive(true);
        speed = fastSpeed;
        alphaTweener.from = sprite.alpha;
        alphaTweener.to = 0.392f;
        alphaTweener.ResetFactor();
        alphaTweener.ResetStart();
        // Cleared so a HideEnd left by an earlier Hide does not deactivate the circle once shown.
        alphaTweener.callWhenFinished = string.Empty;
        alphaTweener.Play(true);
    }

    public void Hide()
    {
        speed = slowSpeed;
        alphaTweener.from = sprite.alpha;
        alphaTweener.to = 0;
        alphaTweener.ResetFactor();
        alphaTweener.ResetStart();
        // eventReceiver is set only here; Show leaves it as is.
        alphaTweener.eventReceiver = gameObject;
        alphaTweener.callWhenFinished = "HideEnd";
        alphaTweener.Play(true);
        label.gameObject.SetActive(false);
        downloadLabel.alpha = 0;
    }

    public void SetPercent(float percent)
    {
        // A negative percent means there is no progress to show, so both labels are hidden.
        // Otherwise a fraction of 0.456 displays "45", because the int cast truncates.
        if (percent < 0)
        {
            label.gameObject.SetActive(false);
            downloadLabel.alpha = 0;
        }
        else
        {
            label.gameObject.SetActive(true);
            downloadLabel.alpha = 0.5f;
            label.text = (int)(percent * 100) + string.Empty;
        }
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
