/// <summary>
/// Rises out of the ground, then walks.
/// </summary>
public class ZombieReborn : ZombieWalkerSlow
{
	public ZombieReborn()
	{
		controllerName = "CommonReborn1";
		hasMirror = false;
	}
}
