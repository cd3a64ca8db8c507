using System;

/// <summary>
/// One leaderboard row from the server; sorting puts the higher score first.
/// </summary>
public class MissionActOtherPlayerData : IComparable<MissionActOtherPlayerData>
{
	public string playerName;
	public int score;

	public int CompareTo(MissionActOtherPlayerData other)
	{
		return other.score.CompareTo(score);
	}
}
