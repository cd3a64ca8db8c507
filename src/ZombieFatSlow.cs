/// <summary>
/// A fat zombie, slow; its controller exists only mirrored.
/// </summary>
public class ZombieFatSlow : ZombieWalkerSlow
{
	public ZombieFatSlow()
	{
		controllerName = "CommonFat1Mirror";
		hasMirror = false;
		desireSpeed = 0.7f;
	}
}
