/*
 * Show turns the flash on for a second, and Update counts it down to hide it.
 */
using UnityEngine;

/// <summary>
/// The red flash of a blood box.
/// </summary>
public class GameItemBloodBoxEffect : MonoBehaviour
{
	const float showTime = 1f;

	static GameItemBloodBoxEffect INSTANCE;

	public GameObject effectObj;

	float timer = 0;

	void Awake()
	{
		INSTANCE = this;
	}

	/// <summary>
	/// An instance must have woken first. A repeat call restarts the full second.
	/// </summary>
	public static void Show()
	{
		INSTANCE.effectObj.SetActive(true);
		INSTANCE.timer = showTime;
	}

	void Update()
	{
		if (timer > 0)
		{
			// Unscaled time lets the flash end even while the game is slowed or paused.
			timer -= Time.unscaledDeltaTime;
			if (timer <= 0)
			{
				effectObj.SetActive(false);
			}
		}
	}
}
