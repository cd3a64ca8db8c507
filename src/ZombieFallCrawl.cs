/// <summary>
/// Falls from above and crawls on.
/// </summary>
public class ZombieFallCrawl : ZombieFall
{
	public ZombieFallCrawl()
	{
		controllerName = "CommonFall2";
		desireSpeed = 0.6f;
		slowdownDistance = 1.5f;
	}
}
