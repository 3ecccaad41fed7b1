/*
 * Drives the game only through commands and frames, then checks stored prefs, logged lines and the
 * Text children of leaderboard rows. Row reads four consecutive child texts, starting at child 1
 * for a board row and at child 0 for the You row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Name entry, registration, game over and the leaderboard modes, against the server stand-in.</summary>
public class PlayerTests : GameTest
{
	static LeaderboardData Board => LeaderboardData._obj;
	static string[] Row(Transform row, int first) => Enumerable.Range(first, 4).Select(i => TextOf(row, i)).ToArray();
	static string[] FirstRow => Row(Board._parentLeaderboardData.transform.GetChild(0), 1);
	static string[] YouRow => Row(Board.youRank.transform, 0);

	[Fact]
	public void ContinueScreensStoresGreetsAndRegistersWithSignedFirstScores()
	{
		Scenes.Open();
		Assert.Equal(new Vector2(0, 0), Anchored("EnterName"));
		Do("name crapper jones");
		Assert.Equal("rapper jones", PlayerPrefs.GetString("m_pname"));
		// The expected greeting capitalises each word and cuts the name to ten characters, "Rapper
		// Jon", followed by "...".
		Assert.Equal("Welcome, Rapper Jon...", Get<Text>("WelcomeText").text);
		Host.Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.NotEqual("", PlayerPrefs.GetString("m_key"));
		Assert.NotEqual("", PlayerPrefs.GetString("m_did"));
		// Registration and then exactly three successful score posts must happen within the two
		// frames above.
		Assert.Equal(3, Count("score update success*******************{\"result\":true}"));
	}

	[Fact]
	public void ScreeningReplacesTheFirstListedWordAndLeadingBlanksAndFetchesTheServerWordsOnce()
	{
		Scenes.Open();
		Host.Run(1);
		// From these pairs, only the first listed word is replaced ("suck a dick" keeps "dick").
		// Three leading blanks turn the whole name into "???", while two are kept as typed.
		foreach (var (typed, stored) in new[] { ("bitches", "dogs"), ("suck a dick", "rock a dick"), ("my idiot", "my star"), ("   bob", "???"), ("   crap", "???"), ("  bob", "  bob") })
		{
			Do("name " + typed);
			Assert.Equal(stored, PlayerPrefs.GetString("m_pname"));
		}
		Do("load IntroScene");
		Host.Run(2);
		// After the intro loads, the server's word list is fetched exactly once, and the words
		// that follow are replaced only from then on.
		Assert.Equal(1, Count("badwords/bn.json"));
		foreach (var (typed, stored) in new[] { ("stupid", "super"), ("jerk", "fool") })
		{
			Do("press EnterName EditName");
			Do("name " + typed);
			Assert.Equal(stored, PlayerPrefs.GetString("m_pname"));
		}
	}

	[Fact]
	public void IntroAsksAgainAfterARefusedNameRegistersAStoredOneAndGreetsWhenRegistered()
	{
		Scenes.Open();
		// An empty name is refused by the server, so the player stays unregistered and the You row
		// shows blanks around "You".
		Do("name");
		Host.Run(2);
		Assert.True(Logged("registration success*******************{\"result\":false}"));
		Assert.Equal(0, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Do("press Content SetWicketWiseLeaderboard 3");
		Host.Run(1);
		Assert.Equal(new[] { "", "You", "", "" }, YouRow);
		Do("load IntroScene");
		Host.Run(1);
		Assert.Equal(new Vector2(0, 0), Anchored("EnterName"));

		// With a name stored, loading the intro registers it within three frames. The next load
		// then keeps the name panel off screen at 10000,10000 and greets the player.
		PlayerPrefs.SetString("m_pname", "carl");
		Do("load IntroScene");
		Host.Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Do("load IntroScene");
		Host.Run(1);
		Assert.Equal(new Vector2(10000, 10000), Anchored("EnterName"));
		Assert.Equal("Welcome, Carl", Get<Text>("WelcomeText").text);
	}

	[Fact]
	public void EditNameRenamesThePlayerAndClearsTheCachedLeaderboards()
	{
		Register("bob");
		Play(1, 30, 12);
		Do("load IntroScene");
		Host.Run(1);
		Do("press Content SetWicketWiseLeaderboard 1");
		Host.Run(1);
		Assert.Equal(new[] { "1", "Bob", "30", "12" }, FirstRow);
		string dId = PlayerPrefs.GetString("m_did");
		Do("press EnterName EditName");
		// Hiding the panel cancels the edit, so it moves off screen and the edit flag is cleared.
		Do("press EnterName HideEnterNameBg");
		Assert.Equal(new Vector2(10000, 10000), Anchored("EnterName"));
		Assert.False(ButtonHandler._obj.b_isEditUserName);
		Do("press EnterName EditName");
		Assert.Equal(new Vector2(0, 0), Anchored("EnterName"));
		Do("name zed");
		// Renaming empties the cached mode-1 board at once, before any frame runs. The unchanged
		// device id below shows the same player was renamed.
		Assert.Empty(Board.m_LeaderboardData_1);
		Host.Run(2);
		Assert.Equal(dId, PlayerPrefs.GetString("m_did"));
		Do("press Content SetWicketWiseLeaderboard 1");
		Host.Run(1);
		Assert.Equal(new[] { "1", "Zed", "30", "12" }, FirstRow);
	}

	[Fact]
	public void GameOverHighlightsTheModeSubmitsAndShowsTheLeaderboardWithTheYouRow()
	{
		Register("bob");
		Do("play 3 42 30");
		Transform buttons = Board.buttonsParent;
		// Children 5, 6 and 7 of the button row belong to modes 1, 3 and 5, so a 3-wicket game
		// selects child 6.
		Assert.Equal("button_selected", buttons.GetChild(6).GetComponent<Image>().sprite.name);
		Assert.Equal("button", buttons.GetChild(5).GetComponent<Image>().sprite.name);
		Assert.Equal(Color.black, buttons.GetChild(6).GetChild(0).GetComponent<Text>().color);
		// Before any frame runs, child 2 shows this match's 42 and child 3 the best stored before
		// it, 0 on a first game.
		Assert.Equal(new[] { "42", "0" }, new[] { TextOf(Board.g_overScreen.transform, 2), TextOf(Board.g_overScreen.transform, 3) });
		Host.Run(3);
		Assert.True(Logged("Progress dialog shown") && Logged("Progress dialog hidden"));
		Assert.Equal(new[] { "1", "Bob", "42", "30" }, FirstRow);
		Assert.Equal(new[] { "1", "You", "42", "30" }, YouRow);
		// Both mode-3 keys hold the score, 42, once the three frames have run.
		Assert.Equal(42, PlayerPrefs.GetInt("wickets_3"));
		Assert.Equal(42f, PlayerPrefs.GetFloat("BEST_SCORE_3"));
		Assert.False(Board.g_overScreen.activeSelf);
		// These panel positions belong to the default 1280 by 720 screen. The next test expects
		// other ones for a 1024 by 768 screen.
		Assert.Equal(new Vector2(210, 210), Anchored("Leaderboard"));
		Assert.Equal(new Vector2(0, 180), Anchored("TeamLeaderboard"));
		Assert.Equal(new Vector2(260, 100), Anchored("Replay"));
	}

	[Fact]
	public void StoredBestsAboveTheServersStayAndAFourByThreeScreenMovesThePanels()
	{
		Register("bob");
		Do("screen 1024 768 160");
		PlayerPrefs.SetInt("wickets_3", 100);
		PlayerPrefs.SetFloat("BEST_SCORE_3", 100);
		Play(3, 10, 5);
		// A stored best of 100 beats the match's 10, so it stays shown and stored, while the You
		// row still shows this match's 10 and 5.
		Assert.Equal("100", TextOf(Board.g_overScreen.transform, 3));
		Assert.Equal(new[] { "1", "You", "10", "5" }, YouRow);
		Assert.Equal(100, PlayerPrefs.GetInt("wickets_3"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("BEST_SCORE_3"));
		Assert.Equal(new Vector2(0, 270), Anchored("Leaderboard"));
		Assert.Equal(new Vector2(-220, 10), Anchored("TeamLeaderboard"));
	}

	[Fact]
	public void ModesFetchOnceThenShowFromTheCacheAndThePanelsMove()
	{
		Register("bob");
		Do("press Content SetWicketWiseLeaderboard 3");
		Host.Run(1);
		Assert.Equal(new[] { "1", "Bob", "0", "0" }, FirstRow);
		Assert.Equal(new[] { "1", "You", "0", "0" }, YouRow);
		Play(1, 12, 9);
		int fetches = Count("get_leaderboard ->");
		Do("press Content SetWicketWiseLeaderboard 5");
		Host.Run(1);
		// The switch to mode 5 costs one fetch, and the switch back to mode 1 costs none, because
		// the board cached after the game shows 12 and 9.
		Assert.Equal(fetches + 1, Count("get_leaderboard ->"));
		Assert.Equal(new[] { "1", "Bob", "0", "0" }, FirstRow);
		Assert.Equal(Color.black, Board.buttonsParent.GetChild(7).GetChild(0).GetComponent<Text>().color);
		Assert.Equal(Color.white, Board.buttonsParent.GetChild(5).GetChild(0).GetComponent<Text>().color);
		Do("press Content SetWicketWiseLeaderboard 1");
		Host.Run(1);
		Assert.Equal(fetches + 1, Count("get_leaderboard ->"));
		Assert.Equal(new[] { "1", "Bob", "12", "9" }, FirstRow);
		Do("press Content HideLeaderboard");
		// Hiding moves the team board off screen to 1000,1000, and showing it directly puts it
		// back at 0,180.
		Assert.Equal(new Vector2(1000, 1000), Anchored("TeamLeaderboard"));
		Do("press Content ShowDirectLeaderboard");
		Assert.Equal(new Vector2(0, 180), Anchored("TeamLeaderboard"));
	}

	[Fact]
	public void GameOverOfflineMakesNoRequestAndHidesTheLeaderboard()
	{
		Register("bob");
		int requests = Count("WWW ");
		Do("offline");
		Play(1, 20, 10);
		// Offline, the game over logs no new request, and no active object named Leaderboard is
		// left.
		Assert.Equal(requests, Count("WWW "));
		Assert.Null(GameObject.Find("Leaderboard"));
	}

	[Fact]
	public void GameOverRegistersAStoredNameFirstThenSubmits()
	{
		Scenes.Open();
		// A name entered offline is only stored. Back online, the game over must register it
		// before posting the score, which takes the extra frame below.
		Do("offline");
		Do("name dana");
		Do("online");
		Play(5, 33, 21);
		Host.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.Equal(new[] { "1", "Dana", "33", "21" }, FirstRow);
		Assert.Equal(33, PlayerPrefs.GetInt("wickets_5"));
	}
}
