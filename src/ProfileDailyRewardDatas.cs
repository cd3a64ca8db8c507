using UnityEngine;
using LitJson;

/// <summary>
/// Daily rewards from Resources/GameData/Configs/DailyRewardConfigs: one reward string per day,
/// three weeks of seven (the daily reward screen counts 0..20).
/// </summary>
public class ProfileDailyRewardDatas {
	static string[] table;

	public static ProfileDailyRewardData GetRewardData(int day)
	{
		if (table == null)
		{
			TextAsset ta = Resources.Load("GameData/Configs/DailyRewardConfigs", typeof(TextAsset)) as TextAsset;
			table = JsonMapper.ToObject<string[]>(ta.text);
		}
		return new ProfileDailyRewardData(table[day]);
	}
}
