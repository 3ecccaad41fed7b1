/*
 * Tests the game's third-party service layer through the ThirdParties singleton and the test host:
 * remote settings and images fetched during the splash, the promo icon's rotation and taps, banner
 * and interstitial lifecycles, sign-in persistence, analytics forwarding and Android plugin calls.
 * Each test opens scenes and drives the host with Do commands or direct calls. It then checks
 * state, logged lines or the MoreGames grid. The Grid and Promo properties are expression-bodied,
 * so they are looked up again on each access and follow whichever scene is loaded.
 */
using System.Linq;
using com.example.unityplugin;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Remote settings, promo icon, more games, ads, sign-in, analytics and device calls.</summary>
public class ServicesTests : GameTest
{
	static Transform Grid => Get<MoreGamesData>("MoreGames")._parentMoreGames.transform;
	/// <summary>
	/// The null-conditional gives null when no sprite is set, which is what the turned-off promo
	/// check expects.
	/// </summary>
	static string Promo => Get<SpriteRenderer>("YoYo").sprite?.name;

	static void AssertGridFilled()
	{
		// Titles are compared in order against exactly three children, so an extra, missing or
		// reordered entry fails.
		Assert.Equal(new[] { "Paper Planes", "Tiny Tennis", "Rocket Run" }, Enumerable.Range(0, Grid.childCount).Select(i => TextOf(Grid.GetChild(i), 0)));
		Assert.Equal("planes.png", Grid.GetChild(0).GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void RemoteSettingsAndEveryImageArriveDuringTheSplash()
	{
		Scenes.Open();
		ThirdParties tp = ThirdParties.i;
		Assert.Equal((4, 1.1f, 1, 1, 1), (tp.interstitialFrequency, tp.newVersion, tp.YoYoActive, tp.isBannerActiveIngame, tp.isFullscreenAdActive));
		Assert.Equal(3, tp.yoyoGamesList.Count);
		Assert.All(tp.yoyoGamesList, g => Assert.True(g.image));
		AssertGridFilled();
	}

	[Fact]
	public void MoreGamesFetchedAfterIntroOpensStillFillTheGrid()
	{
		Host.LoadScene("Splash");
		Host.LoadScene("IntroScene");
		// The intro scene is already loaded when the host runs on, so the fetch must still finish
		// and fill the grid afterwards.
		Host.Run(6);
		AssertGridFilled();
	}

	[Fact]
	public void OfflineAtStartFetchesNothing()
	{
		Do("offline");
		Scenes.Open();
		// No logged WWW request means nothing was fetched while offline.
		Assert.False(Logged("WWW "));
		Assert.Equal(0, Grid.childCount);
	}

	[Fact]
	public void PromoIconRotatesPulsesOpensItsGameWhenTappedAndStaysBlankWhenTurnedOff()
	{
		Scenes.Open();
		string[] shown = new string[4];
		// The first reading comes right after opening, and each later pass reloads IntroScene. The
		// expected sequence starts at tennis, advances one game per load and wraps after planes,
		// so four readings over three games repeat the first.
		for (int i = 0; i < 4; i++)
		{
			if (i > 0)
			{
				Do("load IntroScene");
				Host.Run(1);
			}
			shown[i] = Promo;
		}
		Assert.Equal(new[] { "tennis.png", "rocket.png", "planes.png", "tennis.png" }, shown);
		Assert.True(Get<Animator>("Rope").GetBool("load"));
		float scale = Get<Transform>("YoYo").localScale.x;
		Do("tap 100 100");
		Assert.NotEqual(scale, Get<Transform>("YoYo").localScale.x);
		// Once a 2D collider sits under the same screen point, tapping there must not open a store
		// link.
		new GameObject("Button", typeof(BoxCollider2D)).transform.position = Camera.main.ScreenToWorldPoint(new Vector3(100, 100, 0));
		Do("tap 100 100");
		Assert.False(Logged("OpenURL"));
		// A tap at this other point opens the currently shown game, tennis, and logs the campaign
		// to both analytics services.
		Do("tap 1072 576");
		Assert.True(Logged("Flurry: event 'campaign : tennis_icon'") && Logged("GA: screen 'campaign : tennis_icon'"));
		Assert.True(Logged("OpenURL: https://store.example/apps/com.example.tennis"));

		ThirdParties.i.YoYoActive = 0;
		Do("load IntroScene");
		Host.Run(1);
		Assert.Null(Promo);
	}

	[Fact]
	public void BannerAndInterstitialAreRequestedShownHiddenAndDestroyed()
	{
		Scenes.Open();
		Assert.True(Logged("Banner 320x50 at Top: blank ad loaded"));
		Do("press ThirdParties ShowBanner");
		Do("press ThirdParties HideBanner");
		Do("press ThirdParties DestroyBanner");
		Assert.True(Logged("Banner 320x50 at Top: shown") && Logged("Banner 320x50 at Top: hidden") && Logged("Banner 320x50 at Top: destroyed"));
		Assert.Null(ThirdParties.bannerView);
		Do("press ThirdParties RequestInterstitial");
		Do("press ThirdParties ShowInterstitial");
		Assert.True(Logged("Interstitial: shown") && Logged("HandleInterstitialClosed event received"));
		Do("press ThirdParties RequestInterstitial");
		Do("press ThirdParties DestroyInterstitial");
		Assert.True(Logged("Interstitial: destroyed"));
		Assert.Null(ThirdParties.interstitial);
	}

	[Fact]
	public void AdsFollowTheDeviceTheRemoteFlagAndTheNoAdsPurchase()
	{
		// At 2048x1536 and 132 dpi the banner is 728x90, instead of the 320x50 seen at the default
		// screen.
		Do("screen 2048 1536 132");
		Scenes.Open();
		Assert.True(Logged("Banner 728x90 at Top: blank ad loaded"));
		// With the remote fullscreen flag at 0, a request leaves no interstitial.
		ThirdParties.i.isFullscreenAdActive = 0;
		Do("press ThirdParties RequestInterstitial");
		Assert.Null(ThirdParties.interstitial);

		// Only a test sets the purchase.
		PlayerPrefs.SetInt("NO_ADS", 1);
		// The flag is back at 1, yet the NO_ADS purchase must still block both the interstitial
		// and a fresh banner.
		ThirdParties.i.isFullscreenAdActive = 1;
		Do("press ThirdParties RequestInterstitial");
		Do("press ThirdParties DestroyBanner");
		Do("press ThirdParties RequestBanner");
		Assert.Null(ThirdParties.interstitial);
		Assert.Null(ThirdParties.bannerView);
	}

	[Fact]
	public void SignInComesBeforeShowingAndIsSavedForTheNextStart()
	{
		Scenes.Open();
		Do("press ThirdParties LoadAchievements");
		Assert.True(Social.localUser.authenticated);
		Assert.True(Logged("PlayGames: achievements shown"));
		Assert.Equal(1, PlayerPrefs.GetInt("Authenticated"));
		ThirdParties.i.ReportScoreFunc(42, "board_3");
		Assert.Equal(42, PlayGamesPlatform.Instance.Scores["board_3"]);
		ThirdParties.i.ReportAchievements("first_six", "First Six", 1);
		// Reporting the same achievement twice reaches Play Games only once.
		ThirdParties.i.ReportAchievements("first_six", "First Six", 1);
		Assert.Equal(1, Count("PlayGames: achievement first_six"));
		Assert.True(Logged("Flurry: event 'Achievement Unlocked First Six'") && Logged("GA: event Achievement / Unlocked / First Six = 1"));

		// Without a stored flag, pressing LoadLeaderBoard after a reset still signs in before
		// showing.
		Host.Reset();
		Scenes.Open();
		Do("press ThirdParties LoadLeaderBoard");
		Assert.True(Social.localUser.authenticated && Logged("PlayGames: leaderboards shown"));

		Host.Reset();
		// With Authenticated already stored, opening the scenes signs in without any press.
		PlayerPrefs.SetInt("Authenticated", 1);
		Scenes.Open();
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void AnalyticsCallsReachTheirServicesAndPauseEndsTheSession()
	{
		Scenes.Open();
		ThirdParties tp = ThirdParties.i;
		tp.FlurryEvents("match won");
		tp.GA_LogEvents("Century", 100);
		tp.GA_LogScreen("Menu");
		tp.GA_NoAdsPurchase("T-1");
		tp.GA_SocialSite("Site", "Shared", "https://social.example");
		// Pausing after the calls ends the Flurry session.
		Do("pause");
		Assert.True(Logged("Flurry: event 'match won'") && Logged("GA: event Achievement / Unlocked / Century = 100") && Logged("GA: screen 'Menu'"));
		Assert.True(Logged("GA: item No Ads") && Logged("in T-1") && Logged("GA: social Site / Shared / https://social.example"));
		Assert.True(Logged("Flurry: session ended"));
	}

	[Fact]
	public void DeviceCallsReachTheAndroidPlugin()
	{
		Scenes.Open();
		ThirdParties tp = ThirdParties.i;
		tp.ShowToastMessage("Out!");
		// The second toast replaces the first, and the first is logged as cleared.
		tp.ShowToastMessage("Six!");
		Assert.True(Logged("Toast cleared: Out!"));
		Assert.Equal("Six!", MainActivity.Toast);
		tp.CancelToastMessage();
		Assert.Null(MainActivity.Toast);
		Assert.Equal(MainActivity.GetKeyHash(), tp.GetKeyHash());
		Assert.True(tp.GetPackageInfo("com.android.vending"));
		Assert.Equal("1.0", tp.GetVersion());
		Assert.True(tp.IsInternetAvailable());
		// Going offline switches IsInternetAvailable to false.
		Do("offline");
		Assert.False(tp.IsInternetAvailable());
	}
}
