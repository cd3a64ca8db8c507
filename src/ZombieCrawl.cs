/// <summary>
/// Crawls to the hero.
/// </summary>
public class ZombieCrawl : ZombieWalkerSlow
{
	public ZombieCrawl()
	{
		controllerName = "CommonCrawl1";
		desireSpeed = 0.6f;
		slowdownDistance = 1.5f;
	}
}
