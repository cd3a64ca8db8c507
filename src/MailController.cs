/*
 * Opens a feedback mail by calling a static method of an Android Java class, which is created once
 * on first access and cached.
 */
using UnityEngine;

public class MailController
{
	
  private static AndroidJavaClass _mailManager;
  private static AndroidJavaClass mailManager
  {
    get
    {
      if(_mailManager == null)
        _mailManager = new AndroidJavaClass("com.lantevan.zf3d.util.MailUtil");
      return _mailManager;
    }
  }
	
	public static void SendMail()
	{
		// The activity, address and subject are passed in the order the Java method takes them.
		mailManager.CallStatic("sendMailToGM", AndroidUtil.acitivity, "support@helpdesk.example", "ZF3D Feedback");
	}
}
