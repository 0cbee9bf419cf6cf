using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper;
using UnityEngine;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;

/// <summary>
/// Fades in from black on start. A tap fades to black, then the main menu is shown and the screen
/// fades back in.
/// </summary>
public class MainMenuSplashScreen : MonoBehaviour
{
	public GameObject gameObjectToActivate;
	public GameObject blackScreenForFade;

    private void Start()
    {
        // Fades blackScreenForFade from 1 to 0 after a 0.5 second delay, over 1 second.
        startFadeIn();
    }

	// Update is called once per frame
	void Update () {
	    //If a player is about to tap the screen.	
	    if (Input.GetMouseButtonDown(0))
	    {
			// Only the first tap starts the transition.
			enabled = false;
			//Start the main menu transition.
			startFadeIn4MainMenu();
	    }
	}

	//Initial transition for splash screen.
	private void startFadeIn()
	{
		//Fade transition.
		var step = new Fade(
			blackScreenForFade,																				//gameObject which will fade.
			1, 
			0, 
			0.5f,																							//wait for half a second before initiating. Exit from black screen.
			1f);																							//fade over 1 second

		step.Start();
	}

	//main menu transition.
	private void startFadeIn4MainMenu()
	{
		// Runs when the fade-to-black completes, so the menu is swapped in while the screen is
		// fully covered.
		System.Action actionFading = startFadeOut4MainMenu;
		var step = new Fade(
			blackScreenForFade,																				//gameObject which will fade.
			0, 
			1, 
			0f,
			1f, 
			TransitionStep.TransitionModeType.Specified,
			TransitionHelper.TweenType.linear,
			null,
			null,
			null,
			actionFading);																					//fade over 1 second

		step.Start();
	}

	//main menu transition.
	private void startFadeOut4MainMenu()
	{
		// Activates the menu before disabling this object.
		activateMainMenu();

		gameObject.SetActive(false);

		// The black screen is disabled only after it has fully faded out, so that it stops
		// covering the menu.
		System.Action actionFaded = disableBlackScreen;
		var step = new Fade(
			blackScreenForFade,																				//gameObject which will fade.
			1, 
			0, 
			0,
			1, 
			TransitionStep.TransitionModeType.Specified,
			TransitionHelper.TweenType.linear,
			null, 
			null,
			null,
			actionFaded);																					//fade over 1 second

		step.Start();
	}

	// This enables the main menu canvas.
	private void activateMainMenu()
	{
		gameObjectToActivate.gameObject.SetActive(true);
	}

	// Disables the black screen gameobject.
	private void disableBlackScreen()
	{
		blackScreenForFade.SetActive(false);
	}
}
