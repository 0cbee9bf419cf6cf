// Stand-in for the Beautiful Transitions asset-store package: Fade, which tweens the target's CanvasGroup alpha (the "transparency" values are used as alpha, 1 = opaque).
using System;
using UnityEngine;
using TweenType = global::FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps
{
	public class Fade : TransitionStep
	{
		readonly float startAlpha;
		readonly float endAlpha;
		CanvasGroup group;

		public Fade(GameObject target, float startTransparency, float endTransparency, float delay, float duration,
			TransitionModeType transitionMode = TransitionModeType.Specified, TweenType tweenType = TweenType.linear,
			AnimationCurve animationCurve = null, Action onStart = null, Action<float> onUpdate = null, Action onComplete = null)
			: base(target, delay, duration, onStart, onUpdate, onComplete)
		{
			startAlpha = startTransparency;
			endAlpha = endTransparency;
		}

		// The target gets a CanvasGroup if it has none.
		protected override void Begin()
		{
			group = target.GetComponent<CanvasGroup>();
			if (group == null)
				group = target.AddComponent<CanvasGroup>();
		}

		protected override void Apply(float t)
		{
			if (group != null)
				group.alpha = startAlpha + (endAlpha - startAlpha) * t;
		}
	}
}
