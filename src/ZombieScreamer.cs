/// <summary>
/// The screamer, with its prefab's own animator controller.
/// </summary>
public class ZombieScreamer : ZombieWalkerSlow
{
	public ZombieScreamer()
	{
		controllerName = null;
	}
}
