/*
 * Two-button dialog whose OK and cancel both report to the MessageBox singleton and play the same
 * button2 sound.
 */
using UnityEngine;

public class MessageBoxRateLow : MonoBehaviour 
{
	public void OKClick()
	{
        MessageBox.INSTANCE.OKClick();
	    AudioManager.INSTANCE.Play("UI/button2");
	}

	public void CancelClick()
	{
        MessageBox.INSTANCE.CancelClick();
	    AudioManager.INSTANCE.Play("UI/button2");
	}
}
