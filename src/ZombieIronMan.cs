/// <summary>
/// The iron man: slow and heavy, with its prefab's own animator controller.
/// </summary>
public class ZombieIronMan : ZombieWalkerSlow
{
	public ZombieIronMan()
	{
		controllerName = null;
		desireSpeed = 0.8f;
		slowdownDistance = 3f;
		dangerLevel = 100;
	}
}
