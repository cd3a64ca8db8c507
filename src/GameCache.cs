/*
 * Fixes a cache folder on external storage, with a res subfolder, and answers whether a file
 * exists there. The static constructor creates both folders before any member is first used, so
 * callers need not call EnsureFolder themselves.
 */
using UnityEngine;

public class GameCache  {
	static GameCache()
	{
		EnsureFolder();
	}

	public static string CACHE_ROOT{
		get
		{
			return "/sdcard/.gameAd/";
		}
	}
		
	public static string CACHE_RES_ROOT{
		get
		{
			return CACHE_ROOT+"res/";
		}
	}

	public static void EnsureFolder(){
		if(!System.IO.Directory.Exists(CACHE_ROOT)){
			System.IO.Directory.CreateDirectory(CACHE_ROOT);
		}
		if(!System.IO.Directory.Exists(CACHE_RES_ROOT)){
			System.IO.Directory.CreateDirectory(CACHE_RES_ROOT);
		}
	}
	/// <summary>
	/// 验证是否图片已经存在
	/// </summary>
	/// <returns><c>true</c>, if res was existsed, <c>false</c> otherwise.</returns>
	/// <param name="resName">Resource name.</param>
	public static bool ExistsRes(string resName){
		return System.IO.File.Exists(CACHE_RES_ROOT + resName);
	}
	public static bool Exists(string fileName){
		return System.IO.File.Exists(CACHE_ROOT + fileName);
	}
}
