/// <summary>
/// A nurse zombie, fast.
/// </summary>
public class ZombieNurseFast : ZombieNurseSlow
{
	public ZombieNurseFast()
	{
		desireSpeed = 2.5f;
	}
}
