/*
 * Reopens the profile whose encoded name is stored in PlayerPrefs, if its file exists under the
 * save path, by resetting the serializer, pointing it at that file and calling the scene manager's
 * LoadProfile.
 */
using UnityEngine;
using IxneLor;
public class LoadProfileData : MonoBehaviour
{
    /// <summary>
    /// Must match sellario_SaveLoadManager's extensionName.
    /// </summary>
    [SerializeField] private string extensionName = "sellario";
    // Start is called before the first frame update
    void Start()
    {
        sellario_QuickSerialization quickSerializer = sellario_Singleton<sellario_QuickSerialization>.GetInstance();

        string prefabPrefix = Defines.GetPrefabDefaultKey();
        string selectedProfile = PlayerPrefs.GetString(prefabPrefix + sellario_PrefsDefines.selectedProfilePref);

        if (selectedProfile.Length > 0 && System.IO.File.Exists(Defines.GetSavePath() + "/" + selectedProfile + "." + extensionName))
        {
            quickSerializer.ResetData();
            quickSerializer.filePath = "/" + selectedProfile + "." + extensionName;
            sellario_SceneManager mngr = sellario_SceneManager.GetInstance();
            mngr.LoadProfile();
        }
    }
}
