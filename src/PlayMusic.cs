using UnityEngine;

// Handles music playing for each level.
public class PlayMusic : MonoBehaviour
{
	// List of music clips.
	[Tooltip("If has MINIMUM 2 elements AND the music starts automatically, the music will be choose random between the given array of music.")]
	[SerializeField]
	private AudioClip[] musicClips = null;

	// List of audio sources with music clips.
	[SerializeField]
	private AudioSource musicSource = null;

	/// <summary>
	/// With a single clip or none, the clip already assigned on musicSource is kept.
	/// </summary>
	private void Awake()
	{
		// Setup a random music clip, if we have at least 2 in the array.
		if (musicClips != null && musicClips.Length > 1)
		{
			// The int overload of Random.Range excludes the maximum, so every index from 0 to
			// Length - 1 can be chosen.
			musicSource.clip = musicClips [Random.Range (0, musicClips.Length)];
		}
	}

	private void Start()
	{
		// Make sure we have the right volume for the music so we can update it in the game using the audio manager.
		musicSource.volume = Defines.GetMusicVolume();

		// Play the music while we are in the game (use this component only in the game scene).
		musicSource.loop = true;
		musicSource.Play();
	}

	/// <summary>
	/// This only changes the volume for the moment. The saved volume preference is not changed.
	/// </summary>
	public void ChangeVolume(float newVolume)
	{
		// Change game music volume with new given volume.
		musicSource.volume = newVolume;
	}

	// Change music volume to defined volume in prefs.
	public void ChangeVolume()
	{
		// Change game music volume with new given volume.
		musicSource.volume = Defines.GetMusicVolume();
	}

	// Stops the music.
	public void Stop()
	{
		musicSource.Stop ();
	}

	// Performs a pause, so the music can be resumed later.
	public void Pause()
	{
		musicSource.Pause ();
	}

	// Resumes the music from the last pause.
	public void Resume()
	{
		// UnPause resumes from the position where Pause stopped.
		musicSource.UnPause ();
	}
}
