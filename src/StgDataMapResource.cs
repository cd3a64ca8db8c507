using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The missions of each map by type, from Resources/GameData/Configs/StgDataMap: one object per map,
/// mission type name to its missions {name, reward, exp, power, bundles}. Loaded when first asked for.
/// </summary>
public class StgDataMapResource {
	static StgDataMapResource instance;

	public List<Dictionary<string, StgDataConfigure[]>> dataMap = new List<Dictionary<string, StgDataConfigure[]>>();

	public static StgDataMapResource INSTANCE()
	{
		if (instance == null)
		{
			instance = new StgDataMapResource();
			LoadAll();
		}
		return instance;
	}

	public static void LoadAll()
	{
		TextAsset ta = Resources.Load("GameData/Configs/StgDataMap", typeof(TextAsset)) as TextAsset;
		JsonData maps = JsonMapper.ToObject(ta.text);
		List<Dictionary<string, StgDataConfigure[]>> dataMap = new List<Dictionary<string, StgDataConfigure[]>>();
		for (int m = 0; m < maps.Count; m++)
		{
			Dictionary<string, StgDataConfigure[]> types = new Dictionary<string, StgDataConfigure[]>();
			foreach (string type in maps[m].Keys)
			{
				JsonData list = maps[m][type];
				StgDataConfigure[] configs = new StgDataConfigure[list.Count];
				for (int i = 0; i < configs.Length; i++)
				{
					configs[i] = new StgDataConfigure();
					configs[i].configureName = (string)list[i]["name"];
					configs[i].SetBaseRewardSafe((int)list[i]["reward"]);
					configs[i].exp = (int)list[i]["exp"];
					configs[i].needPower = (int)list[i]["power"];
					configs[i].bundles = (string)list[i]["bundles"];
				}
				types[type] = configs;
			}
			dataMap.Add(types);
		}
		INSTANCE().dataMap = dataMap;
	}

	/// <summary>
	/// 0 for a map or type without missions.
	/// </summary>
	public int MissionLength(int map, CMissionName missionName)
	{
		StgDataConfigure[] missions = Missions(map, missionName);
		return missions == null ? 0 : missions.Length;
	}

	/// <summary>
	/// Mission index of that type on that map, or null where there is none.
	/// </summary>
	public StgDataConfigure GetConfigure(int map, CMissionName missionName, int index)
	{
		StgDataConfigure[] missions = Missions(map, missionName);
		if (missions == null || index < 0 || index >= missions.Length)
		{
			return null;
		}
		return missions[index];
	}

	StgDataConfigure[] Missions(int map, CMissionName missionName)
	{
		StgDataConfigure[] missions = null;
		if (map < dataMap.Count)
		{
			dataMap[map].TryGetValue(missionName.ToString(), out missions);
		}
		return missions;
	}
}
