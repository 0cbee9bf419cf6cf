/*
 * Sets up the town scene from the progress held by the scene-manager singleton. It applies the
 * saved camera-quality choice and slides in the build buttons. It places the train, refreshes the
 * money, score and population labels, and turns on houses, townsfolk and saloon horses by
 * population and building index. It then sets which play and shop buttons show, and runs one-shot
 * dialogs and cinematics chosen from best-star values in a two-index level table. Every dialog
 * passes through DisplayDialog, which records its key, blocks the UI, shows bars and hides the
 * HUD; FinishDialog undoes these when the dialog calls it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using EazyTools.SoundManager;
using DG.Tweening;

using IxneLor;
using BeautifyEffect;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;
using TransitionSteps = FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps;

using UnityStandardAssets.ImageEffects;

/// <summary>
/// Every serialized reference must be set in the inspector. Several methods index the arrays below
/// at fixed positions, so the minimum sizes noted at those arrays must be kept.
/// </summary>
public class TownManager : MonoBehaviour
{
    /// <summary>
    /// World position where every HUD particle starts. Each particle flies from here to its own end
    /// position below.
    /// </summary>
    [SerializeField] private Vector3 startPos    = new Vector3(-7f, -4f, 10f);

    /// <summary>
    /// Speed used by MoveFromTo. The per-frame step is this value divided by the flight distance,
    /// so a larger value shortens every flight.
    /// </summary>
    [SerializeField] private float  particleSpeed = 0.5f;
    /// <summary>
    /// End points of the score, gold and population particles. They sit at the same height, 2.5
    /// units apart along x.
    /// </summary>
    [SerializeField] private Vector3 score_end_pos    = new Vector3(-7f, 4.5f, 10f);
    [SerializeField] private Vector3 gold_end_pos     = new Vector3(-4.5f, 4.5f, 10f);
    [SerializeField] private Vector3 population_end_pos     = new Vector3(-2f, 4.5f, 10f);

    [SerializeField] private Text goldText;
    [SerializeField] private Text scoreText;
    [SerializeField] private Text populationText;

    public Button playSolitaireButton;
    public Button playMatch3Button;
    public Button forcedPlayMatch3Button;
    [SerializeField] private Button shopButton;

    [SerializeField] private GameObject scoreInfoPanel;

    [SerializeField] private GameObject[] uiBuildButtons;

    /// <summary>
    /// When false, UpdateGUIText only refreshes the labels and leaves the manager's three update
    /// flags set.
    /// </summary>
    [SerializeField] private bool enableParticles;
    [SerializeField] private GameObject score_particle;
    [SerializeField] private GameObject gold_particle;
    [SerializeField] private GameObject population_particle;

    [SerializeField] [Tooltip("We restart the train if the last build building is greater than this value")] private int minBuildingForTrain = 2;

    [Tooltip("We display the shop if greater of equal to this value.")]
    [SerializeField] private int shopBuildingIndex = 1;

    /// <summary>
    /// RestartTrain uses only the z coordinate of the two marker objects and keeps the train's own
    /// x and y.
    /// </summary>
    public GameObject train;
    public GameObject trainStartPosition;
    public GameObject trainStationPosition;
    /// <summary>
    /// Result of the last RestartTrain decision, which is passed on to the MoveTrain component.
    /// </summary>
    private bool trainIsTrainMoving;

    /// <summary>
    /// SetupSaloonHorses removes each horse from this list as it activates it, so the list shrinks
    /// at runtime.
    /// </summary>
    public List<GameObject> saloonHorses;

    /// <summary>
    /// ruinHouse and buildingHouse are paired by index: a site is shown as built by hiding the ruin
    /// and showing the building at the same index. ruinHouse is used up to index 7 and
    /// buildingHouse up to index 10, so they need at least 8 and 11 entries.
    /// </summary>
    public GameObject[] ruinHouse;
    public GameObject[] buildingHouse;
    /// <summary>
    /// CheckBuildings activates entries up to index 16, so at least 17 elements are needed.
    /// </summary>
    public GameObject[] human;

    #region Cinematic stuff
    /// <summary>
    /// Speed for the camera move started inside DisplayDialog. The other camera moves pass 40 or 80
    /// directly.
    /// </summary>
    [SerializeField] float cameraSpeed = 40f; 

    /// <summary>
    /// DisplayDialog sets isBlocked on this manager, and FinishDialog starts its unblock coroutine.
    /// </summary>
    [SerializeField] private sellario_UIManager uiManager;
    [SerializeField] private GameObject levelSelectorMenu;

    /// <summary>
    /// These props stay inactive until a cinematic in PlayCinematicEvents turns them on. Nothing in
    /// this class turns them off again.
    /// </summary>
    [SerializeField] private GameObject cinematicMineSmoke1;
    [SerializeField] private AudioSource cinematicMineExplosion;   
    [SerializeField] private AudioSource cinematicFarmSfxDemolish;
    
    [SerializeField] private GameObject cinematicFarmWolf;
    [SerializeField] private GameObject cinematicFarmSheep1;
    [SerializeField] private GameObject cinematicFarmSheep2;
    [SerializeField] private GameObject cinematicFarmSheep3;

    [SerializeField] private GameObject cinematicStagecoachHorse;

    [SerializeField] private GameObject cinematicBanditsCart;
    [SerializeField] private GameObject cinematicBanditsCamp;
    [SerializeField] private GameObject cinematicBandits1;
    [SerializeField] private GameObject cinematicBandits2;
    [SerializeField] private GameObject cinematicBandits3;

    /// <summary>
    /// Every camera coroutine moves this camera's transform. DisplayDialog computes its target
    /// through Camera.main instead.
    /// </summary>
    [SerializeField] private Camera gameCamera;

    /// <summary>
    /// HideElements hides these groups while a dialog or cinematic runs, and ShowElements in
    /// FinishDialog restores them.
    /// </summary>
    [SerializeField] private GameObject topElements;
    [SerializeField] private GameObject bottomElements;

    /// <summary>
    /// Letterbox bars animated by DisplayBars and HideBars. barYHeight is the anchored y offset
    /// they travel between, so with the default of 50 each bar moves 100 units.
    /// </summary>
    [SerializeField] private GameObject topBar;
    [SerializeField] private GameObject bottomBar;
    [SerializeField] float barDisplayMoveDuration = 0.2f;
    [SerializeField] float barYHeight = 50;
    #endregion

    /// <summary>
    /// Order matters here because button visibility is set in several passes and the last call
    /// wins. The shop decision comes first, then ShowCurrentPlayButton, the solitaire check and the
    /// forced match-3 override, and PlayCinematicEvents comes last so its SetActive calls take
    /// precedence.
    /// </summary>
    private void Start()
    {
        // The singleton holds the progress this scene reads: the last building index, population,
        // the level table and the executedStuff record of shown dialogs.
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();

        ChangeGameQuality();

        //We do UI Transitions
        StartUIAnimations();
        
        Debug.Log("sceneMgr.lastBuindingBuildIndex = " + sceneMgr.lastBuindingBuildIndex + ": " + minBuildingForTrain);

        //We have houses in the town, we can play the train
        if (sceneMgr.lastBuindingBuildIndex > minBuildingForTrain)
        {
            // With the default minBuildingForTrain of 2, the train is set up only once the index
            // reaches 3.
            RestartTrain();
        }

        // Passing true lets particles fly for any score, money or population change that the
        // manager flagged since the last refresh.
        UpdateGUIText(true);

        //We hide these buttons
        forcedPlayMatch3Button.gameObject.SetActive(false);
        playMatch3Button.gameObject.SetActive(false);
        
        //We auto generate visual content depending on the game state
        CheckPopulation();
        // CheckPopulation runs first. The Dialog01-060 cinematic may later force house site 0 to
        // its built state whatever the population.
        CheckBuildings();

        //We hide buttons
        if (sceneMgr.lastBuindingBuildIndex < shopBuildingIndex || !sceneMgr.executedStuff.ContainsKey(Defines.PlayedFirstMatch3Key))
        {
            // The shop stays hidden while the building index is below shopBuildingIndex or the
            // first match-3 game is not yet recorded. Both conditions must clear before it shows.
            shopButton.gameObject.SetActive(false);
        }
        else
        {
            shopButton.gameObject.SetActive(true);
        }

        // Dialogs may open here before the buttons below are set. DisplayDialog blocks input
        // through uiManager, not by hiding these buttons.
        ShowDialogEvents();

        //We change the playSolitaireButton text depending on the level number
        sellario_SolitaireUtils.ShowCurrentPlayButton(playSolitaireButton, playMatch3Button);

        // An index of 0 or below means nothing has been built yet, so the solitaire button stays
        // hidden.
        if (sceneMgr.lastBuindingBuildIndex < 1)
        {
            playSolitaireButton.gameObject.SetActive(false);
        }
        else
        {
            playSolitaireButton.gameObject.SetActive(true);
        }

        //We display a special button in case the player did not play the first match 3
        if (sceneMgr.currentLevelIndex == 0 && sceneMgr.lastBuindingBuildIndex <= shopBuildingIndex && !sceneMgr.executedStuff.ContainsKey(Defines.PlayedFirstMatch3Key) &&
            sceneMgr.levelData != null && sceneMgr.levelData[0, 0].bestStars != 0 && sceneMgr.levelData[1, 0].bestStars == 0)
        {
            // This branch runs only on level index 0, with the building index no higher than
            // shopBuildingIndex and the first match-3 not recorded. It also needs levelData[0, 0]
            // to be starred while levelData[1, 0] is not. Only the forced match-3 button is then
            // left on.
            playSolitaireButton.gameObject.SetActive(false);
            playMatch3Button.gameObject.SetActive(false);
            forcedPlayMatch3Button.gameObject.SetActive(true);
        }

        #region Level type cinematics
        // With the default shopBuildingIndex of 1, index 0 ends with all four buttons hidden here,
        // including the forced one just enabled. Index 1 keeps the forced button.
        PlayCinematicEvents();
        #endregion
    }

    /// <summary>
    /// Reads the saved quality choice and switches the Beautify and Antialiasing components on the
    /// camera object found by name. The method is public.
    /// </summary>
    public void ChangeGameQuality()
    {
        // The key is the default prefix joined with the option name. A missing pref reads as 1, so
        // the effects start on.
        bool enableCameraEffects = PlayerPrefs.GetInt(Defines.GetPrefabDefaultKey() + sellario_PrefsDefines.highQualityOption, 1) != 0;

        // GameObject.Find returns only active objects. A missing camera stops the method before
        // either effect is touched.
        var cameraGameActive = GameObject.Find("RTS_Camera_Game");
        if (cameraGameActive == null)
        {
            Debug.LogError("Can't get the RTS Camera game object. Make sure you added one in the scene!");
            return;
        }

        // A missing Beautify component only logs, and antialiasing is still set.
        Beautify beautify = cameraGameActive.GetComponent<Beautify>();
        if (beautify == null)
        {
            Debug.LogError("Can't get the beautify script. Make sure you added one in the scene!");
        }
        else
        {
            beautify.enabled = enableCameraEffects;
        }
        
        Antialiasing antialiasing = cameraGameActive.GetComponent<Antialiasing>();
        if (antialiasing == null)
        {
            Debug.LogError("Can't get the antialiasing script. Make sure you added one in the scene!");
            return;
        }
        antialiasing.enabled = enableCameraEffects;
    }

    /// <summary>
    /// Slides the four build buttons up from y -465 to -284 in anchored space. Each move takes 0.25
    /// seconds, and the delays rise by 0.1 from 0.5, so the buttons arrive one after another
    /// between 0.75 and 1.05 seconds. uiBuildButtons needs at least four entries.
    /// </summary>
    private void StartUIAnimations()
    {
        Vector3 startPositionBottom_1 = new Vector3(-254, -465, 0);
        Vector3 endPositionBottom_1 = new Vector3(-254, -284, 0);

        Move movePanelBottomStep = new Move(uiBuildButtons[0], startPositionBottom_1, endPositionBottom_1, 0.5f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        
        movePanelBottomStep.Start();

        Vector3 startPositionBottom_2 = new Vector3(-85, -465, 0);
        Vector3 endPositionBottom_2 = new Vector3(-85, -284, 0);
        Move movePanelBottomStep2 = new Move(uiBuildButtons[1], startPositionBottom_2, endPositionBottom_2, 0.6f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep2.Start();

        Vector3 startPositionBottom_3 = new Vector3(85, -465, 0);
        Vector3 endPositionBottom_3 = new Vector3(85, -284, 0);
        Move movePanelBottomStep3 = new Move(uiBuildButtons[2], startPositionBottom_3, endPositionBottom_3, 0.7f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep3.Start();

        Vector3 startPositionBottom_4 = new Vector3(254, -465, 0);
        Vector3 endPositionBottom_4 = new Vector3(254, -284, 0);
        Move movePanelBottomStep4 = new Move(uiBuildButtons[3], startPositionBottom_4, endPositionBottom_4, 0.8f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);        
        movePanelBottomStep4.Start();
    }

    private void Update()
    {
        
    }

    #region Player house buildings
    /// <summary>
    /// The thresholds are checked on their own and add up, so a population of 100 builds sites 0,
    /// 6, 7 and 1 and leaves the others as ruins. Site 8 has no ruin to hide and is shown from 105.
    /// Ruin index 3 is not touched here, and nothing here turns a built house off again.
    /// </summary>
    private void CheckPopulation()
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();
        
        if (sceneMgr.gamePopulation >= 18)
        {
            ruinHouse[0].SetActive(false);
            buildingHouse[0].SetActive(true);
        }
        if (sceneMgr.gamePopulation >= 32)
        {
            ruinHouse[6].SetActive(false);
            buildingHouse[6].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 51)
        {
            ruinHouse[7].SetActive(false);
            buildingHouse[7].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 74)
        {
            ruinHouse[1].SetActive(false);
            buildingHouse[1].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 105)
        {
            buildingHouse[8].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 152)
        {
            ruinHouse[2].SetActive(false);
            buildingHouse[2].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 205)
        {
            ruinHouse[4].SetActive(false);
            buildingHouse[4].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 230)
        {
            ruinHouse[5].SetActive(false);
            buildingHouse[5].SetActive(true);
        }

        if (sceneMgr.gamePopulation >= 269)
        {
            buildingHouse[8].SetActive(true);
        }
    }

    /// <summary>
    /// Turns on townsfolk by thresholds on the last building index, and these add up: an index of 5
    /// activates human 2, 3, 5 and 9. The first block depends only on levelData[4, 9] being starred
    /// while levelData[5, 9] is not, and it adds three people and buildings 9 and 10.
    /// </summary>
    private void CheckBuildings()
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();

        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 9].bestStars != 0 && sceneMgr.levelData[5, 9].bestStars == 0)
        {
            human[14].SetActive(true);
            human[15].SetActive(true);
            human[16].SetActive(true);
            buildingHouse[9].SetActive(true);
            buildingHouse[10].SetActive(true);
        }

        // This needs an index of 4 or more. The number of horses then depends on population, not
        // on the index.
        if (sceneMgr.lastBuindingBuildIndex > 3)
        {
            SetupSaloonHorses(sceneMgr.gamePopulation);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 2)
        {
            human[2].SetActive(true);
            human[3].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 4)
        {
            human[5].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 5)
        {
            human[9].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 6)
        {
            human[10].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 7)
        {
            human[0].SetActive(true);
            human[1].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 8)
        {
            human[11].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 9)
        {
            human[8].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 10)
        {
            human[4].SetActive(true);
        }

        if (sceneMgr.lastBuindingBuildIndex >= 11)
        {
            human[7].SetActive(true);
        }
    }

    /// <summary>
    /// Activates up to four randomly chosen horses, one for each threshold passed. A population of
    /// 100 passes 20 and 70, so it gets two horses. The first test is strict, so a population of
    /// exactly 20 gets none, while the other tests include their bound.
    /// </summary>
    private void SetupSaloonHorses(int townPopulation)
    {
        if (townPopulation > 20)
        {
            // Each pick removes the chosen horse from the list, so no horse is chosen twice. The
            // count is not checked; calling this again on the same list, or with fewer than four
            // horses, can pick from an empty list.
            int x = UnityEngine.Random.Range(0, saloonHorses.Count);
            saloonHorses[x].gameObject.SetActive(true);
            saloonHorses.Remove(saloonHorses[x]);
        }
        if (townPopulation >= 70)
        {
            int x = UnityEngine.Random.Range(0, saloonHorses.Count);
            saloonHorses[x].gameObject.SetActive(true);
            saloonHorses.Remove(saloonHorses[x]);
        }
        if (townPopulation >= 120)
        {
            int x = UnityEngine.Random.Range(0, saloonHorses.Count);
            saloonHorses[x].gameObject.SetActive(true);
            saloonHorses.Remove(saloonHorses[x]);
        }
        if (townPopulation >= 170)
        {
            int x = UnityEngine.Random.Range(0, saloonHorses.Count);
            saloonHorses[x].gameObject.SetActive(true);
            saloonHorses.Remove(saloonHorses[x]);
        }
    }
    #endregion

    #region trainLogic
    /// <summary>
    /// The train runs only once levelData[0, 2] has at least a bronze medal; otherwise it is parked
    /// at the station. In both cases only its z position changes.
    /// </summary>
    public void RestartTrain()
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();
        // bestStars is compared with the medal enum by the enum's underlying value.
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 2].bestStars >= sellario_SceneManagerLevelData.medal_enum.bronze_medal)
        {
            trainIsTrainMoving = true;
            train.transform.position = new Vector3(train.transform.position.x, train.transform.position.y, trainStartPosition.transform.position.z);
        }
        else
        {
            Debug.Log("spawne trenu dar nu l mut");
            trainIsTrainMoving = false;
            train.transform.position = new Vector3(train.transform.position.x, train.transform.position.y, trainStationPosition.transform.position.z);
        }

        // The train object must carry a MoveTrain component. The flag is passed to it from both
        // branches.
        train.GetComponent<MoveTrain>().setupTrainMovement(trainIsTrainMoving);
    }   
    #endregion

    /// <summary>
    /// N0 formats with group separators and no decimals in the current culture, so 12345 becomes
    /// 12,345 under en-US. Each update flag is cleared only when its particle starts, so with
    /// particles or animation off the flags stay set for a later call.
    /// </summary>
    public void UpdateGUIText(bool dispalyAnim = true)
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();

        goldText.text = String.Format("{0:N0}", sceneMgr.gameMoney);
        scoreText.text = String.Format("{0:N0}", sceneMgr.gameScore);
        populationText.text = sceneMgr.gamePopulation.ToString();

        if (enableParticles && dispalyAnim && sceneMgr.gameScoreWasUpdated)
        {
            // The flag is cleared before the flight starts, so a repeat call does not launch a
            // second flight for the same change.
            sceneMgr.gameScoreWasUpdated = false;            
            StartCoroutine(MoveFromTo(score_particle.transform, startPos, score_end_pos, particleSpeed));
        }

        if (enableParticles && dispalyAnim && sceneMgr.gamePopulationWasUpdated)
        {
            sceneMgr.gamePopulationWasUpdated = false;
            StartCoroutine(MoveFromTo(population_particle.transform, startPos, population_end_pos, particleSpeed));
        }

        if (enableParticles && dispalyAnim && sceneMgr.gameMoneyWasUpdated)
        {
            sceneMgr.gameMoneyWasUpdated = false;
            StartCoroutine(MoveFromTo(gold_particle.transform, startPos, gold_end_pos, particleSpeed));
        }
    }

    /// <summary>
    /// Waits 2 seconds, shows the particle at fromVect, moves it in a straight line to toVect and
    /// then hides it. The step is fixed from the deltaTime of the first moving frame. For the score
    /// particle the distance is 8.5, so with speed 0.5 and a deltaTime of 0.02 the step is about
    /// 0.00118 and the flight takes about 850 frames.
    /// </summary>
    private IEnumerator MoveFromTo(Transform objectToMove, Vector3 fromVect, Vector3 toVect, float speed)
    {
        yield return new WaitForSeconds(2f);

        objectToMove.position = fromVect;
        objectToMove.gameObject.SetActive(true);

        float step = (speed / (fromVect - toVect).magnitude) * Time.deltaTime;
        float time = 0;

        // Lerp clamps t to 1, so the overshoot on the last step lands exactly on toVect. The
        // assignment after the loop sets the same point before hiding the particle.
        while (time <= 1)
        {
            time += step;
            objectToMove.position = Vector3.Lerp(fromVect, toVect, time);
            yield return null;
        }

        objectToMove.position = toVect;
        objectToMove.gameObject.SetActive(false);
    }

    /// <summary>
    /// Chooses story dialogs from progress. Level index -1 shows Dialog1, and index 0 with nothing
    /// built and no positive best score on levelData[0, 0] shows Dialog5. Each later check fires
    /// when one entry is starred and the next is not, stepping from [9, n] to [0, n+1], so the
    /// first index runs 0 to 9 within each second index.
    /// </summary>
    private void ShowDialogEvents()
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();

        if (sceneMgr.currentLevelIndex == -1 || sceneMgr.currentLevelIndex == 0)
        {
            if (sceneMgr.currentLevelIndex == -1)
            {
                DisplayDialog("Dialog1");
            }
            else if (sceneMgr.lastBuindingBuildIndex < 1)
            {
                // A null levelData counts as no score here, so Dialog5 shows. Every later check is
                // skipped when levelData is null.
                if (sceneMgr.levelData == null || sceneMgr.levelData[0, 0].bestScore <= 0)
                {
                    DisplayDialog("Dialog5");
                }
            }
        }

        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 0].bestStars != 0 && sceneMgr.levelData[5, 0].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog01-030"))
        {
            // Each dialog first pans the camera at speed 80 to a fixed point. Several neighbouring
            // checks reuse the same point.
            Vector3 cameraGoTo = new Vector3(204f, 30f, 270f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog01-030");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 0].bestStars != 0 && sceneMgr.levelData[0, 1].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog01-100"))
        {
            Vector3 cameraGoTo = new Vector3(204f, 30f, 270f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog01-100");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 1].bestStars != 0 && sceneMgr.levelData[1, 1].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog02-010"))
        {
            Vector3 cameraGoTo = new Vector3(175.5f, 30f, 309.6f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog02-010");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[2, 1].bestStars != 0 && sceneMgr.levelData[3, 1].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog02-050"))
        {
            Vector3 cameraGoTo = new Vector3(177f, 30f, 308f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog02-050");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 1].bestStars != 0 && sceneMgr.levelData[0, 2].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog02-150"))
        {
            Vector3 cameraGoTo = new Vector3(177f, 30f, 308f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog02-150");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 2].bestStars != 0 && sceneMgr.levelData[1, 2].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog03-010"))
        {
            Vector3 cameraGoTo = new Vector3(203f, 30f, 299f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog03-010");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 2].bestStars != 0 && sceneMgr.levelData[5, 2].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog03-300"))
        {
            Vector3 cameraGoTo = new Vector3(203f, 30f, 299f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog03-300");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 2].bestStars != 0 && sceneMgr.levelData[0, 3].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog03-400"))
        {
            Vector3 cameraGoTo = new Vector3(203f, 30f, 299f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog03-400");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[5, 3].bestStars != 0 && sceneMgr.levelData[6, 3].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog04-200"))
        {
            Vector3 cameraGoTo = new Vector3(139f, 30f, 314f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog04-200");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 3].bestStars != 0 && sceneMgr.levelData[0, 4].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog04-300"))
        {
            Vector3 cameraGoTo = new Vector3(139f, 30f, 314f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog04-300");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[2, 4].bestStars != 0 && sceneMgr.levelData[3, 4].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog05-100"))
        {
            Vector3 cameraGoTo = new Vector3(205f, 30f, 317f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog05-100");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[5, 4].bestStars != 0 && sceneMgr.levelData[6, 4].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog05-300"))
        {
            Vector3 cameraGoTo = new Vector3(205f, 30f, 317f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog05-300");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 4].bestStars != 0 && sceneMgr.levelData[0, 5].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog05-400"))
        {
            Vector3 cameraGoTo = new Vector3(205f, 30f, 317f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog05-400");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 5].bestStars != 0 && sceneMgr.levelData[1, 5].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog06-100"))
        {
            Vector3 cameraGoTo = new Vector3(200f, 30f, 259f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog06-100");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 5].bestStars != 0 && sceneMgr.levelData[5, 5].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog06-200"))
        {
            Vector3 cameraGoTo = new Vector3(200f, 30f, 259f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog06-200");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 5].bestStars != 0 && sceneMgr.levelData[0, 6].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog06-300"))
        {
            Vector3 cameraGoTo = new Vector3(200f, 30f, 259f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog06-300");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[3, 6].bestStars != 0 && sceneMgr.levelData[4, 6].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog07-200"))
        {
            Vector3 cameraGoTo = new Vector3(202f, 30f, 241f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog07-200");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[5, 6].bestStars != 0 && sceneMgr.levelData[6, 6].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog07-300"))
        {
            Vector3 cameraGoTo = new Vector3(202f, 30f, 241f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog07-300");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 6].bestStars != 0 && sceneMgr.levelData[0, 7].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog07-400"))
        {
            Vector3 cameraGoTo = new Vector3(202f, 30f, 241f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog07-400");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 7].bestStars != 0 && sceneMgr.levelData[1, 7].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog08-100"))
        {
            Vector3 cameraGoTo = new Vector3(258f, 30f, 316f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog08-100");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[3, 7].bestStars != 0 && sceneMgr.levelData[4, 7].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog08-200"))
        {
            Vector3 cameraGoTo = new Vector3(258f, 30f, 316f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog08-200");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 7].bestStars != 0 && sceneMgr.levelData[0, 8].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog08-400"))
        {
            Vector3 cameraGoTo = new Vector3(258f, 30f, 316f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog08-400");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 8].bestStars != 0 && sceneMgr.levelData[5, 8].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog09-200"))
        {
            Vector3 cameraGoTo = new Vector3(144f, 30f, 263f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog09-200");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 8].bestStars != 0 && sceneMgr.levelData[0, 9].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog09-400"))
        {
            Vector3 cameraGoTo = new Vector3(144f, 30f, 263f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog09-400");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[1, 9].bestStars != 0 && sceneMgr.levelData[2, 9].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog10-100"))
        {
            Vector3 cameraGoTo = new Vector3(240f, 30f, 211f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog10-100");
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[4, 9].bestStars != 0 && sceneMgr.levelData[5, 9].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog10-200"))
        {
            Vector3 cameraGoTo = new Vector3(240f, 30f, 211f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog10-200");
        }
        // This last check has no following entry to compare against, so it fires as soon as
        // levelData[9, 9] is starred.
        if (sceneMgr.levelData != null && sceneMgr.levelData[9, 9].bestStars != 0 && !sceneMgr.executedStuff.ContainsKey("Dialog10-400"))
        {
            Vector3 cameraGoTo = new Vector3(240f, 30f, 211f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog10-400");
        }
    }

    /// <summary>
    /// Runs longer scripted scenes. Each one shows the bars, hides the HUD, pans the camera and may
    /// turn on props before its dialog. Where a coroutine delays the dialog, the key is recorded
    /// only when DisplayDialog runs, so leaving the scene before the delay ends lets the cinematic
    /// play again next time.
    /// </summary>
    private void PlayCinematicEvents()
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();

        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 0].bestStars != 0 && sceneMgr.levelData[1, 0].bestStars == 0)
        {
            // Below the shop index all four buttons are hidden, whether or not Cinematic1 has
            // already played.
            if (sceneMgr.lastBuindingBuildIndex < shopBuildingIndex)
            {                
                if (!sceneMgr.executedStuff.ContainsKey("Cinematic1"))
                {
                    DisplayBars();
                    HideElements();

                    Vector3 cameraGoTo = new Vector3(217f, 30f, 268f);
                    StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 40f));

                    DisplayDialog("Cinematic1");
                }
                
                //We hide these buttons                
                playSolitaireButton.gameObject.SetActive(false);
                playMatch3Button.gameObject.SetActive(false);
                forcedPlayMatch3Button.gameObject.SetActive(false);
                shopButton.gameObject.SetActive(false);
            }
            else if (sceneMgr.nextAdditionalLevelIndex != sceneMgr.currentLevelIndex && sceneMgr.executedStuff.ContainsKey(Defines.PlayedFirstMatch3Key))
            {
                // This branch runs once the shop index is reached, the first match-3 is recorded
                // and nextAdditionalLevelIndex differs from currentLevelIndex. DisplayDialog
                // ignores Cinematic4 after its first showing, but these button changes apply on
                // every visit.
                shopButton.gameObject.SetActive(true);
                playSolitaireButton.gameObject.SetActive(true);
                playMatch3Button.gameObject.SetActive(false);

                DisplayDialog("Cinematic4");
            }
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[6, 0].bestStars != 0 && sceneMgr.levelData[7, 0].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog01-060"))
        {
            DisplayBars();
            HideElements();

            // Forces house site 0 to its built state for this scene, even when the population is
            // below the 18 that CheckPopulation needs.
            ruinHouse[0].SetActive(false);
            buildingHouse[0].SetActive(true);
            Vector3 cameraGoTo = new Vector3(180f, 30f, 267f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            DisplayDialog("Dialog01-060");
        }        
        if (sceneMgr.levelData != null && sceneMgr.levelData[1, 3].bestStars != 0 && sceneMgr.levelData[2, 3].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Cinematic5"))
        {
            DisplayBars();
            HideElements();

            // Both coroutines start together. The explosion sound plays at once, the camera and
            // smoke follow after 2 seconds, and the dialog opens after 5.
            StartCoroutine(GoldMine());
            StartCoroutine(DisplayGoldMineDialog());            
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[1, 8].bestStars != 0 && sceneMgr.levelData[2, 8].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog09-100"))
        {
            DisplayBars();
            HideElements();

            Vector3 cameraGoTo = new Vector3(152.6f, 30f, 264.4f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            cinematicFarmWolf.SetActive(true);
            cinematicFarmSheep1.SetActive(true);
            cinematicFarmSheep2.SetActive(true);
            cinematicFarmSheep3.SetActive(true);
            // The same demolish clip is played again by the stagecoach scene below.
            SoundManager.PlaySound(cinematicFarmSfxDemolish.clip, Defines.GetSoundVolume());

            StartCoroutine(DisplayFarmDialog());
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[0, 6].bestStars != 0 && sceneMgr.levelData[1, 6].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog07-100"))
        {
            DisplayBars();
            HideElements();

            Vector3 cameraGoTo = new Vector3(201f, 30f, 245f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            cinematicStagecoachHorse.SetActive(true);
            SoundManager.PlaySound(cinematicFarmSfxDemolish.clip, Defines.GetSoundVolume());

            StartCoroutine(DisplayStageCoachDialog());
        }
        if (sceneMgr.levelData != null && sceneMgr.levelData[6, 9].bestStars != 0 && sceneMgr.levelData[7, 9].bestStars == 0 && !sceneMgr.executedStuff.ContainsKey("Dialog10-300"))
        {
            DisplayBars();
            HideElements();

            cinematicBanditsCart.SetActive(true);
            cinematicBanditsCamp.SetActive(true);
            cinematicBandits1.SetActive(true);
            cinematicBandits2.SetActive(true);
            cinematicBandits3.SetActive(true);

            Vector3 cameraGoTo = new Vector3(191.7f, 30f, 213f);
            StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));

            StartCoroutine(DisplayBanditsCartDialog());
        }
    }

    /// <summary>
    /// The camera pan starts after the wait, from wherever the camera is at that moment.
    /// </summary>
    private IEnumerator GoldMine()
    {
        SoundManager.PlaySound(cinematicMineExplosion.clip, Defines.GetSoundVolume());

        yield return new WaitForSeconds(2f);

        Vector3 cameraGoTo = new Vector3(145f, 30f, 308f);
        StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, 80f));
        cinematicMineSmoke1.SetActive(true);
    }

    /// <summary>
    /// This method and the three below each wait 5 seconds and then open one dialog. Until
    /// DisplayDialog records that key, the cinematic's condition still holds.
    /// </summary>
    private IEnumerator DisplayGoldMineDialog()
    {
        yield return new WaitForSeconds(5f);

        DisplayDialog("Cinematic5");
    }

    private IEnumerator DisplayFarmDialog()
    {
        yield return new WaitForSeconds(5f);

        DisplayDialog("Dialog09-100");
    }

    private IEnumerator DisplayStageCoachDialog()
    {
        yield return new WaitForSeconds(5f);

        DisplayDialog("Dialog07-100");
    }

    private IEnumerator DisplayBanditsCartDialog()
    {
        yield return new WaitForSeconds(5f);

        DisplayDialog("Dialog10-300");
    }

    /// <summary>
    /// Records the key and saves the profile before anything is shown, so the dialog counts as seen
    /// even if the scene is left while it is open. A key that is already recorded returns at once
    /// and changes nothing.
    /// </summary>
    public void DisplayDialog(string nextKey)
    {
        var sceneMgr = sellario_Singleton<sellario_SceneManager>.GetInstance();
        if (sceneMgr.executedStuff.ContainsKey(nextKey))
        {
            return;
        }

        sceneMgr.executedStuff.Add(nextKey, 1);
        sceneMgr.SaveProfile();

        //We block the ui buttons
        uiManager.isBlocked = true;
        
        // The dialog object is looked up by name on each call, and GameObject.Find returns only
        // active objects.
        var dialog = GameObject.Find(sellario_GODefines.quickDialogName);
        if (dialog == null)
        {
            Debug.LogError("Can't get the dialog game object. Make sure you added one in the scene!");
        }        
        sellario_QuickDialog sellario_dialog = dialog.GetComponent<sellario_QuickDialog>();
        if (sellario_dialog == null)
        {
            Debug.LogError("Can't get the dialog script. Make sure you added one in the scene!");
        }        

        // Callers that already showed the bars start the same bar move again here.
        DisplayBars();        
        
        // With a z of 1, ScreenToWorldPoint gives the point one unit in front of the main camera
        // at the screen centre. If gameCamera is the main camera, this is a one-unit move: at
        // cameraSpeed 40 and 60 frames per second the step is about 0.67, so it arrives in two
        // frames.
        Vector3 cameraGoTo = new Vector3(Screen.width / 2f, Screen.height / 2f, 1);
        cameraGoTo = Camera.main.ScreenToWorldPoint(cameraGoTo);
        StartCoroutine(MoveFromTo_Camera(gameCamera.transform, gameCamera.transform.position, cameraGoTo, cameraSpeed));

        HideElements();

        // HideElements runs before the text shows. FinishDialog reverses the bars, the hidden
        // elements and the input block.
        sellario_dialog.DisplayText(nextKey);
    }

    //Called by quickDialog
    public void FinishDialog()
    {
        // UnblockAfter1Second is started through this component's StartCoroutine, so it runs only
        // while this behaviour stays active.
        HideBars();
        ShowElements();
        StartCoroutine(uiManager.UnblockAfter1Second());

        // Replays the same staggered slide-in as StartUIAnimations each time a dialog closes.
        Vector3 startPositionBottom_1 = new Vector3(-254, -465, 0);
        Vector3 endPositionBottom_1 = new Vector3(-254, -284, 0);

        Move movePanelBottomStep = new Move(uiBuildButtons[0], startPositionBottom_1, endPositionBottom_1, 0.5f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);

        movePanelBottomStep.Start();

        Vector3 startPositionBottom_2 = new Vector3(-85, -465, 0);
        Vector3 endPositionBottom_2 = new Vector3(-85, -284, 0);
        Move movePanelBottomStep2 = new Move(uiBuildButtons[1], startPositionBottom_2, endPositionBottom_2, 0.6f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep2.Start();

        Vector3 startPositionBottom_3 = new Vector3(85, -465, 0);
        Vector3 endPositionBottom_3 = new Vector3(85, -284, 0);
        Move movePanelBottomStep3 = new Move(uiBuildButtons[2], startPositionBottom_3, endPositionBottom_3, 0.7f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep3.Start();

        Vector3 startPositionBottom_4 = new Vector3(254, -465, 0);
        Vector3 endPositionBottom_4 = new Vector3(254, -284, 0);
        Move movePanelBottomStep4 = new Move(uiBuildButtons[3], startPositionBottom_4, endPositionBottom_4, 0.8f, 0.25f, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep4.Start();
    }

    /// <summary>
    /// Activates both bars and moves them toward each other with no delay over
    /// barDisplayMoveDuration. With barYHeight 50, the top bar goes from y 50 to -50 and the bottom
    /// bar from -50 to 50 in anchored space.
    /// </summary>
    private void DisplayBars()
    {
        //We do animation in order to display the top bars
        Vector3 startPositionTop = new Vector3(0, barYHeight, 0);
        Vector3 endPositionTop = new Vector3(0, -barYHeight, 0);

        topBar.SetActive(true);
        Move movePanelBottomStepTop = new Move(topBar, startPositionTop, endPositionTop, 0f, barDisplayMoveDuration, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStepTop.Start();

        Vector3 startPositionButtom = new Vector3(0, -barYHeight, 0);
        Vector3 endPositionBottom = new Vector3(0, barYHeight, 0);

        bottomBar.SetActive(true);
        Move movePanelBottomStep = new Move(bottomBar, startPositionButtom, endPositionBottom, 0f, barDisplayMoveDuration, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep.Start();
    }

    /// <summary>
    /// Plays the reverse moves but leaves both bars active. DisplayBars activates them again in any
    /// case.
    /// </summary>
    private void HideBars()
    {
        //We do animation in order to hide the bars
        Vector3 endPositionTop = new Vector3(0, -barYHeight, 0);
        Vector3 startPositionTop = new Vector3(0, barYHeight, 0);

        Move movePanelBottomStepTop = new Move(topBar, endPositionTop, startPositionTop, 0f, barDisplayMoveDuration, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStepTop.Start();

        Vector3 startPositionButtom = new Vector3(0, barYHeight, 0);
        Vector3 endPositionBottom = new Vector3(0, -barYHeight, 0);

        Move movePanelBottomStep = new Move(bottomBar, startPositionButtom, endPositionBottom, 0f, barDisplayMoveDuration, TransitionSteps.TransitionStep.TransitionModeType.Specified, TransitionHelper.TweenType.linear, null, TransitionSteps.TransitionStep.CoordinateSpaceType.AnchoredPosition);
        movePanelBottomStep.Start();
    }

    private void ShowElements()
    {
        bottomElements.SetActive(true);
        topElements.SetActive(true);
    }

    private void HideElements()
    {
        bottomElements.SetActive(false);
        topElements.SetActive(false);
    }

    /// <summary>
    /// Unlike MoveFromTo, there is no initial wait and the object stays active. A pan of 100 units
    /// at speed 80 with a deltaTime of 1/60 has a step of about 0.0133, so it takes about 75
    /// frames. When start and end coincide the division gives infinity, so with a positive
    /// deltaTime the loop ends after one frame at toVect.
    /// </summary>
    private IEnumerator MoveFromTo_Camera(Transform objectToMove, Vector3 fromVect, Vector3 toVect, float speed)
    {
        objectToMove.position = fromVect;

        float step = (speed / (fromVect - toVect).magnitude) * Time.deltaTime;
        float time = 0;

        while (time <= 1)
        {
            time += step;
            objectToMove.position = Vector3.Lerp(fromVect, toVect, time);
            yield return null;
        }

        objectToMove.position = toVect;
    }
}
