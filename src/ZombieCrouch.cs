/// <summary>
/// Walks crouched, with its prefab's own animator controller.
/// </summary>
public class ZombieCrouch : ZombieWalkerSlow
{
	public ZombieCrouch()
	{
		controllerName = null;
		desireSpeed = 0.8f;
	}
}
