// Stand-in for Unity's legacy UnityEngine.Animation, AnimationState (not the engine): clips by name, the one
// playing, and each clip's state (speed). No clip has a length here, so a clip plays until another is played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1f;

		internal AnimationState(string name)
		{
			this.name = name;
		}

		public string name { get; private set; }
	}

	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState existing = this[newName];
			if (existing != null)
				states.Remove(existing);
			states.Add(new AnimationState(newName));
		}

		public void AddClip(string name)
		{
			AddClip(new AnimationClip { name = name }, name);
		}

		// Plays the named clip instead of the one playing; false, with Unity's warning, when there is none.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = state;
			return true;
		}

		// The state last played, or null before any.
		internal AnimationState playingState
		{
			get { return playing; }
		}

		public bool IsPlaying(string name)
		{
			return playing != null && playing.name == name && states.Contains(playing);
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name)
						return s;
				return null;
			}
		}
	}
}
