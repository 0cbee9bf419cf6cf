/*
 * Flips the active flag of the panel passed in, so repeated calls show and hide it in turn.
 */
using UnityEngine;

namespace IxneLor
{
    public class sellario_ToggleButton : MonoBehaviour
    {
        public void TogglePanel(GameObject panel)
        {
            panel.SetActive(!panel.activeSelf);
        }
    }
}
