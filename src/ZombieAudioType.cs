/// <summary>
/// The kinds of zombie sound; ZombieAudioManager spaces the sounds of each kind apart.
/// </summary>
public enum ZombieAudioType
{
	WALK,
	APPROACH,
	ATTACK,
	HIT,
}
