/*
 * Splits the reward string into type and amount pairs on first read and keeps that split for the
 * count and the getters; ClearReward empties the string and drops the kept split together.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's result in the area's previous event, from the server's playerPreInfo answer:
/// {"preRank":3,"reward":"gold,50;cash,3000"}; reward holds the rewards not yet claimed.
/// </summary>
public class MissionActHistoryData
{
	public int preRank;
	public string reward = string.Empty;

	private List<string[]> rewardList;

	public static MissionActHistoryData MapJson(string json)
	{
		return JsonMapper.ToObject<MissionActHistoryData>(json);
	}

	private List<string[]> Rewards
	{
		get
		{
			if (rewardList == null)
			{
				rewardList = new List<string[]>();
				// For "gold,50;cash,3000" this gives two pairs, ("gold","50") and ("cash","3000").
				// An entry with no comma gets an empty amount, and an empty reward gives no pairs.
				foreach (string entry in reward.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
				{
					string[] typeInfo = entry.Split(',');
					rewardList.Add(new string[] { typeInfo[0], typeInfo.Length > 1 ? typeInfo[1] : string.Empty });
				}
			}
			return rewardList;
		}
	}

	public int HistoryRewardCount
	{
		get { return Rewards.Count; }
	}

	public string GetHistoryRewardType(int index)
	{
		return Rewards[index][0];
	}

	public string GetHistoryRewardInfo(int index)
	{
		return Rewards[index][1];
	}

	public string GetRewardString()
	{
		return reward;
	}

	public void ClearReward()
	{
		reward = string.Empty;
		// Dropping the kept split makes the next read split the now empty string, so the count
		// becomes 0.
		rewardList = null;
	}
}
