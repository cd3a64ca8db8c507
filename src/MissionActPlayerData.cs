using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's record in one event, as the server's record answer gives it: rank (0 = none), the
/// runs played, the best and the total score, and the indices of the milestones already claimed.
/// </summary>
public class MissionActPlayerData
{
	public int rank;
	public int countTimes;
	public int highestScore;
	public int totalScore;
	public List<int> rewarded = new List<int>();

	public static MissionActPlayerData MapJson(string json)
	{
		return JsonMapper.ToObject<MissionActPlayerData>(json);
	}

	public bool IsMilestoneRewarded(int index)
	{
		return rewarded.Contains(index);
	}

	public void SetRewarded(int index)
	{
		if (!rewarded.Contains(index))
		{
			rewarded.Add(index);
		}
	}
}
