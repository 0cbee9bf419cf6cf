using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System.Xml;							// In-built .Net library for Xml.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine.SceneManagement;

namespace IxneLor
{
	// A dialog object with attached game objects for background and text.
	[Serializable]
	public class sellario_DialogObject
	{
		// The background object only used for image placement.
		public GameObject backgroundObject;
		// The text object the dialog will print in.
		public Text textObject;
		// Name of the prefab we identify by.
		public string dialogPrefabID;
	}

	// This class holds a data and allow it to switch from one dialog based on user device.
	public class sellario_QuickDialog : MonoBehaviour
	{
		// List of gameobject dialog objects found in the scene. Those objects will be the background (a panel with image) and a gameobject with text as children.
		public sellario_DialogObject[] dialogObjects;

		// Dictionary of dialog object IDs and their index values.
		private Dictionary<string, int> dialogKeyValues = new Dictionary<string,int>();

		// Dictionary of dialog line objects with prefab ID and dialog data.
		private Dictionary<string, sellario_DialogXMLData> dialogSystemValues = new Dictionary<string, sellario_DialogXMLData>();

		// Is a dialog still on screen (if there's a timer to close the dialog after a length of time).
		private bool isDialogDisplayed;

		// Holds current dialog set to display or already displayed.
		private string currentKey;

		// Holds current dialog set or file name.
		public string fileName = "dialog.xml";

		public sellario_UIManager uiManagerObject;

        public TownManager townManager;

        private deck deckObject;

        /// <summary>
        /// Duplicate dialogPrefabIDs make Dictionary.Add throw, and loading is then skipped.
        /// </summary>
        private void Awake()
		{
			isDialogDisplayed = false;

			for (int i = 0; i < dialogObjects.Length; ++i)
			{
				dialogKeyValues.Add (dialogObjects[i].dialogPrefabID, i);
			}

			// This will load the data XML related for the current language and store it in a list.
			LoadFromXml ();
		}

		// Loads from Xml and stores in dialogSystemValues.
		private void LoadFromXml ()
		{
			// Setup the reader and read data file in a string.
			string tmpStr = System.IO.File.ReadAllText (Application.dataPath + "/" + Defines.dataXMLPath +  "/" + sellario_Singleton<sellario_QuickLocalization>.GetInstance ().language + "/" + fileName);
			
			// Setup the xml to read.
			XmlDocument tempFile = new XmlDocument();
			// External entities and DTDs are not resolved while parsing.
			tempFile.XmlResolver = null;
			tempFile.LoadXml(tmpStr);

			// Check if we have the file.
			if (tempFile == null)
			{
				Debug.LogError ("Couldn't Load Xml dialog file.");
				return;
			}

			// Remove the old data, we are loading from a new file.
			dialogSystemValues.Clear();

			// Go through the XML.
			XmlNodeList tempNodeList = tempFile.SelectNodes("/Data/" + "Values");

			// Each Values node needs Key, PrefabID, NextKey, Text and Seconds children, otherwise
			// the indexer returns null and InnerText throws.
			foreach (XmlNode tempData in tempNodeList)
			{
				// There is already a key like this, we don't want to override (or it can be a hard way to debug what key is the wrong one).
				if (dialogSystemValues.ContainsKey(tempData["Key"].InnerText))
				{
					Debug.LogWarning ("Dialog already contains key " + tempData["Key"].InnerText + " for dialog " + sellario_Singleton<sellario_QuickLocalization>.GetInstance ().language);
					continue;
				}

				sellario_DialogXMLData tmpDiag = new sellario_DialogXMLData();
				tmpDiag.dialogPregabID = tempData["PrefabID"].InnerText;
				tmpDiag.nextKey = tempData["NextKey"].InnerText;
				tmpDiag.dialogText = tempData["Text"].InnerText;

				if (tempData["Seconds"].InnerText.Length > 0)
				{
					// The data writes decimals with a dot, whatever the device's culture.
					tmpDiag.secondsOnScreen = float.Parse(tempData["Seconds"].InnerText, CultureInfo.InvariantCulture);
				}
				else
				{
					tmpDiag.secondsOnScreen = 0.0f;
				}

				// Add a new element.
				dialogSystemValues.Add (tempData ["Key"].InnerText, tmpDiag);
			}
		}
		
