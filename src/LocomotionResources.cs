/*
 * Downloads one asset bundle of animator controllers and serves controllers from it by name,
 * caching each one after its first lookup. LoadAll starts the download at most once at a time and
 * hides the hero object while it runs, showing it again on success or failure. Get loads a
 * controller on demand and returns null, after a log message, while the bundle is absent. Clear
 * empties the cache, resets both flags and unloads the bundle.
 */
using UnityEngine;

public class LocomotionResources {

	static System.Collections.Generic.Dictionary<string ,RuntimeAnimatorController> controllerDict = new System.Collections.Generic.Dictionary<string ,RuntimeAnimatorController>();
	static string[] normalBundleName = new string[]{"Common1" , "Common1Mirror" , "CommonCrawl1" , "CommonCrawl1Mirror" , "CommonEat1" , "CommonEat1Mirror" , "CommonFall1" , "CommonFall2" , "CommonFat1Mirror" , "CommonLay1" , "CommonNurse1" , "CommonNurse1Mirror" , "CommonReborn1" , "CommonWeapon1" , "CommonWeapon1Mirror"};
	static string[] bundleSpecialName = new string[]{"doctorboss"};

	private static UnityEngine.AssetBundle assetbundle;

	public static void LoadAll(){
		// isDoing blocks a second download while one is in flight, and isLoad blocks one after a
		// success.
		if(!isLoad && !isDoing)
		{
			isDoing = true;
			AssetBundleLoader loader = AssetBundleLoader.GetLoader("AniControl");
			GameObject.DontDestroyOnLoad(loader.gameObject);
			loader.loadEnd = LoadEnd;
			loader.loadFailed = ab=>{
				isDoing = false;
				if(HeroController.INSTANCE != null)
					HeroController.INSTANCE.gameObject.SetActive(true);
			};
			loader.Load();
			if(HeroController.INSTANCE != null)
				HeroController.INSTANCE.gameObject.SetActive(false);
		}
		
	}

	public static bool isDoing = false;

	public static bool isLoad = false;

	public static void Clear(){
		controllerDict.Clear();
		isDoing = false;
		isLoad = false;
		assetbundle.Unload (true);
	}

	static void LoadEnd(AssetBundleLoader abl){
		isDoing = false;
		isLoad = true;
		assetbundle = abl.www.assetBundle;
		if(HeroController.INSTANCE != null)
			HeroController.INSTANCE.gameObject.SetActive(true);
		if(loadSuccessAct != null)
		{
			loadSuccessAct();
			loadSuccessAct = null;
		}
	}
	static void Load(string name){
		if(controllerDict.ContainsKey(name))
		{
			return;
		}

		if(assetbundle==null)
		{
			Debug.Log("assetbundle not load");
			return;
		}
		// A controller missing from the bundle is still cached as null, so later calls for that
		// name skip loading and return null.
		controllerDict.Add(name , assetbundle.Load(name  , typeof(RuntimeAnimatorController)) as RuntimeAnimatorController );
		if(controllerDict[name] == null)
		{
			Debug.LogError("AnimatorController " + name + " not found");
		}
	}

	public static RuntimeAnimatorController Get(string name){

		Load(name);
		if(controllerDict.ContainsKey(name))
		{
			return controllerDict[name];		
		}
		return null;
	}

	static System.Action loadSuccessAct;

	static AssetBundleLoader.LoadFailedDelegate xz;
	
}
