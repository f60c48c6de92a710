using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part and plays the game: the flappy level from the first touch through the time machine
/// door, then the level select. It prints what the game put on screen.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host.Reset();
		Host.EchoLog = false;
		Host.AddScene("LevelsMenu", () => Scenes.LevelsMenu(3));
		Host.AddScene("Level01", Scenes.Flappy);
		Scenes.Persistent();
		// The pipe is registered as an asset, so the scene load in Host.Load does not destroy it.
		Scenes.Pipe();
		Host.Load("Level01");
		Host.Frames(25);
		Host.Touch(new Vector2(500, 400));
		Console.WriteLine("Level01: touch to start, " + GameObject.FindGameObjectsWithTag("Pipe").Length + " pipes, books to find " + ScoreFlappyJew.Instance.MaxBooks);
		int taps = 0;
		// The 3000-frame cap at Host.Step 0.02 is 60 seconds of host time.
		for (int frame = 0; frame < 3000 && GameObject.Find("Player") != null; frame++)
		{
			if (Scenes.Fly()) taps++;
			Host.Frame();
		}
		Console.WriteLine("Tapped the jump button " + taps + " times; player " + (PlayerControllerFlappyJew.Instance.playerAlive ? "went through the time machine door" : "died"));
		// Ceiling(8 / 0.02 - 1e-4) gives 400 frames for the end menu to settle.
		Host.Seconds(8);
		Print("MenuEnd");
		Console.WriteLine("Level02 unlocked: " + (PlayerPrefs.GetInt("Level02") == 1) + ", Mission1 saved: " + PlayerPrefs.GetString("Mission1"));
		Host.Load("LevelsMenu");
		Host.Frame();
		for (int i = 1; i <= 3; i++)
		{
			string level = "Level" + i.ToString("00");
			// Gives one mark per star, for example "**-" when Star1 and Star2 are found and Star3
			// is not.
			string stars = string.Concat(Enumerable.Range(1, 3).Select(s => GameObject.Find(level + "/Star" + s) != null ? "*" : "-"));
			Console.WriteLine("LevelsMenu " + level + ": " + GameObject.Find(level + "/LevelOff").GetComponent<tk2dSprite>().CurrentSprite + " " + stars
				+ (GameObject.Find("OpenLevel").transform.parent == GameObject.Find(level).transform ? " <- open level marker" : ""));
		}
		Console.WriteLine(Host.Errors.Count == 0 ? "No script errors." : Host.Errors.Count + " script errors.");
		// A nonzero exit code marks the run as failed.
		if (Host.Errors.Count > 0) Environment.Exit(1);
	}

	/// <summary>Prints the texts and which stars are shown on a menu.</summary>
	static void Print(string menu)
	{
		GameObject root = GameObject.Find(menu);
		if (root == null)
		{
			Console.WriteLine(menu + ": not shown");
			return;
		}
		// Only direct children are listed, in index order.
		foreach (Transform child in Enumerable.Range(0, root.transform.childCount).Select(root.transform.GetChild))
		{
			tk2dTextMesh text = child.GetComponent<tk2dTextMesh>();
			// A child with no text mesh reports its own activeSelf, not whether its parents are
			// active.
			if (text != null) Console.WriteLine(menu + " " + child.name + ": " + text.text);
			else Console.WriteLine(menu + " " + child.name + ": " + (child.gameObject.activeSelf ? "shown" : "hidden"));
		}
	}
}
