/*
 * Applies one speed at start to a named Animation clip, to an Animator float parameter of that
 * name, or to both, depending on which references are set.
 */
using UnityEngine;

public class AnimationSpeedSet : MonoBehaviour {

	[SerializeField] [Tooltip("The animator OF the animation are required. If both are set, then both speeds will be set")]
	private Animation animation;
	[SerializeField] [Tooltip("The animator OF the animation are required. If both are set, then both speeds will be set")]
	private Animator animator;
	
	[SerializeField] private float animationSpeed;

	[SerializeField] private string animationName;

	// Use this for initialization
	void Start () {

		if (animation != null) {
			// The name must match a clip on this Animation component.
			animation[animationName].speed = animationSpeed;
		}

		if (animator != null) {
			animator.SetFloat(animationName, animationSpeed);
		}
	}
}
