// The game's three scenes, built in code with the objects and inspector fields that the scripts
// read, as the editor's scene files would hold them. Art is a named blank placeholder.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each builder is registered under its scene name. The two menu builders capture the server's
	/// base URL, so every link they set is that base plus a path such as /register.
	/// </summary>
	public static void Register(string server)
	{
		Host.RegisterScene("Splash", Splash);
		Host.RegisterScene("IntroScene", () => Intro(server));
		Host.RegisterScene("GameOverScene", () => GameOver(server));
	}

	/// <summary>Loads the splash and runs it until IntroScene opens and its scripts have started.</summary>
	public static void Open()
	{
		Host.LoadScene("Splash");
		// The wait stops after 600 calls of Host.Run(1). If IntroScene has not loaded by then, the
		// loop gives up and the line printed below names whichever scene is open.
		for (int i = 0; i < 600 && Application.loadedLevelName != "IntroScene"; i++)
			Host.Run(1);
		Host.Run(1);
		Console.WriteLine("== " + Application.loadedLevelName + " opened");
	}

	static GameObject Make(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// Unity's bool test on an object treats null as false, so a null parent leaves the new
		// object at the scene root.
		if (parent)
			go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject UI(string name, GameObject parent, params Type[] types) => Make(name, parent, types.Append(typeof(RectTransform)).ToArray());

	static Text Label(string name, GameObject parent)
	{
		Text label = UI(name, parent, typeof(Text)).GetComponent<Text>();
		label.color = Color.white;
		return label;
	}

	/// <summary>
	/// The sprite has a name but no texture. Program's Describe prints only sprite names, so the
	/// name is all a printout shows of this art.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static void Splash()
	{
		Make("Main Camera", null, typeof(Camera), typeof(MainMenu));
		Make("GameManager", null, typeof(GameManager));
		GameObject third = Make("ThirdParties", null, typeof(ThirdParties), typeof(GoogleAnalyticsV4));
		// The GoogleAnalyticsV4 component on the same object is wired into ThirdParties'
		// googleAnalytics field, as the inspector would do it.
		third.GetComponent<ThirdParties>().googleAnalytics = third.GetComponent<GoogleAnalyticsV4>();
		GameObject sound = Make("SoundManager", null, typeof(SoundManagaer));
		SoundManagaer manager = sound.GetComponent<SoundManagaer>();
		string[] slots = { "Intro", "GameOver", "BallHit", "Bowled", "Stumps", "Six", "MileStone", "Crowd", "GameOverSfx", "Four", "PotBreak", "InGameBG" };
		// Each slot gets one AudioSource child, in the order listed, and together they become
		// gameSFX, so a slot's position in this list is its index in gameSFX.
		manager.gameSFX = slots.Select(s => Make(s, sound, typeof(AudioSource)).GetComponent<AudioSource>()).ToArray();
		// The handler lives under the kept manager, so that its icons outlast the splash.
		manager.soundHandler = UI("SoundHandler", sound);
		UI("On", manager.soundHandler, typeof(Image)).GetComponent<Image>().sprite = Art("sound_on");
		GameObject off = UI("Off", manager.soundHandler, typeof(Image));
		off.GetComponent<Image>().sprite = Art("sound_off");
		off.SetActive(false);
	}

	// Both menu scenes hold a camera, a ButtonHandler, a canvas and an inactive holder of prefabs.
	static (GameObject canvas, GameObject prefabs) Menu()
	{
		Make("Main Camera", null, typeof(Camera));
		Make("ButtonHandler", null, typeof(ButtonHandler));
		GameObject prefabs = Make("Prefabs", null);
		// The holder is inactive, so templates placed under it stay hidden even though each one is
		// itself active. A copy moved out from under the holder shows.
		prefabs.SetActive(false);
		return (UI("Canvas", null), prefabs);
	}

	static void Intro(string server)
	{
		(GameObject canvas, GameObject prefabs) = Menu();
		GameObject enter = UI("EnterName", canvas, typeof(RegesterUserScreen));
		RegesterUserScreen register = enter.GetComponent<RegesterUserScreen>();
		register.link_register_user = server + "/register";
		register.link_update_score = server + "/update_score";
		GameObject profile = UI("Profile", canvas);
		register.EditButn = UI("EditButton", profile, typeof(Image));
		register.WelcomeText = Label("WelcomeText", profile).gameObject;
		register.EditButn.SetActive(false);
		register.WelcomeText.SetActive(false);
		Leaderboard(canvas, prefabs, server);
		// Intro holds three static star rows, Stars1, Stars3 and Stars5, one per mode, and each
		// has a Best label.
		foreach (int wickets in new[] { 1, 3, 5 })
			Stars(canvas, "Stars" + wickets, wickets, false);

		GameObject rope = Make("Rope", null, typeof(Animator));
		GameObject icon = Make("YoYo", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(YoYoController));
		icon.transform.position = new Vector3(6, 3, 0);
		icon.GetComponent<YoYoController>().rope = rope;

		GameObject more = UI("MoreGames", canvas, typeof(MoreGamesData));
		MoreGamesData grid = more.GetComponent<MoreGamesData>();
		// Grid starts with no children. InitGrid adds entries from the current child count up to
		// the number of games, so with 4 games and 0 children it makes 4.
		grid._parentMoreGames = UI("Grid", more);
		grid.m_gameEntry = UI("GameEntry", prefabs, typeof(Image));
		// The name label must stay the entry's first child. SetMoreGamesImage writes the game name
		// into the Text of GetChild(0) and the fetched image into the entry's own Image.
		Label("Name", grid.m_gameEntry);

		TweenX slide = UI("SlidePanel", canvas, typeof(TweenX)).GetComponent<TweenX>();
		slide.delay = 0.5f;
		slide.time = 1f;
		slide.multiplier = 0.5f;
		Make("Analytics", null, typeof(main));
	}

	static void GameOver(string server)
	{
		(GameObject canvas, GameObject prefabs) = Menu();
		LeaderboardData data = Leaderboard(canvas, prefabs, server);
		data.g_overScreen = UI("OverScreen", canvas);
		foreach (string name in new[] { "Title", "ScoreTitle", "Score", "Best" })
			Label(name, data.g_overScreen);
		data.replayBtn = UI("Replay", canvas, typeof(Image)).transform;
		data.menuBtn = UI("Menu", canvas, typeof(Image)).transform;
		// The game-over row is animated and has wickets set to 0. It gets no Best label, so its
		// scoreText stays unset.
		Stars(canvas, "Stars", 0, true);
		Make("FloatingScore", null, typeof(Renderer), typeof(NumberAnimation));
	}

	static LeaderboardData Leaderboard(GameObject canvas, GameObject prefabs, string server)
	{
		GameObject board = UI("Leaderboard", canvas);
		GameObject content = UI("Content", board, typeof(LeaderboardData));
		LeaderboardData data = content.GetComponent<LeaderboardData>();
		data.link_register_user = server + "/register";
		data.link_update_score = server + "/update_score";
		data.link_get_leaderboard = server + "/get_leaderboard";
		// m_leaderboard is the outer Leaderboard object, while the LeaderboardData component sits
		// on its Content child.
		data.m_leaderboard = board;
		data._parentLeaderboardData = UI("Rows", content);
		data.youRank = UI("You", board);
		data.teamLeaderboard = UI("TeamLeaderboard", canvas).transform;
		data._btnSprite = Art("button_selected");
		data._btnOriginalSprite = Art("button");
		GameObject buttons = UI("Buttons", board);
		data.buttonsParent = buttons.transform;
		foreach (string name in new[] { "Title", "Close", "Share", "Header", "Divider" })
			UI(name, buttons, typeof(Image));
		foreach (int wickets in new[] { 1, 3, 5 })
		{
			// The mode buttons come after the five fixed children, so Wickets1, Wickets3 and
			// Wickets5 are children 5, 6 and 7 of Buttons. Each starts with the unselected sprite.
			GameObject button = UI("Wickets" + wickets, buttons, typeof(Image));
			button.GetComponent<Image>().sprite = data._btnOriginalSprite;
			Label("Label", button).text = wickets + " Wicket" + (wickets > 1 ? "s" : "");
		}
		data.m_strip = UI("Row", prefabs, typeof(Image));
		// Bg is added before the labels, so in each row Rank, Name, Score and Balls are children 1
		// to 4. Under You they are children 0 to 3.
		UI("Bg", data.m_strip, typeof(Image));
		foreach (string name in new[] { "Rank", "Name", "Score", "Balls" })
		{
			Label(name, data.m_strip);
			Label(name, data.youRank);
		}
		return data;
	}

	static void Stars(GameObject canvas, string name, int wickets, bool animated)
	{
		StarController stars = UI(name, canvas, typeof(StarController)).GetComponent<StarController>();
		stars.num_wickets = wickets;
		stars.b_animatedStars = animated;
		stars.emptyStarSprite = Art("star_empty");
		for (int i = 1; i <= 5; i++)
			UI("Star" + i, stars.gameObject, typeof(Image)).GetComponent<Image>().sprite = Art("star_full");
		if (!animated)
			stars.scoreText = Label("Best", stars.gameObject);
	}
}
