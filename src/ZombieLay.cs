/// <summary>
/// Lies on the ground until woken, then walks.
/// </summary>
public class ZombieLay : ZombieWalkerSlow
{
	public ZombieLay()
	{
		controllerName = "CommonLay1";
		hasMirror = false;
		isSleeping = true;
	}
}
