/*
 * Runs the game's menus and heads-up display: it keeps one animated window open at a time and
 * sends scene changes through a loading scene using the shared sellario_SceneManager singleton. It
 * also shows confirmation message boxes for play, match-3, retry and quit. In the town scene it
 * can lock the play, shop, menu and building buttons and the RTS camera, then release them. At the
 * end of a level, DisplayGameOverMenu records score, population and money on the scene manager,
 * works out the gold breakdown and passes display strings to the ShowStars coroutine, which
 * reveals them with delays. Pausing, level flow and level-selector paging all read and change the
 * scene manager's currentLevelIndex, currentPageIndex and levelData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EazyTools.SoundManager;
using UnityEngine.EventSystems;

namespace IxneLor
{
    /// <summary>
    /// Holds a single current window in openWindowAnim. The isPaused and isLevelFinished flags
    /// decide whether ShowMenu and HideMenu act, so focus changes cannot bring up the pause menu
    /// over the end-of-level menu.
    /// </summary>
    public class sellario_UIManager : MonoBehaviour
    {
        /// <summary>
        /// Name of the Animator bool parameter. OnEnable hashes it into openParameterID; setting it
        /// true plays a window's opening transition and setting it false plays its closing one.
        /// </summary>
        private const string OpenStateName   = "Open";
        /// <summary>
        /// State name on animator layer 0 that DisablePanelDelayed waits for before it deactivates
        /// a closed window.
        /// </summary>
        private const string CloseStateName  = "Closed";

        [Tooltip("The window the is initially opened (if it's any).")]
        [SerializeField]
        private Animator initiallyOpen;             
        /// <summary>
        /// Hash of OpenStateName, computed in OnEnable. OpenPanel, CloseCurrent and
        /// DisablePanelDelayed all pass it to the Animator, so OnEnable must run before any window
        /// is opened or closed.
        /// </summary>
        private int openParameterID;                
        /// <summary>
        /// The window that is currently shown, or null when none is. OpenPanel replaces it and
        /// CloseCurrent clears it.
        /// </summary>
        private Animator openWindowAnim;           

        /// <summary>
        /// Profile window. OnEnable opens it in place of the initial window when no profile is
        /// selected.
        /// </summary>
        [SerializeField]
        private Animator loadGameAnim;             
        [SerializeField]
        private Text profileText; 

        /// <summary>
        /// This button and playMatch3Button are enabled and disabled together by blockButtons and
        /// unblockButtons. showNeededPlayButtons and SkipMatch3Action switch which of the two is
        /// visible.
        /// </summary>
        public Button playSolitaireButton;
        public Button playMatch3Button;

        /// <summary>
        /// Locked by blockButtons and released by unblockButtons, and only in the town scene.
        /// </summary>
        public RTS_Cam.RTS_Camera rtsCameraObject;
        /// <summary>
        /// Optional. unblockButtons checks it for null before asking it to rebuild the building
        /// buttons.
        /// </summary>
        public BuildingManager buildingManager;

        public Button showShopButton;
        public Button showMainMenuButton;
        public Button building1Button;

        //IGM -> in game menu
        [SerializeField]
        [Tooltip("If we are in a game scene this needs to be set to the in game menu object, so that pressing escape will display the in-game menu.")]
        private GameObject inGameMenu;
        /// <summary>
        /// Pause menu used in the town scene when inGameMenu is not assigned.
        /// </summary>
        [SerializeField]
        private GameObject inGameMenuGO;
        [SerializeField]
        private GameObject looseLabel;//loose when there's no star
        [SerializeField]
        private GameObject winTitle;//Level completed
        [SerializeField]
        private GameObject looseTitle;//Level failed
        [SerializeField]
        private GameObject allStars;//complete with all stars
        /// <summary>
        /// Set true by ShowMenu and false by HideMenu. Other code reads it through IsPaused.
        /// </summary>
        private bool isPaused;//is the game paused?
        /// <summary>
        /// True from blockButtons until one second after unblockButtons is called.
        /// </summary>
        public bool isBlocked = false;  //to avoid buiding many buildings in town...
        /// <summary>
        /// Set by DisplayGameOverMenu. While it is true, ShowMenu and HideMenu do nothing.
        /// ResumeAction, ReturnToMMenu and NextLevel clear it.
        /// </summary>
        private bool isLevelFinished; //to be sure the game stopped when the game is involved
        [SerializeField]
        private GameObject fullStar1;//first star
        [SerializeField]
        private GameObject fullStar2;//seconds star
        [SerializeField]
        private GameObject fullStar3;//third star
        /// <summary>
        /// Shown only when the gold bonus computed in DisplayGameOverMenu is above zero.
        /// </summary>
        [SerializeField]
        private GameObject line3;//bonus line (x10)
        [SerializeField]
        [Tooltip("The game menu we will show when the level is finished (wither by completing or failing it)..")]
        private Animator endMenu;//the end menu
        [Tooltip("The game menu we will show when the level is finished (wither by completing or failing it).")]
        [SerializeField]
        private Text pageText;
        //IGM end

        //IGM sounds
        [SerializeField]
        private AudioSource victory_sound;//played when you complete the level
        [SerializeField]
        private AudioSource lose_sound;//played when you don't complete the level
        [SerializeField]
        private AudioSource gold_sound;//played when updating the gold
        /// <summary>
        /// Name of the GameObject that PlayPauseMusicSource looks up by name on every call.
        /// </summary>
        [SerializeField]
        private string musicSourceName = "Music Source";

        [SerializeField]
        private Text double_gold;//not used anymore

        /// <summary>
        /// Hidden in OnEnable. Shown with a localized message when the level selector reports that
        /// all level buttons on the page are disabled.
        /// </summary>
        [SerializeField]
        private Text levelSelAllButtonsDisabled;

        [SerializeField]
        private GameObject nextButton;

        [SerializeField]
        private GameObject prevButton;

        /// <summary>
        /// Localization keys indexed by currentPageIndex, so there must be one entry per
        /// level-selector page.
        /// </summary>
        [SerializeField]
        private string[] disabledLevelSelectorTexts;

        /// <summary>
        /// For each page, the minimum lastBuindingBuildIndex at which that page's level buttons
        /// count as unlocked. It is indexed by currentPageIndex, so there must be one entry per
        /// page.
        /// </summary>
        [SerializeField]
        private int[] buildingIndexRequirements;

        /// <summary>
        /// Acts only in the town scene and does nothing elsewhere. It disables the Button
        /// components rather than their GameObjects, so the buttons stay in place but stop taking
        /// clicks.
        /// </summary>
        public void blockButtons()
        {
            if(Application.loadedLevelName.Equals(sellario_UIDefines.townLevelSceneName))
            {
                playSolitaireButton.enabled = false;
                playMatch3Button.enabled = false;
                showShopButton.enabled = false;
                showMainMenuButton.enabled = false;
                building1Button.enabled = false;
                rtsCameraObject.BlockCamera();
                isBlocked = true;
            }
        }
        /// <summary>
        /// Reverses blockButtons, but isBlocked does not clear here. It is cleared one second later
        /// by UnblockAfter1Second, so code that checks isBlocked still sees true during that
        /// second.
        /// </summary>
        public void unblockButtons()
        {
            if(Application.loadedLevelName.Equals(sellario_UIDefines.townLevelSceneName))
            {
                playSolitaireButton.enabled = true;
                playMatch3Button.enabled = true;
                showShopButton.enabled = true;
                showMainMenuButton.enabled = true;
                building1Button.enabled = true;
                if (buildingManager != null)
                {
                    // Rebuilds the building buttons only after the fixed buttons above are enabled
                    // again.
                    buildingManager.BuildButtons();
                }
                rtsCameraObject.UnBlockCamera();
                StartCoroutine(UnblockAfter1Second());
            }
        }
        /// <summary>
        /// If this GameObject is deactivated or destroyed before the second passes, Unity stops the
        /// coroutine and isBlocked stays true.
        /// </summary>
        public IEnumerator UnblockAfter1Second()
        {
            yield return new WaitForSeconds(1);
            isBlocked = false;
				
        }

        /// <summary>
        /// Runs every time the object is enabled, not only once. The parameter hash is computed
        /// before the early return, so windows opened later still work. Scenes without
        /// initiallyOpen skip the options load and the profile check entirely.
        /// </summary>
        public void OnEnable()
        {

            if (levelSelAllButtonsDisabled != null)
            {
                levelSelAllButtonsDisabled.gameObject.SetActive(false);
            }

            //Initialize the open animation ID and window variable.
            openParameterID = Animator.StringToHash(OpenStateName);
            if (initiallyOpen == null)
            {
                //Nothing to display
                return;
            }
            // The initial window opens first. If no profile is selected, loadGameAnim is opened
            // below and replaces it through OpenPanel.
            OpenPanel(initiallyOpen);

            //Load quick options
            sellario_QuickOptions qo = sellario_QuickOptions.GetInstance();
            qo.LoadOptions();

            //Test if a player is selected
            GameObject pm = GameObject.Find(sellario_GODefines.profileManagerComponentName);
            // The profile manager is found by GameObject name, and its component is then fetched
            // by its type name given as a string.
            sellario_SaveLoadManager saveManager = (sellario_SaveLoadManager)pm.GetComponent(sellario_GODefines.profileManagerScriptName);
            string selectedProfile = saveManager.GetSelectedProfile();
            sellario_QuickSerialization qs = sellario_QuickSerialization.GetInstance();

            if (profileText)
            {
                profileText.text = string.Empty;
            }

            // A null selected profile means none has been chosen. The quick serialization data is
            // reset before NewProfile, so the new profile starts from default values.
            if (saveManager && selectedProfile == null)
            {
                //Move to new profile
                OpenPanel(loadGameAnim);
                //Set default values
                qs.ResetData();
                saveManager.NewProfile();
            }
            else
            {
                // With an existing profile, the save path is set before the welcome text is shown.
                saveManager.SetSavePath();

                //Set text
                if (profileText)
                {
                    profileText.text = sellario_QuickLocalization.GetText("Welcome") + selectedProfile;
                }

            }
        }

        /// <summary>
        /// Refreshes the welcome text after the selected profile changes. It does nothing when
        /// profileText is not assigned.
        /// </summary>
        public void ReloadProfileName()
        {
            if (profileText)
            {
                GameObject pm = GameObject.Find(sellario_GODefines.profileManagerComponentName);
                sellario_SaveLoadManager saveManager = (sellario_SaveLoadManager)pm.GetComponent(sellario_GODefines.profileManagerScriptName);
                string selectedProfile = saveManager.GetSelectedProfile();

                profileText.text = sellario_QuickLocalization.GetText("Welcome") + selectedProfile;
            }
        }

        //OpenPanel is called when the user clicks on a button that opens a new window.
        public void OpenPanel(Animator anim)
        {
            // Asking to open the window that is already open does nothing, so its animation does
            // not restart and CloseCurrent below does not close it.
            if (openWindowAnim == anim)
            {
                return;
            }

            //Activate the new window's game object.
            anim.gameObject.SetActive(true);

            //Move it to the bottom of the UI hierarchy so that it is rendered on top.
            anim.transform.SetAsLastSibling();

            // The new window is activated and moved to the top before the old one begins to close,
            // so both are active while the old one animates out. openWindowAnim is replaced only
            // after CloseCurrent has taken the old value.
            CloseCurrent();

            //Set it as the current one.
            openWindowAnim = anim;

            //Set the open parameter in Animator, which will play the in Transition.
            openWindowAnim.SetBool(openParameterID, true);

            //Deactivating highlighted buttons
            //This way, we don't restrict buttons just pressed, letting the enter button trigger it's actions
            EventSystem.current.SetSelectedGameObject(null);

        }

        //CloseCurrent is called to close the currently open windows (if any).
        public void CloseCurrent()
        {
            // With no window open there is nothing to close.
            if (openWindowAnim == null)
            {
                return;
            }

            //Send the Animator and open window a message that it should close.
            openWindowAnim.SetBool(openParameterID, false);

            //Deactivating highlighted buttons
            EventSystem.current.SetSelectedGameObject(null);

            //Start the coroutine to disable the window GameObject once the animation is complete.
            StartCoroutine(DisablePanelDelayed(openWindowAnim));

            //Remove the open window.
            openWindowAnim = null;
        }

        //DisablePanelDeleyed is a coroutine that will disable the open window GameObject after the close animation has finished.
        private IEnumerator DisablePanelDelayed(Animator anim)
        {
            // Polls once per frame. When layer 0 is not in a transition and sits in the Closed
            // state, the wait ends. If OpenPanel sets the Open bool back to true first, the wait
            // also ends. For example, closing window A and reopening it before its animation
            // finishes makes GetBool return true, so A is left active.
            bool closedStateReached = false;
            bool wantToClose = true;
            while (!closedStateReached && wantToClose)
            {
                // The current state is read only outside transitions, so a state that is still
                // blending is not taken for Closed.
                if (!anim.IsInTransition(0))
                    closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(CloseStateName);

                wantToClose = !anim.GetBool(openParameterID);

                yield return new WaitForEndOfFrame();
            }

            // Deactivates the window only if nothing reopened it while it was closing.
            if (wantToClose)
                anim.gameObject.SetActive(false);
        }

        /// <summary>
        /// isNewGame decides the target: a new game goes to the first intro scene, otherwise the
        /// town. The target is stored with SetNextLevel, and the loading scene is loaded instead of
        /// the target itself.
        /// </summary>
        public void StartGame(int difficulty)
        {
            sellario_SceneManager sm = sellario_SceneManager.GetInstance();
            if (sm.isNewGame)
            {
                sellario_SceneManager.SetNextLevel(sellario_UIDefines.intro1LevelSceneName, null);
            }
            else
            {
                sellario_SceneManager.SetNextLevel(sellario_UIDefines.townLevelSceneName, null);
            }

            SceneManager.LoadScene(sellario_UIDefines.loadLevelSceneName);
        }
        /// <summary>
        /// Passes null as the second SetNextLevel argument. ChangeToSceneLevel passes the in-game
        /// menu scene name there instead.
        /// </summary>
        public void ChangeToScene(string newScene)
        {
            sellario_SceneManager.SetNextLevel(newScene, null);
            SceneManager.LoadScene(sellario_UIDefines.loadLevelSceneName);
        }
        //Used when we want to play some mini cinematics before the level
        public void ChangeToSceneLevel(string newScene)
        {
            sellario_SceneManager.SetNextLevel(newScene, sellario_UIDefines.igmSceneName);
            SceneManager.LoadScene(sellario_UIDefines.loadLevelSceneName);
        }

        /// <summary>
        /// When the saved flag says a game exists, the player picks New or Resume in a message box.
        /// Otherwise a new game starts straight away.
        /// </summary>
        public void Play()
        {
            sellario_QuickSerialization qs = sellario_QuickSerialization.GetInstance();
            //If new game is possible then display the message and a random achievmenet
            if (qs.GetData<bool>(sellario_PrefsDefines.hasNewGameMenuSave))
            {
                sellario_MessageBox mb = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
                sellario_MSBoxData mbd = new sellario_MSBoxData();
                mbd.title = sellario_QuickLocalization.GetText("Play");
                mbd.message = sellario_QuickLocalization.GetText("PlayMessage");
                mbd.button1Details = new sellario_MSBoxButton();
                mbd.button1Details.buttonTitle = sellario_QuickLocalization.GetText("New");
                mbd.button1Details.buttonAction = NewAction;
                mbd.button3Details = new sellario_MSBoxButton();
                mbd.button3Details.buttonTitle = sellario_QuickLocalization.GetText("Resume");
                mbd.button3Details.buttonAction = ResumeAction;
                mb.DisplayMSBox(mbd);
            }
            else
            {
                NewAction();
            }
        }

        /// <summary>
        /// The reset state is saved to the scene manager and then written to file. isNewGame and
        /// isMMLastMenu are set only after both saves, so the data written here cannot contain
        /// their new true values.
        /// </summary>
        void NewAction()
        {
            sellario_QuickSerialization qs = sellario_QuickSerialization.GetInstance();
            sellario_SceneManager sm = sellario_SceneManager.GetInstance();
            sm.ResetData();
            sm.SaveData(); //saving before setting the new scene manager to true
            qs.SaveToFile();
            sm.isNewGame = true;
            sm.isMMLastMenu = true;
            StartGame(1);
        }

        /// <summary>
        /// Clears isLevelFinished so the pause menu works again. Setting isNewGame to false makes
        /// StartGame send the player to the town.
        /// </summary>
        void ResumeAction()
        {
            isLevelFinished = false;
            sellario_SceneManager sm = sellario_SceneManager.GetInstance();
            sm.isNewGame = false;
            sm.isMMLastMenu = true;
            sm.LoadData();
            StartGame(1);
        }

        /// <summary>
        /// Alt must be held (GetKey) and Enter pressed this frame (GetKeyDown), so holding both
        /// toggles the preference only once. If the key was never stored it reads as 1, so the
        /// first toggle writes 0.
        /// </summary>
        void Update()
        {
            // Fullscreen/Windowed Switch
            if ((Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)))
            {
                string prefabDef = Defines.GetPrefabDefaultKey();

                bool fullScreen = PlayerPrefs.GetInt(prefabDef + sellario_PrefsDefines.fullScreenOption, 1) != 0;
                PlayerPrefs.SetInt(prefabDef + sellario_PrefsDefines.fullScreenOption, fullScreen ? 0 : 1);
            }
        }

        public void showNeededPlayButtons()
        {
            sellario_SolitaireUtils.ShowCurrentPlayButton(playSolitaireButton, playMatch3Button);
        }

        /// <summary>
        /// nextAdditionalLevelIndex moves forward by the interval before the player chooses, and is
        /// saved and written to file at once, so skipping also pushes the next offer back. For
        /// example, index 5 with an interval of 3 becomes 8.
        /// </summary>
        public void playMatchThreeButton()
        {
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            sceneManager.nextAdditionalLevelIndex += sceneManager.playAdditionalLevelEveryXScene;
            sellario_QuickSerialization qs = sellario_QuickSerialization.GetInstance();
            sceneManager.SaveData();
            qs.SaveToFile();
            sellario_MessageBox mb = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
            sellario_MSBoxData mbd = new sellario_MSBoxData();
            mbd.title = sellario_QuickLocalization.GetText("Match3Title");
            mbd.message = sellario_QuickLocalization.GetText("Match3Message");
            mbd.button1Details = new sellario_MSBoxButton();
            mbd.button1Details.buttonTitle = sellario_QuickLocalization.GetText("PlayMatch3");
            mbd.button3Details = new sellario_MSBoxButton();
            mbd.button3Details.buttonTitle = sellario_QuickLocalization.GetText("SkipMatch3");
            // A lambda is used so PlayMatch3Action gets its default argument true when the
            // parameterless button action runs.
            mbd.button1Details.buttonAction = () => PlayMatch3Action();
            mbd.button3Details.buttonAction = SkipMatch3Action;
            mb.DisplayMSBox(mbd);
        }

        /// <summary>
        /// The first-match-3 key is added only if it is not already present, so repeat plays leave
        /// executedStuff unchanged. The profile is saved before the scene change.
        /// </summary>
        public void PlayMatch3Action(bool addPlayMatch3 = true)
        {
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();

            if (addPlayMatch3)
            {
                if (!sceneManager.executedStuff.ContainsKey(Defines.PlayedFirstMatch3Key))
                {
                    sceneManager.executedStuff.Add(Defines.PlayedFirstMatch3Key, 1);
                }
            }
            sceneManager.SaveProfile();
            ChangeToScene(sceneManager.additionalbuttonSceneName);
        }
        /// <summary>
        /// Swaps which play button is visible, showing Solitaire and hiding match-3.
        /// </summary>
        void SkipMatch3Action()
        {
            playSolitaireButton.gameObject.SetActive(true);
            playMatch3Button.gameObject.SetActive(false);
        }

        /// <summary>
        /// Losing focus opens the pause menu and pauses the music. Regaining focus hides the pause
        /// menu even if the player had opened it before. Neither does anything once the level is
        /// finished.
        /// </summary>
        void OnApplicationFocus(bool focusStatus)
        {
            if (!focusStatus)
            {
                ShowMenu(true);
            }
            else
            {
                HideMenu();
            }
        }


        /// <summary>
        /// Mirrors the focus handler for pause and resume events.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if(pauseStatus)
            {
                ShowMenu(true);
            }
            else
            {
                HideMenu();
            }
        }
        /// <summary>
        /// Passes true so the dialog's No button calls Application.CancelQuit.
        /// </summary>
        void OnApplicationQuit()
        {
            Quit(true);
        }

        /// <summary>
        /// Yes always runs YesAction. No either cancels a quit that is already in progress or just
        /// closes the message box, depending on quitStarted.
        /// </summary>
        public void Quit(bool quitStarted = false)
        {
            sellario_MessageBox mb = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
            sellario_MSBoxData mbd = new sellario_MSBoxData();
            mbd.title = sellario_QuickLocalization.GetText("Quit");
            mbd.message = sellario_QuickLocalization.GetText("QuitMessage");
            mbd.button1Details = new sellario_MSBoxButton();
            mbd.button1Details.buttonTitle = sellario_QuickLocalization.GetText("Yes");
            mbd.button1Details.buttonAction = YesAction;
            mbd.button3Details = new sellario_MSBoxButton();
            mbd.button3Details.buttonTitle = sellario_QuickLocalization.GetText("No");
            if (quitStarted)
            {
                mbd.button3Details.buttonAction = Application.CancelQuit;
            }
            else
            {
                mbd.button3Details.buttonAction = mb.ClosePanel;
            }
            mb.DisplayMSBox(mbd);
        }

        /// <summary>
        /// The current fullscreen state is written and flushed to disk first, because killing the
        /// process ends it at once and nothing after that call runs.
        /// </summary>
        private void YesAction()
        {
            string prefabDef = Defines.GetPrefabDefaultKey();
            PlayerPrefs.SetInt(prefabDef + sellario_PrefsDefines.fullScreenOption, Screen.fullScreen ? 1 : 0);
            PlayerPrefs.Save();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        public bool IsPaused
        {
            get { return isPaused; }
        }

        /****************************** IGM ******************/
        public void Solitaire_Resume_button()
        {
          // Lets the player move cards again when the menu is resumed, but only if a deck exists.
          if (deck.this_deck)
          {
            deck.this_deck.player_can_move = true;
          }
        }
            

        /// <summary>
        /// A negative currentLevelIndex marks the intro levels (-2 and -1). Leaving from the
        /// in-game menu during an intro resets the data and returns to the main menu as a new game.
        /// Finishing intro -2 moves to -1 and the second intro, finishing -1 moves to 0 and the
        /// town, and any non-negative index goes to the town.
        /// </summary>
        public void ReturnToMMenu(bool fromIGM)
        {
            isLevelFinished = false;
            sellario_SceneManager sm = sellario_SceneManager.GetInstance();
            if (fromIGM && sm.currentLevelIndex < 0)
            {
                sm.levelData = null;
                // The level data is cleared and the progress reset, so the next Play starts over.
                sm.ResetData(false);
                sm.isNewGame = true;
                sm.SaveProfile();
                ChangeToScene(sellario_UIDefines.levelMainMenuName);
            }
            else
            {
                if (sm.currentLevelIndex == -2)
                {//remained to last level
                    if (!fromIGM)
                    {
                        // The advanced index is saved before the scene changes, so the next run
                        // continues from the second intro.
                        sm.currentLevelIndex = -1;
                        sm.SaveProfile();
                        ChangeToScene(sellario_UIDefines.intro2LevelSceneName);
                    }
                }
                else
                {
                    if (sm.currentLevelIndex == -1)
                    {//remained to last level
                        if (!fromIGM)
                        {
                            // Index 0 marks the end of the intros; the player arrives in the town.
                            sm.currentLevelIndex = 0;
                            ChangeToScene(sellario_UIDefines.townLevelSceneName);
                        }
                    }
                    else
                    {
                        if (sm.currentLevelIndex > 0 && sm.levelData != null && sm.levelData[9, 0].bestStars != sellario_SceneManagerLevelData.medal_enum.no_medal)
                        {
                            //she's going back to the town => start the town music
                            ChangeToScene(sellario_UIDefines.townLevelSceneName);
                            return;
                        }
                        ChangeToScene(sellario_UIDefines.townLevelSceneName);
                    }
                }
            }
				
        }

        /// <summary>
        /// The music object is looked up by name on each call. It must carry a PlayMusic component.
        /// If the object is missing, only a warning is logged.
        /// </summary>
        private void PlayPauseMusicSource(bool play)
        {
            GameObject musicSourceObject = GameObject.Find(musicSourceName);
            if (musicSourceObject != null)
            {
                if (play)
                {
                    musicSourceObject.GetComponent<PlayMusic>().Resume();
                }
                else
                {
                    musicSourceObject.GetComponent<PlayMusic>().Pause();

                }
            }
            else
            {
            		Debug.LogWarning("Can't find music source");
            }
        }

        /// <summary>
        /// Returns early when already paused or when the level is finished, so the menu is never
        /// opened twice. inGameMenu takes priority. In the town it falls back to inGameMenuGO. In
        /// other scenes without a menu, isPaused stays false, but the music still pauses when
        /// stopMusic is true.
        /// </summary>
        public void ShowMenu(bool stopMusic = false)
        {
            if(isPaused || isLevelFinished)
            { 
                return;
            }
            if(inGameMenu != null)
            {
                isPaused = true;
                inGameMenu.SetActive(true);
                Debug.Log("Game paused.");
            }
            else if(Application.loadedLevelName == sellario_UIDefines.townLevelSceneName)
            {
                isPaused = true;
                inGameMenuGO.SetActive(true);
            }
            if (stopMusic && !isLevelFinished)
            {
                PlayPauseMusicSource(false);
            }
        }

        /// <summary>
        /// Music resumes whenever the level is not finished, even if no menu was hidden.
        /// </summary>
        public void HideMenu()
        {
            if (!isLevelFinished)
            {
                if (inGameMenu != null)
                {
                    isPaused = false;
                    inGameMenu.SetActive(false);
                    Debug.Log("Game resumed.");
                }
                else if (Application.loadedLevelName == sellario_UIDefines.townLevelSceneName)
                {
                    isPaused = false;
                    inGameMenuGO.SetActive(false);
                }
                PlayPauseMusicSource(true);

            }
        }

        /// <summary>
        /// Shows or hides any given object without touching isPaused.
        /// </summary>
        public void ShowMenu(GameObject menu)
        {
            menu.SetActive(true);
        }

        public void HideMenu(GameObject menu)
        {
            menu.SetActive(false);
        }

        /// <summary>
        /// Asks for confirmation. Yes runs ReloadAction and No just closes the box.
        /// </summary>
        public void ReloadLevel()
        {
            sellario_MessageBox mb = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
            sellario_MSBoxData mbd = new sellario_MSBoxData();
            mbd.title = sellario_QuickLocalization.GetText("Retry");
            mbd.message = sellario_QuickLocalization.GetText("RetryMessage");
            mbd.button1Details = new sellario_MSBoxButton();
            mbd.button1Details.buttonTitle = sellario_QuickLocalization.GetText("Yes");
            mbd.button1Details.buttonAction = ReloadAction;
            mbd.button3Details = new sellario_MSBoxButton();
            mbd.button3Details.buttonTitle = sellario_QuickLocalization.GetText("No");
            mbd.button3Details.buttonAction = mb.ClosePanel;
            mb.DisplayMSBox(mbd);
        }

        /// <summary>
        /// Intro indices -2 and -1 map to their intro scenes, and any other index reloads the
        /// active scene. All three go through ChangeToSceneLevel, so the in-game menu scene name is
        /// passed along.
        /// </summary>
        public void ReloadAction()
        {
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            if (sceneManager.currentLevelIndex == -2)
            {
                ChangeToSceneLevel(sellario_UIDefines.introLevel1Name);
                return;
            }
            if (sceneManager.currentLevelIndex == -1)
            {
                ChangeToSceneLevel(sellario_UIDefines.introLevel2Name);
                return;
            }
            ChangeToSceneLevel(Application.loadedLevelName);
        }

        /// <summary>
        /// GetLength(0) is the number of levels on a page. With 10 levels, index 8 moves to 9 and
        /// loads that level. At index 9 nothing loads, and only isLevelFinished is cleared.
        /// </summary>
        public void NextLevel()
        {
            isLevelFinished = false;
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            if (sceneManager.levelData.GetLength(0) > sceneManager.currentLevelIndex + 1)
            {
                sceneManager.currentLevelIndex++;
                ChangeToSceneLevel(sceneManager.levelData[sceneManager.currentLevelIndex, sceneManager.currentPageIndex].levelToLoad);
            }
        }

        //for debugging
        public void DisplayCheats(int stars)
        {
            // A level ended by a cheat is not ended again by its test script.
            LevelTestScript levelTest = FindObjectOfType<LevelTestScript>();
            if (levelTest != null)
            {
                levelTest.isEnabled = false;
            }
            // Each star count from 0 to 3 maps to fixed test arguments. Any other value only
            // disables the test script.
            if (stars == 0)
            {
                DisplayGameOverMenu(0, 0, 1.5f, 30, 10, 0, sellario_SceneManagerLevelData.medal_enum.no_medal);
            }
            if (stars == 1)
            {
                DisplayGameOverMenu(1, 1, 1.5f, 30, 10, 10, sellario_SceneManagerLevelData.medal_enum.bronze_medal);
                //gold cards is computed manually....it can be changed if you change the multiplier
            }
            if (stars == 2)
            {
                DisplayGameOverMenu(2, 2, 1.5f, 30, 10, 20, sellario_SceneManagerLevelData.medal_enum.silver_medal);
            }
            if (stars == 3)
            {
                DisplayGameOverMenu(3, 3, 1.5f, 30, 10, 10000, sellario_SceneManagerLevelData.medal_enum.gold__medal);
            }
        }

        /// <summary>
        /// Marks the level finished, opens the end menu, stops the music and plays the win or lose
        /// sound. It then records the result on the scene manager and works out the gold. The gold
        /// and total texts are filled later by ShowStars.
        /// </summary>
        public void DisplayGameOverMenu(int score, float goldCardScore, float multiplier, int takenCards, int goldTakenCards, int gold, sellario_SceneManagerLevelData.medal_enum stars = sellario_SceneManagerLevelData.medal_enum.no_medal)
        {
            //Displays the gameover menu
            looseLabel.SetActive(false);//the label in the top-left corner
            looseTitle.SetActive(false);//in the middle of the screen
            // Set before anything else, so a focus loss during the end screen cannot open the
            // pause menu.
            isLevelFinished = true;
            OpenPanel(endMenu);
            // Emptied here and filled again by ShowStars.
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldNameIGM, string.Empty);
            PlayPauseMusicSource(false);


            string prefabDef = Defines.GetPrefabDefaultKey();
            // Reads the stored effects volume, defaulting to 1 when none is saved.
            float volume = PlayerPrefs.GetFloat(prefabDef + sellario_PrefsDefines.sfxVolumeOption, 1f);

            //Get data from quick serialization :)
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            //Play the win/lose sound according to the player stars
            if (stars == sellario_SceneManagerLevelData.medal_enum.no_medal)
            {
                looseLabel.SetActive(true);
                winTitle.SetActive(false);
                looseTitle.SetActive(true);
                allStars.SetActive(false);
                SoundManager.PlaySound(lose_sound.clip, volume);
            }
            else
            {
                looseLabel.SetActive(false);
                winTitle.SetActive(true);
                looseTitle.SetActive(false);
                allStars.SetActive(true);
                SoundManager.PlaySound(victory_sound.clip, volume);
            }
					
            // Non-negative indices are real levels with their own record. Negative indices are
            // intros, which only add to the overall score.
            if (sceneManager.currentLevelIndex >= 0)
            {
                sellario_SceneManagerLevelData lData = sceneManager.levelData[sceneManager.currentLevelIndex, sceneManager.currentPageIndex];
                // bestStars is read before UpdateLevelScore runs, so the difference is measured
                // against the previous best. A better medal adds the gap between the two enum
                // values to the population. A repeat or worse medal adds nothing.
                int gamePopDiff = (int)stars - (int)lData.bestStars;
                if (gamePopDiff > 0)
                {
                    sceneManager.gamePopulation += gamePopDiff;
                    sceneManager.gamePopulationWasUpdated = true;
                }


                //Like in 500 scratch we use time to calculate the bonus but time settings is different from 500 scratch
                //This way we use something simple to continue, later it'll change
                if (sellario_SceneManager.UpdateLevelScore(score, stars))
                {
                    sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.scoreNameIGM,
                        sellario_QuickLocalization.GetText("FinishScore") + score.ToString() + sellario_QuickLocalization.GetText("NEWHIGHSCORE"));
                }
                else
                {
                    sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.scoreNameIGM, sellario_QuickLocalization.GetText("FinishScore") + score.ToString());
                }

                sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldScoreNameIGM, goldCardScore.ToString());
            }
            else
            {
                // During intros the score is added to gameScore, and it is flagged as changed only
                // when the score is positive.
                sceneManager.gameScore += score;
                if (score > 0)
                {
                    sceneManager.gameScoreWasUpdated = true;
                }
                string oldScore = sellario_QuickLocalization.GetText("FinishScore") + score.ToString();
                sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.scoreNameIGM, oldScore);
            }

            // Checked once the result is stored, so the result that makes every level gold counts.
            if (stars != sellario_SceneManagerLevelData.medal_enum.no_medal)
            {
                CheckForAchievements(stars);
            }

            // Stays "0" for intros. For levels, bestScore is read after UpdateLevelScore has run.
            string oldOldScore = "0";
            if (sceneManager.currentLevelIndex >= 0)
            {
                oldOldScore = sceneManager.levelData[sceneManager.currentLevelIndex, sceneManager.currentPageIndex].bestScore.ToString();
            }
            string newOldScore = sellario_QuickLocalization.GetText("FinishOldScore") + oldOldScore;
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.oldScoreIGM, newOldScore);

            //THIS IS Where we display the gold...
            string goldMultiplier = "x " + multiplier.ToString();
            // Plain cards are the taken cards minus the gold cards.
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.takenCardsNoIGM, (takenCards - goldTakenCards).ToString());
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.multiplierAndOthersIGM, goldMultiplier);
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.multiplierAndOthersIGM2, goldMultiplier);
            // percent is gold per taken card and stays 0 when no cards were taken. With gold 10,
            // 30 cards and 10 gold cards: percent is 0.333…, plain gold is (int)6.67 = 6,
            // gold-card gold is (int)3.33 = 3, so gold becomes 9.
            float percent = 0;
            if (takenCards != 0)
            {
                percent = (float)gold / takenCards;
            }
            int goldFromSimpleCards = (int)(percent * (takenCards - goldTakenCards));
            string goldCardsText = goldFromSimpleCards.ToString();
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.takenGoldCardsNoIGM, goldTakenCards.ToString());
            int goldFromGoldCards = (int)(percent * goldTakenCards);
            string goldGoldCardsText = goldFromGoldCards.ToString();

            // gold is overwritten by the sum of the two truncated parts, so it can come out below
            // the amount passed in.
            gold = (goldFromSimpleCards + goldFromGoldCards);
            string bonusLineText = string.Empty;
            // Builds the bonus label. It shows the 10% text, the perfect-game text, or both joined
            // by "+ ". Perfect game needs both its bonus and a gold medal.
            if (sceneManager.bonuses["10_percent_gold"] > 0)
            {
                bonusLineText = sellario_QuickLocalization.GetText("Bonus10");
                if (sceneManager.bonuses["double_gold_perfect"] > 0 && stars == sellario_SceneManagerLevelData.medal_enum.gold__medal)
                {
                    bonusLineText = bonusLineText + "+ " + sellario_QuickLocalization.GetText("PerfectGame");
                }
            }
            else
            {
                if (sceneManager.bonuses["double_gold_perfect"] > 0 && stars == sellario_SceneManagerLevelData.medal_enum.gold__medal)
                {
                    bonusLineText = sellario_QuickLocalization.GetText("PerfectGame");
                }
            }

            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.bonusLineIGM, bonusLineText);


            // The 10% bonus is rounded up. A perfect gold game then sets the bonus to twice itself
            // plus gold, which doubles the total. For example, gold 9 with both bonuses gives
            // ceil(0.9) = 1, then 1*2+9 = 11, for a total of 20.
            int goldBonus = 0;
            if (sceneManager.bonuses["10_percent_gold"] > 0)
            {
                goldBonus += Mathf.CeilToInt(gold * 0.1f);
            }
            if (sceneManager.bonuses["double_gold_perfect"] > 0 && stars == sellario_SceneManagerLevelData.medal_enum.gold__medal)
            {
                goldBonus = goldBonus * 2 + gold;
            }
            string goldBonusText = goldBonus.ToString();
            if (goldBonus <= 0)
            {
                line3.SetActive(false);
            }
            else
            {
                line3.SetActive(true);
            }
            string goldTotalText = (gold + goldBonus).ToString();
            // The bonus is zero whenever gold is zero, so the gold > 0 check flags exactly the
            // cases where money changed.
            sceneManager.gameMoney += (gold + goldBonus);
            if (gold > 0)
            {
                sceneManager.gameMoneyWasUpdated = true;
            }
            bool isGold = gold > 0;
            // The bonus text goes into ShowStars' goldMultiplierText parameter and is shown in the
            // goldMultiplierNameIGM field. The gold sound plays only when gold is above zero.
            StartCoroutine(ShowStars(stars, goldCardsText, goldGoldCardsText, goldBonusText, goldTotalText, volume, isGold));
            Debug.Log("Game finished.");
        }

        /// <summary>
        /// Level and page positions trigger the fixed achievements. The all-gold award first checks
        /// the last level and scans the whole grid only when that level is gold.
        /// </summary>
        private void CheckForAchievements(sellario_SceneManagerLevelData.medal_enum stars)
        {
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            //Set achievements
            //First step
            if ((sceneManager.currentLevelIndex == 1) && (sceneManager.currentPageIndex == 0))
            {
                sellario_QuickAchievements qs = sellario_QuickAchievements.GetAchievementPrefabInScene();
                qs.SetAchievement("ACH1", 1.0f);
            }
            //First house
            if ((sceneManager.currentLevelIndex == 6) && (sceneManager.currentPageIndex == 0))
            {
                sellario_QuickAchievements qs = sellario_QuickAchievements.GetAchievementPrefabInScene();
                qs.SetAchievement("ACH2", 1.0f);
            }
            //Town completed
            if (sceneManager.levelData != null)
            {
                // Matches only the last level on the last page.
                if ((sceneManager.currentLevelIndex == (sceneManager.levelData.GetLength(0) - 1)) && (sceneManager.currentPageIndex == (sceneManager.levelData.GetLength(1) - 1)))
                {
                    sellario_QuickAchievements qs = sellario_QuickAchievements.GetAchievementPrefabInScene();
                    qs.SetAchievement("ACH3", 1.0f);
                }

                // Making sure all levels are golden before awarding this one
                if (sceneManager.levelData[sceneManager.levelData.GetLength(0) - 1, sceneManager.levelData.GetLength(1) - 1].bestStars == sellario_SceneManagerLevelData.medal_enum.gold__medal)
                {
                    bool allLevelsGold = true;
                    // Both loops stop at the first level without gold, so the scan covers at most
                    // levels × pages entries.
                    for (int i = 0; i < sceneManager.levelData.GetLength(0); i++)
                    {
                        for (int j = 0; j < sceneManager.levelData.GetLength(1); j++)
                        {
                            if (sceneManager.levelData[i, j].bestStars != sellario_SceneManagerLevelData.medal_enum.gold__medal)
                            {
                                allLevelsGold = false;
                                break;
                            }
                        }
                        if (!allLevelsGold)
                        {
                            break;
                        }
                    }
                    if (allLevelsGold)
                    {
                        sellario_QuickAchievements qs = sellario_QuickAchievements.GetAchievementPrefabInScene();
                        qs.SetAchievement("ACH14", 1.0f);
                    }
                }
            }
            //Level golden medal set
            if (stars == sellario_SceneManagerLevelData.medal_enum.gold__medal)
            {
                // These three are set again on every gold medal, not only the first.
                sellario_QuickAchievements qs = sellario_QuickAchievements.GetAchievementPrefabInScene();
                qs.SetAchievement("ACH4", 1.0f);
                qs.SetAchievement("ACH5", 1.0f);
                qs.SetAchievement("ACH6", 1.0f);
            }

        }

        /// <summary>
        /// The texts appear at once and the stars appear one after another: bronze immediately,
        /// silver after 2 s, gold after 3 s more. The total appears 3 s after the last star, which
        /// is 8 s for a gold medal and 3 s for no medal.
        /// </summary>
        IEnumerator ShowStars(sellario_SceneManagerLevelData.medal_enum stars, string goldCardsText, string goldGoldCardsText, string goldMultiplierText, string goldTotalText,
            float soundVolume, bool playGoldSound)
        {
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldNameIGM, goldCardsText);
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldGoldNameIGM, goldGoldCardsText);
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldMultiplierNameIGM, goldMultiplierText);
            if (stars >= sellario_SceneManagerLevelData.medal_enum.bronze_medal)
            {
                fullStar1.SetActive(true);//star 1
            }
            if (stars >= sellario_SceneManagerLevelData.medal_enum.silver_medal)
            {
                yield return new WaitForSeconds(2f);
                fullStar2.SetActive(true);//star 2
            }
            if (stars >= sellario_SceneManagerLevelData.medal_enum.gold__medal)
            {
                yield return new WaitForSeconds(3f);
                fullStar3.SetActive(true);//star 3
            }
            yield return new WaitForSeconds(3f);
            sellario_UtilsUI.SetTextForGivenObject(sellario_UIDefines.goldTotalNameIGM, goldTotalText);
            if (playGoldSound)
            {
                // The stored effects volume is applied to the AudioSource before it plays.
                gold_sound.volume = soundVolume;
                gold_sound.Play();
            }
        }

        /****************** LEVEL SELECTOR *******************/
        public void SetPageIndex(int newPage)
        {
            // The value is not range-checked. CalculateButtonsAndText, buildingIndexRequirements
            // and levelData all index with it, so it must be a valid page.
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            sceneManager.currentPageIndex = newPage;
        }

        /// <summary>
        /// Marks the game as no longer new and saves, so StartGame later goes to the town.
        /// </summary>
        public void SaveLevelSelector()
        {

            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            sceneManager.isNewGame = false;

            sceneManager.SaveProfile();
        }

        /// <summary>
        /// GetLength(1) is the page count. With 3 pages, page 0 shows only Next, page 1 shows both
        /// buttons and page 2 shows only Prev.
        /// </summary>
        public void ShowNavigationElements()
        {
            if (nextButton == null || prevButton == null)
            {
                Debug.LogWarning("Button not set for LEvel Selector!");
                return;
            }

            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();

            if (sceneManager.levelData.GetLength(1) > sceneManager.currentPageIndex + 1)
            {
                nextButton.SetActive(true);
            }
            else
            {
                nextButton.SetActive(false);
            }


            if (sceneManager.currentPageIndex > 0)
            {
                prevButton.SetActive(true);
            }
            else
            {
                prevButton.SetActive(false);
            }

        }

        /// <summary>
        /// Looks up the level selector again on every call and stores it on the scene manager, so a
        /// selector from a newly loaded scene is used. If none is found, it only logs a warning.
        /// </summary>
        private sellario_SceneManager GetSceneManagerWithLS()
        {
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            sceneManager.levelSelector = FindObjectOfType<sellario_LevelSelector>();
            if (sceneManager.levelSelector == null)
            {
                Debug.LogWarning("Can't find level selector, so you can't use one correctly.");
            }

            return sceneManager;
        }
        /// <summary>
        /// For example, with requirements {0, 3, 6} on page 1 and lastBuindingBuildIndex 2, 2 &lt;
        /// 3 marks the page's buildings as disabled. When the selector reports that every button is
        /// disabled, the page's localized message is shown.
        /// </summary>
        private void CalculateButtonsAndText(sellario_SceneManager sceneManager)
        {
            pageText.text = (sceneManager.currentPageIndex + 1).ToString();

            bool disabledBuilding = true;
            if (sceneManager.lastBuindingBuildIndex >= buildingIndexRequirements[sceneManager.currentPageIndex])
            {
                disabledBuilding = false;
            }

            if (sceneManager.levelSelector.CalculateLevelButtonsData(disabledBuilding))
            {
                levelSelAllButtonsDisabled.text =
                    sellario_QuickLocalization.GetText(disabledLevelSelectorTexts[sceneManager.currentPageIndex]);

                levelSelAllButtonsDisabled.gameObject.SetActive(true);
            }
            else
            {
                levelSelAllButtonsDisabled.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Refreshes the page buttons and text first, then the Next and Prev visibility.
        /// </summary>
        public void ReloadLevelSelector()
        {
            sellario_SceneManager sceneManager = GetSceneManagerWithLS();
            CalculateButtonsAndText(sceneManager);
            ShowNavigationElements();
        }

        /// <summary>
        /// Moving forward starts at the first level of the new page. The navigation buttons are
        /// refreshed even when there is no next page.
        /// </summary>
        public void NextPage()
        {
            sellario_SceneManager sceneManager = GetSceneManagerWithLS();
            //Next level
            if (sceneManager.levelData.GetLength(1) > sceneManager.currentPageIndex + 1)
            {
                sceneManager.currentPageIndex++;
                sceneManager.currentLevelIndex = 0;
                pageText.text = (sceneManager.currentPageIndex + 1).ToString();
                CalculateButtonsAndText(sceneManager);
            }
            ShowNavigationElements();
        }

        /// <summary>
        /// Moving back starts at the last level of the previous page.
        /// </summary>
        public void PrevPage()
        {
            sellario_SceneManager sceneManager = GetSceneManagerWithLS();
            Debug.LogWarning("Can't find level selector, so you can't use one correctly.");
            //Prev level
            if (sceneManager.currentPageIndex > 0)
            {
                sceneManager.currentPageIndex--;
                // With 10 levels per page, the index becomes 9.
                sceneManager.currentLevelIndex = sceneManager.levelData.GetLength(0) - 1;
                pageText.text = (sceneManager.currentPageIndex + 1).ToString();
                CalculateButtonsAndText(sceneManager);

            }
            ShowNavigationElements();
        }
    }
}
