/*
 * Tests of the runner level that drive the game frame by frame through Host (taps, touches,
 * frames, seconds) and read its state from the PlayerController, Player, Score and Manager
 * singletons. Most tests start with Go, or Run for the endless credit test, and pass an extra
 * action that places zones, bales, pigs or pop-ups or changes settings before the run. Bale, Pig,
 * PopUp and Hand build those objects from Scenes boxes and triggers, and Zone places a single
 * trigger at an x position. Every test ends by asserting that Host.Errors is empty, so any error
 * logged during the run fails it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The runner level's jobs, then the rules they rest on.</summary>
public class RunnerTests : GameTest
{
	/// <summary>
	/// These properties read the singletons again on each access, so a value always reflects the
	/// current frame; At returns a Vector3 copy, so a stored At does not follow the player.
	/// </summary>
	static PlayerController PC { get { return PlayerController.Instance; } }
	static Vector3 At { get { return Player.Instance.transform.position; } }
	static string Clip { get { return Player.Instance.playerAnimation.CurrentClip.name; } }
	/// <summary>
	/// Advances the given number of frames after the tap (default one), so the next assertion sees
	/// the state that tap produced.
	/// </summary>
	static void Tap(string button, int frames = 1) { Host.Tap(GameObject.Find(button)); Host.Frames(frames); }
	/// <summary>
	/// Returns Until's result, which the tests here ignore; a later assertion is what catches a
	/// player who never got there.
	/// </summary>
	static bool Reach(float x) { return Until(() => At.x > x); }
	/// <summary>
	/// Looks through every clip the GameSettings audio source has played, skipping null entries, so
	/// a sound counts even if another has replaced it since.
	/// </summary>
	static bool Heard(string clip) { return GameObject.Find("GameSettings").audio.Played.Any(c => c != null && c.name == clip); }
	/// <summary>
	/// One character per life icon in order: with Life1 and Life2 shown and Life3 hidden the result
	/// is "**-".
	/// </summary>
	static string Icons() { return string.Concat(new[] { "Life1", "Life2", "Life3" }.Select(n => Shown(n) ? "*" : "-")); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<tk2dTextMesh>().CommittedText; }

	/// <summary>Run(), then waits out the little hop the first running frame makes, so the player is on the ground.</summary>
	static void Go(bool endless = false, Action extra = null) { Run(endless, extra); Until(() => PC.controller.isGrounded, 1); }

	/// <summary>A hay bale at x, y: a Rigidbody (gravity off) with its solid 60x60 box, and the HayAir trigger on a child about its size.</summary>
	static GameObject Bale(float x, float y)
	{
		GameObject bale = Scenes.Make("Hay", null, x, y);
		// With gravity off the bale hangs in the air; the hay test shows it switched on once the
		// player passes x 210.
		bale.AddComponent<Rigidbody>().useGravity = false;
		// Non-trigger 60x60 box, so the bale is solid; resting on the ground its centre sits 30
		// above Scenes.Ground.
		Scenes.Box(bale, 60, 60, false);
		GameObject air = Scenes.Make("HayAir", bale, x, y);
		// The trigger box is 64x64, two units wider than the solid box on each side.
		Scenes.Box(air, 64, 64, true);
		air.AddComponent<HayAir>();
		return bale;
	}

	/// <summary>A pig in mud at x, y with its PigMudSideJump trigger.</summary>
	static tk2dSpriteAnimator Pig(float x, float y)
	{
		GameObject pig = Scenes.Make("PigMud", null, x, y);
		GameObject side = Scenes.Make("PigMudSideJump", pig, x, y);
		Scenes.Box(side, 40, 40, true);
		side.AddComponent<PigMudSideJump>();
		// Tests check this animator's CurrentClip: null means the pig never reacted.
		return pig.AddComponent<tk2dSpriteAnimator>();
	}

	/// <summary>Pop-up PopUp{num} with its Rabbi and Window, and its trigger at x.</summary>
	static void PopUp(string num, float x)
	{
		GameObject popUp = Scenes.Make("PopUp" + num);
		Scenes.Make("Rabbi", popUp);
		Scenes.Make("Window", popUp);
		// The trigger gets the same num string as the PopUp object it belongs to.
		Zone<PopUpTrigger>("PopUpTrigger", x).PopUpNum = num;
	}

	/// <summary>A Hand of God ahead of the player: "HandOfGod(Clone)" and its "Hand" animator with an event on frame 3.</summary>
	static HandOfGod Hand()
	{
		// Placed 110 ahead of and 40 above the player's position at the moment of the call.
		GameObject god = Scenes.Make("HandOfGod(Clone)", null, At.x + 110, At.y + 40);
		// The clip goes into Library before HandOfGod is added, so the animator already has its
		// clip when the component is attached.
		Scenes.Make("Hand", god, At.x + 110, At.y + 40).AddComponent<tk2dSpriteAnimator>().Library = new[] { Scenes.Clip("Hand", 6, false, 3) };
		return god.AddComponent<HandOfGod>();
	}

	[Fact]
	public void TouchStartsTheRun()
	{
		// Moves the GUI to y -1 so the check below can see the run bring it back to 0.
		Run(false, () => GameObject.Find("GUI").transform.position = new Vector3(0, -1, 0));
		Assert.Equal("Run", Clip);
		Assert.True(PC.run);
		Assert.False(Shown("GoButton"));
		Assert.True(Until(() => GameObject.Find("GUI").transform.position.y == 0, 1));
		float x = At.x;
		Host.Seconds(1);
		// About 380 units in one second of running.
		Assert.InRange(At.x - x, 370, 390);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TouchButtonsJumpSlideHitKickAndPunch()
	{
		Go();
		Tap("HitButton");
		Assert.Equal("Hit", Clip);
		Assert.True(Until(() => Clip == "Run", 1));
		Tap("SlideButton");
		Assert.Equal("SlideStart", Clip);
		// Sliding shrinks the controller to height 30; after SlideEnd it is back to 77.7.
		Assert.Equal(30, PC.controller.height);
		Assert.True(Until(() => Clip == "SlideEnd", 2));
		Assert.True(Until(() => Clip == "Run", 1));
		Assert.Equal(77.7f, PC.controller.height);
		Tap("JumpButton", 3);
		Assert.True(At.y > 45);
		Tap("HitButton");
		// The same Hit button gives SpinKick in the air instead of Hit.
		Assert.Equal("SpinKick", Clip);
		Assert.True(Until(() => PC.controller.isGrounded && Clip == "Run", 3));
		Tap("JumpButton", 10);
		// Ten frames after the jump the player is still rising at 150 to 220, so the next tap is a
		// double jump (Salta, above 280).
		Assert.InRange(PC.controller.velocity.y, 150, 220);
		Tap("JumpButton");
		Assert.Equal("Salta", Clip);
		Assert.True(PC.controller.velocity.y > 280);
		// With follow stopped, any camera movement comes only from the punch's shake, which the
		// two Untils watch move and then settle back to cam.
		GameCamera.Instance.StopFollow();
		Vector3 cam = GameCamera.Instance.transform.position;
		Tap("HitButton");
		Assert.Equal("PunchToFloor", Clip);
		Assert.Equal(2, Time.timeScale);
		Assert.True(Until(() => !GameCamera.Instance.transform.position.Equals(cam), 2));
		Assert.True(PC.controller.isGrounded);
		Assert.True(Until(() => GameCamera.Instance.transform.position.Equals(cam) && Clip == "Run", 2));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ZonesUnlockDisableDiveSlideBounceAndStopTheCamera()
	{
		Go(false, () =>
		{
			// All unlocks and buttons start off, and every Enable zone sits at 200, so reaching
			// 300 proves each zone unlocked its part.
			PC.doubleJumpEnabled = PC.kickEnabled = PC.punchToFloorEnabled = false;
			foreach (string b in new[] { "JumpButton", "SlideButton", "HitButton" }) GameObject.Find(b).guiTexture.enabled = false;
			Zone<EnableJump>("EnableJump", 200);
			Zone<EnableSlide>("EnableSlide", 200);
			Zone<EnableHit>("EnableHit", 200);
			Zone<EnableDoubleJump>("EnableDoubleJump", 200);
			Zone<EnableKick>("EnableKick", 200);
			Zone<EnablePunchToFloor>("EnablePunchToFloor", 200);
			Zone<SlideIn>("SlideIn", 500);
			Zone<SlideOut>("SlideOut", 800);
			Zone<Dive>("Dive", 2600);
			Zone<TimeMachineCamera>("TimeMachineCamera", 3000);
			Zone<CaveKeys>("CaveKeys", 3400);
		});
		Reach(300);
		Assert.True(PC.doubleJumpEnabled && PC.kickEnabled && PC.punchToFloorEnabled);
		Assert.True(new[] { "JumpButton", "SlideButton", "HitButton" }.All(b => GameObject.Find(b).guiTexture.enabled));
		Tap("SlideButton");
		Reach(540);
		// The slide started before SlideIn at 500 is kept going by the zone; the jump and hit taps
		// that follow leave the player sliding and grounded.
		Assert.True(PC.continueSlide);
		Tap("JumpButton");
		Tap("HitButton");
		Assert.True(PC.playerIsSlide && PC.controller.isGrounded);
		Assert.True(Until(() => Clip == "Hit", 1));
		// Past SlideOut at 800 the slide flags are cleared and the queued Hit plays.
		Assert.True(At.x > 750 && At.y > 40 && !PC.slidePressed && !PC.continueSlide);
		// A pig 60 ahead at the player's height: running into it bounces the player, animates the
		// pig and plays "Pig".
		tk2dSpriteAnimator pig = Pig(At.x + 60, At.y);
		Assert.True(Until(() => Clip == "PlayerBounce", 1));
		Assert.NotNull(pig.CurrentClip);
		Assert.True(Heard("Pig"));
		float y = At.y;
		Host.Frames(5);
		Assert.True(At.y > y + 20);
		// The Dive zone at 2600 leaves the camera view at (0.2, 0.6) and the player rolling.
		Assert.True(Until(() => GameCamera.Instance.viewX == 0.2f));
		Assert.Equal(new Vector2(0.2f, 0.6f), new Vector2(GameCamera.Instance.viewX, GameCamera.Instance.viewY));
		Assert.Equal("Roll", Clip);
		Reach(2990);
		float camX = GameCamera.Instance.transform.position.x;
		Host.Seconds(0.5f);
		// TimeMachineCamera at 3000 holds the camera x while the player runs on for half a second.
		Assert.Equal(camX, GameCamera.Instance.transform.position.x);
		Reach(3390);
		Tap("JumpButton", 3);
		Tap("SlideButton", 3);
		// Past CaveKeys at 3400 the jump and slide taps leave the player running on the ground.
		Assert.True(PC.controller.isGrounded && !PC.playerIsSlide);
		Assert.Equal("Run", Clip);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HayBaleDropsBreaksAndCostsFaithUntilDeath()
	{
		GameObject bale = null;
		// The first bale at 900 is the one watched; the second at 2600 takes the last life later
		// on.
		Go(false, () => { bale = Bale(900, 300); Bale(2600, 300); });
		Assert.False(bale.GetComponent<Rigidbody>().useGravity);
		Reach(210);
		Assert.True(bale.GetComponent<Rigidbody>().useGravity);
		// It lands at Ground + 30, half its 60 height, before the player reaches 800.
		Assert.True(Until(() => bale.transform.position.y == Scenes.Ground + 30, 1));
		Assert.True(At.x < 800);
		Assert.True(Until(() => Score.Instance.life == 2, 3));
		Assert.Equal("StumbleFull", Clip);
		Assert.True(GameObject.Find("Blood").renderer.enabled);
		Host.Frame();
		// Destroyed Unity objects compare false, so this checks the bale was destroyed a frame
		// after the hit.
		Assert.False(bale);
		Assert.Equal("**-", Icons());
		Assert.True(PC.playerCantDie);
		Assert.True(PC.Stumble);
		Assert.True(Shown("BoxExplode(Clone)"));
		Assert.True(Heard("Break"));
		Host.Seconds(2);
		Assert.False(PC.playerCantDie);
		// Life goes from 2 to 1 here, so the second bale kills the player.
		Score.Instance.ChangeFaithBar(-1);
		Assert.True(Until(() => !PC.playerAlive, 8));
		Assert.Equal(0, Score.Instance.life);
		Assert.True(Until(() => Clip == "Dead", 1));
		Assert.True(Until(() => Shown("MenuDead"), 3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FallingIntoAHoleKillsOnceAndShowsTheDeathMenu()
	{
		Go();
		Host.Frames(5);
		Player.Instance.transform.position = new Vector3(At.x, -40, 0);
		Host.Frames(3);
		Assert.Equal("DeadFall", Clip);
		Assert.False(PC.playerAlive);
		Assert.True(Heard("Haloshes") && Shown("Zal(Clone)"));
		Assert.True(Until(() => Shown("MenuDead"), 3));
		// The fall yields exactly one "Dead" analytics event.
		Assert.Equal(1, GA.Events.Count(e => e == "Dead"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BooksHalasAndCollectAddPointsWithPopupsAndTheHudShowsTotals()
	{
		Go();
		GameObject book = GameObject.FindGameObjectsWithTag("Book")[0], hala = GameObject.FindGameObjectsWithTag("Hala")[0];
		book.transform.position = At + new Vector3(100, 0, 0);
		hala.transform.position = At + new Vector3(200, 0, 0);
		// The book is 100 ahead and the hala 200 ahead, so the book is gone by the time the hala
		// is.
		Assert.True(Until(() => !hala, 1));
		Assert.False(book);
		Assert.True(Shown("Score20(Clone)") && Shown("HalaExplode(Clone)") && Heard("Book") && Heard("Kosher"));
		string[] keys = { "Score10", "Score20", "Score25", "Score50", "Score75", "Score100", "Score250", "Score30" };
		foreach (string key in keys) Score.Instance.Collect(key, 100, 100, Quaternion.identity);
		Host.Frame();
		// Hala 20 plus the seven known keys 10+20+25+50+75+100+250 = 530 gives 550; "Score30" adds
		// nothing and shows no popup.
		Assert.Equal(550, Score.Instance.score);
		Assert.True(keys.Take(7).All(k => Shown(k + "(Clone)")));
		Assert.False(Shown("Score30(Clone)"));
		Assert.Equal("Score: 550", Text("tk2dCameraGui/Score"));
		// On a regular level the HUD shows collected over total, one of two here.
		Assert.Equal("1/2", Text("BooksNum"));
		Assert.Equal("1/2", Text("HalasNum"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CheckMissionShowsAndSavesStars()
	{
		Go();
		Score.Instance.CollectBook();
		Score.Instance.CollectBook();
		MissionLoader.Instance.CheckMission();
		// With two books and no life lost, stars 1 and 3 are earned and star 2 is not; the result
		// is also saved under "Mission1".
		Assert.True(Manager.Instance.mission1.activeSelf && !Manager.Instance.mission2.activeSelf && Manager.Instance.mission3.activeSelf);
		Assert.Equal("{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"True\"}", PlayerPrefs.GetString("Mission1"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PopUpStopsTheRunUntilATouchAfterOneSecond()
	{
		// The trigger at 600 shows PopUp1 once the player gets there.
		Go(false, () => PopUp("1", 600));
		Assert.False(Shown("PopUp1"));
		Assert.True(Until(() => Shown("PopUp1"), 3));
		Assert.False(PC.run);
		Assert.True(new[] { "GUI", "PowerBar", "Score", "Books", "Halas" }.All(n => !Shown(n)));
		float x = At.x;
		Host.Seconds(1.1f);
		// For over a second with the pop-up up, the player does not move.
		Assert.Equal(x, At.x, 1);
		Host.Touch(new Vector2(500, 400));
		Host.Frames(3);
		Assert.False(Shown("PopUp1"));
		Assert.True(PC.run && Shown("GUI") && Shown("Score"));
		Assert.Equal("Run", Clip);
		Host.Seconds(0.5f);
		// After the touch the run resumes: more than 100 units in half a second.
		Assert.True(At.x > x + 100);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HandOfGodLiftsCarriesWithTheButtonsAwayAndDropsOverGround()
	{
		Go();
		// On a regular level the hand's carry distance comes from this price setting.
		StorePrices.Instance.distanceRegularHandOfGod = 1000;
		HandOfGod hand = Hand();
		Host.Frame();
		Assert.Equal(1000, hand.HandOfGodDistance);
		Assert.True(Until(() => Clip == "Hang", 1));
		float start = hand.transform.position.x;
		Host.Frames(25);
		// Lifted above 60 and brought forward to z -100.
		Assert.True(At.y > 60 && At.z == -100);
		Tap("JumpButton");
		Tap("SlideButton");
		// Jump and slide taps leave the hanging player hanging.
		Assert.Equal("Hang", Clip);
		Assert.True(Until(() => Clip == "Dive", 3));
		// Carried 1000 to 1100 units, matching the distance set above, before the drop.
		Assert.InRange(hand.transform.position.x - start, 1000, 1100);
		Assert.True(Until(() => PC.controller.isGrounded, 2));
		Host.Seconds(1.5f);
		Assert.False(hand);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AngelOfBooksPullsBooksAndHalasInThenLeaves()
	{
		GameObject book = null, hala = null, stone = null;
		Go(false, () =>
		{
			StorePrices.Instance.distanceRegularMagnet = 1000;
			GameSettings.Instance.StartLevelAudio(2);
			// Angel trigger at the start of the run, with its magnet distance set to 1000.
			Scenes.Box(Scenes.Make("AngelOfBooks(Clone)", null, 0, 150), 100, 100, true).gameObject.AddComponent<AngelOfBooks>();
			book = GameObject.FindGameObjectsWithTag("Book")[0];
			book.transform.position = new Vector3(1000, 450, 0);
			hala = GameObject.FindGameObjectsWithTag("Hala")[0];
			hala.transform.position = new Vector3(1100, 450, 0);
			stone = Scenes.Make("Stone", null, 1000, 450);
			// A Book component on an untagged "Stone" object; the assertion below shows the angel
			// leaves it where it is.
			Scenes.Box(stone, 40, 40, true).gameObject.AddComponent<Book>();
		});
		AudioSource music = GameObject.Find("GameSettings").audio;
		Assert.Equal("AngelOfBooksBg", music.clip.name);
		Assert.True(Heard("AngelOfBooks"));
		Assert.True(Until(() => !book && !hala, 4));
		Assert.Equal(1, Score.Instance.books);
		// One hala worth 20; the book adds no points.
		Assert.Equal(new[] { 1, 20 }, new[] { Score.Instance.halas, Score.Instance.score });
		Assert.Equal(new Vector3(1000, 450, 0), stone.transform.position);
		Assert.True(Until(() => music.clip.name == "Background2", 5));
		Host.Seconds(1.5f);
		Assert.True(music.isPlaying && music.loop);
		// Background2 plays once at level start and once again after the angel leaves.
		Assert.Equal(2, music.Played.Count(c => c.name == "Background2"));
		Assert.False(Shown("AngelOfBooks(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EndlessDeathMenuCreditsSavesPostsAndShows()
	{
		string url = null;
		FacebookSNS.Instance().SignInForTest("42");
		// Endless run; the signed-in user "42" is what the score URL and posted scores carry.
		Run(true);
		Host.Network = u => { url = u; return new byte[0]; };
		Reach(1000);
		Score.Instance.books = 7;
		Score.Instance.AddScore(100);
		Manager.Instance.StartMenuDead();
		// Endless score is points plus distance: 100 plus whatever distance the run covered.
		int total = 100 + Score.Instance.distance;
		Assert.Contains("Dead", GA.Events);
		// The seven books are credited to the "book" currency.
		Assert.Equal(7, Unibiller.GetCurrencyBalance("book"));
		Assert.Equal(total, EndlessHighScore.Instance.EndlessScore);
		Assert.Equal(total, PlayerPrefs.GetInt("EndlessScore"));
		Assert.Equal(new[] { total }, FacebookSNS.Instance().PostedScores);
		Host.Frame();
		// The score request goes out on the frame after the death menu starts.
		Assert.Contains("user=42&level=0&score=" + total, url);
		Host.Seconds(2.4f);
		Assert.False(Shown("MenuEndless"));
		Host.Seconds(0.2f);
		// MenuEndless is still hidden at 2.4 s and shows the total by 2.6 s.
		Assert.Equal(total.ToString(), Text("MenuEndless/Score"));
		Host.Seconds(1.1f);
		Assert.Equal("Losing", GameObject.Find("EndRabbiDead").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(Heard("OyVey"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FaithBar_ShowsIconsForLivesZeroToThreeOnly()
	{
		Go();
		Score score = Score.Instance;
		Assert.Equal("***", Icons());
		score.ChangeFaithBar(-1);
		Assert.Equal("**-", Icons());
		score.ChangeFaithBar(-1);
		Assert.Equal("*--", Icons());
		score.ChangeFaithBar(-1);
		Assert.Equal("---", Icons());
		score.ChangeFaithBar(3);
		Assert.Equal("***", Icons());
		score.ChangeFaithBar(-2);
		score.ChangeFaithBar(-3);
		// Life is not clamped: 3, down to 0, +3 to 3, -2 to 1, -3 to -2.
		Assert.Equal(-2, score.life);
		// At -2 the icons still show "*--" from life 1, since only lives 0 to 3 change them.
		Assert.Equal("*--", Icons());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HayBale_CostsNoFaithWhileInvulnerableOrMessiah()
	{
		GameObject first = null, second = null;
		Go(false, () => { first = Bale(500, 300); second = Bale(2000, 300); });
		// Invulnerable before the bale at 500, so breaking it costs no life and no stumble.
		PC.StartPlayerCantDie();
		Assert.True(Until(() => !first, 2));
		Assert.Equal(3, Score.Instance.life);
		Assert.False(PC.Stumble);
		Host.Seconds(2);
		Assert.False(PC.playerCantDie);
		PC.PlayerMode = PlayerController.playerMode.Messiah;
		// Messiah mode with a far end distance breaks the bale at 2000, also without a stumble.
		SpecialItems.Instance.messiahEndDistance = 100000;
		Assert.True(Until(() => !second, 5));
		Assert.Equal(3, Score.Instance.life);
		Assert.True(Heard("Break") && !Heard("Stumble"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AirButtons_DoNothingWhileKickDoubleJumpOrPunchIsLocked()
	{
		Go(false, () => PC.kickEnabled = PC.doubleJumpEnabled = PC.punchToFloorEnabled = false);
		Tap("JumpButton", 10);
		Tap("HitButton");
		Tap("JumpButton");
		// With kick and double jump locked, Hit and a second jump in the air do nothing.
		Assert.False(Player.Instance.PlayerKick || Clip == "SpinKick" || Clip == "Salta");
		PC.doubleJumpEnabled = true;
		Tap("JumpButton");
		Assert.Equal("Salta", Clip);
		Tap("HitButton");
		// Punch to floor is still locked, so Hit in the air neither punches nor shakes.
		Assert.NotEqual("PunchToFloor", Clip);
		Assert.True(PC.run && !PC.shouldShake);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Zones_IgnoreAPlayerNotSlidingOrBelowThePig()
	{
		tk2dSpriteAnimator pig = null;
		// SlideIn at 300 with the player running, and a pig at y 90, above a player running on the
		// ground.
		Go(false, () => { Zone<SlideIn>("SlideIn", 300); pig = Pig(1400, 90); });
		Reach(400);
		Assert.False(PC.continueSlide);
		Tap("JumpButton", 3);
		Assert.True(At.y > 45);
		Reach(1450);
		// Passing under the raised pig does not trigger it.
		Assert.Null(pig.CurrentClip);
		Assert.Equal("Run", Clip);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PopUp_SkipsARisingPlayerAndIgnoresTouchesBeforeOneSecond()
	{
		Go(false, () => { PopUp("1", 400); PopUp("2", 1400); });
		Reach(300);
		// Jumping at 300 means the player is rising over the trigger at 400, so PopUp1 is skipped.
		Tap("JumpButton");
		Reach(450);
		Assert.False(Shown("PopUp1"));
		Assert.True(Until(() => Shown("PopUp2"), 5));
		Host.Seconds(0.5f);
		Host.Touch(new Vector2(500, 400));
		Host.Frames(2);
		// A touch at 0.5 s is ignored; the one at 1.0 s closes the pop-up.
		Assert.True(Shown("PopUp2") && !PC.run);
		Host.Seconds(0.5f);
		Host.Touch(new Vector2(500, 400));
		Host.Frames(2);
		Assert.False(Shown("PopUp2"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Score_EndlessAddsDistanceAndStartsWithTheBoughtLives()
	{
		// Endless runs start with the bought lives, two here.
		Go(true, () => StoreData.Instance.TotalLives = 2);
		Assert.Equal("**-", Icons());
		Reach(1000);
		Score.Instance.Collect("Score50", 0, 0, Quaternion.identity);
		Score.Instance.CollectBook();
		Host.Frame();
		Assert.InRange(Score.Instance.distance, 20, 21);
		Assert.Equal("Score: " + (50 + Score.Instance.distance), Text("tk2dCameraGui/Score"));
		// In endless the HUD shows the book count alone, with no total.
		Assert.Equal("1", Text("BooksNum"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Mission_KeepsEarlierStarsAndNeedsALifeForTheThird()
	{
		Go(false, () => PlayerPrefs.SetString("Mission1", "{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"False\"}"));
		// Losing all three lives leaves star 1 and star 3 unearned now; the saved Star1 "True" is
		// kept anyway.
		Score.Instance.ChangeFaithBar(-3);
		MissionLoader.Instance.CheckMission();
		Assert.Equal("{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"False\"}", PlayerPrefs.GetString("Mission1"));
		Assert.False(Manager.Instance.mission1.activeSelf || Manager.Instance.mission3.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DeathMenu_AdOnEveryNthResultAndARegularLevelNeitherCreditsNorPosts()
	{
		string url = null;
		FacebookSNS.Instance().SignInForTest("42");
		Go();
		Host.Network = u => { url = u; return new byte[0]; };
		ServerSettings.Instance.ChartBoostNumber = 2;
		Score.Instance.CollectBook();
		// Counts interstitials after each of five death menus with ChartBoostNumber 2: an ad on
		// the second and fourth, giving 0, 1, 1, 2, 2.
		int[] ads = Enumerable.Range(0, 5).Select(i => { Manager.Instance.StartMenuDead(); return Chartboost.Interstitials.Count; }).ToArray();
		Assert.Equal(new[] { 0, 1, 1, 2, 2 }, ads);
		Host.Seconds(3);
		Assert.True(Shown("MenuDead"));
		// A regular level credits no books, sends no score request and posts nothing.
		Assert.Equal(0, Unibiller.GetCurrencyBalance("book"));
		Assert.Null(url);
		Assert.Empty(FacebookSNS.Instance().PostedScores);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EndlessDeath_KeepsAHigherHighScoreAndPostsNothingWhenSignedOut()
	{
		string url = null;
		// A saved endless high score of 5000, far above this short run, must survive.
		PlayerPrefs.SetInt("EndlessScore", 5000);
		Go(true);
		Host.Network = u => { url = u; return new byte[0]; };
		Score.Instance.books = 4;
		Manager.Instance.StartMenuDead();
		Host.Frame();
		// Books are still credited while signed out, but no request or post is made.
		Assert.Equal(4, Unibiller.GetCurrencyBalance("book"));
		Assert.Equal(5000, EndlessHighScore.Instance.EndlessScore);
		Assert.Equal(5000, PlayerPrefs.GetInt("EndlessScore"));
		Assert.Null(url);
		Assert.Empty(FacebookSNS.Instance().PostedScores);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HandOfGod_CarriesOverAGapAndTheTimeMachineTriggerDropsEarly()
	{
		Go(false, () =>
		{
			// Ground1 spans -1000 to 600 and Ground2 2500 to 11000, leaving a gap from 600 to
			// 2500.
			GameObject.Find("Ground").SetActive(false);
			Scenes.Box(Scenes.Make("Ground1", null, -200, -50), 1600, 100, false);
			Scenes.Box(Scenes.Make("Ground2", null, 6750, -50), 8500, 100, false);
		});
		StorePrices.Instance.distanceRegularHandOfGod = 600;
		Hand();
		Assert.True(Until(() => Clip == "Hang", 1));
		Assert.True(Until(() => Clip == "Dive", 5));
		// The distance is only 600, yet the drop waits until the player is over Ground2 at about
		// 2500.
		Assert.InRange(At.x, 2500, 2530);
		Assert.True(Until(() => !Shown("HandOfGod(Clone)") && PC.controller.isGrounded, 3));
		StorePrices.Instance.distanceRegularHandOfGod = 9000;
		float zone = At.x + 800;
		// With a 9000 distance, the time machine trigger 800 ahead forces the drop within 60 units
		// before it.
		Zone<TimeMachineHandOfGodTrigger>("TimeMachineHandOfGodTrigger", zone);
		Hand();
		Assert.True(Until(() => Clip == "Hang", 1));
		Assert.True(Until(() => Clip == "Dive", 3));
		Assert.InRange(At.x, zone - 60, zone);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Endless_HandAndAngelDistancesFollowTheBoughtLevels()
	{
		Go(true, () => { StoreData.Instance.HandOfGodDuration = 2; StoreData.Instance.MagnetDuration = 1; });
		HandOfGod hand = Hand();
		AngelOfBooks angel = Scenes.Make("Angel").AddComponent<AngelOfBooks>();
		Host.Frame();
		// In endless, bought level 2 gives the hand 6000 and magnet level 1 gives the angel 5000.
		Assert.Equal(6000, hand.HandOfGodDistance);
		Assert.Equal(5000, angel.AngelOfBooksDistance);
		Assert.Empty(Host.Errors);
	}
}
