/// <summary>
/// The jiayezi boss, with its prefab's own animator controller.
/// </summary>
public class ZombieJiayeziBoss : ZombieWalkerSlow
{
	public ZombieJiayeziBoss()
	{
		controllerName = null;
		slowdownDistance = 3f;
		dangerLevel = 1000;
	}
}
