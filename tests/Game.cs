using System;
using System.IO;
using UnityEngine;
using Xunit;

// One engine with static state: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game afresh, as the example does, and plays the example's commands, keeping what they print.
static class Game
{
	static StringWriter output;

	/// <summary>
	/// Console output is captured so tests can read the play and level lines the game prints.
	/// </summary>
	public static void Start ()
	{
		output = new StringWriter ();
		Console.SetOut (output);
		Program.Start ();
	}

	public static string Play (params string[] commands)
	{
		Start ();
		return Run (commands);
	}

	// Starts afresh with the scene before this one played, walks from the menu into it and plays the commands there.
	public static string Enter (string scene, params string[] commands)
	{
		Start ();
		// Clinic needs PlayedHomeScene set; every other scene but Home needs PlayedClinicScene.
		if (scene != "Home")
			PlayerPrefs.SetString (scene == "Clinic" ? "PlayedHomeScene" : "PlayedClinicScene", "Yes");
		Run ("click Play", "wait 0.1", "click " + scene + "Icon", "wait 0.1");
		return Run (commands);
	}

	// What these commands printed.
	public static string Run (params string[] commands)
	{
		// Only the output of these commands is returned, so earlier lines don't count.
		int start = output.GetStringBuilder ().Length;
		foreach (var command in commands)
			Program.Command (command);
		return output.ToString ().Substring (start);
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	public static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	public static Sprite Sprite (string name)
	{
		return GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite;
	}
}
