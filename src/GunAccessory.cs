/// <summary>
/// One set of gun values: stats, the coin and gem prices and the upgrade time in seconds. It holds
/// a gun's base data, one part's gain and costs at one level, or a gun's totals.
/// </summary>
public class GunAccessory {
	public SafeFloat dmg = new SafeFloat(0);
	public float frate;
	public float stable;
	public float zoom;
	public float clipVolume;
	public float reloadTime;
	public SafeFloat upgradeCash = new SafeFloat(0);
	public SafeFloat upgradeGold = new SafeFloat(0);
	public float upgradeTime;
}
