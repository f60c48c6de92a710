using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the scenes, built in code with the names the scripts find: the persistent settings
/// object, a flappy level with its Pipe prefab, the flight through it, and the LevelsMenu. The tests build on these too.
/// </summary>
public static class Scenes
{
	public const float Ground = 0f;

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	public static BoxCollider Box(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	public static tk2dTextMesh Text(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<tk2dTextMesh>();
	}

	public static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 100, 100);
		return g;
	}

	public static tk2dSpriteAnimationClip Clip(string name, int frames, bool loop = false, params int[] events)
	{
		return new tk2dSpriteAnimationClip { name = name, frames = frames, fps = 10, eventFrames = events,
			wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once };
	}

	/// <summary>The object that lives across scenes: GameSettings and the other persistent singletons.</summary>
	public static GameObject Persistent()
	{
		GameObject g = Make("GameSettings");
		g.AddComponent<AudioSource>();
		g.AddComponent<GameSettings>();
		g.AddComponent<Sound>();
		g.AddComponent<StorePrices>();
		g.AddComponent<ServerSettings>();
		g.AddComponent<InitUniBill>();
		g.AddComponent<InitFacebook>();
		g.AddComponent<InitChartBoost>();
		g.AddComponent<LeaderBoardAPI>();
		return g;
	}

	/// <summary>The scene's saved state: StoreData and EndlessHighScore, read again on each load.</summary>
	public static void Store()
	{
		GameObject g = Make("StoreData");
		g.AddComponent<StoreData>();
		g.AddComponent<EndlessHighScore>();
	}

	/// <summary>What both kinds of level share: saved state, ground, HUD, touch buttons, player, blood, camera, menus.</summary>
	public static GameObject Level(bool endless)
	{
		Store();
		Box(Make("Ground", null, 5000, Ground - 50), 12000, 100, false);
		GameObject gui = Make("GUI");
		gui.AddComponent<GuiButtonsSlide>();
		Button("JumpButton", gui, 0, 0);
		Button("SlideButton", gui, 120, 0);
		Button("HitButton", gui, 900, 0);
		Button("PauseButton", null, 900, 650);
		Button("RestartButton", null, 780, 650);
		GameObject hud = Make("tk2dCameraGui");
		Text("Score", hud);
		Text("BooksNum", hud);
		Text("HalasNum", hud);
		Make("Life1", hud);
		Make("Life2", hud);
		Make("Life3", hud);
		GameObject player = Make("Player", null, 0, Ground + 38.85f);
		player.AddComponent<Renderer>();
		player.AddComponent<tk2dSpriteAnimator>().Library = new[] { Clip("Run", 8, true), Clip("Pray", 8, true) };
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.height = 77.7f;
		controller.radius = 20;
		GameObject blood = Make("Blood");
		blood.AddComponent<Renderer>();
		blood.AddComponent<tk2dSpriteAnimator>();
		blood.AddComponent<Blood>();
		GameObject go = Make("GoButton");
		go.AddComponent<tk2dSpriteAnimator>();
		Make("Main Camera", null, 0, 300).AddComponent<Camera>();
		GameObject dead = Make(endless ? "MenuEndless" : "MenuDead");
		if (endless)
		{
			Text("Score", dead);
			Text("Distance", dead);
			Text("Books", dead);
		}
		Make("EndRabbiDead").AddComponent<tk2dSpriteAnimator>();
		GameObject end = Make("MenuEnd");
		Make("EndStar1", end);
		Make("EndStar2", end);
		Make("EndStar3", end);
		Text("EndScore", end);
		Text("EndBooksCount", end);
		Text("EndHalasCount", end);
		Make("EndNextLevel", end);
		Make("EndRabbi", end).AddComponent<tk2dSpriteAnimator>();
		return player;
	}

	/// <summary>The flappy level's pipe: a gap 300 high above the prefab's y, pipes below and above it, two books in the gap.</summary>
	public static GameObject Pipe()
	{
		GameObject pipe = new GameObject("Pipe");
		pipe.tag = "Pipe";
		Host.AddAsset("Prefabs/FlappyJew/Pipe", pipe);
		GameObject down = Make("PipeDown", pipe, 0, -950);
		Box(down, 100, 2000, true);
		down.AddComponent<PipeFlappyJew>();
		GameObject up = Make("PipeUp", pipe, 0, 1350);
		Box(up, 100, 2000, true);
		up.AddComponent<PipeFlappyJew>();
		for (int i = 0; i < 2; i++)
		{
			GameObject book = Make("Book", pipe, 60 * i - 30, 230);
			book.tag = "Book";
			Box(book, 40, 40, true);
			book.AddComponent<BookFlappyJew>();
		}
		return pipe;
	}

	/// <summary>A flappy level: nine random pipes from the prefab, three halas between them, the time machine at the end.</summary>
	public static void Flappy()
	{
		GameObject player = Level(false);
		player.AddComponent<PlayerControllerFlappyJew>();
		player.AddComponent<PlayerFlappyJew>();
		GameObject.Find("GoButton").AddComponent<GoButtonFlappyJew>();
		GameObject.Find("Main Camera").AddComponent<GameCameraFlappyJew>();
		GameObject manager = Make("Manager");
		manager.AddComponent<ManagerFlappyJew>();
		manager.AddComponent<MissionLoaderFlappyJew>();
		manager.AddComponent<ScoreFlappyJew>();
		manager.AddComponent<RandomPipesFlappyJew>();
		manager.AddComponent<StartLevelAudio>();
		Transform explode = ((GameObject)Resources.Load("PrefabEffects/HalaExplode")).transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject hala = Make("Hala", null, 1450 + 900 * i, 150);
			hala.tag = "Hala";
			Box(hala, 60, 60, true);
			hala.AddComponent<HalaFlappyJew>().HalaExplode = explode;
		}
		Box(Make("TimeMachineCamera", null, 8800, 500), 20, 2000, true).gameObject.AddComponent<TimeMachineCameraFlappyJew>();
		Make("TimeMachine", null, 9100, 100).AddComponent<tk2dSpriteAnimator>();
		Box(Make("TimeMachineEnd", null, 9000, 500), 20, 2000, true).gameObject.AddComponent<TimeMachineEndFlappyJew>();
		GameObject effect = Make("TimeMachineEffect", null, 9300, 100);
		effect.AddComponent<Renderer>();
		effect.AddComponent<tk2dSpriteAnimator>();
		GameObject door = Make("TimeMachineDoor", null, 9300, 500);
		Box(door, 20, 2000, true);
		door.AddComponent<tk2dSpriteAnimator>();
		door.AddComponent<TimeMachineDoorFlappyJew>();
	}

	/// <summary>Taps the jump button when the player sinks below the middle of the next pipe's gap or the next hala.</summary>
	public static bool Fly()
	{
		Transform player = GameObject.Find("Player").transform;
		float x = player.position.x, y = player.position.y;
		var next = GameObject.FindGameObjectsWithTag("Pipe").Select(p => p.transform.position + new Vector3(0, 200))
			.Concat(GameObject.FindGameObjectsWithTag("Hala").Select(h => h.transform.position))
			.Where(p => p.x + 80 > x).OrderBy(p => p.x).ToList();
		if (next.Count == 0 || y > next[0].y - 40 || player.GetComponent<CharacterController>().velocity.y > 0) return false;
		Host.Tap(GameObject.Find("JumpButton"));
		return true;
	}

	/// <summary>The level select: a button per level with its lock sprite and three stars, and the open-level marker.</summary>
	public static void LevelsMenu(int levels)
	{
		Make("OpenLevel");
		LoadSaveManager manager = Make("LoadSaveManager").AddComponent<LoadSaveManager>();
		manager.Levels = new Transform[levels];
		for (int i = 0; i < levels; i++)
		{
			GameObject level = Make("Level" + (i + 1).ToString("00"), null, 200 * i, 0);
			Make("LevelOff", level).AddComponent<tk2dSprite>();
			Make("Star1", level);
			Make("Star2", level);
			Make("Star3", level);
			manager.Levels[i] = level.transform;
		}
	}
}
