using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The events, one per area at most, from the data file GameData/Configs/MissionActConfigs (a JSON
/// list of MissionActData), read on first use.
/// </summary>
public class MissionActDatas
{
	private static List<MissionActData> datas;

	/// <summary>
	/// The event on the area with this index, or null.
	/// </summary>
	public static MissionActData Get(string mapIndex)
	{
		if (datas == null)
		{
			TextAsset ta = Resources.Load<TextAsset>("GameData/Configs/MissionActConfigs");
			datas = JsonMapper.ToObject<List<MissionActData>>(ta.text);
			foreach (MissionActData data in datas)
			{
				data.AREA_ID_INT = int.Parse(data.AREA_ID);
			}
		}
		foreach (MissionActData data in datas)
		{
			if (data.AREA_ID.Equals(mapIndex))
			{
				return data;
			}
		}
		return null;
	}
}
