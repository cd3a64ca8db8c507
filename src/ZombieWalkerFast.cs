/// <summary>
/// A walker that walks fast.
/// </summary>
public class ZombieWalkerFast : ZombieWalkerSlow
{
	public ZombieWalkerFast()
	{
		desireSpeed = 2.5f;
	}
}
