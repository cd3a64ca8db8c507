using UnityEngine;
using LitJson;

/// <summary>
/// Achievement rewards from Resources/GameData/Configs/AchiveRewardConfigs: one row per tier
/// (achiveIndex), one reward string per achievement type in it.
/// </summary>
public class ProfileAchiveRewardDatas {
	static string[][] table;

	public static ProfileAchiveRewardData GetRewardData(int index, int type)
	{
		if (table == null)
		{
			TextAsset ta = Resources.Load("GameData/Configs/AchiveRewardConfigs", typeof(TextAsset)) as TextAsset;
			table = JsonMapper.ToObject<string[][]>(ta.text);
		}
		return new ProfileAchiveRewardData(table[index][type]);
	}
}
