using UnityEngine;

/// <summary>
/// Plays zombie sounds through AudioManager, at most one of each kind per its shortest gap, so a crowd of
/// zombies does not drown everything else.
/// </summary>
public class ZombieAudioManager
{
	// Shortest gap in seconds between two sounds of a kind, by ZombieAudioType.
	static readonly float[] minInterval = { 0.5f, 1f, 0.2f, 0.1f };
	static readonly float[] lastPlayTime = { -100f, -100f, -100f, -100f };

	public static void Play(string name, ZombieAudioType type)
	{
		int i = (int)type;
		if (Time.time - lastPlayTime[i] < minInterval[i]) return;
		lastPlayTime[i] = Time.time;
		AudioManager.INSTANCE.Play(name);
	}
}
