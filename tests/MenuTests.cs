/*
 * Exercises the menu, store, settings and story scripts by building small named scenes in code,
 * registering them with Play, then calling handlers or sending messages. Checks cover scene loads,
 * saved prefs, the book balance, texts, window positions, played clips and logged analytics
 * events. Objects are found by name path, so each name given to Scenes.Make must match what the
 * scripts and assertions search for. Application.LoadLevel only records the level and the load
 * happens at the end of the frame, so scene changes are checked after Host.Frame and sliding
 * windows after Host.Seconds.
 */
using System;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>Menus, store and settings, then the rules and error paths they rest on.</summary>
public class MenuTests : GameTest
{
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	static void Send(string name, string message) { GameObject.Find(name).SendMessage(message); }
	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
	static int Books { get { return Unibiller.GetCurrencyBalance("book"); } }
	/// <summary>
	/// The AudioSource on the GameSettings object holds both the music and the effects, so Played
	/// lists every clip heard.
	/// </summary>
	static AudioSource Audio { get { return GameObject.Find("GameSettings").audio; } }
	/// <summary>
	/// A null clip stays as a null entry, so it still counts toward the length of the array.
	/// </summary>
	static string[] Heard { get { return Audio.Played.Select(c => c == null ? null : c.name).ToArray(); } }
	static readonly string[] Tabs = { "Global", "Friends", "H24" };
	/// <summary>
	/// Joins, in Tabs order, the tabs whose formatted path is shown. For example, "Menu/{0}Bg" with
	/// only FriendsBg shown gives "Friends".
	/// </summary>
	static string Which(string format) { return string.Join(",", Tabs.Where(t => Shown(string.Format(format, t)))); }

	/// <summary>The leaderboard state: boards shown | tab backgrounds shown | tab texts in the on colour.</summary>
	static string Board()
	{
		// The colour a selected tab's text must have. Board returns e.g. "H24|H24|H24" when only
		// H24 has its board, its background and that colour.
		Color on = new Color32(224, 220, 219, 255);
		return Which("LeaderBoard/{0}") + "|" + Which("Menu/{0}Bg") + "|" + string.Join(",", Tabs.Where(t => Get<tk2dTextMesh>("Menu/" + t + "Text").color.Equals(on)));
	}

	/// <summary>Plays the scenes, then loads the named one and runs its Start.</summary>
	static void At(string scene, params (string, Action)[] scenes)
	{
		Play(scenes);
		Host.Load(scene);
		Host.Frame();
	}

	static void StartScreen()
	{
		Play(("StartScreen", () =>
		{
			// The login window starts off screen at y = 930; the tests expect it to slide to 335.
			Scenes.Make("LoginToFacebookWindow", null, 0, 930).AddComponent<LoginToFacebookWindow>();
			Scenes.Make("Play").AddComponent<LoadWorld>().Level = "LevelsMenu";
		}), ("MainScreen", () => { }), ("LevelsMenu", () => { }));
	}

	/// <summary>A level's end and death menus with their buttons, and a LoadWorld that opens Level01.</summary>
	static void Menus()
	{
		// Both menus get children with the same names, so a path such as "MenuEnd/Next" or
		// "MenuDead/Again" picks the button under one menu.
		Scenes.Make("Play").AddComponent<LoadWorld>().Level = "Level01";
		foreach (string menu in new[] { "MenuEnd", "MenuDead" })
		{
			GameObject m = Scenes.Make(menu);
			Scenes.Make("Next", m).AddComponent<NextLevel>();
			Scenes.Make("Again", m).AddComponent<PlayAgain>();
			Scenes.Make("Levels", m).AddComponent<LoadWorld>().Level = "LevelsMenu";
		}
	}

	static void Slider()
	{
		Scenes.Make("ScrollableArea_Horizontal").AddComponent<tk2dUIScrollableArea>();
		Scenes.Make("Slider").AddComponent<SliderLevels>();
	}

