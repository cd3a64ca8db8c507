using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The resources packed into the "Resources" asset bundle ("Resources+" + path with '/' as '+'),
/// listed in Resources/GameData/Configs/BundledResourceConfigs; the others load from Resources.
/// </summary>
public class BundledResourceConfigs {
	static List<string> names;

	public static bool IsResourceBundle(string name)
	{
		if (names == null)
		{
			TextAsset ta = Resources.Load("GameData/Configs/BundledResourceConfigs", typeof(TextAsset)) as TextAsset;
			names = JsonMapper.ToObject<List<string>>(ta.text);
		}
		return names.Contains(name);
	}
}
