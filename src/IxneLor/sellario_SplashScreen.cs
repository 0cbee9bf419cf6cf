/*
 * Shows a sequence of splash images on a UI Image, moving on by timer or by click, and then hands
 * over to another object or scene. Start turns imagePath into a path under the data folder and
 * loads the first image. Each later SplashScreenAction tries the next numbered file and ends the
 * splash only when none is found. Ending fades this object out and activates gameObjectToActivate,
 * loads sceneToSwitch, or both. pictureCount is the shared state: it picks the next file name and
 * grows with each image shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;
using UnityEngine.SceneManagement;
using System.IO;

namespace IxneLor
{
    public class sellario_SplashScreen : MonoBehaviour
    {
        [Tooltip("If it is a game object, it will be activated after the splash screen ends.")]
        public GameObject gameObjectToActivate;

        [Tooltip("Number of seconds after the action function will be called if Number of seconds is greater than 0.")]
        public int destroyAfter = 3;

        [Tooltip("If is true calls the given action on mouse click.")]
        public bool respondToClick = true;

        [Tooltip("If it is string (not empty) it will try to change to the scene with that name after the splash ends.")]
        public string sceneToSwitch = string.Empty;

        [Tooltip("The path of the source image (without extension). If null or \"\", it will keep the current image. Path relative to Asset folder!.")]
        public string imagePath;

        [Tooltip("The image extension.")]
        public string imageExtension;

        bool displayNextSplash = false;
        int pictureCount = 0;

        public static Texture2D LoadPNG(string filePath)
        {

            Texture2D tex = null;

            // Returns null when the file is missing, which the callers treat as the end of the
            // sequence.
            if (File.Exists(filePath))
            {
                byte[] fileData = File.ReadAllBytes(filePath);
                tex = new Texture2D(2, 2);
                tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
            }
            return tex;
        }
        
        private bool LoadNextTexture()
        {
            Image image = GetComponent<Image>();

            if (image == null)
            {
                Debug.LogWarning("No Image component in this game object");
                return false;
            }

            Texture2D texture;

            if (pictureCount > 0)
            {
                // Numbered files: with imagePath "/Logos/splash" and extension "png", a count of 2
                // loads splash2.png under the data folder.
                texture = LoadPNG(imagePath + pictureCount + "." + imageExtension);
            }
            else
            {
                // For the first image the path is tried exactly as given, then with the extension
                // appended.
                texture = LoadPNG(imagePath);

                if (texture == null)
                {
                    texture = LoadPNG(imagePath + "." + imageExtension);
                }
            }

            if (texture != null)
            {
                // The counter advances only on success, so the next call asks for the following
                // number.
                pictureCount++;

                // The new sprite reuses the rect and pivot of the current sprite, so the Image
                // must already have a sprite assigned.
                image.overrideSprite = Sprite.Create(texture, image.sprite.rect, image.sprite.pivot);

                return true;
            }

            return false;
        }

        void Start()
        {
            if ((imagePath != null) && (imagePath.Length > 0))
            {
                imagePath = Application.dataPath + imagePath;

                // If neither unnumbered name exists, numbering starts at 1 instead: splash1, then
                // splash2 on the next step.
                if (!LoadNextTexture())
                {
                    pictureCount = 1;
                    if (!LoadNextTexture())
                    {
                        Debug.LogWarning("Couldn't find a valid logofor path: " + imagePath);
                    }
                }
            }

            if (destroyAfter > 0)
            {
                // Started by name so that SplashScreenAction can stop it with
                // StopCoroutine(string), which only stops coroutines that were started by name.
                StartCoroutine("StartCounter");
            }
        }

        private void startFadeIn()
        {
            // Start new fade transition and let it fade in
            var slide = new FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps.Fade(gameObject, 0.0f, 1.0f, 0.5f, 0.5f, TransitionStep.TransitionModeType.Specified, FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType.linear, null, null, null, null);
            slide.Start();
        }

        private void OnEnable()
        {
            // Runs each time the object is activated, so activating it again fades it in again.
            startFadeIn();
        }

        private void disableMe()
        {
            // activateNextOne is passed to the fade, and it is the only path by which the next
            // object gets shown.
            var slide = new FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps.Fade(gameObject, 1.0f, 0.0f, 0, 0.5f, TransitionStep.TransitionModeType.Specified, FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType.linear, null, null, null, activateNextOne);
            slide.Start();
        }

        private void activateNextOne()
        {
            gameObject.SetActive(false);
            // SplashScreenAction only calls disableMe when gameObjectToActivate is set, so this
            // reference is present here.
            gameObjectToActivate.gameObject.SetActive(true);
        }

        private void SplashScreenAction()
        {
            // A click ends the running timer, so each image gets its own.
            StopCoroutine("StartCounter");
            // Another image was found, so the splash stays on it and restarts the timer; it ends
            // only when the next file is missing.
            if (LoadNextTexture())
            {
                if (destroyAfter > 0)
                {
                    StartCoroutine("StartCounter");
                }

                return;
            }

            if (gameObjectToActivate)
            {
                disableMe();
            }
            // The scene switch is independent of the object to activate, so when both are set both
            // happen.
            if (sceneToSwitch.Length > 0)
            {
                SceneManager.LoadScene(sceneToSwitch);
                gameObject.SetActive(false);
            }
            // No more clicks are handled during the fade out: with an object to activate this one
            // stays visible until activateNextOne hides it, else it is deactivated right away.
            if (gameObjectToActivate)
            {
                enabled = false;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        IEnumerator StartCounter()
        {
            // With destroyAfter 3, each image stays three seconds unless a click comes first.
            yield return new WaitForSeconds(destroyAfter);

            SplashScreenAction();
        }

        void Update()
        {
            // Only the left button counts; with destroyAfter at 0 or less and respondToClick
            // false, nothing moves the splash forward.
            if (respondToClick && Input.GetMouseButtonDown(0))
            {
                SplashScreenAction();
            }
        }
    }
}
