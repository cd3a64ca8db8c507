/// <summary>
/// A fast walker whose speed does not vary.
/// </summary>
public class ZombieWalkerFastFixed : ZombieWalkerFast
{
	public ZombieWalkerFastFixed()
	{
		isFixedSpeed = true;
	}
}
