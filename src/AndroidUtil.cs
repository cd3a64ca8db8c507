using System;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// The Android device through the Java bridge: the activity, device and package facts, UI-thread
/// calls, the dialog theme and the QQ group link. The channel config is a text asset.
/// </summary>
public class AndroidUtil {
	static AndroidJavaObject mActivity;

	public static AndroidJavaObject acitivity
	{
		get
		{
			if (mActivity == null)
			{
				mActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			}
			return mActivity;
		}
	}

	/// <summary>
	/// A new random id on each read.
	/// </summary>
	public static string UUID
	{
		get
		{
			return Guid.NewGuid().ToString();
		}
	}

	public static string MODEL
	{
		get
		{
			return new AndroidJavaClass("android.os.Build").GetStatic<string>("MODEL");
		}
	}

	public static string PackageName
	{
		get
		{
			return acitivity.Call<string>("getPackageName");
		}
	}

	/// <summary>
	/// "versionCode,versionName,application label" of the installed package.
	/// </summary>
	public static string GetInfos()
	{
		AndroidJavaObject pm = acitivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject info = pm.Call<AndroidJavaObject>("getPackageInfo", PackageName, 0);
		string label = acitivity.Call<AndroidJavaObject>("getApplicationInfo").Call<AndroidJavaObject>("loadLabel", pm).Call<string>("toString");
		return info.Get<int>("versionCode") + "," + info.Get<string>("versionName") + "," + label;
	}

	/// <summary>
	/// The MD5 of the installed package file, as lower-case hex.
	/// </summary>
	public static string GetMD5()
	{
		byte[] hash = MD5.Create().ComputeHash(File.ReadAllBytes(acitivity.Call<string>("getPackageCodePath")));
		return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
	}

	public static void RunOnUiThread(Action action)
	{
		acitivity.Call("runOnUiThread", new AndroidJavaRunnable(action));
	}

	/// <summary>
	/// The light full-screen theme, for the native dialogs the game opens.
	/// </summary>
	public static void SetTheme()
	{
		int theme = new AndroidJavaClass("android.R$style").GetStatic<int>("Theme_DeviceDefault_Light_NoActionBar_Fullscreen");
		acitivity.Call("setTheme", theme);
	}

	/// <summary>
	/// Opens the QQ group of key (url + key) in QQ.
	/// </summary>
	public static void AddQQs(string url, string key)
	{
		AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", url + key);
		AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uri);
		acitivity.Call("startActivity", intent);
	}

	/// <summary>
	/// The text of a text asset by file name (the extension is dropped), or null if there is none.
	/// </summary>
	public static string LoadTextAssets(string fileName)
	{
		TextAsset ta = Resources.Load(Path.GetFileNameWithoutExtension(fileName), typeof(TextAsset)) as TextAsset;
		return ta == null ? null : ta.text;
	}
}
