/*
 * Stores position, rotation and scale vectors per key in one dictionary and tells them apart by a
 * suffix added to the key. For example, key "ak" passed to AddPosition is stored as "akposition".
 */
using UnityEngine;

public class GunTransformResources{
	
	static System.Collections.Generic.Dictionary<string ,Vector3> dict = new System.Collections.Generic.Dictionary<string ,Vector3>();

	public static void AddPosition(string key , Vector3 pos){
		key = key + "position";
		// Dictionary.Add throws if the same key and kind are added twice.
		dict.Add(key ,　pos);
	}

	public static void AddRotation(string key , Vector3 rot){
		key = key + "rotation";	
		dict.Add(key ,　rot);
	}

	public static Vector3 GetPosition(string key){
		key = key + "position";
		if(dict.ContainsKey(key))
		{
			return dict[key];		
		}
		Debug.Log("Transform Not Exist : " + key);
		return Vector3.zero;
	}
	
	public static Vector3 GetRotation(string key){
		key = key + "rotation";
		if(dict.ContainsKey(key))
		{
			return dict[key];		
		}
		Debug.Log("Transform Not Exist : " + key);
		return Vector3.zero;
	}

	public static void AddScale(string key , Vector3 scale){
		key = key + "scale";	
		dict.Add(key ,　scale);
	}

	public static Vector3 GetScale(string key){
		key = key + "scale";
		if(dict.ContainsKey(key))
		{
			return dict[key];		
		}
		Debug.Log("Transform Not Exist : " + key);
		// Unlike position and rotation, a missing scale yields Vector3.one, the neutral scale.
		return Vector3.one;
	}
}
