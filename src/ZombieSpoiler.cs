/// <summary>
/// The spoiler, with its prefab's own animator controller.
/// </summary>
public class ZombieSpoiler : ZombieWalkerSlow
{
	public ZombieSpoiler()
	{
		controllerName = null;
		desireSpeed = 1.5f;
	}
}
