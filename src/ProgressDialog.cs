/*
 * Shows and hides a native progress dialog through static calls on an Android Java class, which is
 * created on first access and cached.
 */
using UnityEngine;


public class ProgressDialog
{
	private static AndroidJavaClass _pdUtil;
  private static AndroidJavaClass pdUtil
  {
    get
    {
      if(_pdUtil == null)
        _pdUtil = new AndroidJavaClass("com.lantevan.zf3d.Widget.ProgressBar");
      return _pdUtil;
    }
  }
	
	public static void Show(string title, string message)
	{
		pdUtil.CallStatic("Show", AndroidUtil.acitivity, title, message);
	}
	
	public static void Hide()
	{
		// Hide passes no activity, unlike Show.
		pdUtil.CallStatic("Hide");
	}
}
