/*
 * Each time the object is enabled, it is raised to the top of its siblings and the target object
 * slides into place over 0.3 seconds with a linear tween in local coordinates. FromLeft is checked
 * before IsTutorial, and with neither set the slide comes from the right.
 */
using UnityEngine;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper;

public class PanelDialogAutoPlay : MonoBehaviour {
	public GameObject targetGameObject;
	public bool FromLeft;
    public bool IsTutorial;

	void OnEnable () 
	{
        // The last sibling is drawn over the other children of the same parent, so the panel
        // appears above them.
        transform.SetAsLastSibling();
		//Move the target gameobject in from the side on the X axis
		if(FromLeft){
			// Starts 1481 units left of the resting point at zero, so the panel enters from the
			// left.
			Vector3 moveVectorRight = new Vector3(-1481,0,0);
			//Set the original anchored position for Fading.
			Vector3 originalPositionForFadeIn = Vector3.zero;
			var stepRight = new Move(targetGameObject,moveVectorRight,originalPositionForFadeIn,0,.3f,
				TransitionStep.TransitionModeType.Specified,TransitionHelper.TweenType.linear,
				null,TransitionStep.CoordinateSpaceType.Local,null,null,null);
			stepRight.Start();
		}

        else if (IsTutorial)
        {
            // Travels the same 1481 units (1059 to -422), but comes to rest at x -422, y 85 rather
            // than at zero.
            Vector3 fromPositionTutorial = new Vector3(1059, 85, 0);
            Vector3 toPositionForFadeInTutorial = new Vector3(-422, 85, 0);
            var stepTutorial = new Move(targetGameObject, fromPositionTutorial, toPositionForFadeInTutorial, 0, .3f,
                TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear,
                null, TransitionStep.CoordinateSpaceType.Local, null, null, null);
            stepTutorial.Start();
        }
		else{
			// Mirror of the left case: starts 1481 units to the right.
			Vector3 moveVectorLeft = new Vector3(1481,0,0);
			//Set the original anchored position for Fading.
			Vector3 originalPositionForFadeOut= Vector3.zero;
			var stepLeft = new Move(targetGameObject,moveVectorLeft,originalPositionForFadeOut,0,.3f,
				TransitionStep.TransitionModeType.Specified,TransitionHelper.TweenType.linear,
				null,TransitionStep.CoordinateSpaceType.Local,null,null,null);
			stepLeft.Start();
		}
	}
}
