// The menu scenes: SplashScreen, LanguageSelection, MainMenu, Loading, Examples, and their prefabs.
using System;
using IxneLor;
using ProGrids;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Start
{
	public static partial class Scenes
	{
		// The message box: its object stays active, the window is shown by DisplayMSBox.
		static GameObject MessageBoxPrefab()
		{
			// The message box component sits on the root object, and every part it shows is built
			// under the Window child so that the box can hide and show them together.
			GameObject root = Build.Obj("sellario_MessageBox");
			sellario_MessageBox box = root.AddComponent<sellario_MessageBox>();
			box.modalWindowObject = Build.Obj("Window", root, false);
			box.title = Build.Label("Title", box.modalWindowObject);
			box.message = Build.Label("Message", box.modalWindowObject);
			box.iconImage = Build.Img("Icon", box.modalWindowObject, false);
			box.button1 = Build.Btn("Button1", box.modalWindowObject, string.Empty, null, false);
			box.button2 = Build.Btn("Button2", box.modalWindowObject, string.Empty, null, false);
			box.button3 = Build.Btn("Button3", box.modalWindowObject, string.Empty, null, false);
			// Transform.Find only looks for a direct child named Text, so each button must have
			// one, or GetComponent is called on null and fails.
			box.button1Text = box.button1.transform.Find("Text").GetComponent<Text>();
			box.button2Text = box.button2.transform.Find("Text").GetComponent<Text>();
			box.button3Text = box.button3.transform.Find("Text").GetComponent<Text>();
			return root;
		}

		// An achievement row of the list.
		static GameObject AchievementRowPrefab()
		{
			// The row object is named Button, the same key under which Register puts this prefab
			// into Resources.
			GameObject row = Build.Obj("Button");
			Build.Label("Name", row);
			Build.Label("Description", row);
			Build.Label("Remaining", row);
			Build.Img("Image", row);
			return row;
		}

		static GameObject NotificationPrefab()
		{
			// Register adds this prefab to Resources under the key Notification.
			GameObject notification = Build.Obj("Notification");
			Build.Label("Description", notification);
			return notification;
		}

		// The message box placed in the scene, as the last child of the canvas.
		static void PlaceMessageBox(GameObject canvas)
		{
			// Resources.Load finds the prefab that Register added under this key, and the clone is
			// parented to the canvas. Setting the name afterwards gives the instance the plain
			// registered name.
			UnityEngine.Object.Instantiate(Resources.Load("sellario_MessageBox"), canvas.transform).name = "sellario_MessageBox";
		}

		/// <summary>
		/// Loading builds its canvas by hand, which gives the same result as calling this with the
		/// default name.
		/// </summary>
		static GameObject NewCanvas(string name = "Canvas")
		{
			GameObject canvas = Build.Obj(name);
			canvas.AddComponent<Canvas>();
			return canvas;
		}

		static void SplashScreen()
		{
			GameObject canvas = NewCanvas();
			Image image = Build.Img("Splash", canvas);
			// The splash behaviour goes on the image's own object and takes its settings from the
			// fields set below.
			sellario_SplashScreen splash = image.gameObject.AddComponent<sellario_SplashScreen>();
			splash.imagePath = "/Splash/logo";
			splash.imageExtension = "png";
			splash.destroyAfter = 3;
			splash.respondToClick = true;
			// LanguageSelection is the scene that Register adds right after SplashScreen, so a
			// click or the timeout moves on to it.
			splash.sceneToSwitch = "LanguageSelection";
			// This object is not parented to the canvas. Its movie is assigned through Build.Set
			// by the member name myMovie.
			Build.Set(Build.Obj("PlayBBLogo").AddComponent<PlayBBLogo>(), "myMovie", new MovieTexture { name = "PlayBBLogo" });
		}

		static void LanguageSelection()
		{
			GameObject canvas = NewCanvas();
			sellario_LanguageSelection selection = Build.Obj("LanguageSelection", canvas).AddComponent<sellario_LanguageSelection>();
			selection.mainScene = "MainMenu";
			// The Languages object holds the title and both buttons, so it is the object the
			// selection component activates.
			selection.gameObjectToActivate = Build.Obj("Languages", canvas);
			Build.Label("Title", selection.gameObjectToActivate, "Language", "Language");
			// English saves 1 and Romanian saves 2. The Options dropdown lists the same two keys
			// in this same order.
			Build.KeyBtn("English", selection.gameObjectToActivate, "English", () => selection.SaveSelectedLanguage(1));
			Build.KeyBtn("Romanian", selection.gameObjectToActivate, "Romanian", () => selection.SaveSelectedLanguage(2));
		}

		static void MainMenu()
		{
			Build.Music("MainMenuMusic1", "MainMenuMusic2");
			// GameManager sits at the scene root, outside the canvas, with the resolution and
			// profile-loading behaviours.
			GameObject manager = Build.Obj("GameManager");
			manager.AddComponent<SetResolution>();
			manager.AddComponent<LoadProfileData>();
			GameObject canvas = NewCanvas();

			// The splash of the menu: a tap fades to black, shows the menu and fades back in.
			MainMenuSplashScreen menuSplash = Build.Obj("MainMenuSplash", canvas).AddComponent<MainMenuSplashScreen>();
			Build.Img("Logo", menuSplash.gameObject);
			// Menu is built with false and handed to the splash as the object to activate. Every
			// panel, the new-profile box and the credits hang under it.
			GameObject menu = Build.Obj("Menu", canvas, false);
			menuSplash.gameObjectToActivate = menu;
			sellario_UIManager ui = menu.AddComponent<sellario_UIManager>();

			// The main panel, opened by the menu as it shows; the other panels take its place until Back.
			Animator mainPanel = Build.Panel("MainPanel", menu);
			GameObject main = mainPanel.gameObject;
			Build.Set(ui, "initiallyOpen", mainPanel);
			Build.Set(ui, "profileText", Build.Label("ProfileText", main));
			Build.KeyBtn("Play", main, "MainPlay", ui.Play);
			// The click sound is a PlaySound behaviour whose source is an audio object under the
			// main panel, using the Click clip.
			Build.Set(Build.Obj("ClickSound", main).AddComponent<PlaySound>(), "soundSource", Build.Audio("ClickSound", main, "Click"));

			// Profiles: five slots, new, load and delete, and the new-profile box over the panel. The manager is
			// awake before the menu's OnEnable asks it for the selected profile.
			Animator profilesPanel = Build.Panel("ProfilesPanel", menu);
			GameObject profiles = profilesPanel.gameObject;
			Build.Set(ui, "loadGameAnim", profilesPanel);
			Build.KeyBtn("Profiles", main, "MainProfiles", () => ui.OpenPanel(profilesPanel));
			sellario_SaveLoadManager saveLoad = Build.Obj("sellario_ProfileManager").AddComponent<sellario_SaveLoadManager>();
			Build.Label("Title", profiles, "MainProfiles", "MainProfiles");
			// Build.Set matches fields by name, so i = 3 builds Profile3 and assigns it to
			// button3. Because slot is declared inside the loop, each listener captures its own
			// button.
			for (int i = 1; i <= 5; i++)
			{
				Button slot = Build.Btn("Profile" + i, profiles, string.Empty);
				slot.onClick.AddListener(() => saveLoad.SelectButton(slot));
				Build.Set(saveLoad, "button" + i, slot);
			}
			Build.Set(saveLoad, "newProfileBut", Build.KeyBtn("New", profiles, "ProfilesNew", saveLoad.NewProfile));
			// LoadProfile runs first so that ReloadProfileName reads the newly loaded profile into
			// the main panel's text.
			Build.Set(saveLoad, "loadProfileBut", Build.KeyBtn("Load", profiles, "ProfilesLoad", () => { saveLoad.LoadProfile(); ui.ReloadProfileName(); }));
			Build.Set(saveLoad, "deleteProfileBut", Build.KeyBtn("Delete", profiles, "ProfilesDelete", saveLoad.DeleteProfile));
			Build.KeyBtn("Back", profiles, "Back", () => ui.OpenPanel(mainPanel));
			// The new-profile box hangs under Menu rather than under the profiles panel, and it is
			// built with false. Its focus component gets the profiles panel as its animator.
			GameObject newBox = Build.Obj("NewProfileBox", menu, false);
			newBox.AddComponent<sellario_SELLARIOFocus>().anim = profilesPanel;
			Build.Set(saveLoad, "newProfileMSB", newBox);
			Build.Label("Title", newBox, "ProfileName", "ProfileName");
			// The field's text is ignored; each change only asks the manager to update the OK
			// button.
			Build.Set(saveLoad, "newProfileTField", Build.Field("NameField", newBox, text => saveLoad.EnableNewProfileOkButton()));
			Build.Set(saveLoad, "profileOkBut", Build.KeyBtn("OK", newBox, "Ok", saveLoad.NewProfileOk));
			Build.KeyBtn("Cancel", newBox, "Back", saveLoad.CloseNewProfile);

			// Options: volumes with their percentage, quality and full screen, the language list.
			Animator optionsPanel = Build.Panel("OptionsPanel", menu);
			GameObject options = optionsPanel.gameObject;
			sellario_QuickOptionsUI optionsUI = options.AddComponent<sellario_QuickOptionsUI>();
			// The panel opens before LoadOptions runs, so the controls are refilled from the saved
			// options every time Options is pressed.
			Build.KeyBtn("Options", main, "MainOptions", () => { ui.OpenPanel(optionsPanel); optionsUI.LoadOptions(); });
			// For Sound the loop builds SoundLabel with key OptionsSound and SoundSlider, which
			// becomes sfxSlider. For Music it builds MusicLabel, MusicSlider and musicSlider.
			foreach (string volume in new[] { "Sound", "Music" })
			{
				Build.Label(volume + "Label", options, volume, "Options" + volume);
				Slider slider = Build.Sld(volume + "Slider", options);
				Build.Label("Text", slider.gameObject);
				// The Text label under the slider is built first, then the slider behaviour is
				// added and given displayType 1.
				Build.Set(slider.gameObject.AddComponent<sellario_QuickSlider>(), "displayType", 1);
				Build.Set(optionsUI, volume == "Sound" ? "sfxSlider" : "musicSlider", slider);
			}
			Build.Set(optionsUI, "highQuality", Build.Tog("HighQuality", options, "OptionsHighQuality", on => optionsUI.ChangeHighQuality(true)));
			// The toggle's value is ignored; each change calls ChangeScreenMode.
			Build.Set(optionsUI, "fullScreen", Build.Tog("FullScreen", options, "OptionsFullScreen", on => optionsUI.ChangeScreenMode()));
			foreach (string toggle in new[] { "HighQuality", "FullScreen" })
				options.transform.Find(toggle + "/Label").gameObject.AddComponent<sellario_TextLocalizer>().key = "Options" + toggle;
			Build.Label("LanguageLabel", options, "OptionsLanguage", "OptionsLanguage");
			GameObject language = Build.Obj("Language", options);
			language.AddComponent<Dropdown>();
			language.AddComponent<sellario_DropdownLocalizer>().keys = new[] { "English", "Romanian" };
			Build.KeyBtn("Save", options, "OptionsSave", optionsUI.SaveOptions);
			Build.KeyBtn("Back", options, "Back", () => ui.OpenPanel(mainPanel));

			// Achievements: the list that sellario_QuickAchievements fills when the panel first opens (its rows
			// are read with the active-only GetComponentsInChildren).
			Animator achievementsPanel = Build.Panel("AchievementsPanel", menu);
			Build.KeyBtn("Achievements", main, "MainAchievements", () => ui.OpenPanel(achievementsPanel));
			Build.Label("Title", achievementsPanel.gameObject, "Achievements", "Achievements");
			Build.Achievements(achievementsPanel.gameObject, Build.Obj("List", achievementsPanel.gameObject));
			Build.KeyBtn("Back", achievementsPanel.gameObject, "Back", () => ui.OpenPanel(mainPanel));

			// Credits: toggled by its button, sliding in; pages browsed with next and previous.
			GameObject credits = Build.Obj("CreditsPanel", menu, false);
			credits.AddComponent<CanvasGroup>();
			GameObject window = Build.Obj("Window", credits);
			// PanelAutoPlay moves the Window and uses the panel itself as the background. The
			// Close button below calls its closePanel.
			PanelAutoPlay autoPlay = credits.AddComponent<PanelAutoPlay>();
			autoPlay.targetGameObject = window;
			autoPlay.targetGameObejctBackground = credits;
			// The Credits button is built without an action; its listener is added once the toggle
			// component exists.
			Button creditsButton = Build.KeyBtn("Credits", main, "MainCredits");
			sellario_ToggleButton toggleButton = creditsButton.gameObject.AddComponent<sellario_ToggleButton>();
			creditsButton.onClick.AddListener(() => toggleButton.TogglePanel(credits));
			Build.Label("Title", window, "Credits", "Credits");
			GameObject browserMenu = Build.Obj("ObjectBrowserMenu", window);
			sellario_ObjectBrowser browser = browserMenu.AddComponent<sellario_ObjectBrowser>();
			// There are three page slots, one for each page built below. Page1 shows the localized
			// CreditsText, while i = 1 builds Page2 showing the fixed text "Page 2" with no key.
			browser.displayGOList = new sellario_DisplayGO[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject page = Build.Obj("Page" + (i + 1), browserMenu, false);
				Build.Label("Text", page, i == 0 ? "CreditsText" : "Page " + (i + 1), i == 0 ? "CreditsText" : null);
				browser.displayGOList[i] = new sellario_DisplayGO { displayGO = page };
			}
			// The browser stores the Next and Prev buttons as GameObjects, not as Button
			// components.
			Build.Set(browser, "nextButton", Build.Btn("Next", browserMenu, ">", browser.ShowNext).gameObject);
			Build.Set(browser, "prevButton", Build.Btn("Prev", browserMenu, "<", browser.ShowPrevious).gameObject);
			Build.KeyBtn("Close", window, "Back", autoPlay.closePanel);

			Build.KeyBtn("Quit", main, "MainQuit", () => ui.Quit());
			// The black screen is added to the canvas after Menu, so it is a later sibling and
			// covers the menu while the splash fades. Its CanvasGroup carries the alpha.
			GameObject black = Build.Img("BlackScreen", canvas).gameObject;
			black.AddComponent<CanvasGroup>();
			menuSplash.blackScreenForFade = black;
			PlaceMessageBox(canvas);
		}

		static void Loading()
		{
			GameObject canvas = Build.Obj("Canvas");
			canvas.AddComponent<Canvas>();
			Image bar = Build.Img("LoadingBar", canvas);
			// The bar starts empty.
			bar.fillAmount = 0f;
			Build.Label("Text", bar.gameObject);
			// The Text label is already under the bar when the loading behaviour is added. The
			// next line gets the same component back with GetComponent to set its message.
			Build.Set(bar.gameObject.AddComponent<sellario_Loading>(), "displayType", 3);
			Build.Set(bar.GetComponent<sellario_Loading>(), "progressMessage", "Loading");
		}

		// The example scripts, each with a button for each of its public methods.
		static void Examples()
		{
			GameObject canvas = NewCanvas();

			QuickSerializationExample serialization = Build.Obj("QuickSerializationExample", canvas).AddComponent<QuickSerializationExample>();
			foreach (string method in new[] { "AddStringData", "GetStringData", "RemoveStringData", "AddIntData", "GetIntData", "RemoveIntData",
				"AddFloatData", "GetFloatData", "RemoveFloatData", "AddDoubleArray", "GetDoubleArray", "RemoveDoubleArray",
				"AddVector2", "GetVector2", "RemoveVector2", "SaveToPrefs", "LoadFromPrefs", "SaveToXML", "LoadFromXML", "SaveToFile", "LoadFromFile" })
				Build.Btn(method, serialization.gameObject, method, (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), serialization, method));

			QuickAchievementsExample achievements = Build.Obj("QuickAchievementsExample", canvas).AddComponent<QuickAchievementsExample>();
			Build.Btn("GetAchievement1", achievements.gameObject, "GetAchievement1", achievements.GetAchievement1);
			Build.Btn("GetAchievement2", achievements.gameObject, "GetAchievement2", achievements.GetAchievement2);
			Build.Btn("ResetAchievements", achievements.gameObject, "ResetAchievements", achievements.ResetAchievements);
			// The list is built under the example object, while the canvas is passed as the first
			// argument.
			Build.Achievements(canvas, Build.Obj("List", achievements.gameObject));

			TextMB textMB = Build.Obj("TextMB", canvas).AddComponent<TextMB>();
			textMB.icon = Build.Blank();
			textMB.textDspl = Build.Label("TextDisplay", textMB.gameObject);
			Build.Btn("Test1", textMB.gameObject, "Test1", textMB.Test1);
			Build.Btn("Test2", textMB.gameObject, "Test2", textMB.Test2);

			GameObject dialogExample = Build.Obj("QuickDialogExample", canvas);
			dialogExample.AddComponent<QuickDialogExample>();
			// The dialog is built on the canvas, and the button shows the entry Intro1 through it.
			sellario_QuickDialog dialog = Build.Dialogs(canvas, null);
			Build.Btn("DisplayText", dialogExample, "DisplayText", () => dialog.DisplayText("Intro1"));

			Build.Obj("QuickLocalizationExample", canvas).AddComponent<QuickLocalizationExample>();

			ProGridsExample proGrids = Build.Obj("ProGridsExample", canvas).AddComponent<ProGridsExample>();
			// The example object carries its own Camera.
			proGrids.gameObject.AddComponent<Camera>();
			Build.Btn("PrintResults", proGrids.gameObject, "PrintResults", proGrids.PrintResults);
			PlaceMessageBox(canvas);
		}
	}
}
