using UnityEngine;

/// <summary>
/// Small spinner shown while a screen waits for its data.
/// </summary>
public class MenuLoadingCircle : MonoBehaviour
{
	public UISprite sprite;
	private const float speed = 360f;

	void Update()
	{
		// Unscaled time keeps it turning while the game is paused.
		sprite.transform.localEulerAngles += new Vector3(0, 0, -speed * Time.unscaledDeltaTime);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
