/*
 * Decides at startup whether a language still has to be chosen. If a language index is already
 * stored, it goes straight to the main scene; otherwise it stores and applies the default index.
 * SaveSelectedLanguage applies an index, saves it under the same PlayerPrefs key that Awake reads,
 * then loads mainScene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
    public class sellario_LanguageSelection : sellario_Singleton<sellario_QuickOptions>
    {
        [SerializeField]
        private int defaultLanguage = 1;

        private int gameLanguage = 0;

        [Tooltip("If we need to select the language we activate this object.")]
        public GameObject gameObjectToActivate;

        public string mainScene;

        private void Awake()
        {
            string key = Defines.GetPrefabDefaultKey();

            // A missing key reads as -1; both that and a stored 0 fall to the else branch, so
            // index 0 never counts as already chosen.
            gameLanguage = PlayerPrefs.GetInt(key + sellario_PrefsDefines.gameLanguageOption, -1);

            if (gameLanguage > 0)
            {
                // Language already defined, load next scene.
                sellario_SceneManager.LoadLevelAsync(mainScene, false);
            }
            else
            {
                // Language not defined, define it with default value.
                SaveSelectedLanguage(defaultLanguage);
            }
        }

        public void SaveSelectedLanguage(int languageValue)
        {
            gameLanguage = languageValue;

            // Create the keys for playerprefs
            string key = Defines.GetPrefabDefaultKey();

            // Get game language.
            string languageCode = sellario_UIDefines.GetGameLanguage(gameLanguage);
            // This also loads that language's dictionary before the next scene asks for any text.
            sellario_QuickLocalization.SwitchLanguage(languageCode);

            // Save game language.
            PlayerPrefs.SetInt(key + sellario_PrefsDefines.gameLanguageOption, gameLanguage);

            // Writes the prefs to disk at once, so the choice holds even if the app stops before
            // Unity saves on its own.
            PlayerPrefs.Save();

            // Load next level.
            sellario_SceneManager.LoadLevelAsync(mainScene, false);
        }
    }
}
