// Stand-in for the Beautiful Transitions asset-store package: TransitionStep, the base of a timed transition (wait the delay, call onStart, tween linearly over the duration, call onComplete).
using System;
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps
{
	public abstract class TransitionStep
	{
		// Only the specified mode exists: the step goes from the given start value to the given end value.
		public enum TransitionModeType
		{
			Specified
		}

		public enum CoordinateSpaceType
		{
			Global,
			Local,
			AnchoredPosition
		}

		protected readonly GameObject target;
		readonly float delay;
		readonly float duration;
		readonly Action onStart;
		readonly Action<float> onUpdate;
		readonly Action onComplete;
		// Summed in double so that n frames of 1/n s reach a whole second.
		double elapsed;
		bool started;

		// Mode, tween type and curve are taken as given: every step here is a linear tween between the specified values.
		protected TransitionStep(GameObject target, float delay, float duration, Action onStart, Action<float> onUpdate, Action onComplete)
		{
			this.target = target;
			this.delay = delay;
			this.duration = duration;
			this.onStart = onStart;
			this.onUpdate = onUpdate;
			this.onComplete = onComplete;
		}

		// Hands the step to the runner, which advances it with the frames.
		public void Start()
		{
			TransitionRunner.Add(this);
		}

		// Advances by the frame's seconds; true when the step is over (finished, or its target destroyed).
		internal bool Advance(float seconds)
		{
			if (target == null)
				return true;
			elapsed += seconds;
			if (elapsed < delay)
				return false;
			if (!started)
			{
				started = true;
				Begin();
				if (onStart != null)
					onStart();
			}
			float t = duration <= 0f ? 1f : (float)Math.Min(1.0, (elapsed - delay) / duration);
			Apply(t);
			if (onUpdate != null)
				onUpdate(t);
			if (t < 1f)
				return false;
			if (onComplete != null)
				onComplete();
			return true;
		}

		// Called once when the delay is over, before the first Apply.
		protected virtual void Begin()
		{
		}

		// Sets the target's value for progress t in 0..1.
		protected abstract void Apply(float t);
	}
}
