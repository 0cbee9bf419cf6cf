using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;
using UnityEngine;

/// <summary>
/// Animates a panel whenever it is enabled. It either fades in the background only, or slides the
/// panel in from 500 units above while the background fades to 0.4.
/// </summary>
public class PanelAutoPlay : MonoBehaviour {
    public GameObject targetGameObject;
    public GameObject targetGameObejctBackground;
    public bool OnlyFadeIn;

    void OnEnable()
    {
        // Moving to last sibling makes this panel draw on top of the other children of its parent.
        transform.SetAsLastSibling();
        if (OnlyFadeIn )
        {
            //and this is how you can start one simple fading transition with no actions.
            var step = new Fade(targetGameObejctBackground, 0, 1, 0.25f, 0.5f);
            step.Start();
        }
        else { 

        //Move the target gameobject by 500 pixels on Y axis
        Vector3 moveVector = new Vector3(0, 500, 0);
        //Set the original anchored position for Fading.
        Vector3 originalPositionForFadeIn = Vector3.zero;
        // The panel moves from an anchored offset of (0, 500) to (0, 0) over 0.2 seconds.
        var step = new Move(targetGameObject, moveVector, originalPositionForFadeIn, 0, 0.2f, 
            TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear,
            null, TransitionStep.CoordinateSpaceType.AnchoredPosition, null, null, null);
        step.Start();

        //and this is how you can start one simple fading transition with no actions.
        var step2 = new Fade(targetGameObejctBackground, 0, 0.4f, 0, 0.2f);
        step2.Start();
            }
    }

    /// <summary>
    /// This reverses the open animation and disables the object when the move ends, so the next
    /// enable replays OnEnable.
    /// </summary>
    public void closePanel()
    {
        //Just reverse the order and fade out
        //Position for original state before OnEnable
        Vector3 originalPosition = Vector3.zero;
        //Position to which panel should fade and move.
        Vector3 destinationPosition = new Vector3(0, 500, 0);
        //Disable systems after fading is completed.
        System.Action actionFading = DisableMe;
        if (OnlyFadeIn)
        {
            // The panel was not moved: only the background fades back out.
            var fadeStep = new Fade(targetGameObejctBackground, 1, 0, 0, 0.5f,
                TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, null, null, actionFading);
            fadeStep.Start();
            return;
        }
        var step = new Move(targetGameObject, originalPosition, destinationPosition, 0, 0.2f,
            TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear,
            null, TransitionStep.CoordinateSpaceType.AnchoredPosition, null, null, actionFading);
        step.Start();

        //and this is how you can start one simple fading transition with no actions.
        var step1 = new Fade(targetGameObejctBackground, 0.4f, 0, 0, 0.2f);
        step1.Start();
    }

    // Disables this gameobject at the end of fading.
    void DisableMe()
    {
        gameObject.SetActive(false);
    }
}
