using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Gun tables by name, read once from Resources/GameData/Configs/GunConfigs.
/// </summary>
public class GunDataResources {
	static Dictionary<string, GunLevels> guns;

	/// <summary>
	/// Null for a name the table lacks.
	/// </summary>
	public static GunLevels GetGun(string name)
	{
		if (guns == null)
		{
			guns = new Dictionary<string, GunLevels>();
			TextAsset ta = Resources.Load("GameData/Configs/GunConfigs", typeof(TextAsset)) as TextAsset;
			JsonData all = JsonMapper.ToObject(ta.text);
			foreach (string key in all.Keys)
			{
				guns[key] = new GunLevels(all[key]);
			}
		}
		GunLevels gun;
		guns.TryGetValue(name, out gun);
		return gun;
	}
}
