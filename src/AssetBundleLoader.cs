/*
 * Downloads one asset bundle per throwaway GameObject, from the remote host or from inside the
 * application package, through Unity's version-keyed cache. A caller gets a loader from GetLoader,
 * sets the loadEnd, loadFailed or loadRoutine callbacks, then calls Load. The coroutine reports
 * progress each frame and then hands the loader to at most one of loadFailed or loadEnd. After
 * that, Update destroys the object once two seconds have passed and Semaphore is zero or below.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleLoader : MonoBehaviour {

	/// <summary>
	/// 用于表示Bundle已经使用
	/// </summary>
	public int Semaphore = 0;

	public delegate void LoadEnd(AssetBundleLoader loader);
	public delegate void LoadFailedDelegate(AssetBundleLoader loader);
	public delegate void LoadRoutineDelegate(AssetBundleLoader loader , float progress);

	public static string hostURL = "http://assets.example/wdzf3cdn/Android/";

	/// <summary>
	/// Local bundles are read from the assets folder inside the application archive through a jar
	/// URL.
	/// </summary>
	public static string localURL = "jar:file://" + Application.dataPath + "!/assets/" + "Android" +"/";
	public static string extension = ".assetbundle";

	public string assetBundleName = string.Empty;

	public int assetBundleVersion = 0;

	public UnityEngine.WWW www;

	public bool local = false;
	
	public string loadError = string.Empty;
	
	public AssetBundleLoader.LoadEnd loadEnd;

	bool loadEndAddActive;

	public AssetBundleLoader.LoadRoutineDelegate loadRoutine;
	
	public AssetBundleLoader.LoadFailedDelegate loadFailed;

	float loadEndTime;

	float destroyTime = 2f;

	public UnityEngine.AssetBundle bundle{
		get
		{
			return www.assetBundle;
		}
	}

	public static AssetBundleLoader GetLoader(string name){
		// The version and the local flag for the name come from the configuration lookups.
		return GetLoader(name , BundleVersionConfigs.GetVersion(name) , LocalBundleConfigs.IsLocalBundle(name));
	}

	public static AssetBundleLoader GetLoader(string name , int version , bool isLocal){
		GameObject go = new GameObject(name + "Loader");
		AssetBundleLoader loader = go.AddComponent<AssetBundleLoader>();
		loader.assetBundleName = name;
		loader.assetBundleVersion = version;
		loader.local = isLocal;
		return loader;
	}

	public void Load(){
		string url = ((local)?localURL : hostURL) + assetBundleName + extension;
		url = url.Trim();
		// Starting the coroutine by name passes the URL as its single argument, and
		// DontDestroyOnLoad keeps the download running across scene changes.
		StartCoroutine("LoadRoutine" , url);
		DontDestroyOnLoad(gameObject);
	}

	public static bool IsCached(string name){
		// The one- and two-argument forms always check the remote host URL, never the local one.
		return IsCached(name , BundleVersionConfigs.GetVersion(name) , false);
	}

	public static bool IsCached(string name , int version){
		return IsCached(name , version , false);
	}

	public static bool IsCached(string name , int version , bool isLocal){
		
		string url = ((isLocal)?localURL : hostURL) + name  + extension;
		return Caching.IsVersionCached(url , version);
	}

	public bool isDone;

	IEnumerator LoadRoutine(string url){

		if(local)
		{
			www = WWW.LoadFromCacheOrDownload(url , assetBundleVersion);
		}else{
			www = WWW.LoadFromCacheOrDownload(url , assetBundleVersion);
		}

		while(!www.isDone)
		{
			if(loadRoutine != null)
			{
				loadRoutine(this , www.progress);
			}
			yield return null;
		}

		if(www.error != null)
		{
			Debug.Log(www.error + " "+ www.url);
			loadError = www.error;
			if(loadFailed != null)
			{
				loadFailed(this);
			}
		}else if(loadEnd != null){
			loadEnd(this);
		}else{
			// With no loadEnd callback to take the bundle, it is unloaded together with every
			// object loaded from it.
			www.assetBundle.Unload(true);
		}
		yield return www;
		// isDone and loadEndTime are set only after the callbacks have run, so the destroy
		// countdown starts after the result is handed off.
		isDone = true;
		loadEndTime = Time.realtimeSinceStartup;
	}

	void Update(){

		// A holder that raised Semaphore keeps this object and its WWW alive until it lowers the
		// count back to zero.
		if(isDone && Time.realtimeSinceStartup - loadEndTime > destroyTime && Semaphore <= 0)
		{
			Destroy(gameObject);
		}
	}
}
