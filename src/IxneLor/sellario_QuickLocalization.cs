using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace IxneLor
{
    /// <summary>
    /// The quick localization class that we need to attach to an object in the Scene to read the localization data.
    /// </summary>
    public class sellario_QuickLocalization : sellario_Singleton<sellario_QuickLocalization>
    {
        [HideInInspector]
        public string fileName = "text.xml";

        /// <summary>
        /// Empty until a language is loaded; GetTextInt treats empty as never loaded.
        /// </summary>
        private Dictionary<string, string> keyValues = new Dictionary<string, string>();

        [HideInInspector]
        public string language = "en";

        /// <summary>
        /// Switch the language with the given argument.
        /// </summary>
        /// <param name="lang">The language to load.</param>
        public static void SwitchLanguage(string lang)
        {
            GetInstance().language = lang;
            GetInstance().LoadDataInt();
        }

        /// <summary>
        /// Get text from localization file. If the key does not exist in the language settings file
        /// a warning is displayed and the key itself is returned.
        /// </summary>
        /// <param name="key">The key to load.</param>
        /// <returns>The value from the localization settings.</returns>
        public static string GetText(string key)
        {
            return GetInstance().GetTextInt(key);
        }

        /// <summary>
        /// Missing keys return the key itself, so the UI shows something instead of null.
        /// </summary>
        string GetTextInt(string key)
        {
            if (keyValues.Count == 0)
            {
                // no keys ?? .. load database
                string keyPrefs = Defines.GetPrefabDefaultKey();
                // Falls back to language 1 when no choice is stored yet.
                int languageValue = PlayerPrefs.GetInt(keyPrefs + sellario_PrefsDefines.gameLanguageOption, 1);
                language = sellario_UIDefines.GetGameLanguage(languageValue);

                LoadDataInt();
            }

            // load
            if (keyValues.ContainsKey(key))
            {
                return keyValues[key];
            }
            else
            {
                Debug.LogWarning("Key " + key + " not found for language " + language + ".");
            }

            return key;
        }
        /// <summary>
        /// Loads the localization data for the current language.
        /// </summary>
        public static void LoadData()
        {
            GetInstance().LoadDataInt();
        }

        /// <summary>
        /// Reads Data/Language/FileName under the data path; a missing file throws from
        /// File.ReadAllText.
        /// </summary>
        void LoadDataInt()
        {
            // get file..
            string resFileLoad = File.ReadAllText(Application.dataPath + "/" + Defines.dataXMLPath + "/" + language + "/" + fileName);
            XmlDocument xmlDoc = new XmlDocument();
            // Turning off the resolver stops external entities and DTDs from being fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(resFileLoad);

            if (xmlDoc == null)
            {
                Debug.LogError("Couldn't Load Xml language file.");

                return;
            }

            // Cleared only after parsing succeeds, so a parse error leaves the old values in
            // place.
            keyValues.Clear();

            XmlNodeList values = xmlDoc.SelectNodes("/Data/Values");

            foreach (XmlNode item in values)
            {
                // For a duplicate key the first value is kept.
                if (keyValues.ContainsKey(item["Key"].InnerText))
                {
                    Debug.LogWarning("Localization already contains key " + item["Key"].InnerText + " for language " + language);
                }
                else
                {
                    keyValues.Add(item["Key"].InnerText, item["Value"].InnerText);
                }
            }
        }
    }

    /// <summary>
    /// Uses the constructor to request the key, which also loads the language data if it is still
    /// empty.
    /// </summary>
    public class sellario_QuickLocalizationAttribute : System.Attribute
    {
        public sellario_QuickLocalizationAttribute(string key)
        {
            sellario_QuickLocalization.GetText(key);
        }
    }

}                         // End of Name Space
