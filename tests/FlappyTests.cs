/*
 * Runs the flappy level through the test host. Open registers a scene list and loads one level, Go
 * starts the run, and helpers such as HitPipe and Finish move the player by hand so a death or a
 * finish comes in a few frames instead of a whole flight. Input keeps queued keys and touches for
 * one frame only, so every Host.Key or Host.Tap is followed by a Host.Frame before anything is
 * checked. Tests then check the player, score, menus, saved prefs, currency, ads and logged
 * events, and each one ends by requiring Host.Errors to be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The flappy level's jobs, then the rules they rest on.</summary>
public class FlappyTests : GameTest
{
	/// <summary>LevelsMenu, flappy levels at 1..count-2, MainScreen last; loads the given level.</summary>
	static GameObject Open(int count = 10, int level = 1, Action build = null)
	{
		Scenes.Pipe();
		// Index 0 is the level menu, so each LevelNN sits at build index NN. With the default
		// count of 10, the loop adds Level01 to Level08 and MainScreen lands at index 9.
		var scenes = new List<(string, Action)> { ("LevelsMenu", () => Scenes.LevelsMenu(3)) };
		// A null build falls back to the normal flappy scene; the endless test passes its own
		// builder here.
		for (int i = 1; i < count - 1; i++) scenes.Add(("Level" + i.ToString("00"), build ?? Scenes.Flappy));
		scenes.Add(("MainScreen", () => { }));
		Play(scenes.ToArray());
		// Load by name, then one frame so the level's Start has run before the player is looked
		// up.
		Host.Load("Level" + level.ToString("00"));
		Host.Frame();
		return GameObject.Find("Player");
	}

	/// <summary>The start touch, then half a second of running (the player is shown by then).</summary>
	static void Go()
	{
		Host.Touch(new Vector2(500, 400));
		Host.Frames(25);
	}

	/// <summary>Puts the running player on the ground before TimeMachineEnd and runs until the door takes it.</summary>
	static void Finish(GameObject player)
	{
		// The player is moved by hand so the finish comes within Until's 3-second bound. If the
		// player is still active after that bound, the test fails.
		player.transform.position = new Vector3(8950, Scenes.Ground + 38.85f, 0);
		Assert.True(Until(() => !player.activeSelf, 3));
	}

	static void HitPipe(GameObject player)
	{
		// Puts the player on whichever pipe Find returns first; the hit is handled during the
		// frame that follows.
		player.transform.position = GameObject.FindGameObjectsWithTag("Pipe")[0].transform.position;
		Host.Frame();
	}

	static void Endless()
	{
		// Builds the normal level, then switches its manager to endless and adds the endless menu
		// with the three texts that the endless test reads by path.
		Scenes.Flappy();
		ManagerFlappyJew.Instance.endless = true;
		GameObject menu = Scenes.Make("MenuEndless");
		foreach (string text in new[] { "Score", "Distance", "Books" }) Scenes.Text(text, menu);
	}

	/// <summary>
	/// The controller's vertical velocity: above zero while a jump lifts the player, at or below
	/// zero when it falls or is stopped.
	/// </summary>
	static float Rise(GameObject player) { return player.GetComponent<CharacterController>().velocity.y; }

	[Fact]
	public void LoadPlacesNinePipesAndATouchStartsTheRun()
	{
		GameObject player = Open();
		GameObject[] pipes = GameObject.FindGameObjectsWithTag("Pipe");
		// Nine pipes, 900 apart from x = 1000, which gives 1000, 1900, up to 8200. Sorting the x
		// values makes the check independent of the order Find returns.
		Assert.Equal(Enumerable.Range(0, 9).Select(i => 1000f + 900 * i), pipes.Select(p => p.transform.position.x).OrderBy(x => x));
		Assert.All(pipes, p => Assert.InRange(p.transform.position.y, -54, 135));
		// MaxBooks is a string; 18 matches the 18/18 shown on the end menu.
		Assert.Equal("18", ScoreFlappyJew.Instance.MaxBooks);
		// Twenty frames with no touch: the run has not started and the player stays in its Pray
		// clip.
		Host.Frames(20);
		Assert.False(PlayerControllerFlappyJew.Instance.run);
		Assert.True(player.GetComponent<tk2dSpriteAnimator>().IsPlaying("Pray"));
		Go();
		Assert.True(PlayerControllerFlappyJew.Instance.run);
		Assert.True(player.GetComponent<tk2dSpriteAnimator>().IsPlaying("Run"));
		Assert.True(player.transform.position.x > 100);
		Assert.False(Shown("GoButton"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EachTapInTheAirLiftsAgain()
	{
		GameObject player = Open();
		Go();
		tk2dSpriteAnimator animator = player.GetComponent<tk2dSpriteAnimator>();
		foreach (string clip in new[] { "Jump", "Salta", "Jump", "Salta" })
		{
			// Waits until the player is falling or grounded, so each tap is a fresh lift. The
			// clips must alternate Jump, Salta from the first tap.
			Assert.True(Until(() => Rise(player) < 0 || player.GetComponent<CharacterController>().isGrounded, 2));
			Host.Tap(GameObject.Find("JumpButton"));
			Host.Frame();
			Assert.True(Rise(player) > 250);
			Assert.Equal(clip, animator.CurrentClip.name);
		}
		Assert.True(PlayerControllerFlappyJew.Instance.playerAlive);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void APipeKillsOnceCostsALifeAndShowsTheDeathMenu()
	{
		GameObject player = Open();
		Go();
		// The hit takes effect in the same frame: the player is dead, life is at 0 and the Life1
		// icon is hidden. The death menu appears only after a delay of under 3 seconds.
		HitPipe(player);
		Assert.False(PlayerControllerFlappyJew.Instance.playerAlive);
		Assert.Equal(0, ScoreFlappyJew.Instance.life);
		Assert.False(Shown("Life1"));
		Assert.False(Shown("MenuDead"));
		Assert.True(Until(() => Shown("MenuDead"), 3));
		// Exactly one Dead event is logged.
		Assert.Equal(new[] { "Dead" }, GA.Events);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHalaTouchedByThePlayerScoresWithAPopupAndGoToAngelPullsAnother()
	{
		GameObject player = Open();
		Go();
		GameObject[] halas = GameObject.FindGameObjectsWithTag("Hala");
		halas[0].transform.position = player.transform.position;
		Host.Frame();
		// A destroyed object tests false, so this asserts that the touched hala is gone.
		Assert.False(halas[0]);
		Assert.Equal(1, ScoreFlappyJew.Instance.halas);
		// One hala is worth 20, and the popup clone carries that amount in its name.
		Assert.Equal(20, ScoreFlappyJew.Instance.score);
		Assert.True(Shown("Score20(Clone)"));
		Assert.Contains(GameSettings.Instance.audio.Played, c => c.name == "Kosher");
		// Distance from the second hala to the point 310 to the right of and 240 above the player.
		// Twenty-five GoToAngel frames must at least halve it.
		Func<float> gap = () => Vector3.Distance(halas[1].transform.position, player.transform.position + new Vector3(310, 240, 0));
		float before = gap();
		for (int i = 0; i < 25; i++)
		{
			halas[1].SendMessage("GoToAngel");
			Host.Frame();
		}
		Assert.True(gap() < before / 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FlyingThroughTheBooksToTheDoorEndsTheLevelWithTheEndMenu()
	{
		GameObject player = Open();
		Go();
		// Scenes.Fly is called each frame to keep the player in the air until it passes x = 9010,
		// with a 30-second bound.
		Assert.True(Until(() => { Scenes.Fly(); return player.transform.position.x > 9010; }, 30));
		Assert.False(GameCameraFlappyJew.Instance.enableZoom);
		// Past that point a tap no longer lifts the player.
		Host.Tap(GameObject.Find("JumpButton"));
		Host.Frame();
		Assert.True(Rise(player) <= 0);
		Assert.True(Until(() => !player.activeSelf, 2));
		// The end menu must appear between 4.9 and about 5.1 seconds after the player is taken.
		Host.Seconds(4.9f);
		Assert.False(Shown("MenuEnd"));
		Assert.True(Until(() => Shown("MenuEnd"), 0.2f));
		// Score 40 equals the two halas at 20 each. The run earns stars 1 and 3 but not star 2. It
		// unlocks the Level02 key, sets TopScoreLevel1 to 1, credits all 18 books and saves the
		// mission as JSON star flags.
		Assert.Equal("Score: 40", GameObject.Find("EndScore").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("18/18", GameObject.Find("EndBooksCount").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("2/3", GameObject.Find("EndHalasCount").GetComponent<tk2dTextMesh>().text);
		Assert.True(Shown("MenuEnd/EndStar1") && !Shown("MenuEnd/EndStar2") && Shown("MenuEnd/EndStar3"));
		Assert.True(Shown("MenuEnd/EndNextLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level02"));
		Assert.Equal(1, PlayerPrefs.GetInt("TopScoreLevel1"));
		Assert.Equal(18, Unibiller.GetCurrencyBalance("book"));
		Assert.Equal("{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"True\"}", PlayerPrefs.GetString("Mission1"));
		Assert.Equal(18, GameSettings.Instance.audio.Played.Count(c => c.name == "Book"));
		Assert.Contains("Finish", GA.Events);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseResumesWithTheIconSwappedRestartReloadsEscapeGoesBack()
	{
		GameObject player = Open();
		Go();
		GameObject pause = GameObject.Find("PauseButton");
		// P pauses the game: with timeScale at 0 the player does not move over 10 frames, and the
		// pause button's texture switches to Play.
		Host.Key(KeyCode.P);
		Host.Frame();
		float x = player.transform.position.x;
		Host.Frames(10);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(x, player.transform.position.x);
		Assert.Equal("Play", pause.guiTexture.texture.name);
		Host.Tap(pause);
		Host.Frames(2);
		Assert.Equal(1, Time.timeScale);
		Assert.True(player.transform.position.x > x);
		Assert.Equal("Pause", pause.guiTexture.texture.name);
		// Restart reloads the level, so the old player is destroyed after one frame.
		Host.Tap(GameObject.Find("RestartButton"));
		Host.Frame();
		Assert.False(player);
		player = GameObject.Find("Player");
		// R while paused reloads as well, and timeScale comes back as 1 instead of staying at 0.
		Host.Key(KeyCode.P);
		Host.Frame();
		Host.Key(KeyCode.R);
		Host.Frame();
		Assert.False(player);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		// Escape while paused goes back to LevelsMenu, again with timeScale reset to 1.
		Host.Key(KeyCode.P);
		Host.Frame();
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("LevelsMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SpikesKillAndALaterPipeCostsNoSecondLife()
	{
		GameObject player = Open();
		Go();
		// A spike box is built where the player stands, so the player is hit on the next frame.
		GameObject spikes = Scenes.Make("Spikes", null, player.transform.position.x, player.transform.position.y);
		Scenes.Box(spikes, 40, 40, true);
		spikes.AddComponent<SpikesFlappyJew>();
		Host.Frame();
		Assert.False(PlayerControllerFlappyJew.Instance.playerAlive);
		// A pipe hit after death neither costs another life nor logs a second Dead.
		HitPipe(player);
		Assert.Equal(0, ScoreFlappyJew.Instance.life);
		Assert.Equal(new[] { "Dead" }, GA.Events);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheAngelsHalaScoresWithoutPopupAndOtherObjectsTakeNone()
	{
		Open();
		Go();
		GameObject[] halas = GameObject.FindGameObjectsWithTag("Hala");
		// A box named like the angel clone takes the first hala, while a plain Book box at the
		// second takes nothing. The angel's pickup scores 20 but shows no popup.
		Scenes.Box(Scenes.Make("AngelOfBooks(Clone)", null, halas[0].transform.position.x, 150), 40, 40, false);
		Scenes.Box(Scenes.Make("Book", null, halas[1].transform.position.x, 150), 40, 40, false);
		Host.Frame();
		Assert.False(halas[0]);
		Assert.True(halas[1]);
		Assert.Equal(1, ScoreFlappyJew.Instance.halas);
		Assert.Equal(20, ScoreFlappyJew.Instance.score);
		Assert.False(Shown("Score20(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AFinishBelowTopScoreWithNoLevelAfterItKeepsEarlierStars()
	{
		// With count 3 the list is LevelsMenu, Level01 and MainScreen, so no level follows Level01
		// and the next-level button stays hidden.
		GameObject player = Open(3);
		Go();
		// Star1 was saved before this run; topScore 1 is higher than anything this run makes, so
		// TopScoreLevel1 is never written and reads back as the default 0.
		PlayerPrefs.SetString("Mission1", "{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"False\"}");
		ScoreFlappyJew.Instance.topScore = 1;
		Finish(player);
		Assert.True(Until(() => Shown("MenuEnd"), 6));
		Assert.Equal(0, PlayerPrefs.GetInt("TopScoreLevel1"));
		Assert.False(Shown("MenuEnd/EndNextLevel"));
		Assert.False(Shown("MenuEnd/EndStar1"));
		// Star1 stays true in the saved mission even though this run's menu doesn't show it, and
		// Star3 is added.
		Assert.Equal("{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"True\"}", PlayerPrefs.GetString("Mission1"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheUnlockedLevelKeyIsPaddedToTwoDigits()
	{
		// Count 11 gives Level01 to Level09 with MainScreen at index 10; the test loads Level08.
		// Finishing Level09 must write Level10, not the three-character Level010.
		GameObject player = Open(11, 8);
		Go();
		Finish(player);
		Assert.Equal(1, PlayerPrefs.GetInt("Level09"));
		Host.Load("Level09");
		Host.Frame();
		player = GameObject.Find("Player");
		Go();
		Finish(player);
		Assert.Equal(1, PlayerPrefs.GetInt("Level10"));
		Assert.Equal(0, PlayerPrefs.GetInt("Level010"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EveryThirdResultAcrossRestartsShowsAnAd()
	{
		GameObject player = Open();
		for (int i = 0; i < 2; i++)
		{
			Go();
			HitPipe(player);
			Host.Key(KeyCode.R);
			Host.Frame();
			player = GameObject.Find("Player");
		}
		Assert.Empty(Chartboost.Interstitials);
		Go();
		Finish(player);
		Assert.Single(Chartboost.Interstitials);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EndlessDeathCreditsBooksKeepsTheHighScoreAndEscapeGoesToMainScreen()
	{
		GameObject player = Open(build: Endless);
		Go();
		ScoreFlappyJew score = ScoreFlappyJew.Instance;
		// The added 40, distance 60 and five books end with 100 saved as EndlessScore. The endless
		// death also credits the five books.
		score.AddScore(40);
		score.distance = 60;
		for (int i = 0; i < 5; i++) score.CollectBook();
		HitPipe(player);
		Assert.Equal(5, Unibiller.GetCurrencyBalance("book"));
		Assert.Equal(100, PlayerPrefs.GetInt("EndlessScore"));
		Assert.True(Until(() => Shown("MenuEndless"), 3));
		Assert.Equal(new[] { "100", "60 M", "5" }, new[] { "Score", "Distance", "Books" }.Select(t => GameObject.Find("MenuEndless/" + t).GetComponent<tk2dTextMesh>().text));
		// In endless mode, Escape goes to MainScreen rather than LevelsMenu.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}
}
