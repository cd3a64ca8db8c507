/// <summary>
/// The butcher boss, with its prefab's own animator controller.
/// </summary>
public class ZombieBossButcher : ZombieWalkerSlow
{
	public ZombieBossButcher()
	{
		controllerName = null;
		slowdownDistance = 3f;
		dangerLevel = 1000;
	}
}
