/// <summary>
/// What the boss hp bar asks of a boss.
/// </summary>
public interface BossInterface
{
	/// <summary>
	/// hp left, 0 to 1.
	/// </summary>
	float BossHpPercent();
}
