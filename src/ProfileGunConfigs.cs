using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The gun list from Resources/GameData/Configs/GunConfigs: each gun's type (0 pistol, 1 assault
/// rifle, 2 shotgun, 3 sniper rifle) and tier (the area it is meant for), in the table's order.
/// </summary>
public class ProfileGunConfigs {
	public static string[] allArray;
	public static string[] PistolArray;
	public static string[] ARifleArray;
	public static string[] ShotgunArray;
	public static string[] SRifleArray;

	static Dictionary<string, int> types = new Dictionary<string, int>();
	static Dictionary<string, string> tiers = new Dictionary<string, string>();

	static ProfileGunConfigs()
	{
		TextAsset ta = Resources.Load("GameData/Configs/GunConfigs", typeof(TextAsset)) as TextAsset;
		JsonData all = JsonMapper.ToObject(ta.text);
		List<string>[] lists = new List<string>[] { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
		List<string> names = new List<string>();
		foreach (string name in all.Keys)
		{
			int type = (int)all[name]["type"];
			types[name] = type;
			tiers[name] = (string)all[name]["tier"];
			lists[type].Add(name);
			names.Add(name);
		}
		allArray = names.ToArray();
		PistolArray = lists[0].ToArray();
		ARifleArray = lists[1].ToArray();
		ShotgunArray = lists[2].ToArray();
		SRifleArray = lists[3].ToArray();
	}

	/// <summary>
	/// The owned guns, in table order.
	/// </summary>
	public static string[] OwnedArray
	{
		get
		{
			List<string> owned = new List<string>();
			foreach (string name in allArray)
			{
				if (ProfileGunData.GetGunData(name).isOwned)
				{
					owned.Add(name);
				}
			}
			return owned.ToArray();
		}
	}

	public static string[] GetGunArray(int gunType)
	{
		switch (gunType)
		{
		case 1:
			return ARifleArray;
		case 2:
			return ShotgunArray;
		case 3:
			return SRifleArray;
		default:
			return PistolArray;
		}
	}

	/// <summary>
	/// -1 (GunType.Error) for a name that is not in the table, such as an empty slot.
	/// </summary>
	public static int GetGunType(string name)
	{
		int type;
		if (types.TryGetValue(name, out type))
		{
			return type;
		}
		return (int)GunType.Error;
	}

	public static string GetTier(string name)
	{
		string tier;
		if (tiers.TryGetValue(name, out tier))
		{
			return tier;
		}
		return string.Empty;
	}

	public static bool IsExist(string name)
	{
		return types.ContainsKey(name);
	}
}
