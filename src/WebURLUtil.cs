/*
 * Builds server addresses and a cache folder path on external storage. MAIN_SERVER is built once
 * from the test or live base, the package name and the channel, then reused. The static
 * constructor tries to create the cache folder and swallows any error from doing so.
 */
using UnityEngine;

public class WebURLUtil {
	
	public const string ASSET_SERVER = "http://assets.example/wdzf3cdn/";

	static string _MAIN_SERVER;

	static WebURLUtil()
	{
		EnsureFolder();
	}

	static string SERVER_BASE
	{
		get
		{
			if(Profile.isWebServerTest)
			{
				return "http://192.168.2.193:48888/webcache/";
			}else
			{
				return "http://webcache.example:38888/webcache/";
			}
		}
	}
	
	public static string MAIN_SERVER
	{
		get
		{
			// A cached value that is blank after trimming is rebuilt, the same as a null one.
			if(_MAIN_SERVER == null || _MAIN_SERVER.Trim().Equals(string.Empty))
			{
				_MAIN_SERVER = SERVER_BASE + ChinaConfigure.PackageName + "/" + ChinaConfigure.Channel + "/";				
			}
			return _MAIN_SERVER;
		}
	}

	public static string CACHE_ROOT
	{
		get
		{
			return "/sdcard/com_example_shengsijuji/";	
		}
	}

	public static bool Exist(string filename){
		return System.IO.File.Exists(CACHE_ROOT + filename);
	}

	public static void EnsureFolder(){
		try{
			if(!System.IO.Directory.Exists(CACHE_ROOT) ){
				System.IO.Directory.CreateDirectory(CACHE_ROOT);
			}
		}catch(System.Exception){
			
		}
	}
}
