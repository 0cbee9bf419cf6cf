/*
 * Fills the UI Dropdown on the same object with one option per entry in keys, each option showing
 * that key's text in the active language.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxneLor
{
    public class sellario_DropdownLocalizer : MonoBehaviour
    {
        public string[] keys;

        // Use this for initialization
        void Start()
        {
            Dropdown dropdown = gameObject.GetComponent<Dropdown>();

            if (dropdown == null)
            {
                Debug.LogError("Can't find Dropdown object to localize.");

                return;
            }

            for (int i = 0; i < keys.Length; i++)
            {
                // Options are appended after any set in the inspector, in the order of keys; a key
                // with no translation shows as the key itself.
                dropdown.options.Add(new Dropdown.OptionData() { text = sellario_QuickLocalization.GetText(keys[i]) });
            }
        }
    }
}
