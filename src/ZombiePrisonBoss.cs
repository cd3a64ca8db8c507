/// <summary>
/// The prison boss, with its prefab's own animator controller.
/// </summary>
public class ZombiePrisonBoss : ZombieWalkerSlow
{
	public ZombiePrisonBoss()
	{
		controllerName = null;
		slowdownDistance = 3f;
		dangerLevel = 1000;
	}
}
