using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
    /// <summary>
    /// Quick localization example:
    /// It localizes the Text object in this GameObject.
    /// </summary>
    public class sellario_TextLocalizer : MonoBehaviour
    {
        public string key;

        // Use this for initialization
        void Start()
        {
            Text uiText = gameObject.GetComponent<Text>();

            if (uiText == null)
            {
                Debug.LogError("Can't find Text object to localize.");

                return;
            }

            uiText.text = sellario_QuickLocalization.GetText(key);
        }
    }
}
