/*
 * Shows the sprite "kill_" plus the given name for two unscaled seconds, then hides it; the static
 * Show works through the instance Awake stores, so one must be awake first.
 */
using UnityEngine;

/// <summary>
/// The banner shown when a special zombie is killed.
/// </summary>
public class GameMenuKillSpecialEffect : MonoBehaviour
{
	const float showTime = 2f;

	static GameMenuKillSpecialEffect INSTANCE;

	public UISprite nameSprite;

	float timer = 0;

	void Awake()
	{
		INSTANCE = this;
	}

	public static void Show(string name)
	{
		INSTANCE.nameSprite.spriteName = "kill_" + name;
		INSTANCE.nameSprite.gameObject.SetActive(true);
		INSTANCE.timer = showTime;
	}

	void Update()
	{
		if (timer > 0)
		{
			// Unscaled time counts down regardless of Time.timeScale.
			timer -= Time.unscaledDeltaTime;
			if (timer <= 0)
			{
				nameSprite.gameObject.SetActive(false);
			}
		}
	}
}
