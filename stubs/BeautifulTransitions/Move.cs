// Stand-in for the Beautiful Transitions asset-store package: Move, which tweens the target's localPosition (Local, AnchoredPosition) or position (Global).
using System;
using UnityEngine;
using TweenType = global::FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps
{
	public class Move : TransitionStep
	{
		readonly Vector3 startPosition;
		readonly Vector3 endPosition;
		readonly CoordinateSpaceType coordinateSpace;

		public Move(GameObject target, Vector3 startPosition, Vector3 endPosition, float delay, float duration,
			TransitionModeType transitionMode = TransitionModeType.Specified, TweenType tweenType = TweenType.linear,
			AnimationCurve animationCurve = null, CoordinateSpaceType coordinateSpace = CoordinateSpaceType.Global,
			Action onStart = null, Action<float> onUpdate = null, Action onComplete = null)
			: base(target, delay, duration, onStart, onUpdate, onComplete)
		{
			this.startPosition = startPosition;
			this.endPosition = endPosition;
			this.coordinateSpace = coordinateSpace;
		}

		// Without RectTransforms, an anchored position is the local position.
		protected override void Apply(float t)
		{
			Vector3 p = Vector3.Lerp(startPosition, endPosition, t);
			if (coordinateSpace == CoordinateSpaceType.Global)
				target.transform.position = p;
			else
				target.transform.localPosition = p;
		}
	}
}
