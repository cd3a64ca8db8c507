// Stand-in of the Unity engine: the Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy) to a device that is not here.
using System;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	// A Java object on a device that has Android's own classes but not the game's: calls are logged and answer what
	// AndroidDevice.Standard knows, else default values; a Java object answered is another such stand-in.
	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
			foreach (object a in args)
			{
				if (a is AndroidJavaProxy)
					AndroidDevice.Receive((AndroidJavaProxy)a);
				else if (a is AndroidJavaRunnable)
					((AndroidJavaRunnable)a)();
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return Answer<T>(methodName);
		}

		public T Get<T>(string fieldName)
		{
			Log(fieldName, null);
			return Answer<T>(fieldName);
		}

		internal void Log(string member, object[] args)
		{
			Debug.Log("Android: " + className + "." + member + (args == null ? string.Empty : "(" + string.Join(", ", args) + ")"));
		}

		internal T Answer<T>(string member)
		{
			object v = AndroidDevice.Standard(className, member);
			if (v == null && typeof(T) == typeof(AndroidJavaObject))
				v = new AndroidJavaObject(className + "." + member);
			return v is T ? (T)v : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return Answer<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			Log(fieldName, null);
			return Answer<T>(fieldName);
		}
	}

	// A Java interface carried out in C#: the device calls its methods by name.
	public class AndroidJavaProxy
	{
		internal readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		internal object Invoke(string methodName, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, args);
		}
	}

	// The device's side of the game's message proxies ("PURCHASE,sku", "CLICK,...", "GET,...", "RECORD,...", "ACTIVITY,...").
	// A purchase is not paid: the device answers FailedFunction(sku), unless a test has called PayNextPurchase.
	// The platform has no exit dialog of its own: "CLICK,EXIT" is answered with Action, so the game shows its own.
	// Other messages, and other proxies (listeners), get no answer.
	public static class AndroidDevice
	{
		static bool payNext;

		// Test hook: the next purchase request is paid (answered with SuccessFunction(sku)). Only a test calls it.
		public static void PayNextPurchase() { payNext = true; }

		internal static void Receive(AndroidJavaProxy proxy)
		{
			string data = proxy.Invoke("GetData") as string;
			if (data == null)
				return;
			if (data.StartsWith("PURCHASE,"))
			{
				string sku = data.Substring("PURCHASE,".Length);
				bool paid = payNext;
				payNext = false;
				Debug.Log("Android: purchase " + sku + (paid ? " paid" : " not paid"));
				proxy.Invoke(paid ? "SuccessFunction" : "FailedFunction", sku);
			}
			else if (data == "CLICK,EXIT")
				proxy.Invoke("Action", "EXIT");
		}

		// Android's own members that every device answers; this machine plays the device and the program is the installed package.
		internal static object Standard(string className, string member)
		{
			if (className == "android.os.Build" && member == "MODEL")
				return Environment.MachineName;
			if (member == "getPackageName")
				return typeof(AndroidDevice).Assembly.GetName().Name;
			if (member == "getPackageCodePath")
				return typeof(AndroidDevice).Assembly.Location;
			return null;
		}
	}
}
