using System.Collections.Generic;

/// <summary>
/// One milestone of an event: the total score to reach and up to four rewards (type and amount).
/// </summary>
public class MissionActMilestoneRewardData
{
	public int milestoneScoreNumber;
	public string rwd1Type;
	public string rwd1Info;
	public string rwd2Type;
	public string rwd2Info;
	public string rwd3Type;
	public string rwd3Info;
	public string rwd4Type;
	public string rwd4Info;

	/// <summary>
	/// The reward string MessageBoxReward grants: "type,info" entries joined by ';', empty slots
	/// left out.
	/// </summary>
	public override string ToString()
	{
		string[] pairs = new string[] { rwd1Type, rwd1Info, rwd2Type, rwd2Info, rwd3Type, rwd3Info, rwd4Type, rwd4Info };
		List<string> entries = new List<string>();
		for (int i = 0; i < pairs.Length; i += 2)
		{
			if (!string.IsNullOrEmpty(pairs[i]))
			{
				entries.Add(pairs[i] + "," + pairs[i + 1]);
			}
		}
		return string.Join(";", entries.ToArray());
	}
}
