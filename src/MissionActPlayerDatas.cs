using System.Collections.Generic;

/// <summary>
/// The player's event records fetched this session, by event id.
/// </summary>
public class MissionActPlayerDatas
{
	private static Dictionary<string, MissionActPlayerData> datas = new Dictionary<string, MissionActPlayerData>();

	/// <summary>
	/// Null until the record has been fetched.
	/// </summary>
	public static MissionActPlayerData Get(string actID)
	{
		MissionActPlayerData data;
		datas.TryGetValue(actID, out data);
		return data;
	}

	public static void Set(string actID, MissionActPlayerData data)
	{
		datas[actID] = data;
	}
}
