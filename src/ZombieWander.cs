/// <summary>
/// Wanders asleep on its spot until woken, then walks slowly.
/// </summary>
public class ZombieWander : ZombieWalkerSlow
{
	public ZombieWander()
	{
		isSleeping = true;
		desireSpeed = 0.8f;
	}
}
