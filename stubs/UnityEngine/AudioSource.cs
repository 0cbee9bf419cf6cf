// Stand-in for Unity's UnityEngine.AudioSource (not the engine): no sound is made; playing prints one line
// with the clip's name and volume. No clip has a length here, so a clip plays until it is stopped.
using System.Globalization;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		float sourceVolume = 1f;
		bool playing;
		bool paused;

		// Kept in 0..1, as Unity does.
		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp01(value); }
		}

		string ClipName
		{
			get { return clip != null ? clip.name : string.Empty; }
		}

		public void Play()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			paused = false;
			if (clip == null)
			{
				playing = false;
				return;
			}
			playing = true;
			Debug.Log("Sound: " + ClipName + " (volume " + sourceVolume.ToString("0.00", CultureInfo.InvariantCulture) + ")");
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		// Only a playing clip is paused; UnPause resumes it where it was.
		public void Pause()
		{
			if (!playing)
				return;
			playing = false;
			paused = true;
			Debug.Log("Sound paused: " + ClipName);
		}

		public void UnPause()
		{
			if (!paused)
				return;
			paused = false;
			playing = true;
			Debug.Log("Sound resumed: " + ClipName);
		}
	}
}
