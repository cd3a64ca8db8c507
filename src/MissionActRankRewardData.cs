/// <summary>
/// One rank tier of an event: rankTypeNumber 0 means an absolute rank, otherwise a percentage;
/// rankValueNumber is the tier's bound; up to four rewards.
/// </summary>
public class MissionActRankRewardData
{
	public int rankTypeNumber;
	public int rankValueNumber;
	public string rwd1Type;
	public string rwd1Info;
	public string rwd2Type;
	public string rwd2Info;
	public string rwd3Type;
	public string rwd3Info;
	public string rwd4Type;
	public string rwd4Info;
}
