/*
 * Runs the profile screen: five slot buttons list the existing save files, and the player can pick
 * one to load or delete, or type a name to create a new one. Each profile is a file under
 * Defines.GetSavePath(), named by the profile name passed through EncodeTo64 plus extensionName.
 * The slot labels are those file names turned back with DecodeFrom64. The chosen profile's encoded
 * name is kept in PlayerPrefs, where GetSelectedProfile and SetSavePath read it back. ReloadData
 * rebuilds the slots after each change.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
    public class sellario_SaveLoadManager : MonoBehaviour
    {
        [SerializeField] private Button button1;
        [SerializeField] private Button button2;
        [SerializeField] private Button button3;
        [SerializeField] private Button button4;
        [SerializeField] private Button button5;
        
        [SerializeField] private Button newProfileBut;
        [SerializeField] private Button loadProfileBut;
        [SerializeField] private Button deleteProfileBut;
        [SerializeField] private GameObject newProfileMSB;
        [SerializeField] private InputField newProfileTField;

        /// <summary>
        /// This is the slot last passed to SelectButton; its label text is the profile name that
        /// LoadProfile and YesAction act on.
        /// </summary>
        private Button selectedButton;

        private sellario_QuickSerialization quickSerializer;
        [SerializeField] private Button profileOkBut;
        private sellario_MessageBox msgPanel;

        /// <summary>
        /// Must match the extension in LoadProfileData, which builds the same file paths with its
        /// own field.
        /// </summary>
        [SerializeField] private string extensionName = "sellario";

        private void Awake()
        {
            msgPanel = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
            quickSerializer = sellario_Singleton<sellario_QuickSerialization>.GetInstance();
        }

        public void ReloadData()
        {
            string[] loadData = quickSerializer.GetBinaryFileList();
            // Every slot starts disabled with the placeholder label, as do the load, delete and OK
            // buttons, so any slot past the file count stays that way.
            button1.enabled = false;
            button2.enabled = false;
            button3.enabled = false;
            button4.enabled = false;
            button5.enabled = false;
            profileOkBut.enabled = false;
            newProfileTField.text = string.Empty;
            sellario_UtilsUI.SetTextForGivenSelectable( button1 , sellario_QuickLocalization.GetText("NewProfile"));
            sellario_UtilsUI.SetTextForGivenSelectable(button2, sellario_QuickLocalization.GetText("NewProfile"));
            sellario_UtilsUI.SetTextForGivenSelectable(button3, sellario_QuickLocalization.GetText("NewProfile"));
            sellario_UtilsUI.SetTextForGivenSelectable(button4, sellario_QuickLocalization.GetText("NewProfile"));
            sellario_UtilsUI.SetTextForGivenSelectable(button5, sellario_QuickLocalization.GetText("NewProfile"));
            
            loadProfileBut.enabled = false;
            deleteProfileBut.enabled = false;
            newProfileBut.enabled = true;
            // Slots fill in file-list order; with three files, for example, buttons 1 to 3 get
            // names and buttons 4 and 5 keep the placeholder.
            if (loadData.Length > 0)
            {
                button1.enabled = true;
                sellario_UtilsUI.SetTextForGivenSelectable(button1, sellario_Utils.DecodeFrom64(System.IO.Path.GetFileNameWithoutExtension(loadData[0])));
            }
            if (loadData.Length > 1)
            {
                sellario_UtilsUI.SetTextForGivenSelectable(button2, sellario_Utils.DecodeFrom64(System.IO.Path.GetFileNameWithoutExtension(loadData[1])));
                button2.enabled = true;
            }
            if (loadData.Length > 2)
            {
                sellario_UtilsUI.SetTextForGivenSelectable(button3, sellario_Utils.DecodeFrom64(System.IO.Path.GetFileNameWithoutExtension(loadData[2])));
                button3.enabled = true;
            }
            if (loadData.Length > 3)
            {
                sellario_UtilsUI.SetTextForGivenSelectable(button4, sellario_Utils.DecodeFrom64(System.IO.Path.GetFileNameWithoutExtension(loadData[3])));
                button4.enabled = true;
            }
            if (loadData.Length > 4)
            {
                sellario_UtilsUI.SetTextForGivenSelectable(button5, sellario_Utils.DecodeFrom64(System.IO.Path.GetFileNameWithoutExtension(loadData[4])));
                button5.enabled = true;
                // A fifth profile fills the last slot, so creating more is turned off;
                // NewProfileOk checks button5.enabled to enforce the same limit.
                newProfileBut.enabled = false;
            }
            if (loadData.Length > 5)
            {
                // Files past the fifth get no slot, so they can't be loaded or deleted from this
                // screen.
                Debug.LogWarning("More profiles than we can display");
            }
        }

        void Start()
        {
            if (!System.IO.File.Exists(Defines.GetSavePath()))
            {
                // CreateDirectory does nothing when the directory already exists, so the folder is
                // in place before ReloadData runs.
                Directory.CreateDirectory(Defines.GetSavePath());
            }
            ReloadData();
        }

        public void NewProfile()
        {
            newProfileMSB.SetActive(true);
            newProfileTField.Select();
            newProfileTField.ActivateInputField();
        }

        public void LoadProfile()
        {
            if (selectedButton == null)
            {
                Debug.LogWarning("LoadProfile active even if we have no selected profile to load!");
            }
            else
            {
                string curName = sellario_UtilsUI.GetTextForGivenSelectable(selectedButton);
                if (curName.Length > 0)
                {
                    // The serializer is reset before it is pointed at the chosen file, the same
                    // order NewProfileOk uses.
                    quickSerializer.ResetData();
                    // filePath holds only the part after the save directory; it is the same suffix
                    // that YesAction and NewProfileOk append to Defines.GetSavePath().
                    quickSerializer.filePath = "/" + sellario_Utils.EncodeTo64(curName) + "."+ extensionName;
                    sellario_SceneManager mngr = sellario_Singleton<sellario_SceneManager>.GetInstance();
                    mngr.LoadProfile();
                    string prefabPrefix = Defines.GetPrefabDefaultKey();
                    // Stores the encoded name, not the plain one; GetSelectedProfile decodes it,
                    // while SetSavePath uses it as is.
                    PlayerPrefs.SetString(prefabPrefix + sellario_PrefsDefines.selectedProfilePref, sellario_Utils.EncodeTo64(curName));
                }
                else
                {
                    Debug.LogWarning("Invalid selected progile name to load in LoadProfile.");
                }
            }
        }

        public void DeleteProfile()
        {

            if (selectedButton == null)
            {
                Debug.LogWarning("DeleteProfile active even if we have no selected profile to delete!");
            }
            else
            {
                // Nothing is deleted here. The file is removed only when the player confirms with
                // the first button, which runs YesAction; the third button just closes the box.
                sellario_MSBoxData msgBoxData = new sellario_MSBoxData();
                msgBoxData.title = sellario_QuickLocalization.GetText("DeletePlayer");
                msgBoxData.message = sellario_QuickLocalization.GetText("AreYouSure");
                msgBoxData.button1Details = new sellario_MSBoxButton();
                msgBoxData.button1Details.buttonTitle = sellario_QuickLocalization.GetText("Ok");
                msgBoxData.button1Details.buttonAction = YesAction;
                msgBoxData.button3Details = new sellario_MSBoxButton();
                msgBoxData.button3Details.buttonTitle = sellario_QuickLocalization.GetText("Back");
                msgBoxData.button3Details.buttonAction = msgPanel.ClosePanel;
                msgPanel.DisplayMSBox(msgBoxData);
            }
                
        }

        private void YesAction()
        {
            // The path is rebuilt from the selected slot's label, so it names the same file that
            // ReloadData decoded that label from.
            System.IO.File.Delete(Defines.GetSavePath() + "/" + sellario_Utils.EncodeTo64(sellario_UtilsUI.GetTextForGivenSelectable(selectedButton)) + "."+ extensionName);
            // ReloadData disables load and delete again, so another slot must be selected before
            // the next action.
            ReloadData();
        }

        public void SelectButton(Button button)
        {
            selectedButton = button;
            loadProfileBut.enabled = true;
            deleteProfileBut.enabled = true;
        }

        public string GetSelectedProfile()
        {
            string prefabPrefix = Defines.GetPrefabDefaultKey();

            string selectedProfile = PlayerPrefs.GetString(prefabPrefix + sellario_PrefsDefines.selectedProfilePref);

            // Returns null when no name is stored or when its file no longer exists, for example
            // after it was deleted.
            if (selectedProfile.Length > 0 && System.IO.File.Exists(Defines.GetSavePath() + "/" + selectedProfile + "."+ extensionName))
            {
                return sellario_Utils.DecodeFrom64(selectedProfile);
            }
            return null;
        }

        public void SetSavePath()
        {
            string prefabPrefix = Defines.GetPrefabDefaultKey();
            string selectedProfile = PlayerPrefs.GetString(prefabPrefix + sellario_PrefsDefines.selectedProfilePref);

            // Unlike GetSelectedProfile, this does not check that a name is stored or that its
            // file exists.
            quickSerializer.filePath = "/" + selectedProfile + "."+ extensionName;
        }


        public void NewProfileOk()
        {
            // An enabled fifth slot means five profiles are listed, which is the most this screen
            // can show.
            if (button5.enabled)
            {
                Debug.LogError("Create profile already has 5 profiles so we can't create a new one.");
                return;
            }
            string curName = newProfileTField.text;
            // An empty name does nothing and leaves the dialog open.
            if (curName.Length > 0)
            {
                // Names are compared by their encoded file name, so a name that is already used
                // only shows a message box and nothing is overwritten.
                if (System.IO.File.Exists(Defines.GetSavePath() + "/" + sellario_Utils.EncodeTo64(curName) + "."+ extensionName))
                {
                    sellario_MSBoxData msgBoxData = new sellario_MSBoxData();
                    msgBoxData.title = sellario_QuickLocalization.GetText("FileExists");
                    msgBoxData.message = sellario_QuickLocalization.GetText("FileExistsText");
                    msgBoxData.button2Details = new sellario_MSBoxButton();
                    msgBoxData.button2Details.buttonTitle = sellario_QuickLocalization.GetText("Ok");
                    msgBoxData.button2Details.buttonAction = msgPanel.ClosePanel;
                    msgPanel.DisplayMSBox(msgBoxData);
                }
                else
                {
                    quickSerializer.ResetData();
                    quickSerializer.filePath = "/" + sellario_Utils.EncodeTo64(curName) + "."+ extensionName;
                    // The new file starts with the save version and the plain profile name as
                    // entries.
                    quickSerializer.AddData(sellario_PrefsDefines.versionOption, sellario_PrefsDefines.saveGameVerison);
                    quickSerializer.AddData(sellario_PrefsDefines.profileNameOption, curName);
                    sellario_SceneManager mngr = sellario_Singleton<sellario_SceneManager>.GetInstance();
                    // The scene manager is reset and its levelData cleared before SaveData, and
                    // SaveToFile comes only after all of this is set up.
                    mngr.ResetData(true);
                    mngr.levelData = null;
                    mngr.SaveData();
                    quickSerializer.SaveToFile();
                    newProfileMSB.SetActive(false);
                    string prefabPrefix = Defines.GetPrefabDefaultKey();
                    // Marks the new profile as selected, the same way LoadProfile does.
                    PlayerPrefs.SetString(prefabPrefix + sellario_PrefsDefines.selectedProfilePref, sellario_Utils.EncodeTo64(curName));
                    ReloadData();
                    CloseNewProfile();
                    // When no UI manager is found, the profile is still created, but Play is not
                    // called.
                    sellario_UIManager curUIManager = FindObjectOfType<sellario_UIManager>();
                    if(curUIManager == null)
                    {
                        Debug.LogError("Couldn't get the UI Manager!");
                    }
                    else
                    {
                        curUIManager.Play();
                    }

                }
            }
        }

        private void Update()
        {
            // Return submits the name whenever the field has text, whatever the state of the OK
            // button.
            if (Input.GetKeyDown(KeyCode.Return) && newProfileTField.text.Length > 0)
            {
                NewProfileOk();
            }
        }

        public void EnableNewProfileOkButton()
        {
            // OK is usable only while the field holds at least one character.
            if (newProfileTField.text.Length > 0)
            {
                profileOkBut.enabled = true;
            }
            else
            {
                profileOkBut.enabled = false;
            }
        }

        public void CloseNewProfile()
        {
            newProfileMSB.SetActive(false);
        }
    }
}
