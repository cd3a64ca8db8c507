/*
 * Shows or hides a "new" marker on the month-card button according to whether any reward is
 * claimable, and opens the month-card popup on tap.
 */
using UnityEngine;

public class MonthCardButton : MonoBehaviour {

	public GameObject newObject;

	float lastTime = -1;
	
	void Update()
	{
		// The controller is polled at most about once per real-time second rather than every
		// frame. lastTime starts at -1, so the first frame always checks.
		if(Mathf.Abs(Time.realtimeSinceStartup - lastTime) > 1f)
		{
			lastTime = Time.realtimeSinceStartup;
			if(MonthCardController.INSTANCE.canReceiveNumber > 0)
			{
				if(!newObject.activeSelf)
				{
					newObject.SetActive(true);
				}
			}
			else
			{
				if(newObject.activeSelf)
				{
					newObject.SetActive(false);
				}
			}
		}
	}

	// The button's tap opens the card.
	void OnClick()
	{
		Menu.INSTANCE.mMenuMonthCard.Show();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