		// Sets data to default values.
		public void ResetData()
		{
			isDialogDisplayed = false;
			currentKey = null;
		}
		
		// Save the important data.
		public void SaveData()
		{
			// Need to save the just displayed key and if there was a screen displayed (We need to check in load if there was something displayed for adding waitAndClose again).
			sellario_QuickSerialization tmpQS = sellario_Singleton<sellario_QuickSerialization>.GetInstance ();
			tmpQS.AddData<string>("QDiagCurrentKey", currentKey);
			tmpQS.AddData<bool>("QDiagIsDisplayed", isDialogDisplayed);
		}

		// Load data and check if we need to display a screen and timer again.
		public void LoadData()
		{
			// If the saved key is null, DisplayText throws on ContainsKey unless the dictionary is
			// empty.
			ResetData ();

			sellario_QuickSerialization tmpQS = sellario_Singleton<sellario_QuickSerialization>.GetInstance ();
			currentKey = tmpQS.GetData<string>("QDiagCurrentKey");
			isDialogDisplayed = tmpQS.GetData<bool> ("QDiagIsDisplayed");

			// If we are displaying a dialog with timer dialog from the saved data, we need to display it again.
			if (isDialogDisplayed)
			{
				DisplayText(currentKey);
			}
		}

		// Play current dialog set to be played.
		public void DisplayText(string nextKey)
		{
			// Check if we have any data.
			if (dialogSystemValues.Count == 0)
			{
				UnityEngine.Debug.LogWarning ("dialogSystemValues is empty.");
				return;
			}

			// Check if the key exists.
			if (!dialogSystemValues.ContainsKey (nextKey))
			{
				UnityEngine.Debug.LogWarning ( "Key " + nextKey + " not found." );
				return;
			}

			sellario_DialogXMLData tmpDoXML = dialogSystemValues[nextKey];
			// The PrefabID from the XML must match a dialogPrefabID in dialogObjects, otherwise
			// this lookup throws.
			int tmpDOValueDialogIndex = dialogKeyValues[tmpDoXML.dialogPregabID];
			sellario_DialogObject tmpDOIndexed = dialogObjects[tmpDOValueDialogIndex];

			// Display the image and the text.
			tmpDOIndexed.backgroundObject.SetActive (true);
			tmpDOIndexed.textObject.text = tmpDoXML.dialogText;

			// Update the value for the key.
			currentKey = nextKey;

			// If we have a close dialog timer, use it.
			if (tmpDoXML.secondsOnScreen > 0.0f)
			{
				// Timed dialogs leave isDialogDisplayed false, so taps are ignored and only the
				// timer closes them.
				StartCoroutine (WaitAndCloseDialog (tmpDoXML.secondsOnScreen));
			}
			else
			{
				// We need to be ready for displaying a dialog in case the game ends suddenly (the player needs to see the dialog if this isn't played from start).
				// Enable the dialog again.
				isDialogDisplayed = true;
			}
		}

		private IEnumerator WaitAndCloseDialog(float waitForSeconds)
		{
			yield return new WaitForSeconds (waitForSeconds);

			DialogEndActions ();
		}

		private void DialogEndActions()
		{
			// currentKey must still hold the key that is closing. It is cleared just below.
			sellario_DialogXMLData tmpDoXML = dialogSystemValues[currentKey];
			int tmpDOValueDialogIndex = dialogKeyValues[tmpDoXML.dialogPregabID];
			sellario_DialogObject tmpDOIndexed = dialogObjects[tmpDOValueDialogIndex];

            // Reset the dialog state after showed out.
            tmpDOIndexed.backgroundObject.SetActive (false);
			currentKey = null;
			isDialogDisplayed = false;
			// The checks run in order: an intro, outro or level scene with an empty nextKey
			// returns before the chain or finish logic below.
			if (SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.intro1LevelSceneName) && tmpDoXML.nextKey== string.Empty)
			{
            if (uiManagerObject != null)
            {
                uiManagerObject.ChangeToSceneLevel( sellario_UIDefines.introLevel1Name );
            }
            return;
			}

