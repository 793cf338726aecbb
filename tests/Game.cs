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

	// What these commands printed.
	public static string Run (params string[] commands)
	{
		int start = output.GetStringBuilder ().Length;
		foreach (var command in commands)
			Program.Command (command);
		return output.ToString ().Substring (start);
	}

	public static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	public static Sprite Sprite (string name)
	{
		return GameObject.Find (name).GetComponent<SpriteRenderer> ().sprite;
	}
}
