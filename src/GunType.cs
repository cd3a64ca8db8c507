/// <summary>
/// ProfileGunConfigs.GetGunType values: 0 pistol, 1 assault rifle, 2 shotgun, 3 sniper rifle, and
/// -1 for a name that is no gun (an empty slot).
/// </summary>
public enum GunType {
	Error = -1,
	Sniper = 3
}
