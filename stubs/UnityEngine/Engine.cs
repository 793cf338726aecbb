// A stand-in for the Unity engine: the frame loop, messages, coroutines, levels, and the static services the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What Unity's player does, for the host (the example) to call.
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double wakeAt;
			public bool atEndOfFrame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static (string name, Action layout)[] levels = { };
		internal static int? pendingLevel;
		internal static double time;
		static int frame;

		// Every object in the scene, in the order it was made.
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		// The build's levels, in order: each a name and the method that lays it out.
		public static void SetLevels (params (string name, Action layout)[] build)
		{
			levels = build;
		}

		// Drops every object and every PlayerPrefs value, sets the time to 0 and loads level 0.
		public static void StartAfresh ()
		{
			foreach (var o in objects.Where (o => o.transform.parent == null).ToList ())
				Remove (o);
			routines.Clear ();
			PlayerPrefs.DeleteAll ();
			time = frame = 0;
			pendingLevel = null;
			Load (0);
		}

		public static void RunFrame (float seconds)
		{
			frame++;
			time += seconds;
			Time.deltaTime = Time.smoothDeltaTime = seconds;
			if (pendingLevel is int level) {
				pendingLevel = null;
				Load (level);
			}
			var behaviours = objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.started && b.isActiveAndEnabled)) {
				b.started = true;
				if (Call (b, "Start", null, out var result) && result is IEnumerator steps)
					b.StartCoroutine (steps);
			}
			foreach (var b in behaviours.Where (b => b.started && b.isActiveAndEnabled))
				Call (b, "Update", null);
			Resume (r => !r.atEndOfFrame && r.frame < frame && time >= r.wakeAt - 1e-4);
			Resume (r => r.atEndOfFrame);
		}

		static void Load (int index)
		{
			if (index < 0 || index >= levels.Length) {
				Debug.LogError ("Level " + index + " is not in the build");
				return;
			}
			foreach (var o in objects.Where (o => o.transform.parent == null && !o.kept).ToList ())
				Remove (o);
			levels [index].layout ();
			Application.loadedLevel = index;
			Application.loadedLevelName = levels [index].name;
			Console.WriteLine ("level " + index + " " + levels [index].name);
			foreach (var b in objects.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ())
				if (b && b.gameObject.activeInHierarchy)
					Call (b, "OnLevelWasLoaded", index);
		}

		internal static int IndexOf (string levelName)
		{
			return Array.FindIndex (levels, l => l.name == levelName);
		}

		internal static void Remove (GameObject o)
		{
			foreach (var child in o.transform.children.ToList ())
				Remove (child.gameObject);
			o.transform.parent = null;
			objects.Remove (o);
			o.destroyed = true;
			foreach (var c in o.components) {
				c.destroyed = true;
				StopRoutines (c);
			}
		}

		internal static bool Call (MonoBehaviour b, string methodName, object value)
		{
			return Call (b, methodName, value, out _);
		}

		// A message by name, to a public or private method, with the value where the method takes one.
		static bool Call (MonoBehaviour b, string methodName, object value, out object result)
		{
			var key = (b.GetType (), methodName);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = key.Item1.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			result = null;
			if (method == null)
				return false;
			try {
				result = method.Invoke (b, method.GetParameters ().Length == 0 ? null : new [] { value });
			} catch (Exception e) {
				Debug.LogException (e is TargetInvocationException t ? t.InnerException : e);
			}
			return true;
		}

		internal static void StartRoutine (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add (r);
			Step (r);
		}

		internal static void StopRoutines (Component owner)
		{
			routines.RemoveAll (r => r.owner == owner);
		}

		static void Resume (Func<Routine, bool> due)
		{
			foreach (var r in routines.Where (due).ToList ())
				if (routines.Contains (r))
					Step (r);
		}

		static void Step (Routine r)
		{
			bool more;
			try {
				more = r.steps.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			r.atEndOfFrame = r.steps.Current is WaitForEndOfFrame;
			r.wakeAt = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Unity's StartCoroutine returns a Coroutine; this one returns nothing.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartRoutine (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopRoutines (this);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Unity builds this path from the company and product names, in a place that depends on
		/// the platform. Here it is a fixed folder under local application data, created on each
		/// read.
		/// </summary>
		public static string persistentDataPath {
			get { return Directory.CreateDirectory (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "MotherAndBaby")).FullName; }
		}

		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Engine.IndexOf (name));
		}

		/// <summary>
		/// Unity's LoadLevelAsync returns an AsyncOperation; this one returns nothing and, like
		/// LoadLevel here, only queues the level.
		/// </summary>
		public static void LoadLevelAsync (int index)
		{
			LoadLevel (index);
		}

		public static void LoadLevelAsync (string name)
		{
			LoadLevel (name);
		}

		// No browser here: the link is printed.
		public static void OpenURL (string url)
		{
			Console.WriteLine ("open " + url);
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
	}

	/// <summary>
	/// Fixed at 800 by 480, where Unity reports the real screen or window size.
	/// </summary>
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Input
	{
		/// <summary>
		/// A field any code can set, where Unity's is a read-only property that follows the mouse.
		/// </summary>
		public static Vector3 mousePosition;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out var value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			values [key] = value ?? "";
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	// Unity keeps these in its log, off screen: here, standard error.
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("error: " + message);
		}

		public static void LogException (Exception exception)
		{
			Console.Error.WriteLine ("exception: " + exception);
		}
	}
}
