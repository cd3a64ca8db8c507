/// <summary>
/// Breaks out through a door, with its prefab's own animator controller.
/// </summary>
public class ZombieDoor : ZombieWalkerSlow
{
	public ZombieDoor()
	{
		controllerName = null;
		desireSpeed = 1.5f;
	}
}
