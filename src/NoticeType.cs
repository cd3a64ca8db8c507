/// <summary>
/// The server's notice type numbers: 2 consume and 3 recharge progress rewards (1 is a festival
/// package), 4 game status and 5 complaint notices.
/// </summary>
public enum NoticeType {
	NULL = 0,
	CONSUME = 2,
	RECHARGE = 3,
	GAME_STATUS = 4,
	COMPLAIN = 5
}
