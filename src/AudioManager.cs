using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by their path under Resources/Audio, and the background music. Sounds
/// play only while Profile.soundEnable is on, music only while Profile.musicEnable is on.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public static AudioManager INSTANCE;

	private AudioSource bgSource;
	private List<AudioSource> sources = new List<AudioSource>();
	private Dictionary<int, AudioSource> channels = new Dictionary<int, AudioSource>();

	void Awake()
	{
		// One for the whole game: it lives across scene loads.
		if (INSTANCE == null)
		{
			INSTANCE = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public AudioSource Play(string name)
	{
		return Play(name, Vector3.zero, 1f, 1f, false, false);
	}

	/// <summary>
	/// A channel holds one sound: a new one stops the sound still playing on it.
	/// </summary>
	public AudioSource Play(string name, int channel)
	{
		if (!Profile.soundEnable)
		{
			return null;
		}
		AudioSource source;
		if (!channels.TryGetValue(channel, out source))
		{
			source = NewSource("channel" + channel);
			channels[channel] = source;
		}
		source.Stop();
		return PlayOn(source, Load(name), Vector3.zero, 1f, 1f, false);
	}

	public AudioSource Play(string name, Vector3 position)
	{
		return Play(name, position, 1f, 1f, false, false);
	}

	public AudioSource Play(string name, Vector3 position, bool loop)
	{
		return Play(name, position, 1f, 1f, loop, false);
	}

	/// <summary>
	/// With unique set, a sound of that name still playing is started over instead of doubled.
	/// </summary>
	public AudioSource Play(string name, Vector3 position, float volume, float pitch, bool loop, bool unique)
	{
		if (!Profile.soundEnable)
		{
			return null;
		}
		AudioClip clip = Load(name);
		AudioSource source = null;
		foreach (AudioSource s in sources)
		{
			if (unique && s.isPlaying && s.clip != null && s.clip.name == clip.name)
			{
				s.Stop();
				source = s;
				break;
			}
			if (source == null && !s.isPlaying)
			{
				source = s;
			}
		}
		if (source == null)
		{
			source = NewSource("sound" + sources.Count);
			sources.Add(source);
		}
		return PlayOn(source, clip, position, volume, pitch, loop);
	}

	public void PlayDelay(string name, float delay)
	{
		StartCoroutine(PlayDelayRoutine(name, delay));
	}

	private IEnumerator PlayDelayRoutine(string name, float delay)
	{
		yield return new WaitForSeconds(delay);
		Play(name);
	}

	public void PlayBG(string name)
	{
		if (!Profile.musicEnable)
		{
			return;
		}
		if (bgSource == null)
		{
			bgSource = NewSource("bg");
		}
		bgSource.Stop();
		PlayOn(bgSource, Load(name), Vector3.zero, 1f, 1f, true);
	}

	public void StopBG()
	{
		if (bgSource != null)
		{
			bgSource.Stop();
		}
	}

	private AudioClip Load(string name)
	{
		return Resources.Load<AudioClip>("Audio/" + name);
	}

	private AudioSource NewSource(string objName)
	{
		GameObject obj = new GameObject(objName);
		obj.transform.parent = transform;
		return obj.AddComponent<AudioSource>();
	}

	private AudioSource PlayOn(AudioSource source, AudioClip clip, Vector3 position, float volume, float pitch, bool loop)
	{
		source.transform.position = position;
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play();
		return source;
	}
}