	static void Settings()
	{
		GameObject window = Scenes.Make("SettingsWindow", null, -150, 0);
		Scenes.Make("Sound", window).AddComponent<tk2dUIToggleButton>();
		window.AddComponent<SettingsWindow>();
		// Level track 2: the tests expect a clip named Background2 when this scene starts.
		Scenes.Make("Manager").AddComponent<StartLevelAudio>().myAudio = 2;
	}

	static BuyEndlessMode Shop(int books)
	{
		// Credited before Play, so the store scene starts with this balance.
		Unibiller.CreditBalance("book", books);
		Play(("Store", () =>
		{
			Scenes.Store();
			Scenes.Text("BooksBalance");
			// Starts at y = 930 and slides to 335 when shown. The text shows buyText when the
			// balance is enough and cantBuyText when it is not.
			GameObject window = Scenes.Make("BuyEndlessMode", null, 0, 930);
			Scenes.Text("Text", window);
			BuyEndlessMode buy = window.AddComponent<BuyEndlessMode>();
			buy.buyText = "Unlock";
			buy.cantBuyText = "Need books";
		}));
		return Get<BuyEndlessMode>("BuyEndlessMode");
	}

	/// <summary>A level button on the level select: its lock sprite, then * for each star shown.</summary>
	static string Level(int n)
	{
		// Gives e.g. "LevelRegular *-*" for an unlocked level with stars 1 and 3.
		string level = "Level" + n.ToString("00");
		return Get<tk2dSprite>(level + "/LevelOff").CurrentSprite + " "
			+ string.Concat(Enumerable.Range(1, 3).Select(s => Shown(level + "/Star" + s) ? "*" : "-"));
	}

