/*
 * Java-side activity events reach the game as static delegates. The nested proxy, handed to the
 * activity by SetUP, receives each call and passes its arguments to the matching field. A call is
 * dropped when nothing is subscribed.
 */
using System;
using UnityEngine;

/// <summary>
/// The activity's life-cycle callbacks, passed on from the Java side once SetUP has registered the
/// listener with the activity.
/// </summary>
public class AndroidSystem {
	public static Action<int, int, AndroidJavaObject> onActivityResult;
	public static Action<AndroidJavaObject> onConfigurationChanged;
	public static Action<AndroidJavaObject> onNewIntent;
	public static Action<int, string> onRequestPermissionsResult;

	public static void SetUP()
	{
		AndroidUtil.acitivity.Call("setActivityListener", new Listener());
	}

	class Listener : AndroidJavaProxy {
		/// <summary>
		/// The string names the Java interface this proxy implements. Java calls reach the private
		/// methods below by matching their names and argument types.
		/// </summary>
		public Listener() : base("com.lantevan.message.ActivityListener") { }

		void onActivityResult(int requestCode, int resultCode, AndroidJavaObject data)
		{
			if (AndroidSystem.onActivityResult != null)
			{
				AndroidSystem.onActivityResult(requestCode, resultCode, data);
			}
		}

		void onConfigurationChanged(AndroidJavaObject config)
		{
			if (AndroidSystem.onConfigurationChanged != null)
			{
				AndroidSystem.onConfigurationChanged(config);
			}
		}

		void onNewIntent(AndroidJavaObject intent)
		{
			if (AndroidSystem.onNewIntent != null)
			{
				AndroidSystem.onNewIntent(intent);
			}
		}

		void onRequestPermissionsResult(int requestCode, string results)
		{
			if (AndroidSystem.onRequestPermissionsResult != null)
			{
				AndroidSystem.onRequestPermissionsResult(requestCode, results);
			}
		}
	}
}
