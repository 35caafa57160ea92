/*
 * Plays the game from text commands. Start empties the engine, registers the scene builders and
 * loads scene 0. Main then hands each console line to Run until input ends or Engine.quit is set,
 * printing the message of any exception and carrying on with the next line. Run maps each command
 * onto frames, pressed keys, SendMessage calls on named objects, or printed state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game on scene 0 and plays it from typed commands, one a line, until the input ends or
/// the game quits. README lists the commands.
/// </summary>
public static class Program
{
	/// <summary>
	/// Frame length for frame and wait: wait 2.1 runs RoundToInt(2.1 / (1/60)) = 126 frames.
	/// </summary>
	const float frameSeconds = 1 / 60f;

	public static void Main ()
	{
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	public static void Start ()
	{
		Engine.Reset ();
		Scenes.Register ();
		Engine.Load (0);
	}

	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The line after its first word, with inner spaces kept, so show and pref can name an
		// object such as Main Camera.
		string rest = line.Trim ().Substring (words [0].Length).Trim ();
		switch (words [0]) {
		case "frame":
			Frames (words.Length > 1 ? int.Parse (words [1]) : 1);
			break;
		case "wait":
			Frames (Mathf.RoundToInt (float.Parse (words [1]) / frameSeconds));
			break;
		case "key":
			Engine.keys.Add (Enum.Parse<KeyCode> (words [1], true));
			break;
		case "click":
			// A fourth word is passed to the method as an int, as in levelSelected 2; otherwise
			// the argument is null.
			Find (words [1]).SendMessage (words [2], words.Length > 3 ? int.Parse (words [3]) : null);
			break;
		case "enter":
		case "exit":
			Find (words [1]).SendMessage (words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Other (words [2], words.Length > 3 ? words [3] : "Untagged").GetComponent<Collider> ());
			break;
		case "hit":
			Find (words [1]).SendMessage ("OnCollisionEnter", new Collision { gameObject = Other (words [2], "Untagged") });
			break;
		case "show":
			Show (rest);
			break;
		case "pref":
			Console.WriteLine (rest + " = " + (Engine.prefs.TryGetValue (rest, out object value) ? value : "none"));
			break;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame (frameSeconds);
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);
	}

	// The other collider: the active object of that name, else one made for this contact.
	static GameObject Other (string name, string tag)
	{
		GameObject other = GameObject.Find (name);
		if (other == null) {
			other = new GameObject (name, typeof (Collider)) { tag = tag };
			// A made-up collider is only queued here, so it lives through the message and is
			// removed at the end of the next frame.
			UnityEngine.Object.Destroy (other);
		}
		return other;
	}

	static void Show (string name)
	{
		// Inactive objects are found too, but active ones come first, since false sorts before
		// true.
		GameObject g = Engine.objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ()
			?? throw new ArgumentException ("no object " + name);
		Console.WriteLine (name + (g.activeInHierarchy ? " active" : " inactive"));
		foreach (Component component in g.GetComponents<Component> ())
			foreach (FieldInfo field in component.GetType ().GetFields ())
				Console.WriteLine ("  " + component.GetType ().Name + "." + field.Name + " = " + Format (field.GetValue (component)));
	}
	static string Format (object value)
	{
		// Unity objects print by name, and collections other than strings print as bracketed lists
		// of their formatted elements.
		if (value is UnityEngine.Object named)
			return named.name;
		if (value is IEnumerable list && !(value is string))
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		return value == null ? "null" : value.ToString ();
	}
}
