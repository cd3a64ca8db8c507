/// <summary>
/// Eats on its spot until woken, then walks.
/// </summary>
public class ZombieEat : ZombieWalkerSlow
{
	public ZombieEat()
	{
		controllerName = "CommonEat1";
		isSleeping = true;
	}
}
