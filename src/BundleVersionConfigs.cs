using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Asset bundle versions by bundle name, from Resources/GameData/Configs/BundleVersionConfigs; a
/// bundle not listed has version 0.
/// </summary>
public class BundleVersionConfigs {
	static Dictionary<string, int> versions;

	public static int GetVersion(string name)
	{
		if (versions == null)
		{
			TextAsset ta = Resources.Load("GameData/Configs/BundleVersionConfigs", typeof(TextAsset)) as TextAsset;
			versions = JsonMapper.ToObject<Dictionary<string, int>>(ta.text);
		}
		int version;
		versions.TryGetValue(name, out version);
		return version;
	}
}
