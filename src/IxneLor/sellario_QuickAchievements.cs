using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using UnityEngine.UI;

namespace IxneLor
{
	public class sellario_QuickAchievements : MonoBehaviour
	{
		// You can use the achievements prefab in scene, to make sure all the achievements display. In this case you want the display parent object.
		// If you need just to give achievements (or the achievement prefab is set to DontDestroyOnLoad), you can leave the display parent object empty (null)
		[Tooltip("If null the data will not be displayed to an scroll, but everything else will work. Use null for other scenes than the one with the achievement menu.")]
		[SerializeField]
		private GameObject parentObject;
		private sellario_QuickNotification achieveNotifications;
		[HideInInspector]
		public string fileName = "achievements";
		/// <summary>
		/// Both dictionaries share the same keys; a key added to one must be added to the other, or
		/// the lookups by id throw.
		/// </summary>
		private Dictionary<string, sellario_Achievement> achievementsList = new Dictionary<string, sellario_Achievement> ();
		private Dictionary<string, float> achievementsScore = new Dictionary<string, float> ();
		/// <summary>
		/// The same string must be used to encrypt and decrypt; changing it makes previously saved
		/// progress unreadable.
		/// </summary>
		private string saltString = "CHANGE_ME_ACHIEVEMENT_SALT";
		
		void Awake ()
		{
			// Get the notification prefab on this object.
			achieveNotifications = gameObject.GetComponent<sellario_QuickNotification> ();
			if (achieveNotifications == null) {
				Debug.LogWarning ("Couldn't load notification manager for achievements.");
			}
			// Load data, for all the achievements (from the xml data), and then load the unlocked ones.
			LoadData ();
			// Must run after LoadData: it overwrites the zero scores LoadData created, and saved
			// ids no longer in the data file get added to the score map only.
			LoadAchievements ();
			// Build a list to display the achievements (only if parent game object is not null).
			DisplayData ();
		}

		// Get the objet from the prefab in scene.
		public static sellario_QuickAchievements GetAchievementPrefabInScene ()
		{
			sellario_QuickAchievements achObject = null;
			GameObject achObjectTemp = GameObject.Find (sellario_GODefines.quickAchievementsName);
			if (achObjectTemp == null) {
				// Couldn't find the object in the scene. Report it to the console.
				Debug.LogError ("Can't get the achievement game object. Make sure you added one in the scene!");
				return null;
			}
			// Looked up by type name string; renaming the class makes this return null.
			achObject = (sellario_QuickAchievements) achObjectTemp.GetComponent ("sellario_QuickAchievements");
			if (achObject == null) {
				// Couldn't get the object from the achievement object. Report that too.
				Debug.LogError ("Can't get the achievement script. Make sure you added one in the scene!");
				return null;
			}
			return achObject;
		}
		
		// Load the data, of all the achievements, in the dictionaries.
		private void LoadData ()
		{
			// Get the text file with the data (on the resources folder).
			TextAsset achievementFile = Resources.Load (fileName) as TextAsset;
			// Parse the xml from the text:
			string xmlText = achievementFile.text;
			XmlDocument doc = new XmlDocument ();
			// LoadXml throws on malformed text rather than returning, so the null check below
			// never catches a bad file.
			doc.LoadXml (xmlText);
			if (doc == null) {
				Debug.LogError ("Couldn't Load Xml achievements file.");
				return;
			}
			// Add data to our dictionaries.
			achievementsList.Clear ();
			achievementsScore.Clear ();
			// Every Achievement node must have all the child elements read below; a missing one
			// yields a null node and throws.
			XmlNodeList nodeList = doc.SelectNodes ("/Data/Achievement"); 
			foreach (XmlNode node in nodeList) {
				if (achievementsList.ContainsKey (node ["ID"].InnerText)) {
					// Duplicate IDs keep the first definition; later ones are skipped.
					Debug.LogWarning ("Achievement already contains key " + node ["ID"].InnerText + " for achievement.");
				} else {
					sellario_Achievement ach = new sellario_Achievement ();
					ach.id = node ["ID"].InnerText;
					ach.name = node ["Name"].InnerText;
					ach.descriptionLocked = node ["DescriptionLocked"].InnerText;
					ach.description = node ["Description"].InnerText;
					// The data writes decimals with a dot, whatever the device's culture.
					ach.scoreToUnlock = float.Parse (node ["ScoreToUnlock"].InnerText, CultureInfo.InvariantCulture);
					ach.displayRemaining = false;
					// Only the exact text "1" enables the remaining counter; any other value
					// leaves it off.
					if (node ["DisplayRemaining"].InnerText == "1")
						ach.displayRemaining = true;
					ach.displayRemainingText = node ["DisplayRemainingText"].InnerText;
					ach.image = node ["Image"].InnerText;
					ach.imageLocked = node ["ImageLocked"].InnerText;

					achievementsList.Add (node ["ID"].InnerText, ach);
					achievementsScore.Add (node ["ID"].InnerText, 0f);
				}
			}
		}

		// Show the notification, using the notification manager.
		private void ShowNotification (string text)
		{
			// Throws if no notification component was found in Awake.
			achieveNotifications.StartNotification (text);
		}
		
		// Add to the achievement the score it got.
		public void SetAchievement (string id, float difference)
		{
			// Check if the achievement is already unlocked, return if so.
			if (achievementsScore [id] >= achievementsList [id].scoreToUnlock) {
				return;
			}
			// Increment the key score (id) with the difference to increment.
			achievementsScore [id] += difference;
			// Check if it's unlocked it, then display the notification.
			if (achievementsScore [id] >= achievementsList [id].scoreToUnlock) {
				ShowNotification (achievementsList [id].name);
			}
			// Save, then display data if the parent game object is not null.
			SaveAchievements ();
			DisplayData ();
		}

