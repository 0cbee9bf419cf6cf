/*
 * Holds the sound volume, music volume, full-screen and high-quality settings on one shared
 * instance, and moves them between its fields, PlayerPrefs and Unity's screen and quality APIs.
 * Each value is stored under a key made from Defines.GetPrefabDefaultKey() plus a
 * sellario_PrefsDefines name. LoadOptions reads those keys and applies quality and resolution, and
 * SaveOptions writes the same keys back. The static helpers wrap Unity calls, so UI code can use
 * them without the instance.
 */
namespace IxneLor
{
    //Foloseste singleton ca sa fie general
	public class sellario_QuickOptions : sellario_Singleton<sellario_QuickOptions>
	{
        /// <summary>
        /// Both volumes read as 1.0 when nothing has been saved yet.
        /// </summary>
        public float soundVolume,musicVolume;

        public bool isFullScreen = true;
        public bool isHighQuality = true;

        #region QualitySetup

        public static void SetResolution( int width, int height, bool fullscreen , int preferredRefreshRate = 0)
        {
            UnityEngine.Screen.SetResolution(width, height, fullscreen, preferredRefreshRate);
        }

        public static string[] GetQualitySettings()
        {
            return UnityEngine.QualitySettings.names;
        }

        public static void SetQualityWindow(int newQuality)
        {
            UnityEngine.QualitySettings.SetQualityLevel(newQuality, true);
        }

        #endregion QualitySetup

        #region Save/Load
        /// <summary>
        /// Load the options.
        /// </summary>
        public void LoadOptions(bool loadScreen)
        {
            string prefabPrefix = Defines.GetPrefabDefaultKey();
            soundVolume = UnityEngine.PlayerPrefs.GetFloat(prefabPrefix + sellario_PrefsDefines.sfxVolumeOption, 1.0f);
            musicVolume = UnityEngine.PlayerPrefs.GetFloat( prefabPrefix + sellario_PrefsDefines.musicVolumeOption, 1.0f);
            isHighQuality = UnityEngine.PlayerPrefs.GetInt(prefabPrefix + sellario_PrefsDefines.highQualityOption, 1) != 0;
            // High quality maps to quality level index 1 and low quality to index 0, so the
            // project's QualitySettings list needs at least two entries.
            SetQualityWindow(isHighQuality ? 1 : 0);
            //Not loading the screen if we are on build as we save the value then we will get it from Playerprefs 
            if (loadScreen)
            {
                isFullScreen = UnityEngine.PlayerPrefs.GetInt(prefabPrefix + sellario_PrefsDefines.fullScreenOption, 1) != 0;
            }
            else
            {
                isFullScreen = UnityEngine.Screen.fullScreen;
            }
            // The size and rate are fixed at 1280 by 768 at 60 Hz; only the full-screen flag
            // chosen above varies.
            SetResolution(1280, 768, isFullScreen, 60);
        }

        /// <summary>
        /// Load the options without reading the screen mode from the preferences.
        /// </summary>
        public void LoadOptions()
        {
            // Delegates to the shared instance rather than to this object, with loadScreen false,
            // so the screen mode comes from Screen.fullScreen.
            GetInstance().LoadOptions(false);
        }

        /// <summary>
        /// Saves the options.
        /// </summary>
        public void SaveOptions()
        {
            string prefabPrefix = Defines.GetPrefabDefaultKey();
            UnityEngine.PlayerPrefs.SetFloat(prefabPrefix + sellario_PrefsDefines.sfxVolumeOption, soundVolume);
            UnityEngine.PlayerPrefs.SetFloat(prefabPrefix + sellario_PrefsDefines.musicVolumeOption, musicVolume);
            UnityEngine.PlayerPrefs.SetInt(prefabPrefix + sellario_PrefsDefines.fullScreenOption, isFullScreen ? 1 : 0);
            UnityEngine.PlayerPrefs.SetInt(prefabPrefix + sellario_PrefsDefines.highQualityOption, isHighQuality ? 1 : 0);
            TownManager townManager = null;
            // TownManager is looked up by object name and is optional; when it is present, it is
            // told to re-apply quality after the new values have been set as prefs.
            UnityEngine.GameObject tempGo = UnityEngine.GameObject.Find("TownManager");
            if (tempGo != null)
            {
                townManager = (TownManager)tempGo.GetComponent("TownManager");
            }

            if (townManager != null)
            {
                townManager.ChangeGameQuality();
            }

            UnityEngine.PlayerPrefs.Save();
        }
        #endregion Save/Load
    }
}
