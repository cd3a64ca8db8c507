/// <summary>
/// The jumper: fast, with its prefab's own animator controller.
/// </summary>
public class ZombieJumper : ZombieWalkerSlow
{
	public ZombieJumper()
	{
		controllerName = null;
		desireSpeed = 3f;
	}
}