		public void Reset ()
		{
			// Create a temporary list of achievements with achievementsScore keys (for IDs) and assign the score to 0.
			List<string> tempAch = new List<string> (achievementsScore.Keys);
			foreach (string key in tempAch) {
				achievementsScore [key] = 0f;
			}
			// Save and display data, after applying the new scores.
			SaveAchievements ();
			DisplayData ();
		}

		// Load unlocked achievements.
		private void LoadAchievements ()
		{
			string achievementString = string.Empty;
			// Stored per default key so the record is kept apart from other saved data.
			achievementString = PlayerPrefs.GetString (Defines.GetPrefabDefaultKey () + "Achievements", string.Empty);
			if (achievementString.Length == 0) {
				Debug.LogWarning ("No Achievement Data");
				return;// No achievement...
			}
			// Decrypt it, it's all encrypted.
			achievementString = sellario_EncryptionWrapper.DecryptRijndael (achievementString, saltString);
			// Format is "id-=~=-score" pairs joined by "-=!=-", matching what SaveAchievements
			// writes; e.g. "ACH1-=~=-1-=!=-ACH2-=~=-0.5".
			string[] achs = achievementString.Split (new[] {"-=!=-"}, System.StringSplitOptions.None);
			for (int i = 0; i < achs.Length; i++) {
				string[] achData = achs [i].Split (new[] {"-=~=-"}, System.StringSplitOptions.None);
				// A pair without the "-=~=-" separator makes achData[1] throw.
				achievementsScore [achData [0]] = float.Parse (achData [1]);
			}
			DisplayData ();
		}
		// Save data of the achievements.
		private void SaveAchievements ()
		{
			string achievementString = string.Empty;
			List<string> tempAch = new List<string> (achievementsScore.Keys);
			foreach (string key in tempAch) {
				if (achievementString.Length == 0) {
					// The first pair is written without a leading separator so Split does not
					// produce an empty entry.
					achievementString = key + "-=~=-" + achievementsScore [key].ToString ();
				} else {
					achievementString = achievementString + "-=!=-" + key + "-=~=-" + achievementsScore [key].ToString ();
				}
			}
			// Encrypt the string
			achievementString = sellario_EncryptionWrapper.EncryptRijndael (achievementString, saltString);
			// And save it to disk.
			PlayerPrefs.SetString (Defines.GetPrefabDefaultKey () + "Achievements", achievementString);
			PlayerPrefs.Save ();
		}
		// Display data.

		private void DisplayData ()
		{
			// No parent object, don't change anything and return.
			if (parentObject == null)
				return;
			// Destroy all the previous display objects, if any.
			foreach (KeyValuePair<string, sellario_Achievement> aux in achievementsList) {
				if (aux.Value.achivementObject != null) {
					// Destroy is deferred to the end of the frame, so the old rows still exist
					// briefly alongside the new ones.
					Destroy (aux.Value.achivementObject);
				}
			}
			// Loop through all the achievements, to display the data.
			foreach (KeyValuePair<string, sellario_Achievement> aux in achievementsList) {
				// Get the button prefab.
				aux.Value.achivementObject = Instantiate (Resources.Load ("Button", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				// Set the achievement in the parent object, with the scale and position.
				aux.Value.achivementObject.transform.SetParent (parentObject.transform, true);
				aux.Value.achivementObject.transform.localScale = new Vector3 (1f, 1f, 1f);
				Vector3 tempPos = aux.Value.achivementObject.transform.position;
				//Ignore the z, 2D Unity UI doesn't allow you to change it.
				aux.Value.achivementObject.transform.position = new Vector3 (tempPos.x, tempPos.y, 0f);
				// Set the text (name, description).
				Text[] achTextObjects = aux.Value.achivementObject.GetComponentsInChildren<Text> ();
				foreach (Text trans in achTextObjects) {
					if (trans.name == "Name") {
						trans.text = aux.Value.name;
					} else if (trans.name == "Description") {
						if (achievementsScore [aux.Key] >= aux.Value.scoreToUnlock) {
							trans.text = aux.Value.description;
						} else {
							trans.text = aux.Value.descriptionLocked;
						}
					} else if (trans.name == "Remaining" && aux.Value.displayRemaining) {
						if (aux.Value.displayRemainingText.Length > 0) {
							// E.g. text "Kills", score 0.5 of 1 gives "Kills 0.5/1".
							trans.text = aux.Value.displayRemainingText + " " + achievementsScore [aux.Key].ToString () + "/" + aux.Value.scoreToUnlock.ToString ();
						} else {
							trans.text = achievementsScore [aux.Key].ToString () + "/" + aux.Value.scoreToUnlock.ToString ();
						}
					} else {
						trans.text = string.Empty;
					}
				}
				// Set the image.
				Image[] achImage = aux.Value.achivementObject.GetComponentsInChildren<Image> ();
				foreach (Image img in achImage) {
					if (img.name == "Image") {
						if (achievementsScore [aux.Key] >= aux.Value.scoreToUnlock) {
							Texture2D tex = Resources.Load (aux.Value.image, typeof(Texture2D)) as Texture2D;
							// Reuses the existing sprite's rect and pivot, so the loaded texture
							// must be at least that size.
							img.sprite = Sprite.Create (tex, img.sprite.rect, img.sprite.pivot);
						} else {
							Texture2D tex = Resources.Load (aux.Value.imageLocked, typeof(Texture2D)) as Texture2D;
							img.sprite = Sprite.Create (tex, img.sprite.rect, img.sprite.pivot);
						}
					}
				}
			}
		}
	}
}
