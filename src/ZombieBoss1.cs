/// <summary>
/// The first boss: slow and large, with its prefab's own animator controller.
/// </summary>
public class ZombieBoss1 : ZombieWalkerSlow
{
	public ZombieBoss1()
	{
		controllerName = null;
		desireSpeed = 1.5f;
		slowdownDistance = 4f;
		dangerLevel = 1000;
	}
}
