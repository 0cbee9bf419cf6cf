/*
 * Binds the options panel's two sliders and two toggles to the shared sellario_QuickOptions
 * instance. LoadOptions pulls the stored values into the controls. ChangeScreenMode and
 * ChangeHighQuality apply and store a toggle change at once. SaveOptions copies the sliders and
 * the full-screen toggle back to the instance, which then writes them out.
 */
using UnityEngine;
using UnityEngine.UI;


namespace IxneLor
{
    public class sellario_QuickOptionsUI : MonoBehaviour
    {
        [SerializeField] private Slider sfxSlider;
        [SerializeField] private Slider musicSlider;
        [SerializeField] private Toggle highQuality;
        [SerializeField] private Toggle fullScreen;

        /// <summary>
        /// True only while LoadOptions is setting the controls, so the toggle handlers can tell a
        /// programmatic change from a player's click.
        /// </summary>
        private bool blockChangeScreen = false;

        /// <summary>
        /// Fills in the Options panel with the saved appropriate data
        /// </summary>
        public void LoadOptions()
        {
            sellario_QuickOptions.GetInstance().LoadOptions();
            sfxSlider.value = sellario_QuickOptions.GetInstance().soundVolume;
            // Setting isOn raises the toggle's value-changed event for any hooked handlers; this
            // flag keeps ChangeScreenMode from acting on it and keeps ChangeHighQuality from
            // showing its message box.
            blockChangeScreen = true;
            // The toggle mirrors the live screen state, not the instance's isFullScreen field.
            fullScreen.isOn = UnityEngine.Screen.fullScreen;
            highQuality.isOn = sellario_QuickOptions.GetInstance().isHighQuality;
            musicSlider.value = sellario_QuickOptions.GetInstance().musicVolume;
            blockChangeScreen = false;

        }

        public void ChangeScreenMode()
        {
            if (!blockChangeScreen)
            {
                string prefabPrefix = Defines.GetPrefabDefaultKey();
                sellario_QuickOptions.GetInstance().isFullScreen = fullScreen.isOn;
                // The mode is applied and stored right away, without waiting for SaveOptions.
                UnityEngine.Screen.fullScreen = fullScreen.isOn;
                UnityEngine.PlayerPrefs.SetInt(prefabPrefix + sellario_PrefsDefines.fullScreenOption, sellario_QuickOptions.GetInstance().isFullScreen ? 1 : 0);
                UnityEngine.PlayerPrefs.Save();

            }
        }

        public void ChangeHighQuality(bool displayMessage)
        {
            if (!blockChangeScreen)
            {
                sellario_MessageBox curPanel = sellario_SingletonCreate<sellario_MessageBox>.GetInstance();
                sellario_MSBoxData titlePanelData = new sellario_MSBoxData();
                titlePanelData.title = sellario_QuickLocalization.GetText("MsgBoxTitleHQ");
                titlePanelData.message = sellario_QuickLocalization.GetText("ChangeQuality");
                titlePanelData.button2Details = new sellario_MSBoxButton();
                titlePanelData.button2Details.buttonTitle = sellario_QuickLocalization.GetText("MsgBoxOk");
                titlePanelData.button2Details.buttonAction = curPanel.ClosePanel;
                curPanel.DisplayMSBox(titlePanelData);
            }
            // Everything below runs even while blocked, so loading the panel still re-applies
            // quality level 1 or 0 and saves it.
            string prefabPrefix = Defines.GetPrefabDefaultKey();
            sellario_QuickOptions.GetInstance().isHighQuality = highQuality.isOn;
            UnityEngine.QualitySettings.SetQualityLevel(highQuality.isOn ? 1 : 0, true);
            UnityEngine.PlayerPrefs.SetInt(prefabPrefix + sellario_PrefsDefines.highQualityOption, highQuality.isOn ? 1 : 0);
            UnityEngine.PlayerPrefs.Save();
        }
        /// <summary>
        /// Save the options and then actually call the instance to save them.
        /// </summary>
        public void SaveOptions()
        {
            // The high-quality toggle is not copied here, because ChangeHighQuality has already
            // stored it on the instance.
            sellario_QuickOptions.GetInstance().soundVolume = sfxSlider.value;
            sellario_QuickOptions.GetInstance().musicVolume = musicSlider.value;
            sellario_QuickOptions.GetInstance().isFullScreen = fullScreen.isOn;
            sellario_QuickOptions.GetInstance().SaveOptions();
        }

        /// <summary>
        /// To return to the main menu in case of being actually inside a game.
        /// </summary>
        private void YesAction()
        {
            sellario_SceneManager.LoadLevelAsync(sellario_UIDefines.levelMainMenuName, false);
        }
    }
}
