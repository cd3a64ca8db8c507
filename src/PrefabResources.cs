using UnityEngine;

/// <summary>
/// Prefabs by resource path, through ResourcesAdv (the Resources bundle or Resources).
/// </summary>
public class PrefabResources {
	public static Transform Get(string path)
	{
		return ResourcesAdv.Load(path, typeof(Transform)) as Transform;
	}
}
