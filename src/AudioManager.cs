using System;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by group name and index, and the music.
/// </summary>
public class AudioManager : MonoBehaviour
{
	[Serializable]
	public class FXGroup
	{
		public string name;
		public AudioClip[] clip;
	}

	public FXGroup[] fx;
	// The group whose clip lengths are handed to the engine at boot.
	public int populateGroupNumber;
	public AudioSource fxSource;
	public AudioSource musicSource;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}

	public void PlayFX(string group, int index, float volume)
	{
		foreach (FXGroup g in fx)
		{
			if (g.name == group)
			{
				fxSource.PlayOneShot(g.clip[index], volume);
				return;
			}
		}
	}

	public void ChangeMusicVol(float volume)
	{
		musicSource.volume = volume;
	}

	public void PlayMusic(float volume)
	{
		musicSource.volume = volume;
		musicSource.Play();
	}
}
