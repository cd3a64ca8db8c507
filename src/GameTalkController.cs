using UnityEngine;

/// <summary>
/// The hero's line at the bottom of the screen; it fades after a while.
/// </summary>
public class GameTalkController : MonoBehaviour
{
	const float showTime = 2f;

	public UILabel talkLabel;

	float timer = 0;

	public void Talk(string text)
	{
		talkLabel.text = text;
		talkLabel.gameObject.SetActive(true);
		timer = showTime;
	}

	void Update()
	{
		if (timer > 0)
		{
			timer -= Time.unscaledDeltaTime;
			if (timer <= 0)
			{
				talkLabel.gameObject.SetActive(false);
			}
		}
	}
}
