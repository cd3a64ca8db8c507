/// <summary>
/// Walks slowly with a spanner, which reaches further.
/// </summary>
public class ZombieWeaponSpanner : ZombieWalkerSlow
{
	public ZombieWeaponSpanner()
	{
		controllerName = "CommonWeapon1";
		slowdownDistance = 2.5f;
	}
}
