// Stand-in for the Eazy Sound Manager asset-store package (EazyTools.SoundManager): plays sounds and UI sounds through AudioSources kept across scenes.
using UnityEngine;

namespace EazyTools.SoundManager
{
	public static class SoundManager
	{
		static GameObject holder;
		static AudioSource soundSource;
		static AudioSource uiSource;

		public static void PlaySound(AudioClip clip, float volume)
		{
			Play(Source(false), clip, volume);
		}

		public static void PlayUISound(AudioClip clip, float volume)
		{
			Play(Source(true), clip, volume);
		}

		// The "SoundManager" object with its two sources, made on first use and again if it was destroyed.
		static AudioSource Source(bool ui)
		{
			if (holder == null)
			{
				holder = new GameObject("SoundManager");
				Object.DontDestroyOnLoad(holder);
				soundSource = holder.AddComponent<AudioSource>();
				uiSource = holder.AddComponent<AudioSource>();
			}
			return ui ? uiSource : soundSource;
		}

		static void Play(AudioSource source, AudioClip clip, float volume)
		{
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
	}
}
