// The host's part that Unity's player plays: starts the game at the menu and turns typed commands into frames, clicks, drags and triggers.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Length of one simulated frame: a 1-second wait runs 30 frames, and a plain click holds for
	/// exactly one frame.
	/// </summary>
	const float Frame = 1 / 30f;

	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	public static void Start ()
	{
		// The level table goes to Engine before StartAfresh. One frame is then run, so the game
		// has stepped once before the first typed command is read.
		Engine.SetLevels (Scenes.Build);
		Engine.StartAfresh ();
		Engine.RunFrame (Frame);
	}

	public static void Command (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		// A trailing word counts as seconds only if it parses as an invariant-culture float. For
		// example, "click Play 0.5" gives timed = true and args = 2, so Play is held for 0.5 s.
		// "click Play" has args = 2 as well, so it holds for one frame. A name made only of digits
		// is read as seconds: "click 5" leaves args = 1 and prints the help line.
		bool timed = words.Length > 0 && float.TryParse (words.Last (), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
		int args = words.Length - (timed ? 1 : 0);
		switch (words.FirstOrDefault ()) {
		case "click" when args == 2:
			Click (words [1], timed ? seconds : Frame);
			break;
		case "drag" when args == 3:
			Drag (words [1], words [2], timed ? seconds : 0.1f);
			break;
		case "wait" when args == 1 && timed:
			Run (seconds);
			break;
		case "show" when words.Length == 1:
			Show ();
			break;
		// A blank or all-space line splits into no words, so FirstOrDefault gives null and the
		// line is ignored without printing help.
		case null:
			break;
		default:
			Console.WriteLine ("commands: click NAME [SECONDS] | drag NAME TARGET [SECONDS] | wait SECONDS | show");
			break;
		}
	}

	static void Run (float seconds)
	{
		// The frame count is rounded. For example, "wait 1" runs 30 frames, while "wait 0.01"
		// rounds to 0 and runs none.
		for (int i = 0; i < Math.Round (seconds / Frame); i++)
			Engine.RunFrame (Frame);
	}

	// As in Unity, only an active object with an enabled collider can be pressed.
	static GameObject Pressable (string name)
	{
		var go = GameObject.Find (name);
		if (go == null)
			Console.WriteLine ("no " + name + " here");
		else if (!Touchable (go))
			Console.WriteLine (name + " can't be pressed");
		else
			return go;
		return null;
	}

	static bool Touchable (GameObject go)
	{
		var collider = go.GetComponent<Collider2D> ();
		return go.activeInHierarchy && collider != null && collider.enabled;
	}

	static void Hold (GameObject go, float seconds, Action eachFrame)
	{
		// The hold always lasts at least one frame, even for 0 seconds. Each held frame sends
		// OnMouseDrag, then runs the callback, then steps the engine, so the scripts see the drag
		// before that frame's update.
		for (int i = 0; i < Math.Max (1, Math.Round (seconds / Frame)); i++) {
			go.SendMessage ("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
			eachFrame ();
			Engine.RunFrame (Frame);
		}
	}

	static void Click (string name, float seconds)
	{
		var go = Pressable (name);
		if (go == null)
			return;
		go.SendMessage ("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		Hold (go, seconds, () => { });
		go.SendMessage ("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
	}

	static void Drag (string name, string targetName, float seconds)
	{
		// The target is looked up before anything is pressed, so a missing target sends no
		// OnMouseDown at all.
		var target = GameObject.Find (targetName);
		if (target == null) {
			Console.WriteLine ("no " + targetName + " here");
			return;
		}
		var go = Pressable (name);
		if (go == null)
			return;
		go.SendMessage ("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		// The camera's ScreenToWorldPoint maps one pixel to one world unit, so setting the mouse
		// to the target's world position puts the pointer on it as the scripts convert it back.
		Input.mousePosition = target.transform.position;
		Hold (go, Frame, () => { });
		// This is checked again after the first held frame. That frame may have hidden either
		// object or turned off its collider, and then no trigger messages are sent, although
		// OnMouseUp still is.
		if (Touchable (go) && Touchable (target)) {
			Trigger ("OnTriggerEnter2D", go, target);
			Hold (go, seconds, () => Trigger ("OnTriggerStay2D", go, target));
			Trigger ("OnTriggerExit2D", go, target);
		}
		go.SendMessage ("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
	}

	static void Trigger (string message, GameObject a, GameObject b)
	{
		// Each side receives the other side's collider as the argument, as a trigger callback
		// expects.
		a.SendMessage (message, b.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
		b.SendMessage (message, a.GetComponent<Collider2D> (), SendMessageOptions.DontRequireReceiver);
	}

	static void Show ()
	{
		Console.WriteLine ("level " + Application.loadedLevel + " " + Application.loadedLevelName);
		foreach (var go in Engine.Objects.Where (o => o.activeInHierarchy)) {
			var sprite = go.GetComponent<SpriteRenderer> ();
			var text = go.GetComponent<TextMesh> ();
			// A text mesh wins over a sprite. A sprite's name is printed only if its renderer is
			// enabled and a sprite is assigned; otherwise only the object's name is printed.
			if (text != null)
				Console.WriteLine ("  " + go.name + " \"" + text.text + "\"");
			else if (sprite != null)
				Console.WriteLine ("  " + go.name + (sprite.enabled && sprite.sprite ? " " + sprite.sprite.name : ""));
		}
	}
}