	[Fact]
	public void StartScreen_SignedOutSlidesInTheLoginWindowWhoseLoginGoesToMainScreen()
	{
		StartScreen();
		// Signed out, the world button keeps the start scene and slides the login window to y =
		// 335 within a second.
		Get<LoadWorld>("Play").LoadThisWorld();
		Host.Seconds(1);
		Assert.Equal(335, Pos("LoginToFacebookWindow").y);
		Assert.Equal("StartScreen", Application.loadedLevelName);
		// Logging in moves on to MainScreen, with one login request and one FacebookLogin:Login
		// event.
		Send("LoginToFacebookWindow", "LoginToFacebook");
		Host.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Equal(1, FacebookSNS.Instance().LoginRequests);
		Assert.Equal(new[] { "FacebookLogin:Login" }, GA.Events);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelSelect_ShowsLocksOpenMarkerStarsAndTopScore()
	{
		// Only the Level02 key is set, yet levels 1 and 2 both show as regular and 3 and 4 as
		// locked. Mission1's stars 1 and 3 show on Level01.
		PlayerPrefs.SetInt("Level02", 1);
		PlayerPrefs.SetString("Mission1", "{\"Star1\": \"True\", \"Star2\": \"False\", \"Star3\": \"True\"}");
		PlayerPrefs.SetInt("TopScoreLevel2", 1);
		Play(("LevelsMenu", () => Scenes.LevelsMenu(4)));
		Assert.Equal(new[] { "LevelRegular *-*", "LevelRegular ---", "LevelLocked ---", "LevelLocked ---" }, Enumerable.Range(1, 4).Select(Level));
		// The OpenLevel marker sits on the first locked level, here Level03.
		Assert.Equal("Level03", GameObject.Find("OpenLevel").transform.parent.name);
		// The top score badge appears only on the level that has a TopScoreLevel key.
		Assert.True(Shown("Level02/TopScore(Clone)"));
		Assert.False(Shown("Level01/TopScore(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelNavigation_SliderStopsAndMenuButtonsLoadScenesWithTheirEvents()
	{
		Play(("LevelsMenu", () => { Slider(); Menus(); }), ("Level01", Menus), ("Level02", Menus));
		tk2dUIScrollableArea area = Get<tk2dUIScrollableArea>("ScrollableArea_Horizontal");
		SliderLevels slider = Get<SliderLevels>("Slider");
		// Each step moves the area by 0.486, so two steps reach 0.972. Slider_StaysAtItsEdges
		// shows the value held between 0 and 0.972.
		slider.NextSliderPosition();
		Assert.Equal(0.486f, area.Value);
		slider.NextSliderPosition();
		Assert.Equal(0.972f, area.Value);
		slider.PreviousSliderPosition();
		Assert.Equal(0.486f, area.Value);
		Get<LoadWorld>("Play").LoadThisWorld();
		Host.Frame();
		Assert.Equal("Level01", Application.loadedLevelName);
		// Next loads the following build index, Level01 to Level02.
		Get<NextLevel>("MenuEnd/Next").LoadNextLevel();
		Host.Frame();
		Assert.Equal("Level02", Application.loadedLevelName);
		PlayAgain again = Get<PlayAgain>("MenuDead/Again");
		// Play again reloads the current scene, which destroys the old component.
		again.PlayLevelAgain();
		Host.Frame();
		Assert.False(again);
		Assert.Equal("Level02", Application.loadedLevelName);
		Get<LoadWorld>("MenuDead/Levels").LoadThisWorld();
		Host.Frame();
		Assert.Equal("LevelsMenu", Application.loadedLevelName);
		// The first load, from Play, logs nothing. Each menu button's event is prefixed by its
		// menu: Finish for MenuEnd, Dead for MenuDead.
		Assert.Equal(new[] { "Finish:GoToNextLevel", "Dead:PlayAgain", "Dead:GoToLevelsScreen" }, GA.Events);
		Assert.Equal(new[] { "Click", "Click" }, Heard);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Settings_SlideToggleMusicOpenStoryAndLogInfo()
	{
		// The scene order matters: MainScreen is index 1, which the story's return value points
		// back to.
		At("MainScreen", ("StartScreen", () => { }), ("MainScreen", Settings), ("StoryScreen", () => { }));
		SettingsWindow settings = Get<SettingsWindow>("SettingsWindow");
		// The toggle is on when music is off, so it starts off here with music playing.
		Assert.False(Get<tk2dUIToggleButton>("SettingsWindow/Sound").IsOn);
		// Showing slides the window from x = -150 to -20 within a second; a second ShowSettings
		// slides it back.
		settings.ShowSettings();
		Host.Seconds(1);
		Assert.Equal(-20, Pos("SettingsWindow").x);
		// With music off, playback stops and a click plays nothing, so the only clip heard is the
		// level track from Start.
		settings.SetMusic();
		Assert.False(GameSettings.Instance.Music);
		Assert.False(Audio.isPlaying);
		Sound.Instance.PlayAudioClick();
		Assert.Equal(new[] { "Background2" }, Heard);
		// Turning music back on starts Background0 looping, not the scene's own level track 2.
		settings.SetMusic();
		Assert.Equal("Background0", Audio.clip.name);
		Assert.True(Audio.isPlaying && Audio.loop);
		settings.ShowInfo();
		Assert.Contains("Show Info", Host.Logs);
		settings.ShowSettings();
		Host.Seconds(1);
		Assert.Equal(-150, Pos("SettingsWindow").x);
		// The movie button saves StoryScreenReturn as 1, the index the story goes back to when it
		// ends.
		settings.ShowMovie();
		Host.Frame();
		Assert.Equal("StoryScreen", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("StoryScreenReturn"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Story_HidesImagesOneByOneThenReturnsToTheSavedScene()
	{
		PlayerPrefs.SetInt("StoryScreenReturn", 1);
		Play(("StoryScreen", () =>
		{
			GameObject story = Scenes.Make("Story");
			for (int i = 0; i < 4; i++) Scenes.Make("Story" + i, story);
			story.AddComponent<Story>();
		}), ("MainScreen", () => { }));
		// NextImage hides the current image at once, without waiting for a frame.
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Shown("Story/Story" + i));
			Send("Story", "NextImage");
			Assert.False(Shown("Story/Story" + i));
		}
		// The last image stays shown; its NextImage loads the scene at the saved index, MainScreen
		// at 1.
		Host.Frame();
		Assert.True(Shown("Story/Story3"));
		Send("Story", "NextImage");
		Host.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LeaderBoard_EachTabShowsOneBoardWithItsTabOn()
	{
		Play(("LeaderBoard", () =>
		{
			GameObject menu = Scenes.Make("Menu"), boards = Scenes.Make("LeaderBoard");
			foreach (string tab in Tabs)
			{
				Scenes.Text(tab + "Text", menu);
				Scenes.Make(tab + "Bg", menu);
				Scenes.Make(tab, boards);
			}
			boards.AddComponent<LeaderBoardMenu>();
		}));
		LeaderBoardMenu board = Get<LeaderBoardMenu>("LeaderBoard");
		// Global is the tab selected at start.
		Assert.Equal("Global", Which("Menu/{0}Bg"));
		board.BtnFriendsPress();
		Assert.Equal("Friends|Friends|Friends", Board());
		board.BtnH24Press();
		Assert.Equal("H24|H24|H24", Board());
		board.BtnGlobalPress();
		Assert.Equal("Global|Global|Global", Board());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BooksBalance_ShowsAddsRefusesWhenShortAndResets()
	{
		Unibiller.CreditBalance("book", 500);
		Play(("Store", () =>
		{
			Scenes.Text("BooksBalance").gameObject.AddComponent<BooksBalance>();
			Scenes.Make("Debug").AddComponent<BooksBalanceDebug>();
		}));
		BooksBalanceDebug debug = Get<BooksBalanceDebug>("Debug");
		// Start commits the balance text. After that only text is checked, because the debug calls
		// change it.
		Assert.Equal("Balance: 500", Get<tk2dTextMesh>("BooksBalance").CommittedText);
		debug.Add1000Books();
		Assert.Equal("Balance: 1500", Text("BooksBalance"));
		debug.Remove1000Books();
		Assert.Equal("Balance: 500", Text("BooksBalance"));
		// A removal larger than the balance is refused: 500 stays and the refusal is logged.
		debug.Remove1000Books();
		Assert.Equal(500, Books);
		Assert.Contains("Not Enough Books...", Host.Logs);
		debug.ResetBooks();
		Assert.Equal("Balance: 0", Text("BooksBalance"));
		Assert.Equal(0, Books);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyEndlessMode_WithEnoughBooksDebitsSavesAndReloads()
	{
		// The 6000 books cover the price: the balance drops to 1000 after the purchase.
		BuyEndlessMode shop = Shop(6000);
		shop.ShowWindow();
		Host.Seconds(1);
		Assert.Equal("Unlock", Get<tk2dTextMesh>("BuyEndlessMode/Text").CommittedText);
		Assert.Equal(335, Pos("BuyEndlessMode").y);
		// Buy reloads the store scene, destroying the shop, and saves the unlock inside the
		// StoreData pref as JSON.
		shop.Buy();
		Host.Frame();
		Assert.False(shop);
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.Equal(1000, Books);
		Assert.True(StoreData.Instance.EndlessModeOpen);
		Assert.True(JSON.Parse(PlayerPrefs.GetString("StoreData"))["EndlessModeOpen"].AsBool);
		Assert.Contains("UnlockEndless:OpenEndless:Confirm", GA.Events);
		Assert.Contains("BuyStore", Heard);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StoreData_UpgradesStopAtTheirCapsAndANewStoreDataReadsThemBack()
	{
		Play(("Store", Scenes.Store));
		StoreData data = StoreData.Instance;
		// Six calls each, one more than the caps allow: durations stop at 5 and total lives at 3.
		for (int i = 0; i < 6; i++)
		{
			data.AddMagnetDuration();
			data.AddMessiahDuration();
			data.AddHandOfGodDuration();
			data.AddBoxAppearanceDuration();
			data.AddTotalLives();
		}
		data.KickUnlock = true;
		data.SaveStoreData();
		// A fresh StoreData reads the saved JSON back, showing what SaveStoreData kept.
		StoreData copy = Scenes.Make("Copy").AddComponent<StoreData>();
		Assert.Equal(new[] { 5, 5, 5, 5, 3 }, new[] { copy.MagnetDuration, copy.MessiahDuration, copy.HandOfGodDuration, copy.BoxAppearanceDuration, copy.TotalLives });
		Assert.True(copy.KickUnlock);
		Assert.False(copy.EndlessModeOpen || copy.PunchUnlock);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DeleteAllData_EmptiesPrefsAndReloadsTheSceneWithDefaults()
	{
		Unibiller.CreditBalance("book", 700);
		PlayerPrefs.SetInt("Level02", 1);
		PlayerPrefs.SetInt("EndlessScore", 777);
		Play(("MainScreen", () => { Scenes.Store(); Scenes.Make("Delete").AddComponent<DeleteAllData>(); }));
		StoreData.Instance.KickUnlock = true;
		StoreData.Instance.TotalLives = 2;
		StoreData.Instance.SaveStoreData();
		DeleteAllData delete = Get<DeleteAllData>("Delete");
		// Clears all prefs and books and reloads the scene. After the reload the store defaults
		// return: one life, no kick unlock, endless score 0.
		delete.DeleteData();
		Host.Frame();
		Assert.False(delete);
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("Level02") || PlayerPrefs.HasKey("StoreData"));
		Assert.Equal(0, Books);
		Assert.False(StoreData.Instance.KickUnlock);
		Assert.Equal(1, StoreData.Instance.TotalLives);
		Assert.Equal(0, EndlessHighScore.Instance.EndlessScore);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SmallScreens_CreditsFriendPickerImageLoadingLevelNumberAndQuit()
	{
		string asked = null;
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 120, 0, 0, 0, 80 };
		Host.Network = url => { asked = url; return png; };
		Texture2D loading = new Texture2D(1024, 768);
		// Set to portrait so the test can see the scene switch it to LandscapeLeft.
		Screen.orientation = ScreenOrientation.Portrait;
		At("Level01", ("LevelsMenu", () => { }), ("Level01", () =>
		{
			Scenes.Make("Credits", null, 0, 930).AddComponent<ShowCredits>();
			Scenes.Make("Friends").AddComponent<OpenFriendPicker>();
			GameObject image = Scenes.Make("Image");
			image.AddComponent<SpriteRenderer>();
			image.AddComponent<ShowImage>();
			// The loading texture is drawn only once a level load has begun: Drawn is empty until
			// Next loads Level02.
			Scenes.Make("Loading").AddComponent<LoadingScreen>().loadingTexture = loading;
			Scenes.Text("LevelNumber").gameObject.AddComponent<LevelNumberText>();
			Scenes.Make("Quit").AddComponent<Quit>();
			Scenes.Make("Next").AddComponent<NextLevel>();
		}), ("Level02", () => { }));
		// The credits window slides from y = 930 to 335 and back again.
		Send("Credits", "ShowWindow");
		Host.Seconds(1.1f);
		Assert.Equal(335, Pos("Credits").y);
		Send("Credits", "CloseWindow");
		Host.Seconds(1);
		Assert.Equal(930, Pos("Credits").y);
		Send("Friends", "OpenDialog");
		Assert.Equal(1, FacebookSNS.Instance().FriendPickerRequests);
		// The image comes from the network answer, with a 50 by 50 sprite rect taken from the
		// corner of the texture.
		Sprite sprite = Get<SpriteRenderer>("Image").sprite;
		Assert.Contains("index.php", asked);
		Assert.Equal((120, 80), (sprite.texture.width, sprite.texture.height));
		Assert.Equal(new Rect(0, 0, 50, 50), sprite.rect);
		// The level number text is taken from the scene name Level01.
		Assert.Equal("Level 1", Get<tk2dTextMesh>("LevelNumber").CommittedText);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Empty(Host.Drawn);
		// Escape requests a quit, but the scene keeps running, so the Next button still loads
		// Level02.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
		Get<NextLevel>("Next").LoadNextLevel();
		Host.Frame();
		Assert.Equal(new Texture[] { loading }, Host.Drawn);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShowImage_WithoutAnAnswerShowsTheErrorTexture()
	{
		// No network handler is set, so the WWW has no body and its texture is the 8 by 8 error
		// one.
		Play(("Level01", () => Scenes.Make("Image").AddComponent<SpriteRenderer>().gameObject.AddComponent<ShowImage>()));
		Host.Frame();
		Texture2D texture = Get<SpriteRenderer>("Image").sprite.texture;
		Assert.Equal((8, 8), (texture.width, texture.height));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Sound_EffectsPlayWhileMusicIsOnAndTheLevelTrackStarts()
	{
		// Start plays Background2 looping. The book and hala effects play as Book and Kosher. With
		// Music false, neither the click nor Goim plays.
		Play(("Level01", () => Scenes.Make("Manager").AddComponent<StartLevelAudio>().myAudio = 2));
		Assert.Equal("Background2", Audio.clip.name);
		Assert.True(Audio.isPlaying && Audio.loop);
		Sound.Instance.PlayAudioBook();
		Sound.Instance.PlayAudioHala();
		GameSettings.Instance.Music = false;
		Sound.Instance.PlayAudioClick();
		Sound.Instance.PlayAudioGoim();
		Assert.Equal(new[] { "Background2", "Book", "Kosher" }, Heard);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StartScreen_SignedInUserGoesStraightToTheWorld()
	{
		// Signed in, the world button goes straight to LevelsMenu with no login window.
		FacebookSNS.Instance().SignInForTest("42");
		StartScreen();
		Get<LoadWorld>("Play").LoadThisWorld();
		Host.Frame();
		Assert.Equal("LevelsMenu", Application.loadedLevelName);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StartScreen_WaitsForTheFacebookAnswerAndItsCloseGoesToMainScreen()
	{
		StartScreen();
		// While no answer has come, the window stays at y = 930 for three seconds. Once the flag
		// turns true it slides to 335 within 1.6 seconds.
		InitFacebook.Instance.userLoggedInArived = false;
		Get<LoadWorld>("Play").LoadThisWorld();
		Host.Seconds(3);
		Assert.Equal(930, Pos("LoginToFacebookWindow").y);
		InitFacebook.Instance.userLoggedInArived = true;
		Host.Seconds(1.6f);
		Assert.Equal(335, Pos("LoginToFacebookWindow").y);
		// Closing goes to MainScreen with a Cancel event and sends no login request.
		Send("LoginToFacebookWindow", "CloseWindow");
		Host.Frame();
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.Equal(new[] { "FacebookLogin:Cancel" }, GA.Events);
		Assert.Equal(0, FacebookSNS.Instance().LoginRequests);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LevelSelect_ReadsTwoDigitKeysAndMissionsWithMissingStars()
	{
		// Keys Level02 to Level10 use two digits. Mission9 spells its flag in lowercase and still
		// shows star 3; stars missing from a mission show as unearned.
		for (int i = 2; i <= 10; i++) PlayerPrefs.SetInt("Level" + i.ToString("00"), 1);
		PlayerPrefs.SetString("Mission9", "{\"Star3\": \"true\"}");
		PlayerPrefs.SetString("Mission10", "{\"Star2\": \"True\"}");
		Play(("LevelsMenu", () => Scenes.LevelsMenu(11)));
		// Opening the menu writes the Level01 key as unlocked.
		Assert.Equal(1, PlayerPrefs.GetInt("Level01"));
		Assert.Equal("LevelRegular ---", Level(1));
		Assert.Equal("LevelRegular --*", Level(9));
		Assert.Equal("LevelRegular -*-", Level(10));
		Assert.Equal("LevelLocked ---", Level(11));
		Assert.Equal("Level11", GameObject.Find("OpenLevel").transform.parent.name);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Slider_StaysAtItsEdges()
	{
		Play(("LevelsMenu", Slider));
		tk2dUIScrollableArea area = Get<tk2dUIScrollableArea>("ScrollableArea_Horizontal");
		// At the right edge Next keeps 0.972; at the left edge Previous keeps 0.
		area.Value = 0.972f;
		Get<SliderLevels>("Slider").NextSliderPosition();
		Assert.Equal(0.972f, area.Value);
		area.Value = 0;
		Get<SliderLevels>("Slider").PreviousSliderPosition();
		Assert.Equal(0, area.Value);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FinishMenu_SendsItsOwnEventsAndNextLevelLoadsNothingAfterTheLastScene()
	{
		At("Level01", ("LevelsMenu", () => { }), ("Level01", Menus));
		// Level01 is the last scene here, so Next asks for an index past the list. LoadLevel logs
		// that it couldn't be loaded, and the scene stays Level01.
		Get<PlayAgain>("MenuEnd/Again").PlayLevelAgain();
		Host.Frame();
		Get<NextLevel>("MenuEnd/Next").LoadNextLevel();
		Host.Frame();
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Contains(Host.Logs, l => l.Contains("couldn't be loaded"));
		Get<LoadWorld>("MenuEnd/Levels").LoadThisWorld();
		Host.Frame();
		Assert.Equal("LevelsMenu", Application.loadedLevelName);
		// Each button under MenuEnd logs a Finish event, in the order pressed.
		Assert.Equal(new[] { "Finish:PlayAgain", "Finish:GoToNextLevel", "Finish:GoToLevelsScreen" }, GA.Events);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyEndlessMode_UnpaidPackFailsAndAPaidPackLetsBuyUnlock()
	{
		// With 3000 books the text asks for more, and Buy tries the books2000 pack. While unpaid,
		// the pack fails: the balance, the unlock and the shop all stay.
		BuyEndlessMode shop = Shop(3000);
		shop.ShowWindow();
		Assert.Equal("Need books", Text("BuyEndlessMode/Text"));
		shop.Buy();
		Host.Frame();
		Assert.Contains("Purchase failed: books2000", Host.Logs);
		Assert.Equal(3000, Books);
		Assert.False(StoreData.Instance.EndlessModeOpen);
		Assert.True(shop);
		shop.Buy();
		// Only the purchase after this call is paid, so exactly one completed log appears and the
		// balance becomes 5000, enough to show Unlock.
		Unibiller.PayNextPurchase("book", 2000);
		shop.Buy();
		Assert.Equal(1, Host.Logs.Count(l => l == "Purchase completed: books2000"));
		Assert.Equal("Unlock", Text("BuyEndlessMode/Text"));
		Assert.Equal("Balance: 5000", Get<tk2dTextMesh>("BooksBalance").CommittedText);
		Assert.Contains("UnlockEndless:BuyBooksPack:Confirm", GA.Events);
		// The next Buy unlocks and debits 5000, leaving 0.
		shop.Buy();
		Host.Frame();
		Assert.Equal(0, Books);
		Assert.True(StoreData.Instance.EndlessModeOpen);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BuyEndlessMode_ChangesNothingWhileBillingIsNotReady()
	{
		BuyEndlessMode shop = Shop(6000);
		// With billing not ready, neither call changes the text, the balance or the unlock; the
		// not-init message is logged twice.
		InitUniBill.Instance.unibillSuccess = false;
		shop.ShowWindow();
		shop.Buy();
		Host.Frame();
		Assert.Equal("", Text("BuyEndlessMode/Text"));
		Assert.Equal(6000, Books);
		Assert.False(StoreData.Instance.EndlessModeOpen);
		Assert.Equal(2, Host.Logs.Count(l => l == "Unibill was not init!"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MusicOff_KeptAcrossScenes_ToggleShownOnAndLevelTrackStopped()
	{
		// Music turned off before the reload stays off after it: the toggle shows on, the level
		// track isn't playing, and only the first load's Background2 was ever heard.
		At("MainScreen", ("StartScreen", () => { }), ("MainScreen", Settings));
		Get<SettingsWindow>("SettingsWindow").SetMusic();
		Host.Load("MainScreen");
		Host.Frame();
		Assert.True(Get<tk2dUIToggleButton>("SettingsWindow/Sound").IsOn);
		Assert.False(Audio.isPlaying);
		Assert.Equal(new[] { "Background2" }, Heard);
		Assert.Empty(Host.Errors);
	}
}
