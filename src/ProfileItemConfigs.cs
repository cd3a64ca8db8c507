using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The items of Resources/GameData/Configs/ItemConfigs, in the table's order. Festival items
/// cannot be bought, so the arsenal lists them only while some are owned.
/// </summary>
public class ProfileItemConfigs {
	static List<ProfileItemData> items = new List<ProfileItemData>();
	static Dictionary<string, ProfileItemData> itemMap = new Dictionary<string, ProfileItemData>();
	static HashSet<string> festivals = new HashSet<string>();

	static ProfileItemConfigs()
	{
		TextAsset ta = Resources.Load("GameData/Configs/ItemConfigs", typeof(TextAsset)) as TextAsset;
		JsonData all = JsonMapper.ToObject(ta.text);
		for (int i = 0; i < all.Count; i++)
		{
			JsonData d = all[i];
			ProfileItemData item = new ProfileItemData();
			item.name = (string)d["name"];
			item.index = i;
			item.costInt.Value = (int)d["cost"];
			item.desc = (string)d["desc"];
			item.intro = (string)d["intro"];
			item.dailyBuyCount = d.ContainsKey("dailyBuyCount") ? (int)d["dailyBuyCount"] : 0;
			item.dailyUseCount = d.ContainsKey("dailyUseCount") ? (int)d["dailyUseCount"] : 0;
			if (d.ContainsKey("festival") && (bool)d["festival"])
			{
				festivals.Add(item.name);
			}
			items.Add(item);
			itemMap.Add(item.name, item);
		}
	}

	public static ProfileItemData GetItemData(string name)
	{
		return itemMap[name];
	}

	/// <summary>
	/// inArsenal: the names the arsenal lists; otherwise every item name.
	/// </summary>
	public static string[] GetItemNameArray(bool inArsenal)
	{
		List<string> names = new List<string>();
		foreach (ProfileItemData item in items)
		{
			if (!inArsenal || !festivals.Contains(item.name) || item.countSafe.Value > 0)
			{
				names.Add(item.name);
			}
		}
		return names.ToArray();
	}

	/// <summary>
	/// The item's place in the arsenal list, or -1.
	/// </summary>
	public static int GetItemIndex(string name)
	{
		return System.Array.IndexOf(GetItemNameArray(true), name);
	}
}
