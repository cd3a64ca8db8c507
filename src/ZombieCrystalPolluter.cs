/// <summary>
/// The crystal polluter, with its prefab's own animator controller.
/// </summary>
public class ZombieCrystalPolluter : ZombieWalkerSlow
{
	public ZombieCrystalPolluter()
	{
		controllerName = null;
		dangerLevel = 10;
	}
}
