/*
 * Shows a native Android toast. Show stores the text and duration in static fields and queues
 * ShowRoutine on the UI thread, which reads those fields and calls the cached Java class.
 */
using UnityEngine;

public class Toast:MonoBehaviour
{
  private static AndroidJavaClass _toast;
	private static string t = string.Empty;
	private static int d;
	
	private static AndroidJavaClass toast
  {
    get
    {
      if(_toast == null)
        _toast = new AndroidJavaClass("com.lantevan.zf3d.Widget.ToastUtil");
      return _toast;
    }
  }
	public static void Show(string text,int duration)
	{
		// These fields are shared, so a second Show before the routine runs replaces the text and
		// duration of the first.
		t = text;
		d = duration;
		AndroidUtil.RunOnUiThread(ShowRoutine);
	}
	
	private static void ShowRoutine()
	{
		toast.CallStatic("Show", AndroidUtil.acitivity, t, d);
	}
}
