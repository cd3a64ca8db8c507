/// <summary>
/// The server's record of the player's month card: when it was bought (milliseconds, 0 for never),
/// its days in all and the days still to claim.
/// </summary>
public class MonthCardData
{
	public long boughtTime;
	public int totalCount;
	public int leastDayCount;
}