            if (SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.outroLevelSceneName) && tmpDoXML.nextKey == string.Empty)
            {
                if (uiManagerObject != null)
                {
                    // Without the in-game menu: the main menu is no level.
                    uiManagerObject.ChangeToScene(sellario_UIDefines.levelMainMenuName);
                }
                return;
            }
			
			if (SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.intro2LevelSceneName) && tmpDoXML.nextKey == string.Empty)
				{
                    if (uiManagerObject != null)
                    {
                        uiManagerObject.ChangeToScene(sellario_UIDefines.townLevelSceneName);
                    }
					return;
				}

            if (SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.introLevel1Name) ||
               SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.introLevel2Name))
            { 
                if (tmpDoXML.nextKey == string.Empty)
            	 {
                    
                     deckObject = FindObjectOfType<deck>();
                     if (deckObject != null)
                     {
                         deckObject.player_can_move = true;
                         deckObject.isTutorialDisplayed = false;

                     }
                     return;
                }

            }
            // A non-empty nextKey chains straight into the next dialog, which restarts this close
            // cycle.
            if (tmpDoXML.nextKey != null && tmpDoXML.nextKey.Length > 0)
			{
				// Display the next dialog object.
				isDialogDisplayed = false;
				DisplayText(tmpDoXML.nextKey);
			}
			else
			{
				// We are at the end of one closable dialog. The dialog needs to be closed manually by the player.
				isDialogDisplayed = false;

                if (townManager != null)
                {
                    townManager.FinishDialog();
                }

                // Unblock buttons after the dialog ended
                if (uiManagerObject != null)
                {
                    uiManagerObject.unblockButtons();
                }
				sellario_SceneManager tmpSM = sellario_Singleton<sellario_SceneManager> .GetInstance ();
				// Scene progression from town happens only when no level is currently selected.
				if(tmpSM.currentLevelIndex <= -1)
				{
					if (SceneManager.GetActiveScene().name == sellario_UIDefines.townLevelSceneName && tmpSM.lastBuindingBuildIndex == 0)
					{
						// Set the next level (building 2).
						sellario_SceneManager.SetNextLevel (sellario_UIDefines.introLevel2Name, sellario_UIDefines.igmSceneName);

						// Load the level after the next ones to complete (and reset the flow behaviour).
						SceneManager.LoadScene (sellario_UIDefines.loadLevelSceneName);
					}
				}
				if(tmpDoXML.nextKey == string.Empty)
				{
					// The outro starts only when the last level of the last page has stars and it
					// was the level just played.
					if (SceneManager.GetActiveScene().name.Equals(sellario_UIDefines.townLevelSceneName) && tmpSM.levelData != null
						&& tmpSM.levelData[tmpSM.levelData.GetLength (0) - 1, tmpSM.levelData.GetLength (1) - 1].bestStars !=0
						&& tmpSM.currentLevelIndex == tmpSM.levelData.GetLength (0) - 1
						&& tmpSM.currentPageIndex == tmpSM.levelData.GetLength (1) - 1)
					{
						if(uiManagerObject != null)
						{
							uiManagerObject.ChangeToSceneLevel(sellario_UIDefines.outroLevelSceneName);
						}
						return;
					}
				}
			}
		}
		
		private void Update()
		{
			// Only if we have something displayed.
			if (isDialogDisplayed)
			{
				// If a player is about to tap the screen.	
				if (Input.GetMouseButtonDown(0))
				{
					// A null key means the dialog has already closed.
					if (currentKey != null)
					{
					  DialogEndActions();
					}
				}
			}
		}

	}
}
