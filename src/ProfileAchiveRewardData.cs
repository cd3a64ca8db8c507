/// <summary>
/// The three rewards of one achievement tier, read from and written as a reward string
/// "type,info;type,info;type,info".
/// </summary>
public class ProfileAchiveRewardData {
	public string rwd1Type;
	public string rwd1Info;
	public string rwd2Type;
	public string rwd2Info;
	public string rwd3Type;
	public string rwd3Info;

	public ProfileAchiveRewardData(string reward)
	{
		string[] rewards = reward.Split(';');
		string[] r1 = rewards[0].Split(',');
		string[] r2 = rewards[1].Split(',');
		string[] r3 = rewards[2].Split(',');
		rwd1Type = r1[0];
		rwd1Info = r1[1];
		rwd2Type = r2[0];
		rwd2Info = r2[1];
		rwd3Type = r3[0];
		rwd3Info = r3[1];
	}

	public override string ToString()
	{
		return rwd1Type + "," + rwd1Info + ";" + rwd2Type + "," + rwd2Info + ";" + rwd3Type + "," + rwd3Info;
	}
}
