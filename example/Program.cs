// The start: loads the game scene and reads typed commands from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Points the game's folders at this machine: saved prefs and screenshots.</summary>
	public static void Start (string folder)
	{
		// Saved preferences go to a "save" folder under the given folder, and dataPath points at
		// the folder itself.
		Application.persistentDataPath = Path.Combine (folder, "save");
		Application.dataPath = folder;
		// Creates the Desktop folder before anything can write screenshots there.
		Directory.CreateDirectory (Path.Combine (folder, "Desktop"));
		// Registration has to come before LoadScene, so the host knows which builder to run for
		// the scene name.
		GameScene.Register ();
		SceneManager.LoadScene (GameScene.Name);
		// Runs a single frame once the scene has loaded.
		Host.Frame ();
	}

	public static void Run (string line)
	{
		// Splits on spaces and drops empty entries, so repeated spaces are harmless. Blank lines
		// and lines starting with "#" are ignored.
		string[] w = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w [0].StartsWith ("#"))
			return;
		// A missing or unreadable argument prints the same help as an unknown command.
		try {
			switch (w [0]) {
			case "stick":
				// Only sets Host.drag; no frame runs here, so the stick value takes effect on the
				// next key, tap or wait.
				Host.drag = new Vector2 (float.Parse (w [1]), float.Parse (w [2]));
				break;
			case "send":
				Send (w [1], w [2], w.Length > 3 ? w [3] : null);
				break;
			case "key":
				Host.Key (w [1]);
				Host.Frame ();
				break;
			case "tap":
				Host.Tap (float.Parse (w [1]), float.Parse (w [2]));
				Host.Frame ();
				break;
			case "wait":
				// Advances the host by the given number of seconds.
				Host.Run (float.Parse (w [1]));
				break;
			case "screen":
				foreach (string s in Screen ())
					Console.WriteLine (s);
				break;
			default:
				// Unknown commands are thrown as FormatException so they reach the same help text
				// as bad arguments.
				throw new FormatException ();
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			// A missing word shows up as IndexOutOfRangeException and a bad number as
			// FormatException; both print this line.
			Console.WriteLine ("Commands: stick X Y | send OBJECT METHOD [ARG] | key K | tap X Y | wait SECONDS | screen");
		}
	}

	/// <summary>A button's click or an animation event: the named method on the object or one of its components.</summary>
	public static void Send (string objectName, string method, string arg)
	{
		// GameObject.Find only returns active objects, so an inactive object is reported as
		// missing.
		GameObject target = GameObject.Find (objectName);
		if (target == null) {
			Console.WriteLine ("No object " + objectName);
			return;
		}
		// Searches the object itself first and then its components in order, and invokes the first
		// method whose name matches and whose parameters fit. For example, "send Manager
		// playerHealthDown 20" calls EventHandler.playerHealthDown with the float 20.
		foreach (object o in new object[] { target }.Concat (target.GetComponents<Component> ())) {
			foreach (MethodInfo m in o.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where (m => m.Name == method)) {
				ParameterInfo[] ps = m.GetParameters ();
				object[] args;
				// A method with no parameters is used only when no argument is given, and a
				// one-parameter method only when the argument converts to its type; any other
				// method is skipped.
				if (ps.Length == 0 && arg == null)
					args = new object[0];
				else if (ps.Length == 1 && arg != null && Convert (arg, ps [0].ParameterType, out object value))
					args = new[] { value };
				else
					continue;
				try {
					m.Invoke (o, args);
				} catch (TargetInvocationException e) {
					Console.WriteLine ("Exception: " + e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
				}
				// Stops after the first method it invokes, even if that method threw.
				return;
			}
		}
		Console.WriteLine ("No method " + method + (arg == null ? "" : " (" + arg + ")") + " on " + objectName);
	}

	/// <summary>
	/// Handles string, bool, int, float, enums by exact member name, and GameObject by active scene
	/// object and then by prefab name. It returns false whenever no value was produced, which makes
	/// Send skip that method.
	/// </summary>
	static bool Convert (string arg, Type type, out object value)
	{
		value = null;
		if (type == typeof (string))
			value = arg;
		else if (type == typeof (bool) && bool.TryParse (arg, out bool b))
			value = b;
		else if (type == typeof (int) && int.TryParse (arg, out int i))
			value = i;
		else if (type == typeof (float) && float.TryParse (arg, out float f))
			value = f;
		else if (type.IsEnum && Enum.IsDefined (type, arg))
			value = Enum.Parse (type, arg);
		else if (type == typeof (GameObject))
			value = GameObject.Find (arg) ?? (GameScene.prefabs.ContainsKey (arg) ? GameScene.prefabs [arg] : null);
		return value != null;
	}

	/// <summary>What the screen shows: visible texts, bars and panels, and the radar's blips.</summary>
	public static List<string> Screen ()
	{
		List<string> lines = new List<string> ();
		List<string> panels = new List<string> ();
		foreach (GameObject g in Host.SceneObjects ().Where (Visible)) {
			Text text = g.GetComponent<Text> ();
			Image image = g.GetComponent<Image> ();
			// Non-empty text wins and has its newlines flattened. Otherwise a "Bar" image prints
			// as a percentage, for example a fillAmount of 0.456 shows as 46%, and any other
			// object with a CanvasGroup is listed as a panel.
			if (text != null && text.enabled && text.text != "")
				lines.Add (g.name + ": " + text.text.Replace ("\n", " "));
			else if (image != null && g.name.EndsWith ("Bar"))
				lines.Add (g.name + ": " + Math.Round (image.fillAmount * 100) + "%");
			else if (g.GetComponent<CanvasGroup> () != null)
				panels.Add (g.name);
		}
		lines.Add ("panels: " + string.Join (", ", panels));
		// Lists each entry of Host.drawn as its value's name followed by its key's x and y,
		// rounded.
		lines.Add ("radar: " + string.Join (", ", Host.drawn.Select (d => d.Value.name + " (" + Math.Round (d.Key.x) + "," + Math.Round (d.Key.y) + ")")));
		return lines;
	}

	/// <summary>Active, not faded out by a canvas group, and not hidden by the quest description's hide clip.</summary>
	static bool Visible (GameObject g)
	{
		// activeInHierarchy is false when the object or any of its ancestors is inactive.
		if (!g.activeInHierarchy)
			return false;
		// Walks from the object up through its parents. An alpha of 0 or below, or an Animator
		// with goHide set, on any of them hides it; && binds tighter than ||.
		for (Transform t = g.transform; t != null; t = t.parent) {
			CanvasGroup cg = t.GetComponent<CanvasGroup> ();
			Animator anim = t.GetComponent<Animator> ();
			if (cg != null && cg.alpha <= 0 || anim != null && anim.GetBool ("goHide"))
				return false;
		}
		return true;
	}
}

public static class Program
{
	public static void Main ()
	{
		// The current directory becomes the root, so preferences are saved under ./save.
		Commands.Start (Directory.GetCurrentDirectory ());
		Console.WriteLine ("Scene " + GameScene.Name + " loaded. Type commands (stick, send, key, tap, wait, screen).");
		string line;
		// Reads and runs one command per line until standard input ends.
		while ((line = Console.ReadLine ()) != null)
			Commands.Run (line);
	}
}
