// The start program: Unity's part and no more. It registers the scenes (built in code, as the editor
// would have them), opens the first one, runs the frames and takes the player's input as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Scenes.Register();
			string first = args.Length > 0 ? args[0] : Engine.Scenes[0];
			if (!Engine.Scenes.Contains(first))
			{
				Console.WriteLine("No scene named " + first + ". Scenes: " + string.Join(", ", Engine.Scenes));
				return 1;
			}
			Engine.LoadNow(first);
			Engine.Frame();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				if (!Run(line))
					return 0;
			}
			Engine.Quit();
			return 0;
		}

		// Runs one command and the frames after it; false when the game has ended.
		static bool Run(string line)
		{
			string[] words = line.Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (words[0])
			{
			case "tap":
				Engine.Press(0, null);
				break;
			case "key":
				var keys = new List<KeyCode>();
				foreach (string k in args)
				{
					KeyCode code;
					if (Enum.TryParse(k, true, out code))
						keys.Add(code);
					else
						Console.WriteLine("Unknown key: " + k);
				}
				Engine.Press(-1, keys);
				break;
			case "click":
				Button button = Usable<Button>(rest, "click");
				// As Unity's event system does for a click, an exception in a listener is logged and the game goes on.
				try
				{
					if (button != null)
						button.onClick.Invoke();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " (click " + rest + ")");
					Console.Error.WriteLine(e);
				}
				break;
			case "type":
				InputField field = Usable<InputField>(args.Length > 0 ? args[0] : string.Empty, "type");
				if (field != null)
					field.text = rest.Substring(args[0].Length).Trim();
				break;
			case "toggle":
				Toggle toggle = Usable<Toggle>(rest, "toggle");
				if (toggle != null)
					toggle.isOn = !toggle.isOn;
				break;
			case "slide":
				Slider slider = Usable<Slider>(args.Length > 0 ? args[0] : string.Empty, "slide");
				if (slider != null && args.Length > 1)
					slider.value = float.Parse(args[1], CultureInfo.InvariantCulture);
				break;
			case "send":
				GameObject target = args.Length > 1 ? GameObject.Find(args[0]) : null;
				if (target == null)
					Console.WriteLine("send refused: no active object " + (args.Length > 0 ? args[0] : string.Empty) + " with a method");
				else
				{
					// As Unity does for a SendMessage target, an exception is logged and the game goes on.
					try
					{
						if (args.Length > 2)
						{
							// The text as the receiving method's parameter type.
							object value = string.Join(" ", args.Skip(2));
							foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
							{
								var m = Engine.FindMessage(b.GetType(), args[1]);
								if (m != null && m.GetParameters().Length == 1)
								{
									value = Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
									break;
								}
							}
							target.SendMessage(args[1], value);
						}
						else
							target.SendMessage(args[1]);
					}
					catch (Exception e)
					{
						Exception thrown = e is System.Reflection.TargetInvocationException ? e.InnerException : e;
						Debug.LogError(thrown.GetType().Name + ": " + thrown.Message + " (send " + rest + ")");
						Console.Error.WriteLine(thrown);
					}
				}
				break;
			case "focus":
				Engine.Broadcast("OnApplicationFocus", rest != "false");
				break;
			case "quit":
				if (Engine.Quit())
				{
					Console.WriteLine("Application quit.");
					return false;
				}
				break;
			case "wait":
				int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60f);
				for (int i = 1; i < frames; i++)
					Engine.Frame();
				break;
			case "show":
				Show();
				return true;
			case "where":
				GameObject placed = Engine.Find(rest, true);
				Console.WriteLine(placed == null ? "where: no object named " + rest : rest + " at " + placed.transform.position);
				return true;
			default:
				Console.WriteLine("Unknown command: " + words[0] + " (tap, key, click, type, toggle, slide, send, focus, quit, wait, show, where)");
				return true;
			}
			Engine.Frame();
			return true;
		}

		// The component on the object of that name or path, or null with a line saying why it can't be used.
		static T Usable<T>(string name, string command) where T : Selectable
		{
			GameObject go = Engine.Find(name, true);
			T c = go != null ? go.GetComponent<T>() : null;
			string why = null;
			if (c == null)
				why = "no " + typeof(T).Name + " named " + name;
			else if (!go.activeInHierarchy)
				why = name + " is inactive";
			else if (!c.enabled)
				why = name + " is disabled";
			else if (!c.interactable)
				why = name + " is not interactable";
			if (why == null)
				return c;
			Console.WriteLine(command + " refused: " + why);
			return null;
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
		}

		// The screen: the scene's name, then each active Text, Button, Toggle, Slider, InputField, Dropdown and the
		// clip that each enabled Animation plays.
		static void Show()
		{
			Console.WriteLine("Scene: " + Application.loadedLevelName);
			foreach (GameObject go in Engine.AllObjects(false))
			{
				string path = PathOf(go.transform);
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c is Text && ((Text)c).enabled)
						Console.WriteLine("  " + path + ": " + ((Text)c).text.Replace("\n", " / "));
					else if (c is Button)
						Console.WriteLine("  [" + path + "]" + (((Button)c).enabled && ((Button)c).interactable ? string.Empty : " (off)"));
					else if (c is Toggle)
						Console.WriteLine("  " + path + ": [" + (((Toggle)c).isOn ? "x" : " ") + "]");
					else if (c is Slider)
						Console.WriteLine("  " + path + ": <" + ((Slider)c).value.ToString("0.00", CultureInfo.InvariantCulture) + ">");
					else if (c is InputField)
						Console.WriteLine("  " + path + ": \"" + ((InputField)c).text + "\"");
					else if (c is Dropdown)
					{
						var d = (Dropdown)c;
						Console.WriteLine("  " + path + ": {" + string.Join(", ", d.options.Select(o => o.text)) + "} #" + d.value);
					}
					else if (c is Animation && ((Animation)c).enabled)
					{
						AnimationState state = ((Animation)c).playingState;
						Console.WriteLine("  " + path + " plays " + (state == null ? "no clip" : state.name + " at speed " + state.speed.ToString("0.##", CultureInfo.InvariantCulture)));
					}
				}
			}
			foreach (string drawn in GUI.drawnThisFrame)
				Console.WriteLine("  GUI: " + drawn);
		}
	}
}
