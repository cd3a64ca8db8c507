/*
 * Shares loaded asset bundles by name, with a reference count per name held in AssetBundlePair.
 * Each Add raises the count, and each Release lowers it and unloads the bundle with all its loaded
 * objects once the count reaches zero. ReleaseForced and ReleaseAll unload regardless of the
 * count.
 */
using UnityEngine;

public class AssetBundleStorer {
	
	static System.Collections.Generic.Dictionary<string , AssetBundlePair> _dict;

	static System.Collections.Generic.Dictionary<string , AssetBundlePair> dict{
		get
		{
			if(_dict == null)
			{
				_dict = new System.Collections.Generic.Dictionary<string , AssetBundlePair>();
			}
			return _dict;
		}
	}

	public static void Add(string name , UnityEngine.AssetBundle bundle){
		// When the name is already stored, the passed bundle is ignored and only the count rises,
		// so the first bundle added under a name is the one kept.
		if(dict.ContainsKey(name))
		{
			AssetBundlePair p = dict[name];
			p.semphore++;
		}else{
			AssetBundlePair p = new AssetBundlePair(bundle);
			p.semphore++;
			dict.Add(name , p);
		}
	}

	public static UnityEngine.AssetBundle Get(string name){
		if(dict.ContainsKey(name))
		{
			return dict[name].bundle;
		}
		return null;
	}

	public static void ReleaseForced(string name){

		if(dict.ContainsKey(name))
		{
			UnityEngine.AssetBundle b = dict[name].bundle;
			dict.Remove(name);
			b.Unload(true);
		}
	}

	public static void Release(string name){

		if(dict.ContainsKey(name))
		{
			AssetBundlePair p = dict[name];
			p.semphore--;
			if(p.semphore <= 0)
			{
				dict.Remove(name);
				p.bundle.Unload(true);
			}
 		}
	}

	public static void ReleaseAll(){
		foreach(System.Collections.Generic.KeyValuePair<string , AssetBundlePair> pair in dict)
		{
			pair.Value.bundle.Unload(true);
		}
		dict.Clear();
	}
}

public class AssetBundlePair{
	
	public AssetBundlePair(UnityEngine.AssetBundle bundle){
		this.bundle = bundle;
	}
	
	public UnityEngine.AssetBundle bundle;
	
	public int semphore;
}
