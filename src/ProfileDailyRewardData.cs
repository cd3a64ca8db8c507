/// <summary>
/// One day's reward, from and to the reward string "type,info".
/// </summary>
public class ProfileDailyRewardData {
	public string rwd1Type;
	public string rwd1Info;

	public ProfileDailyRewardData(string reward)
	{
		string[] r = reward.Split(',');
		rwd1Type = r[0];
		rwd1Info = r[1];
	}

	public override string ToString()
	{
		return rwd1Type + "," + rwd1Info;
	}
}
