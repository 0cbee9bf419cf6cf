using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
	// This script will be attached to level selection manager in the scene.
	[RequireComponent(typeof(AudioSource))]
	public class sellario_LevelSelector : MonoBehaviour
	{
		// The buttons in the scene. If prefabName is null, this will hold the list of user defined buttons (from the editor), else this will be overwritten with grid generated levels. Also holds the level order.
		[Tooltip("The buttons in the scene. If prefabName is null, this will hold the list of user defined buttons (from the editor), else this will be overwritten with grid generated levels. Also holds the level order.")]
		public sellario_LevelButton[] levelButtons;

		// Holds the last row level number. It will be checked when placing the levels.
		private int lastRowLevelNumber;

		/// <summary>
		/// Parent for the generated buttons. SetParent is called with worldPositionStays false, so
		/// each button's position is taken relative to this object.
		/// </summary>
		[SerializeField]
		private GameObject lsParent;

		// Name of the prefab to be added as a button for the level selector.
		[SerializeField]
		[Tooltip("Name of the prefab to be added as a button for the level selector.")]
		private string prefabName = "LevelButton";

		// Start position of the level buttons, will be the first one in the layout.
		[SerializeField]
		private Vector2 levelsStartPosition = new Vector2(-225.0f, 40.0f);

		// Number of columns representing the levels.
		[SerializeField]
		[Tooltip("Number of columns representing the levels.")]
		[Range(0, 50)]
		private int levelsColumnsNumber = 5;

		// Number of rows representing the levels.
		[Tooltip("Number of rows representing the levels.")]
		[SerializeField]
		[Range(0, 50)]
		private int levelsRowsNumber = 2;

		// Number of pages with rows and columns of levels.
		[SerializeField]
		[Tooltip("Number of pages with rows and columns of levels.")]
		[Range(0, 20)]
		private int numberOfPages = 1;

		// Button offset on x and y axis.
		[Tooltip("Button offset on x and y axis.")]
		[SerializeField]
		private Vector2 levelButtonsOffset = new Vector2(-115.0f, -100.0f);

		// Name of the button to be formed with this given name + number of the level (1, 2, etc).
		[SerializeField]
		[sellario_QuickLocalization("Level")]
		[Tooltip("Name of the scene. It will be formed givenName+(levelIndexNumber+1) (Ex: Level 1, Level 2 etc).")]
		private string buttonName = "Level ";

		// If true this holds only one level, else each level has it's own scene.
		[SerializeField]
		[Tooltip("If true we only use one level (given by buttonSceneName name alone - no numbers added), if false every level has a different scene (see buttonSceneName for more details).")]
		private bool isOneGameLevel = true;

		// Name of the scene to load; if isOneGameLevel is false the number of the level (0, 1, etc) is added to it.
		[SerializeField]
		[Tooltip("Name of the scene. if isOneGameLevel is true it will be formed givenName+levelIndexNumber (Ex: LevelScene0, LevelScene1 etc), else it will be the scene name.")]
		private string buttonSceneName = "Game";

		// Creates the scene manager levels data array.
		public void CreateSMLevelDataArray()
		{
			// The first dimension is buttons per page and the second is the page. For example, 20
			// buttons over 2 pages give a 10 x 2 array.
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance();

			// The array is created only once. Later level-selector loads keep it, along with any
			// stars and scores already stored in it.
			if (sceneManager.levelData == null)
			{
				// levelButtons hold (lines number and columns number and the page number).
				sceneManager.levelData = new sellario_SceneManagerLevelData[levelButtons.Length / numberOfPages, numberOfPages];
			}
		}

		// Use this for initialization
		private void Start()
		{
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance();

			// An empty prefabName skips the whole setup, so no buttons are built, no data is
			// loaded and no navigation is shown.
			if (prefabName.Length > 0)
			{
				// Check if the rows * columns * pages give at least the number of buttons existing set and if we have one complet row of levels more (e.g. 1 row + 1).
				if ((levelsColumnsNumber * levelsRowsNumber * numberOfPages < levelButtons.Length || ((levelsRowsNumber - 1) * levelsColumnsNumber * numberOfPages) > levelButtons.Length))
				{
					// The grid must hold every button but must not be so large that a whole row
					// stays empty. For example, with 5 columns, 2 rows and 1 page, 6 to 10 buttons
					// are accepted.
					Debug.LogError ("Can't match the given elements with the number (" + levelButtons.Length + ") of row (" + levelsRowsNumber + ") and columns (" + levelsColumnsNumber + ") and pages (" + numberOfPages +")!");
					return;
				}

				// If we have at least 2 rows we don't count the last row of the level buttons.
				lastRowLevelNumber = levelButtons.Length/numberOfPages - (levelsRowsNumber - 1) * levelsColumnsNumber;

				// This has to run after lastRowLevelNumber is computed and before the loop below
				// writes into levelData.
				CreateSMLevelDataArray();

				Canvas mainUICanvas = FindObjectOfType<Canvas>();
				if (mainUICanvas == null)
				{
					Debug.LogError ("Can't find level selector canvas!");
					return;
				}

				// The loaded prefab is instantiated once here as a template, every button below is
				// cloned from that copy, and the copy is destroyed after.
				GameObject levelButtonPrefab = Instantiate(Resources.Load(prefabName)) as GameObject;

				// Index of the levelButtons vector.
				int k = 0;

				// k counts up through all pages, so button names, labels and per-level scene names
				// keep numbering across pages. levelData is indexed per page instead.
				for (int pageIndex = 0; pageIndex < numberOfPages; ++pageIndex)
				{
					for (int i = 0; i < levelsRowsNumber; ++i)
					{
						for (int j = 0; j < levelsColumnsNumber; ++j)
						{
							// Don't draw the last row if we have more levels.
							if (i + 1 == levelsRowsNumber && j >= lastRowLevelNumber)
							{
								// Only the last row is cut short. For example, 8 buttons with 5
								// columns and 2 rows give lastRowLevelNumber 3, so the second row
								// stops after 3 buttons.
								break;
							}

							// The x offset is negated so that a negative offset still moves
							// columns to the right, while y steps down by the offset on each row.
							Vector3 tmpPos = new Vector3(levelsStartPosition.x + j * -levelButtonsOffset.x, levelsStartPosition.y + i * levelButtonsOffset.y, -1.0f);

							// Create the button for the level based on the given prefab.
							levelButtons[k].butObject = Instantiate(levelButtonPrefab, tmpPos, Quaternion.identity);

							// Add the button to the canvas.
							levelButtons[k].butObject.transform.SetParent(lsParent.transform, false);

							// Set the name for this button.
							levelButtons[k].butObject.name = prefabName + k.ToString();

							// Disable the button.
							levelButtons[k].butObject.SetActive(false);

							// Store the index in the buttons list.
							int tmpButID = k;

							// Create a button and add the listener (the event that will happen when we'll click on the button.
							Button tmpButton = levelButtons[k].butObject.GetComponent<Button>();

							if (tmpButton)
							{
								// The index is copied into a local first so each lambda captures
								// its own value rather than the shared loop variable k.
								tmpButton.onClick.AddListener(() => ButtonAction(tmpButID));
							}
							else
							{
								Debug.LogError ("Can't find the Button component on the level button. The button can't be clicked or disabled!");
							}

							// Update the text component (the score will be display here later, when the player completes this level).
							// The button was hidden above, so its inactive children are searched too.
							Text tmpText = levelButtons[k].butObject.GetComponentInChildren<Text>(true);

							if (tmpText)
							{
								// Set the level name on the button.
								tmpText.text = buttonName + (k + 1).ToString();
							}
							else
							{
								Debug.LogWarning ("Can't find the Text component on the level button. The button will not have the score text set!");
							}

							// Create the SMLevel data objects.
							int index = levelsColumnsNumber * i + j;

							// Existing entries are kept so that saved stars and scores survive
							// when the scene is reloaded.
							if (sceneManager.levelData[index, pageIndex] == null)
							{
								sceneManager.levelData[index, pageIndex] = new sellario_SceneManagerLevelData();
							}

							// Is there's just one level the we don't have to use a different scene and we can avoid going throw a different scene to change the game level by using some coroutine (use a different script).
							if (isOneGameLevel)
							{
								// If we don't use different scenes for each level (the same one will be used), then store in the SM the scene that has to be loaded.
								sceneManager.levelData[index, pageIndex].levelToLoad = buttonSceneName;
							}
							else
							{
								// We are using different scenes for each level. For this reason we store the given level name in SM and we'll load that level when the button will be pressed.
								// With the given button name, add the index if we don't have the same level (as scene) for all the levels.
								sceneManager.levelData[index, pageIndex].levelToLoad = buttonSceneName + k.ToString();
							}

							++k;
						}
					}
				}
				// The template itself is no level button.
				Destroy(levelButtonPrefab);

				// If is the first time loading the data level selector (from Main Menu).
				if (sceneManager.isMMLastMenu)
				{
					// Saved data is loaded only when coming from the main menu. The flag is then
					// cleared so that returning from a level does not reload it over the stars
					// just earned.
					sceneManager.LoadData();
					sceneManager.isMMLastMenu = false;
				}

				// Calculate the score and stars for each level, and set the proper interactability for the buttons.
				CalculateLevelButtonsData ();

				sellario_UIManager sellario_UIManagerObject = FindObjectOfType<sellario_UIManager>();

				if (sellario_UIManagerObject == null)
				{
					Debug.LogError ("Can't find the UI manager!");
				}
				else
				{
					// Show the navigation elements.
					sellario_UIManagerObject.ShowNavigationElements ();
				}
			}


		}

		// Performs an action after clicking a level button.
		private void ButtonAction(int buttonIndex)
		{
			// Play the click sound of this component's own AudioSource.
			AudioSource source = GetComponent<AudioSource> ();
			if (source == null)
			{
				Debug.LogWarning ("Can't find audio source so we can't play the sound!");
			}
			else
			{
				source.Play ();
			}

			// Get the UI manager to change scenes.
			sellario_UIManager sellario_UIManagerObject = FindObjectOfType<sellario_UIManager> ();

			if (sellario_UIManagerObject == null)
			{
				Debug.LogError ("Can't find the UI manager!");
				return;
			}

			// If we have one level (we don't load different scenes).
			if (isOneGameLevel)
			{
				// Load a level (switch to scene that will start a coroutine and load the level).
				sellario_UIManagerObject.ChangeToSceneLevel (buttonSceneName);
			}
			else
			{
				// Load a level (switch to scene that will start a coroutine and load the level).
				sellario_UIManagerObject.ChangeToSceneLevel (buttonSceneName + buttonIndex.ToString());
			}

			// Calculate the scene to be loaded. So we can load the right scene.
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance ();
			// This converts the global button index to an index within the page. For example,
			// button 12 on page 1 with 10 levels per page gives 2.
			sceneManager.currentLevelIndex = buttonIndex - sceneManager.currentPageIndex * sceneManager.levelData.GetLength (0);
		}

		// Deactivate and Activate buttons based on the given levelUnlocked, also set the star and score information.
		public bool CalculateLevelButtonsData(bool disableAllButtons = false)
		{
			// Every generated button is hidden first. Only the current page's buttons are then
			// shown by name below.
			sellario_SceneManager sceneManager = sellario_Singleton<sellario_SceneManager>.GetInstance ();

			// First disable all buttons.
			for (int i = 0; i < levelButtons.Length; ++i)
			{
				// Disable all the buttons.
				sellario_Utils.ChangeStateForGOWithName(prefabName + i.ToString (), false);
			}

			// Check if all the levels on the page are locked. The caller then shows the page's locked text.
			bool allLevelsLocked = true;

			// Page index * levels per page (a short last row holds fewer than columns * rows).
			for (int i = sceneManager.currentPageIndex * sceneManager.levelData.GetLength (0); i < (sceneManager.currentPageIndex + 1) * sceneManager.levelData.GetLength (0); ++i)
			{
				// Display still locked levels.
				sellario_Utils.ChangeStateForGOWithNameHidden(prefabName + i.ToString (), true);

				// Get the button component.
				Button tmpButton = levelButtons [i].butObject.GetComponent<Button> ();

				if (tmpButton)
				{
					// Within the page, slot 0 checks the last level of the previous page and later
					// slots check the slot before them. Locking only applies to levels with no
					// stars.
					int tmpLevelDataFormattedIndex = i - sceneManager.currentPageIndex * sceneManager.levelData.GetLength (0);

					// Set this level interactable.
					tmpButton.interactable = true;

					if (sceneManager.levelData [tmpLevelDataFormattedIndex, sceneManager.currentPageIndex].bestStars < sellario_SceneManagerLevelData.medal_enum.gold__medal)
					{
						// If the level wasn't finished, then disable all it's stars state image.
						sellario_Utils.ChangeStateForGOWithName (prefabName + i.ToString () + sellario_UIDefines.star3NameMain, false);
					}

					if (sceneManager.levelData [tmpLevelDataFormattedIndex, sceneManager.currentPageIndex].bestStars < sellario_SceneManagerLevelData.medal_enum.silver_medal)
					{
						// If the level wasn't finished, then disable all it's stars state image.
						sellario_Utils.ChangeStateForGOWithName (prefabName + i.ToString () + sellario_UIDefines.star2NameMain, false);
					}

					if (sceneManager.levelData [tmpLevelDataFormattedIndex, sceneManager.currentPageIndex].bestStars < sellario_SceneManagerLevelData.medal_enum.bronze_medal)
					{
						// If the level wasn't finished, then disable all it's stars state image.
						sellario_Utils.ChangeStateForGOWithName (prefabName + i.ToString () + sellario_UIDefines.star1NameMain, false);

						// Level locked.
						if (disableAllButtons || (tmpLevelDataFormattedIndex == 0 && sceneManager.currentPageIndex > 0 && sceneManager.levelData [sceneManager.levelData.GetLength (0) - 1, sceneManager.currentPageIndex - 1].bestStars == 0) || (tmpLevelDataFormattedIndex > 0 && sceneManager.levelData [tmpLevelDataFormattedIndex - 1, sceneManager.currentPageIndex].bestStars == 0))
						{
							tmpButton.interactable = false;
						}
						else
						{
							// An unlocked level without stars is playable.
							allLevelsLocked = false;
						}
					}

					// Any finished level also clears the flag. The true result therefore comes
					// only when no button on the page passes either branch, for example when
					// disableAllButtons is set.
					if (!disableAllButtons && sceneManager.levelData [tmpLevelDataFormattedIndex, sceneManager.currentPageIndex].bestStars > 0)
					{
						allLevelsLocked = false;

						// The level was already finished. Set the score text.
						sellario_UtilsUI.SetTextForGivenObject(prefabName + i.ToString() + sellario_UIDefines.scoreNameMain, sceneManager.levelData [tmpLevelDataFormattedIndex, sceneManager.currentPageIndex].bestScore.ToString());
					}
				}
				else
				{
					Debug.LogError ("Can't find the Button component on the level button. The button can't be modified!");
				}
			}

			return allLevelsLocked;
		}
	}
}
