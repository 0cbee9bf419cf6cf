// The menu scenes driven as a player would: splash, language, main menu (profiles, options, play, quit,
// achievements, credits) and the examples scene.
using System;
using System.IO;
using System.Linq;
using IxneLor;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test drives scenes through a Player, whose Play takes a scene name and commands such as
	/// "tap", "wait 1.1", "click Name" or "type Field text" and returns the printed output; the
	/// asserts search that text, often through Player.After to look only past a given command.
	/// </summary>
	public class MenuTests
	{
		// The menu after the tap on its splash (the fade to black takes a second).
		static readonly string[] OpenMenu = { "tap", "wait 1.1" };

		static string[] Menu(params string[] commands)
		{
			// Every menu script starts with the splash tap and the 1.1 s wait, then the caller's
			// commands.
			return OpenMenu.Concat(commands).ToArray();
		}

		// With no profile yet the menu opens the profiles panel: its new-profile box closed and Back give the main panel.
		static string[] MainPanel(params string[] commands)
		{
			// The two extra clicks run after OpenMenu and before the caller's commands; they
			// assume the menu opened on the profiles panel, as it does with no profile.
			return Menu(new[] { "click Cancel", "click ProfilesPanel/Back" }.Concat(commands).ToArray());
		}

		// The game's key prefix, once the player's stored prefs are read back as the game reads them.
		static string Prefs(Player player)
		{
			player.LoadPrefs();
			// Callers append a name such as "GameLanguage" or "SFXVolume" to this prefix to build
			// the PlayerPrefs key they read.
			return Defines.GetPrefabDefaultKey();
		}

		static string ProfileFile(Player player, string name)
		{
			// The file name is the profile name passed through EncodeTo64 plus ".sellario", inside
			// the player's save folder; tests check whether it exists to see a profile made or
			// deleted.
			return Path.Combine(player.SaveFolder, sellario_Utils.EncodeTo64(name) + ".sellario");
		}

		// The first line (the scene) of each show.
		static string[] Screens(string output)
		{
			// Output is cut at each "> show" line, the text before the first one is dropped, and
			// only the first line of each piece is kept: "> show\nScene: MainMenu\n  ..." gives
			// "Scene: MainMenu".
			return output.Split("> show\n").Skip(1).Select(s => s.Split('\n')[0]).ToArray();
		}

		[Fact]
		public void SplashShowsBothImagesByTimerAndByTapThenTheLanguageIsStored()
		{
			using (var player = new Player())
			{
				// Times add up: 2.9 s is still inside the first 3 s image, 5.9 s inside the
				// second, and 6.4 s is past both, so the menu has loaded.
				string timer = player.Play("SplashScreen", "wait 2.9", "show", "wait 3", "show", "wait 0.5", "show");
				Assert.Contains("GUI: texture PlayBBLogo at (0, 0, 1280, 768), movie playing", timer);
				// The second image restarts the 3 s timer, so the splash lasts two periods.
				Assert.Equal(new[] { "Scene: SplashScreen", "Scene: SplashScreen", "Scene: MainMenu" }, Screens(timer));

				// A tap on the first image ends its timer: the second image gets its own 3 s.
				Assert.Equal(new[] { "Scene: SplashScreen", "Scene: MainMenu" }, Screens(player.Play("SplashScreen", "wait 2", "tap", "wait 1.5", "show", "wait 2", "show")));

				// The first tap leaves the splash shown, the second reaches language selection,
				// and 0.1 s later the main menu has loaded.
				string tap = player.Play("SplashScreen", "tap", "show", "tap", "show", "wait 0.1", "show");
				Assert.Equal(new[] { "Scene: SplashScreen", "Scene: LanguageSelection", "Scene: MainMenu" }, Screens(tap));
				// The default 0 differs from the expected 1, so the check fails if the language
				// was never stored.
				Assert.Equal(1, PlayerPrefs.GetInt(Prefs(player) + "GameLanguage", 0));
			}
		}

		[Fact]
		public void LanguageChosenOnFirstRunIsKeptOnLaterRuns()
		{
			using (var player = new Player())
			{
				player.Play("LanguageSelection", "click Romanian", "wait 0.1");
				Assert.Equal(2, PlayerPrefs.GetInt(Prefs(player) + "GameLanguage", 0));
				// On this second run no language is clicked: a tap and 1.2 s lead to the main
				// menu, whose profile slot text comes out in Romanian.
				string later = player.Play("LanguageSelection", "wait 0.1", "tap", "wait 1.2", "show");
				Assert.Contains("Level MainMenu loaded.", later);
				Assert.Contains("Canvas/Menu/ProfilesPanel/Profile1/Text: Profil nou", later);
				Assert.Equal(2, PlayerPrefs.GetInt(Prefs(player) + "GameLanguage", 0));
			}
		}

		[Fact]
		public void TapOnMenuSplashShowsMenuAndNewProfileBoxWithNoProfile()
		{
			using (var player = new Player())
			{
				string output = player.Play("MainMenu", "show", "tap", "wait 0.5", "show", "wait 0.7", "show", "click ProfilesPanel/Back", "show");
				// Each piece runs from one show to the next, so shows[0] is before the tap,
				// shows[1] is 0.5 s after it and shows[2] is 1.2 s after it.
				string[] shows = output.Split("> show\n").Skip(1).ToArray();
				Assert.DoesNotContain("Canvas/Menu/", shows[0]);
				Assert.DoesNotContain("Canvas/Menu/", shows[1]);
				// The main panel gives way to the profiles panel.
				Assert.DoesNotContain("MainPanel", shows[2]);
				Assert.Contains("[Canvas/Menu/ProfilesPanel/New]", shows[2]);
				Assert.Contains("Canvas/Menu/NewProfileBox/NameField: \"\"", shows[2]);
				Assert.Contains("[Canvas/Menu/NewProfileBox/OK] (off)", shows[2]);
				Assert.Contains("Canvas/Menu/MainPanel/Play/Text: Play", shows[3]);
			}
		}

		[Fact]
		public void ProfilesAreCreatedRefusedTwiceLoadedAndDeleted()
		{
			using (var player = new Player())
			{
				// Typing a name turns OK on (no "(off)" after it), and OK writes the profile file.
				string create = player.Play("MainMenu", Menu("type NameField Ana", "show", "click OK", "wait 0.2"));
				Assert.Contains("[Canvas/Menu/NewProfileBox/OK]\n", create);
				Assert.True(File.Exists(ProfileFile(player, "Ana")));

				// A second "Ana" brings up the "Profile exists" box; after its Button2, the name
				// Bob is typed and accepted.
				string again = player.Play("MainMenu", Menu("show", "click Profiles", "click New", "type NameField Ana", "click OK", "show",
					"click Window/Button2", "type NameField Bob", "click OK"));
				Assert.Contains("Canvas/Menu/MainPanel/ProfileText: Welcome, Ana", again);
				Assert.Contains("Canvas/Menu/ProfilesPanel/Profile1/Text: Ana", again);
				Assert.Contains("Canvas/sellario_MessageBox/Window/Title: Profile exists", Player.After(again, "click OK"));
				Assert.True(File.Exists(ProfileFile(player, "Bob")));

				// Bob, made last, is welcomed at the start; loading slot 1 switches to Ana, and
				// the confirmed delete removes her file.
				string load = player.Play("MainMenu", Menu("show", "click Profiles", "click Profile1", "click Load", "click ProfilesPanel/Back", "show",
					"click Profiles", "click Delete", "show", "click Window/Button1", "show"));
				Assert.Contains("ProfileText: Welcome, Bob", load);
				Assert.Contains("ProfileText: Welcome, Ana", Player.After(load, "click Load"));
				Assert.Contains("Window/Title: Delete player", Player.After(load, "click Delete"));
				Assert.False(File.Exists(ProfileFile(player, "Ana")));
				string deleted = Player.After(load, "click Window/Button1");
				Assert.Contains("Canvas/Menu/ProfilesPanel/Profile1/Text: Bob", deleted);
				// With Ana gone, Bob moves up to slot 1 and slot 2 is turned off.
				Assert.Contains("[Canvas/Menu/ProfilesPanel/Profile2] (off)", deleted);
			}
		}

		[Fact]
		public void FiveProfilesFillTheSlotsAndTurnNewOff()
		{
			using (var player = new Player())
			{
				player.Play("MainMenu", Menu("type NameField Ana", "click OK"));
				// Copies of Ana's file under other names make four more profiles without using the
				// menu, five in all.
				foreach (string name in new[] { "Bob", "Cat", "Dan", "Eve" })
					File.Copy(ProfileFile(player, "Ana"), ProfileFile(player, name));
				string five = player.Play("MainMenu", Menu("click Profiles", "show", "click New"));
				Assert.Contains("[Canvas/Menu/ProfilesPanel/Profile5]\n", five);
				Assert.Contains("[Canvas/Menu/ProfilesPanel/New] (off)", five);
				// With all five slots taken, clicking New is refused, and no overflow warning is
				// printed.
				Assert.Contains("click refused: New is disabled", five);
				Assert.DoesNotContain("More profiles", five);

				File.Copy(ProfileFile(player, "Ana"), ProfileFile(player, "Fay"));
				// A sixth file is more than the five slots, and just starting the menu prints the
				// warning.
				Assert.Contains("Warning: More profiles than we can display", player.Play("MainMenu", "wait 0.1"));
			}
		}

		[Fact]
		public void OptionsShowSaveVolumesQualityAndFullScreen()
		{
			using (var player = new Player())
			{
				// Sliders and Save store the volumes, the HighQuality toggle opens a Quality box
				// that Button2 closes, then LeftAlt with Return is pressed; afterwards full screen
				// is stored as 0.
				string first = player.Play("MainMenu", MainPanel("click Options", "show", "slide SoundSlider 0.25", "slide MusicSlider 0.5",
					"click Save", "toggle HighQuality", "show", "click Window/Button2", "key LeftAlt Return"));
				// The first show comes before any change, so it has the defaults: sound at 1.00,
				// high quality on, English selected.
				Assert.Contains("Canvas/Menu/OptionsPanel/SoundSlider: <1.00>", first);
				Assert.Contains("Canvas/Menu/OptionsPanel/HighQuality: [x]", first);
				Assert.Contains("Canvas/Menu/OptionsPanel/Language: {English, Romanian} #0", first);
				Assert.Contains("Window/Title: Quality", Player.After(first, "toggle HighQuality"));
				string prefs = Prefs(player);
				// Each default differs from the expected value, so a key that was never written
				// fails the check.
				Assert.Equal(0.25f, PlayerPrefs.GetFloat(prefs + "SFXVolume", 1f));
				Assert.Equal(0.5f, PlayerPrefs.GetFloat(prefs + "MusicVolume", 1f));
				Assert.Equal(0, PlayerPrefs.GetInt(prefs + "HighQuality", 1));
				Assert.Equal(0, PlayerPrefs.GetInt(prefs + "FullScreen", 1));

				// SetResolution applies the stored full-screen flag; filling the panel shows no quality message.
				string second = player.Play("MainMenu", MainPanel("click Options", "show"));
				// The second run reads the stored prefs back: music plays at 0.50 and the sliders
				// show 25% and 50%.
				Assert.Contains("Sound: MainMenuMusic", second);
				Assert.Contains("(volume 0.50)", second);
				Assert.Contains("Canvas/Menu/OptionsPanel/SoundSlider: <0.25>", second);
				Assert.Contains("Canvas/Menu/OptionsPanel/SoundSlider/Text: 25%", second);
				Assert.Contains("Canvas/Menu/OptionsPanel/MusicSlider/Text: 50%", second);
				Assert.Contains("Canvas/Menu/OptionsPanel/HighQuality: [ ]", second);
				Assert.Contains("Canvas/Menu/OptionsPanel/FullScreen: [ ]", second);
				Assert.DoesNotContain("Title: Quality", second);
			}
		}

		[Fact]
		public void PlayStartsNewGameThroughLoadingOrOffersResume()
		{
			using (var player = new Player())
			{
				player.Play("MainMenu", Menu("type NameField Ana", "click OK"));
				// Three shows 0.02 s apart catch the loading bar at 0%, 33% and 66%; the last 0.1
				// s wait lets Intro load.
				string play = player.Play("MainMenu", Menu("click Play", "wait 0.02", "show", "wait 0.02", "show", "wait 0.02", "show", "wait 0.1"));
				Assert.Contains("Canvas/LoadingBar/Text: Loading 0%", play);
				Assert.Contains("Canvas/LoadingBar/Text: Loading 33%", play);
				Assert.Contains("Canvas/LoadingBar/Text: Loading 66%", play);
				Assert.Contains("Level Intro loaded.", play);

				// A saved game, as the town leaves it: past the intro levels, with level data.
				player.SaveGame("Ana", 200, 2, 1);

				// With a saved game Play asks first; Button3, labelled Resume, loads TownLevel.
				string resume = player.Play("MainMenu", Menu("click Play", "show", "click Window/Button3", "wait 0.2"));
				Assert.Contains("Window/Message: Start a new game or resume the saved one?", resume);
				Assert.Contains("Canvas/sellario_MessageBox/Window/Button1/Text: New", resume);
				Assert.Contains("Canvas/sellario_MessageBox/Window/Button3/Text: Resume", resume);
				Assert.Contains("Level TownLevel loaded.", resume);
			}
		}

		[Fact]
		public void QuitAsksNoClosesYesEndsTheProgram()
		{
			using (var player = new Player())
			{
				// Button3 closes the question with no effect; Button1 ends the program, so the
				// output stops at that click and the last show never prints.
				string output = player.Play("MainMenu", MainPanel("click Quit", "show", "click Window/Button3", "show", "click Quit", "click Window/Button1", "show"));
				Assert.Contains("Canvas/sellario_MessageBox/Window/Message: Do you want to quit the game?", output);
				Assert.DoesNotContain("Window/Title", Player.After(output, "click Window/Button3"));
				Assert.EndsWith("> click Window/Button1", output.TrimEnd());
				Assert.Equal(1, PlayerPrefs.GetInt(Prefs(player) + "FullScreen", 0));
			}
		}

		[Fact]
		public void AchievementsGainProgressNotifyResetAndSurviveRestart()
		{
			using (var player = new Player())
			{
				// The two buttons give an achievement and some progress; the list shows level 2
				// won and houses at 0.5/1, and 11 s later the notification is gone.
				string gain = player.Play("Examples", "click GetAchievement1", "click GetAchievement2", "show", "wait 11", "show");
				string shown = Player.After(gain, "show");
				Assert.Contains("Canvas/Notification(Clone)/Description: First Steps", shown);
				Assert.Contains("List/Button(Clone)/Description: You won level 2.", shown);
				Assert.Contains("List/Button(Clone)/Remaining: Houses 0.5/1", shown);
				Assert.DoesNotContain("Notification", Player.After(gain, "wait 11"));
				// The default "ACH1" contains ACH1, so this fails if no Achievements entry was
				// stored at all.
				Assert.DoesNotContain("ACH1", PlayerPrefs.GetString(Prefs(player) + "Achievements", "ACH1"));

				// A separate MainMenu run lists the same progress, so it outlived the Examples
				// run.
				string menu = player.Play("MainMenu", MainPanel("click Achievements", "show"));
				Assert.Contains("Canvas/Menu/AchievementsPanel/List/Button(Clone)/Description: You won level 2.", menu);
				Assert.Contains("Canvas/Menu/AchievementsPanel/List/Button(Clone)/Remaining: Houses 0.5/1", menu);

				// After the reset the entry reads as a goal again, and houses are back at 0/1.
				string reset = player.Play("Examples", "click ResetAchievements", "show");
				Assert.Contains("List/Button(Clone)/Description: Win level 2.", reset);
				Assert.Contains("Remaining: Houses 0/1", reset);
			}
		}

		[Fact]
		public void MessageBoxExampleShowsOneButtonOrTheIconBoxAndRunsTheAction()
		{
			using (var player = new Player())
			{
				string output = player.Play("Examples", "click Test1", "show", "click Window/Button2", "show", "click Test2", "show");
				string test1 = Player.After(output, "click Test1");
				Assert.Contains("Canvas/sellario_MessageBox/Window/Title: MSB Title!", test1);
				Assert.Contains("[Canvas/sellario_MessageBox/Window/Button2]", test1);
				Assert.DoesNotContain("Window/Button1]", test1.Split("> click")[1]);
				// Button2 runs the action given to the box, which writes "Button 2" to the text
				// display.
				Assert.Contains("Canvas/TextMB/TextDisplay: Button 2", Player.After(output, "click Window/Button2"));
				string test2 = Player.After(output, "click Test2");
				Assert.Contains("Canvas/sellario_MessageBox/Window/Title: \n", test2);
				Assert.Contains("Canvas/sellario_MessageBox/Window/Button1/Text: Gotcha!", test2);
			}
		}

		[Fact]
		public void SerializationExampleButtonsRoundTripThroughPrefsXmlAndFile()
		{
			using (var player = new Player())
			{
				// The buttons run in this order: add five values, read two, save all three ways,
				// remove three and read the now-empty string, then each load is checked by reading
				// back what it restored.
				string output = player.Play("Examples", "click AddStringData", "click AddIntData", "click AddFloatData", "click AddDoubleArray",
					"click AddVector2", "click GetIntData", "click GetFloatData", "click SaveToPrefs", "click SaveToXML", "click SaveToFile",
					"click RemoveStringData", "click RemoveVector2", "click RemoveDoubleArray", "click GetStringData",
					"click LoadFromPrefs", "click GetStringData", "click RemoveStringData",
					"click LoadFromXML", "click GetVector2", "click RemoveVector2", "click LoadFromFile", "click GetDoubleArray", "click GetVector2");
				Assert.Contains("Int from prefs: 666 Type: System.Int32", output);
				Assert.Contains("Float from prefs: 3.14159 Type: System.Single", output);
				Assert.Contains("Remove String from prefs: False", output);
				Assert.Contains("> click GetStringData\nString from prefs:  Type: \n", output);
				Assert.Contains("> click GetStringData\nString from prefs: 6;8;9 Type: System.String", Player.After(output, "click LoadFromPrefs"));
				Assert.Contains("Vector2 from prefs: 666, 123 Type: UnityEngine.Vector2", Player.After(output, "click LoadFromXML"));
				// The digits are those of the float values 3.14159 and 1.4142 widened to double.
				Assert.Contains("Double array from prefs: 3.141590118408203, 1.414199948310852 Type: System.Double[]", Player.After(output, "click LoadFromFile"));
				Assert.Contains("Vector2 from prefs: 666, 123", Player.After(output, "click LoadFromFile"));
				// Each save way leaves its own trace: a .dat and an .xml file in the save folder
				// and a QuickSerialization prefs key.
				Assert.True(File.Exists(Path.Combine(player.SaveFolder, "sellario_QuickSerialization.dat")));
				Assert.True(File.Exists(Path.Combine(player.SaveFolder, "sellario_QuickSerialization.xml")));
				Assert.True(PlayerPrefs.HasKey(Prefs(player) + "QuickSerialization"));
			}
		}

		[Fact]
		public void LocalizationExamplePrintsEnglishThenRomanian()
		{
			using (var player = new Player())
			{
				string output = player.Play("Examples", "wait 0.02");
				Assert.Contains("Data: Language\nData: English\nData (same string as above, but from attributes): English\n"
					+ "Data: Limbă\nData: Engleză\nData (same string as above, but from attributes): Engleză\n", output);
			}
		}

		[Fact]
		public void CreditsToggleSlideOutAndObjectBrowserPages()
		{
			using (var player = new Player())
			{
				// Two Next clicks reach page 3, Prev goes back to page 2, and Close needs 0.3 s
				// before the panel is gone.
				string output = player.Play("MainMenu", MainPanel("click Credits", "show", "click Next", "click Next", "show", "click Prev", "show",
					"click Close", "wait 0.3", "show"));
				string[] shows = output.Split("> show\n").Skip(1).ToArray();
				Assert.Contains("ObjectBrowserMenu/Page1/Text:", shows[0]);
				Assert.Contains("[Canvas/Menu/CreditsPanel/Window/ObjectBrowserMenu/Next]", shows[0]);
				Assert.DoesNotContain("ObjectBrowserMenu/Prev]", shows[0]);
				Assert.Contains("ObjectBrowserMenu/Page3/Text: Page 3", shows[1]);
				Assert.DoesNotContain("ObjectBrowserMenu/Next]", shows[1]);
				Assert.Contains("ObjectBrowserMenu/Page2/Text: Page 2", shows[2]);
				Assert.Contains("ObjectBrowserMenu/Prev]", shows[2]);
				Assert.DoesNotContain("CreditsPanel", shows[3]);
			}
		}

		[Fact]
		public void ProfileWhoseNameEncodesWithASlashIsListedLoadedAndDeleted()
		{
			using (var player = new Player())
			{
				// The non-ASCII name is made through the menu; the next run must list, load and
				// delete it through the same encoded file name.
				player.Play("MainMenu", Menu("type NameField Zoë", "click OK"));
				string output = player.Play("MainMenu", Menu("click Profiles", "click Profile1", "click Load", "show",
					"click Delete", "click Window/Button1"));
				Assert.Contains("Canvas/Menu/ProfilesPanel/Profile1/Text: Zoë", output);
				Assert.Contains("[Canvas/Menu/ProfilesPanel/Load]\n", output);
				Assert.False(File.Exists(ProfileFile(player, "Zoë")));
			}
		}
	}
}
