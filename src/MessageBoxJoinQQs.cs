/*
 * Two-button dialog that reports OK or close to the MessageBox singleton, each with a click sound.
 */
using UnityEngine;

public class MessageBoxJoinQQs : MonoBehaviour
{
	public void OKClick()
	{
        MessageBox.INSTANCE.OKClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}

	public void CloseClick()
	{
		MessageBox.INSTANCE.CancelClick();
		AudioManager.INSTANCE.Play("UI/button1");
	}
}
