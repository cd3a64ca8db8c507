/*
 * Two-label confirm dialog. SetText fills title and content, OK reports confirmation and the close
 * button reports cancellation to the MessageBox singleton, each with a click sound.
 */
using UnityEngine;

public class MessageBoxConfirmClose : MonoBehaviour 
{
	public UILabel titleLabel;
	public UILabel contentLabel;

    public void SetText(string title, string content)
    {
        titleLabel.text = title;
        contentLabel.text = content;
    }
	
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
