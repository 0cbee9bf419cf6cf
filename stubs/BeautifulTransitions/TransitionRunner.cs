// Stand-in for the Beautiful Transitions asset-store package: the runner that advances the started steps each frame, on an object kept across scenes.
using System.Collections.Generic;
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps
{
	internal sealed class TransitionRunner : MonoBehaviour
	{
		static TransitionRunner instance;

		readonly List<TransitionStep> steps = new List<TransitionStep>();

		// Made on first use, and again if its object was destroyed.
		internal static void Add(TransitionStep step)
		{
			if (instance == null)
			{
				GameObject holder = new GameObject("TransitionRunner");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<TransitionRunner>();
			}
			instance.steps.Add(step);
		}

		// From a copy: callbacks may start new steps, which run from the next frame.
		void Update()
		{
			float seconds = Time.deltaTime;
			foreach (TransitionStep step in steps.ToArray())
				if (step.Advance(seconds))
					steps.Remove(step);
		}
	}
}
