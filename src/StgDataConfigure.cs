/// <summary>
/// A mission to load: its configuration name, base reward, the experience a win gives, the gun power it
/// asks for and the asset bundles it needs (a comma list).
/// </summary>
public class StgDataConfigure {
	public string configureName = string.Empty;
	public SafeInt baseRewardSafe = new SafeInt(0);
	public int exp;
	public int needPower;
	public string bundles = string.Empty;

	public void SetBaseRewardSafe(int reward)
	{
		baseRewardSafe.Value = reward;
	}
}
