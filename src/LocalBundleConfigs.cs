using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The asset bundles shipped inside the package (loaded from it, never downloaded), listed in
/// Resources/GameData/Configs/LocalBundleConfigs.
/// </summary>
public class LocalBundleConfigs {
	static List<string> names;

	public static bool IsLocalBundle(string name)
	{
		if (names == null)
		{
			TextAsset ta = Resources.Load("GameData/Configs/LocalBundleConfigs", typeof(TextAsset)) as TextAsset;
			names = JsonMapper.ToObject<List<string>>(ta.text);
		}
		return names.Contains(name);
	}
}
