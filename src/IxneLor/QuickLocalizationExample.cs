/*
 * Logs the same two localization keys first in English and then in Romanian, so the console shows
 * the returned text following the active language.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
    public class QuickLocalizationExample : MonoBehaviour
    {
        [sellario_QuickLocalizationAttribute("Language")]
        sellario_QuickLocalization localization;
        string textString;

        // Use this for initialization
        void Start()
        {
            // SwitchLanguage reloads the dictionary from the folder named by the code, so every
            // GetText after it reads the new language; a key that is not found comes back
            // unchanged, with a warning.
            sellario_QuickLocalization.SwitchLanguage("en");

            Debug.Log("Data: " + sellario_QuickLocalization.GetText("Language"));
            Debug.Log("Data: " + sellario_QuickLocalization.GetText("English"));
            Debug.Log("Data (same string as above, but from attributes): " + sellario_QuickLocalization.GetText("English"));

            sellario_QuickLocalization.SwitchLanguage("ro");

            Debug.Log("Data: " + sellario_QuickLocalization.GetText("Language"));
            Debug.Log("Data: " + sellario_QuickLocalization.GetText("English"));
            Debug.Log("Data (same string as above, but from attributes): " + sellario_QuickLocalization.GetText("English"));
        }
    }
}
