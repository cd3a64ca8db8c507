using System.Collections.Generic;

/// <summary>
/// An event on one area: its id, the area (AREA_ID as text and as number), the one weapon allowed
/// in its missions, and its milestone and rank rewards.
/// </summary>
public class MissionActData
{
	public string ACT_ID;
	public string AREA_ID;
	public int AREA_ID_INT;
	public string WEAPON_ID;
	public List<MissionActMilestoneRewardData> MILESTONE_REWARDS_INFOS = new List<MissionActMilestoneRewardData>();
	public List<MissionActRankRewardData> RANK_REWARDS_INFOS = new List<MissionActRankRewardData>();
}
