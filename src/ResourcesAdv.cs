/*
 * Loads assets through Unity Resources or from a downloaded resources bundle, depending on whether
 * BundledResourceConfigs lists the path. Load(Action) must finish, which sets isLoad and runs the
 * callback once, before bundled paths can be served. With isLoadFromLocal set, it succeeds at once
 * without any bundle.
 */
using UnityEngine;

public class ResourcesAdv {

	private const string prefix = "Resources+";

	private static System.Collections.Generic.List<UnityEngine.AssetBundle> bundleList;

	public static bool isLoadFromLocal = false;

	public static bool isLoad = false;

	private static System.Action loadSuccessEvent;

	public static void Load(System.Action act){
		if(isLoad)
			return;
		loadSuccessEvent = act;
		if(!isLoadFromLocal)
		{
			bundleList = new System.Collections.Generic.List<UnityEngine.AssetBundle>();
			AssetBundleLoader loader = AssetBundleLoader.GetLoader("Resources");
			loader.loadEnd = LoadSuccess;
			loader.loadFailed = LoadFailed;
			loader.Load();
		}else{
			LoadSuccess();
		}
	}
	
	static void LoadSuccess(AssetBundleLoader assetloader){
		bundleList.Add(assetloader.bundle);
		LoadSuccess();
	}

	static void LoadFailed(AssetBundleLoader assetloader){
		isLoad = false;
	}

	public static UnityEngine.Object Load(string path , System.Type type){
		
		UnityEngine.Object obj = LoadData(path);
		if(obj != null)
		{
			// For component types the stored asset is a GameObject, and the component is fetched
			// from it by type name.
			if(type.IsSubclassOf(typeof(UnityEngine.Component))){
				GameObject go = obj as GameObject;
				return go.GetComponent(type.Name);
			}else{
				return obj;
			}
		}
		return null;
	}

	public static UnityEngine.Object LoadData(string path){
		
		// Slashes become plus signs after a fixed prefix, so "UI/Button" is looked up as
		// "Resources+UI+Button".
		string name = prefix + path.Replace("/" , "+");
		
		if(!BundledResourceConfigs.IsResourceBundle(name)){
			return Resources.Load<UnityEngine.Object>(path);
		}
		
		int len = bundleList.Count;
		// Bundles are searched newest first, so a later bundle wins when several contain the same
		// name.
		for(int i = len - 1;i >= 0 ; i--)
		{
			if(bundleList[i].Contains(name))
			{
				return bundleList[i].Load(name);
			}
		}
		
		Debug.LogError("can't find " + name + " in Resources.bundle");

		return null;
	}

	static void LoadSuccess(){
		isLoad = true;
		if(loadSuccessEvent != null)
		{
			loadSuccessEvent();
		}
		loadSuccessEvent = null;
	}
}
