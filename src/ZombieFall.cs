/// <summary>
/// Falls from above, then walks.
/// </summary>
public class ZombieFall : ZombieWalkerSlow
{
	public ZombieFall()
	{
		controllerName = "CommonFall1";
		hasMirror = false;
	}
}
