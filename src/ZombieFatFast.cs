/// <summary>
/// A fat zombie that walks fast.
/// </summary>
public class ZombieFatFast : ZombieFatSlow
{
	public ZombieFatFast()
	{
		desireSpeed = 2f;
	}
}
