/// <summary>
/// A weak dog: runs fast, with its prefab's own animator controller.
/// </summary>
public class ZombieDogWeak : ZombieWalkerSlow
{
	public ZombieDogWeak()
	{
		controllerName = null;
		desireSpeed = 4f;
	}
}
