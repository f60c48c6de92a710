using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world: tests run one at a time and reset it first.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Resets the host before each test; builds the scenes the tests play in.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.EchoLog = false;
		Host.Reset();
	}

	/// <summary>Registers scenes in build order, builds the persistent object, loads the first scene, runs a frame.</summary>
	protected static void Play(params (string name, Action build)[] scenes)
	{
		foreach ((string name, Action build) in scenes) Host.AddScene(name, build);
		Scenes.Persistent();
		Host.Load(scenes[0].name);
		Host.Frame();
	}

	/// <summary>The runner level at scene index 1 (a menu scene first), started with a touch.</summary>
	protected static GameObject Run(bool endless = false, Action extra = null)
	{
		Play(("LevelsMenu", () => { }), ("Level01", () => { Runner(endless); extra?.Invoke(); }));
		Host.Load("Level01");
		Host.Frame();
		GameObject player = GameObject.Find("Player");
		Host.Touch(new Vector2(500, 400));
		Host.Frames(3);
		return player;
	}

	/// <summary>A runner level: the shared level objects with the runner's scripts, two books and two halas high above the run.</summary>
	protected static void Runner(bool endless)
	{
		GameObject player = Scenes.Level(endless);
		player.AddComponent<PlayerController>();
		player.AddComponent<Player>();
		GameObject.Find("GoButton").AddComponent<GoButton>();
		GameObject.Find("Main Camera").AddComponent<GameCamera>();
		GameObject manager = Scenes.Make("Manager");
		manager.AddComponent<Manager>().endless = endless;
		manager.AddComponent<MissionLoader>();
		manager.AddComponent<Score>();
		manager.AddComponent<SpecialItems>();
		Scenes.Make("PowerBar");
		Scenes.Make("Books");
		Scenes.Make("Halas");
		Transform explode = ((GameObject)Resources.Load("PrefabEffects/HalaExplode")).transform;
		for (int i = 0; i < 2; i++)
		{
			GameObject book = Scenes.Make("Book", null, 3000 + 100 * i, 2000), hala = Scenes.Make("Hala", null, 3000 + 100 * i, 2000);
			book.tag = "Book";
			hala.tag = "Hala";
			Scenes.Box(book, 40, 40, true).gameObject.AddComponent<Book>();
			Scenes.Box(hala, 40, 40, true).gameObject.AddComponent<Hala>().HalaExplode = explode;
		}
	}

	/// <summary>A trigger zone of a script, 40 wide and 400 high, at x.</summary>
	protected static T Zone<T>(string name, float x) where T : MonoBehaviour
	{
		GameObject zone = Scenes.Make(name, null, x, 150);
		Scenes.Box(zone, 40, 400, true);
		return zone.AddComponent<T>();
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds of host time.</summary>
	protected static bool Until(Func<bool> condition, float seconds = 10)
	{
		for (int i = 0; i < seconds / Host.Step; i++)
		{
			if (condition()) return true;
			Host.Frame();
		}
		return condition();
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
