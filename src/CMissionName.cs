/// <summary>
/// Mission types. The six kinds of mission point keep 0..5, the index of their position in
/// MenuMissionMap.mapPoints and of the point in missionPoints.
/// </summary>
public enum CMissionName {
	MainLine = 0,
	MoneyEasy = 1,
	ACTIVITY = 2,
	Boss = 3,
	WeaponLearn = 4,
	Sniper = 5,
	PVP = 6
}
