/// <summary>
/// A nurse zombie, slow.
/// </summary>
public class ZombieNurseSlow : ZombieWalkerSlow
{
	public ZombieNurseSlow()
	{
		controllerName = "CommonNurse1";
	}
}
