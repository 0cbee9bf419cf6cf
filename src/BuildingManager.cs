/*
 * Runs a town-building sequence where buildings are built one at a time in array order.
 * BuildingManager keeps iCurrentBuildingIndex, the next building to build, which Start restores
 * from the scene manager's saved progress; InfoPanel fills a pop-up for one of the four display
 * slots. A tap calls BuildingButtonAction, whose coroutine glides the camera to the building,
 * swaps the ruin for the finished model, marks it built and saves money and progress. Update sees
 * the built flag, advances the index, runs the per-building dialog and button changes in
 * BuildingEndActions, and rebuilds the slots through BuildButtons.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using IxneLor;
using System;
using EazyTools.SoundManager;

/// <summary>
/// Pop-up that describes one building slot; being Serializable lets BuildingManager's inspector
/// field hold its UI references.
/// </summary>
[Serializable]
internal class InfoPanel
{
	public UnityEngine.UI.Button button;
	public UnityEngine.UI.Text description;
	public UnityEngine.UI.Text price;
    public UnityEngine.UI.Text title;
    /// <summary>
    /// Shared by two messages: not enough gold for slot 0, or not ready yet for the preview slots.
    /// </summary>
    public UnityEngine.UI.Text noGoldTitle;
    public UnityEngine.UI.Text noPopulationTitle;
    public UnityEngine.UI.Text populationTitle;
    public UnityEngine.UI.Image image;

    private bool isInfoPanelShown = false;

    public void hideDescription()
    {
        this.button.gameObject.SetActive(false);
        this.isInfoPanelShown = false;
    }

    /// <summary>
    /// Fills the panel from buildingButtons[iCurrentBuildingIndex + buttonIndex], where buttonIndex
    /// is the display slot, and moves the panel horizontally to xTransform while keeping its y and
    /// z.
    /// </summary>
    public void showInfoDescription(int buttonIndex, BuildingButtonInfo[] buildingButtons, int iCurrentBuildingIndex, float xTransform)
    {
        // A second call while the panel is up does nothing until hideDescription clears the flag.
        if (this.isInfoPanelShown == true)
        {
            return;
        }
        this.isInfoPanelShown = true;
        this.button.gameObject.SetActive(true);

        if (iCurrentBuildingIndex < buildingButtons.Length)
        {
            this.button.transform.position = new Vector3(xTransform, this.button.transform.position.y, this.button.transform.position.z);
            this.title.text = sellario_QuickLocalization.GetText(buildingButtons[iCurrentBuildingIndex + buttonIndex].butTitle);
            this.description.text = sellario_QuickLocalization.GetText(buildingButtons[iCurrentBuildingIndex + buttonIndex].butDescription);
            this.price.text = buildingButtons[iCurrentBuildingIndex + buttonIndex].butPrice.ToString();
            this.populationTitle.text = buildingButtons[iCurrentBuildingIndex + buttonIndex].requiredPopulation.ToString();
            this.image.sprite = buildingButtons[iCurrentBuildingIndex + buttonIndex].butImage;

            //Checking to see if current player has the amount of money and extra population to build this building
            sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
            // Only slot 0 holds the building that can be built now, so only it is checked against
            // gold. Example: gameMoney 50 and butPrice 80 show the no-money text and the gray
            // sprite.
            if (buttonIndex == 0 && sceneManager.gameMoney < buildingButtons[iCurrentBuildingIndex].butPrice)
            {
                this.noGoldTitle.text = sellario_QuickLocalization.GetText("BuildingNoMoney");
                this.noGoldTitle.gameObject.SetActive(true);
                this.image.sprite = buildingButtons[iCurrentBuildingIndex + buttonIndex].butImageGray;
            }
            else
            {
                this.noGoldTitle.gameObject.SetActive(false);
            }
            
            // Preview slots always show the not-ready text and the gray sprite, overwriting
            // whatever the gold check set.
            if (buttonIndex > 0)
            {
                this.noGoldTitle.text = sellario_QuickLocalization.GetText("BuildingNotReady");
                this.noGoldTitle.gameObject.SetActive(true);
                this.image.sprite = buildingButtons[iCurrentBuildingIndex + buttonIndex].butImageGray;
            }

            // Same shape as the gold check; nothing puts the colored sprite back, so either
            // shortfall leaves the sprite gray.
            if (buttonIndex == 0 && sceneManager.gamePopulation < buildingButtons[iCurrentBuildingIndex].requiredPopulation)
            {
                this.noPopulationTitle.text = sellario_QuickLocalization.GetText("BuildingNoPopulation");
                this.noPopulationTitle.gameObject.SetActive(true);
                this.image.sprite = buildingButtons[iCurrentBuildingIndex + buttonIndex].butImageGray;
            }
            else
            {
                this.noPopulationTitle.gameObject.SetActive(false);
            }

            // Preview slots also show the no-population text whatever the actual population is.
            if (buttonIndex > 0)
            {
                this.noPopulationTitle.text = sellario_QuickLocalization.GetText("BuildingNoPopulation");
                this.noPopulationTitle.gameObject.SetActive(true);
                this.image.sprite = buildingButtons[iCurrentBuildingIndex + buttonIndex].butImageGray;
            }

        }

    }

}

public class BuildingManager : MonoBehaviour
{
	/// <summary>
	/// Number of display slots: slot 0 is the building to build next, slots 1 to 3 preview the ones
	/// after it.
	/// </summary>
	private const int buildingButtonsSize = 4;
	public BuildingButtonInfo[] buildingButtons;

    [SerializeField]
    private BuildingButton[] displayButtons = new BuildingButton[buildingButtonsSize];
    [SerializeField]
    private InfoPanel infoPanel;
    [SerializeField]
	private Camera gameCamera;
    [SerializeField]
	private TownManager townMrg;
    /// <summary>
    /// BuildingEndActions compares each of these index fields with the index after it has been
    /// advanced, so a value of 1 fires when the building at array position 0 finishes.
    /// </summary>
    [SerializeField]
    [Tooltip("Infor for the first building to use for an action after it is build.")]
	private int generalStoreIndex = 1;
	[Tooltip("Infor for the second building to use for an action after it is build.")]
	[SerializeField]
	private int shopCartIndex = 2;
    [SerializeField]
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    private int TrainStationIndex = 3;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int SaloonIndex = 4;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int GoldMineIndex = 5;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int CemeteryIndex = 6;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int BarberShopIndex = 7;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int StagecoachIndex = 8;
    [SerializeField]
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    private int WoodcutterIndex = 9;
    [SerializeField]
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    private int FarmIndex = 10;
    [Tooltip("Infor for the second building to use for an action after it is build.")]
    [SerializeField]
    private int HotelIndex = 11;
    
    /// <summary>
    /// Array position of the next building to build; equals buildingButtons.Length once every
    /// building is finished.
    /// </summary>
    private int iCurrentBuildingIndex = 0;
    // Set while a build runs, from the tap until Update moves on to the next building.
    private bool isBuilding = false;

	/// <summary>
	/// Editor check that snaps displayButtons back to four entries so the slot layout keeps its
	/// size.
	/// </summary>
	private void OnValidate()
	{
		if(displayButtons.Length != buildingButtonsSize)
		{
			Debug.LogWarning("Don't change the building buttons array size!");
			Array.Resize(ref displayButtons, buildingButtonsSize);
		}
	}

	// Use this for initialization
	private void Start () 
	{
        this.infoPanel.hideDescription();

        for (int i = 0; i < this.displayButtons.Length; i++)
        {
            this.displayButtons[i].button.enabled = true;
		}

		sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
		// lastBuindingBuildIndex is saved by MoveFromTo as the index after the last finished
		// building.
		this.iCurrentBuildingIndex = sceneManager.lastBuindingBuildIndex;

        // Marks the buildings before index - 1 as built; BuildButtons shows the one at index - 1
        // for any index above 0. Example: a saved value of 3 marks 0 and 1 here, and BuildButtons
        // shows 2.
        for (int i = 0; i < this.iCurrentBuildingIndex - 1; i++)
		{
            this.buildingButtons[i].isBuild = true;
            this.buildingButtons[i].ruinedBuildingGO.SetActive(false);
            this.buildingButtons[i].buildingGO.SetActive(true);
        }

        // When everything was built, BuildButtons returns before showing index - 1, so the last
        // building is switched on here.
        if(this.iCurrentBuildingIndex == this.buildingButtons.Length)
        {
            this.buildingButtons[this.buildingButtons.Length - 1].isBuild = true;
            this.buildingButtons[this.buildingButtons.Length - 1].ruinedBuildingGO.SetActive(false);
            this.buildingButtons[this.buildingButtons.Length - 1].buildingGO.SetActive(true);
        }

		this.BuildButtons();

		this.townMrg.UpdateGUIText(false);
	}
	
	public void BuildButtons()
	{
		// All buildings done: every slot is hidden; Start and Update switch on the last model
		// themselves.
		if(this.iCurrentBuildingIndex >= this.buildingButtons.Length)
		{
			for(int i =0; i < this.displayButtons.Length; i++)
			{
				this.displayButtons[i].button.gameObject.SetActive(false);
			}
			return;
		}

		// Shows the most recently finished building and hides its ruin.
		if(this.iCurrentBuildingIndex > 0)
		{
			this.buildingButtons[this.iCurrentBuildingIndex - 1].buildingGO.SetActive(true);
			this.buildingButtons[this.iCurrentBuildingIndex - 1].ruinedBuildingGO.SetActive(false);
		}

		this.infoPanel.hideDescription();

		this.displayButtons[0].title.text = sellario_QuickLocalization.GetText(buildingButtons[iCurrentBuildingIndex].butTitle);
		this.displayButtons[0].price.text = this.buildingButtons[this.iCurrentBuildingIndex].butPrice.ToString();

        sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
        // Slot 0 is colored and clickable only when gold and population both meet the building's
        // needs. Otherwise it is gray and disabled, and that is what keeps BuildingButtonAction
        // from starting a build the player cannot afford.
        if (sceneManager.gameMoney >= this.buildingButtons[iCurrentBuildingIndex].butPrice && sceneManager.gamePopulation >= this.buildingButtons[iCurrentBuildingIndex].requiredPopulation)
		{
			this.displayButtons[0].image.sprite = this.buildingButtons[this.iCurrentBuildingIndex].butImage;
			this.displayButtons[0].button.enabled = true;
		}
		else
		{
			this.displayButtons[0].image.sprite = this.buildingButtons[this.iCurrentBuildingIndex].butImageGray;
			this.displayButtons[0].button.enabled = false;
		}

		// Slots 1 to 3 preview the following buildings in gray. When the list runs out, the
		// current slot and every slot after it are hidden. Example: with 12 buildings and index
		// 10, slot 1 shows building 11 and slots 2 and 3 are hidden.
		for(int i = 1; i < this.displayButtons.Length; i++)
		{
			if(this.iCurrentBuildingIndex + i >= this.buildingButtons.Length)
			{
				for(int j = i; j < this.displayButtons.Length; j++)
				{
					this.displayButtons[j].button.gameObject.SetActive(false);
				}
				return;
			}
			this.displayButtons[i].title.text = sellario_QuickLocalization.GetText(this.buildingButtons[this.iCurrentBuildingIndex + i].butTitle);
			this.displayButtons[i].price.text = this.buildingButtons[this.iCurrentBuildingIndex + i].butPrice.ToString();
			this.displayButtons[i].image.sprite = this.buildingButtons[this.iCurrentBuildingIndex + i].butImageGray;
		}

	}

	public void HideDescription()
	{
		this.infoPanel.hideDescription();
	}

	public void showDescription(int buttonIndex)
	{
		// The slot's world x is passed so the panel appears over the tapped slot.
		var xPosTransform = this.displayButtons[buttonIndex].button.transform.position.x;

		this.infoPanel.showInfoDescription(buttonIndex, this.buildingButtons, this.iCurrentBuildingIndex, xPosTransform);
	}

	/// <summary>
	/// Polls for the isBuild flag MoveFromTo sets at the end of a build; after Start, this is the
	/// only place the index moves forward.
	/// </summary>
	private void Update () 
	{
		if(iCurrentBuildingIndex >= this.buildingButtons.Length)
			return;

		if (this.buildingButtons[iCurrentBuildingIndex].isBuild)	
		{
			this.iCurrentBuildingIndex++;
			this.isBuilding = false;
            // Last building done: show it, hide slot 0 and the panel, and skip BuildButtons, which
            // would only hide every slot.
            if (iCurrentBuildingIndex >= this.buildingButtons.Length)
            {
                this.buildingButtons[iCurrentBuildingIndex-1].buildingGO.SetActive(true);
                this.buildingButtons[iCurrentBuildingIndex-1].ruinedBuildingGO.SetActive(false);
                this.displayButtons[0].button.gameObject.SetActive(false);
				this.infoPanel.hideDescription();
				BuildingEndActions();
                this.townMrg.UpdateGUIText(false);
                return;
            }
            else
            {
                BuildingEndActions();
                this.BuildButtons();
                this.townMrg.UpdateGUIText(false);
            }
		}
	}

	/// <summary>
	/// Runs with the already advanced index, so each index field matches the count of finished
	/// buildings. Example with the default values: finishing the building at position 1 makes the
	/// index 2, which matches shopCartIndex. That plays Cinematic3, hides the solitaire and normal
	/// match-3 buttons and shows the forced match-3 button.
	/// </summary>
	private void BuildingEndActions()
	{
		if(this.iCurrentBuildingIndex == shopCartIndex)
		{
			this.townMrg.DisplayDialog("Cinematic3");
			this.townMrg.playSolitaireButton.gameObject.SetActive(false);
			this.townMrg.playMatch3Button.gameObject.SetActive(false);
			this.townMrg.forcedPlayMatch3Button.gameObject.SetActive(true);
		}

		if(this.iCurrentBuildingIndex == generalStoreIndex)
		{
			this.townMrg.playSolitaireButton.gameObject.SetActive(true);
			this.townMrg.DisplayDialog("Dialog01-001");
		}
        if (this.iCurrentBuildingIndex == TrainStationIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog02-001");
        }
        if (this.iCurrentBuildingIndex == SaloonIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog03-001");
        }
        if (this.iCurrentBuildingIndex == GoldMineIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog04-001");
        }
        if (this.iCurrentBuildingIndex == CemeteryIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog05-001");
        }
        if (this.iCurrentBuildingIndex == BarberShopIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog06-001");
        }
        if (this.iCurrentBuildingIndex == StagecoachIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog07-001");
        }
        if (this.iCurrentBuildingIndex == WoodcutterIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog08-001");
        }
        if (this.iCurrentBuildingIndex == FarmIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog09-001");
        }
        if (this.iCurrentBuildingIndex == HotelIndex)
        {
            this.townMrg.playSolitaireButton.gameObject.SetActive(true);
            this.townMrg.DisplayDialog("Dialog10-001");
        }

        // Grants ACH16 once the index reaches the end of the list, that is, right after the final
        // building.
        if (iCurrentBuildingIndex == this.buildingButtons.Length)
        {
            var buildAchievement = sellario_QuickAchievements.GetAchievementPrefabInScene();
            buildAchievement.SetAchievement("ACH16", 1f);
        }
	}

	/// <summary>
	/// Starts the camera glide and the build. It does not check gold or population itself; it
	/// relies on slot 0 being disabled in BuildButtons when either is short. A tap while a build
	/// runs is ignored.
	/// </summary>
	public void BuildingButtonAction()
	{
        if (this.iCurrentBuildingIndex < this.buildingButtons.Length && !this.isBuilding)
        {
            this.isBuilding = true;
            StartCoroutine(MoveFromTo(this.gameCamera.transform, this.gameCamera.transform.position, buildingButtons[this.iCurrentBuildingIndex].buildingCameraPosition, 40));
        }
    }

    /// <summary>
    /// Glides objectToMove from a to b in fixed steps, then completes the build; the cursor stays
    /// locked until the save is done.
    /// </summary>
    private IEnumerator MoveFromTo(Transform objectToMove, Vector3 a, Vector3 b, float speed)
    {
        Cursor.lockState = CursorLockMode.Locked;

        // t advances by speed divided by distance per fixed step. Example: speed 40, distance 20
        // and fixedDeltaTime 0.02 give step 0.04, about 26 steps or half a second. If the camera
        // is already at b, the step is infinite and the loop ends after one pass.
        float step = (speed / (a - b).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 1.0f)
        {
            t += step; // Goes from 0 to 1, incrementing by step each time
            objectToMove.position = Vector3.Lerp(a, b, t); // Move objectToMove closer to b
            yield return new WaitForFixedUpdate();         // Leave the routine and return here in the next frame
        }
        // The last step can take t past 1; Lerp clamps t, and this line snaps exactly to b.
        objectToMove.position = b;

        //ruined building will stay there a little more
        yield return new WaitForSeconds(0.25f);
        this.buildingButtons[this.iCurrentBuildingIndex].playObjects.SetActive(true);

        yield return new WaitForSeconds(0.3f);
        this.buildingButtons[this.iCurrentBuildingIndex].ruinedBuildingGO.SetActive(false);

        // Update advances the index once it sees this flag, so every use of iCurrentBuildingIndex
        // below still refers to the building just finished.
        this.buildingButtons[this.iCurrentBuildingIndex].isBuild = true;

        sellario_SceneManager sceneManager = sellario_SceneManager.GetInstance();
        sceneManager.isNewGame = false;
        sceneManager.LoadData();
        // Saves the index after this building, the value Start reads back; for example, finishing
        // building 4 saves 5. The price is taken here, at the end of the build, not when the
        // button is tapped.
        sceneManager.lastBuindingBuildIndex = this.iCurrentBuildingIndex;
        sceneManager.lastBuindingBuildIndex++;
        sceneManager.gameMoney -= this.buildingButtons[this.iCurrentBuildingIndex].butPrice;
        sceneManager.SaveData();

        Cursor.lockState = CursorLockMode.None;

        // Toggles slot 0 off and on and forces its animator to the Normal state; BuildButtons then
        // sets its final enabled state from gold and population.
        this.displayButtons[0].button.enabled = false;
        this.displayButtons[0].button.enabled = true;

        this.displayButtons[0].button.animator.Play("Normal");


        // Runs before Update advances the index, so slot 0 still shows this building until Update
        // rebuilds the slots; a tap in that gap is ignored because isBuilding is still set.
        this.BuildButtons();
    }
}
