/// <summary>
/// A slow walker whose speed does not vary.
/// </summary>
public class ZombieWalkerSlowFixed : ZombieWalkerSlow
{
	public ZombieWalkerSlowFixed()
	{
		isFixedSpeed = true;
	}
}
