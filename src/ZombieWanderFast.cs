/// <summary>
/// Wanders asleep on its spot until woken, then walks fast.
/// </summary>
public class ZombieWanderFast : ZombieWander
{
	public ZombieWanderFast()
	{
		desireSpeed = 2.5f;
	}
}
