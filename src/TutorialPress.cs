/*
 * Forwards presses to a target and, once enough presses and unscaled time have passed, hides an
 * item, records and advances the tutorial step, and refreshes the tutorial.
 */
using UnityEngine;

public class TutorialPress : MonoBehaviour {

	public Tutorial tutorial;
	public GameObject itemObj;
	private float currentPress;
	private float currentTimer;
	public GameObject target;
	public float pressTimes = 1;
	public float lastTime = 1;

	public void OnPress(bool isPressed) {
		target.SendMessage ("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
		currentPress ++;
	}


	// Update is called once per frame
	void Update () {
		// Unscaled time keeps the timer running while Time.timeScale is zero.
		currentTimer += Time.unscaledDeltaTime;
		if (currentPress >= pressTimes && currentTimer >= lastTime) {
			OnPress (false);
			itemObj.SetActive (false);
			RecordUtil.recordEvent("TutorialStep",Constants.tutorialStep+string.Empty);
			Constants.tutorialStep++;
			tutorial.Refresh ();
		}
	}
}
