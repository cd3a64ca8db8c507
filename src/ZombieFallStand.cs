/// <summary>
/// Falls from above and stands up to walk.
/// </summary>
public class ZombieFallStand : ZombieFall
{
	public ZombieFallStand()
	{
		desireSpeed = 1.2f;
	}
}
