/*
 * Caches animation clips loaded through ResourcesAdv from a fixed folder, keyed by the name passed
 * in. Load must run before Get returns a clip, and ReleaseAll unloads every cached clip and
 * empties the cache.
 */
using UnityEngine;

public class AnimationClipResources : MonoBehaviour {

	static System.Collections.Generic.Dictionary<string ,AnimationClip> clipDict = new System.Collections.Generic.Dictionary<string ,AnimationClip>();
	static string resDir = "AnimationClip/";

	public static void Load(string name){

		// A name already in the cache is not loaded again, so repeated Load calls cost only a
		// lookup.
		if(clipDict.ContainsKey(name))
		{
			return;
		}
		AnimationClip clip = ResourcesAdv.Load(resDir+name , typeof(AnimationClip)) as AnimationClip;
		if(clip != null)
			clipDict.Add(name , clip);
		else
			Debug.LogError("Animation Cilp Not Exist : " + name);
	}

	public static AnimationClip Get(string name){
		if(clipDict.ContainsKey(name))
		{
			return clipDict[name];		
		}
		return null;
	}

	public static void ReleaseAll(){

		foreach(System.Collections.Generic.KeyValuePair<string, AnimationClip> hand in clipDict)
		{
			Resources.UnloadAsset(hand.Value);
		}
		clipDict.Clear();
		
	}
}
