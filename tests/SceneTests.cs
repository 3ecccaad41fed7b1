/*
 * Loads scenes, runs counted frames at 60 a second and checks the loaded level, logged lines, star
 * sprites, sound slots and object positions.
 */
using System.Globalization;
using System.Linq;
using com.example.unityplugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Splash, stars, sound, the slide, the floating number and the analytics session.</summary>
public class SceneTests : GameTest
{
	[Fact]
	public void SplashOpensIntroAfterFourSecondsAndOffersTheUpdateOncePerRun()
	{
		// With a culture that writes a decimal comma, the splash's version check must still give
		// its usual result.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Host.LoadScene("Splash");
		GameManager manager = GameManager._obj;
		// 239 frames is one short of four seconds, so the splash is still loaded. Five more frames
		// pass the mark, and the load takes effect after its frame.
		Host.Run(239);
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Run(5);
		Assert.Equal("IntroScene", Application.loadedLevelName);
		// The same GameManager object must survive into the intro, along with a live sound
		// manager.
		Assert.True(manager && GameManager._obj == manager && SoundManagaer._obj);
		Assert.Equal(1, Count("Alert: Update Available"));

		// A second splash in the same run waits its five seconds but shows no second update alert.
		Host.LoadScene("Splash");
		Host.RunSeconds(5);
		Assert.Equal(1, Count("Alert: Update Available"));
	}

	[Fact]
	public void NoUpdatePromptWhenTheServerVersionIsNotNewer()
	{
		// Raising the app's version from the reset value of 1.0 to 1.1 makes the server's version
		// not newer.
		MainActivity.AppVersion = "1.1";
		Scenes.Open();
		Assert.False(ThirdParties.i.b_isNewVersionAvailable);
		Assert.False(Logged("Alert: Update Available"));
	}

	[Fact]
	public void AnalyticsSessionLogsEvery300thFrameAndEndsWhenLeavingTheScene()
	{
		Scenes.Open();
		// Scenes.Open has already run some frames, so this stops one frame short of frame 300.
		Host.Run(300 - Time.frameCount - 1);
		Assert.False(Logged("Flurry: event 'test update'"));
		Host.Run(1);
		Assert.Equal(1, Count("Flurry: event 'test update'"));
		Play(1, 5, 5);
		// The game over leaves the scene, which must end the analytics session.
		Assert.True(Logged("Flurry: session ended"));
	}

	static string[] Sprites(string row) => Enumerable.Range(0, 5).Select(i => Get<Transform>(row).GetChild(i).GetComponent<Image>().sprite.name).ToArray();

	[Fact]
	public void StarsFollowEachModesBestAndThisMatchOnGameOver()
	{
		// No 1-wicket best is stored, so all its stars are empty. A best of 5 gives one star on
		// the 3-wicket row, and 200 fills all five on the 5-wicket row.
		PlayerPrefs.SetInt("wickets_3", 5);
		PlayerPrefs.SetInt("wickets_5", 200);
		Scenes.Open();
		Assert.Equal("Best : 5", TextOf(Get<Transform>("Stars3"), 5));
		Assert.All(Sprites("Stars1"), s => Assert.Equal("star_empty", s));
		Assert.Equal(1, Sprites("Stars3").Count(s => s == "star_full"));
		Assert.Equal(5, Sprites("Stars5").Count(s => s == "star_full"));

		// 45 is two stars on the 3-wicket scale and would be four on the 1-wicket one.
		Do("offline");
		Play(3, 45, 30);
		Assert.Equal(2, Sprites("Stars").Count(s => s == "star_full"));
	}

	[Fact]
	public void SoundButtonMutesAndIsCarriedToTheNextStart()
	{
		// Stored as 1, musicOn shows handler child 1 and mutes every effect, and each press flips
		// the value, the icons and the mute.
		PlayerPrefs.SetInt("musicOn", 1);
		Scenes.Open();
		SoundManagaer sound = SoundManagaer._obj;
		Transform handler = sound.soundHandler.transform;
		Assert.True(!handler.GetChild(0).gameObject.activeSelf && handler.GetChild(1).gameObject.activeSelf);
		Assert.All(sound.gameSFX, s => Assert.True(s.mute));
		Do("press SoundManager soundOnOff");
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
		Assert.True(handler.GetChild(0).gameObject.activeSelf && !handler.GetChild(1).gameObject.activeSelf);
		Assert.All(sound.gameSFX, s => Assert.False(s.mute));
		Do("press SoundManager soundOnOff");
		Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
		Assert.True(!handler.GetChild(0).gameObject.activeSelf && handler.GetChild(1).gameObject.activeSelf);
		Assert.All(sound.gameSFX, s => Assert.True(s.mute));
	}

	[Fact]
	public void EachSoundCallPlaysOrStopsItsOwnSlots()
	{
		Scenes.Open();
		var plays = new (string method, int[] slots)[]
		{
			("PlayIntroMusic", new[] { 0 }), ("PlayGameOverMusic", new[] { 1 }), ("PlayBallHitSound", new[] { 2 }),
			("PlayBowledSound", new[] { 3, 4 }), ("PlaySixHitSound", new[] { 5 }), ("PlayMileStoneSound", new[] { 6 }),
			("PlayCrowdSound", new[] { 7 }), ("GameOverSound", new[] { 8 }), ("FourHitSound", new[] { 9 }),
			("PotBreakSound", new[] { 10 }), ("PlayInGameBGSound", new[] { 11 })
		};
		AudioSource[] sfx = SoundManagaer._obj.gameSFX;
		foreach (var (method, slots) in plays)
		{
			Do("press SoundManager " + method);
			// Of the twelve slots, only the listed ones may be playing. StopAllSounds clears them
			// before the next call.
			Assert.Equal(slots, Enumerable.Range(0, 12).Where(i => sfx[i].isPlaying).ToArray());
			Do("press SoundManager StopAllSounds");
		}
		foreach (var (method, slot) in new[] { ("StopIntroMusic", 0), ("StopGameOverMusic", 1), ("StopInGameBGSound", 11) })
		{
			// Each stop call must silence a slot that was started directly.
			sfx[slot].Play();
			Do("press SoundManager " + method);
			Assert.False(sfx[slot].isPlaying);
		}
	}

	[Fact]
	public void SlideEasesInAfterItsDelayAndGoesBackAndForth()
	{
		Scenes.Open();
		Transform panel = Get<Transform>("SlidePanel");
		// At 0.4 s the delay still holds the panel at 0. By 1 s it is at 320, half of 640, and by
		// 1.55 s it has reached 640.
		Host.RunSeconds(0.4f);
		Assert.Equal(0, panel.position.x, 1);
		Host.RunSeconds(0.6f);
		Assert.Equal(320, panel.position.x, 0);
		Host.RunSeconds(0.55f);
		Assert.Equal(640, panel.position.x, 1);
		Do("press SlidePanel ReverseTweenX");
		Host.RunSeconds(1.6f);
		// Reversing carries the panel to 1920 within 1.6 s, and forward brings it back to 640.
		Assert.Equal(1920, panel.position.x, 1);
		Do("press SlidePanel ForwardTweenX");
		Host.RunSeconds(1.6f);
		Assert.Equal(640, panel.position.x, 1);
	}

	[Fact]
	public void FloatingNumberSinksAndFadesEachFrame()
	{
		Scenes.Open();
		Do("offline");
		Do("play 1 7 7");
		Host.Run(10);
		Transform number = Get<Transform>("FloatingScore");
		// If the number starts at y 0 and alpha 1, ten frames give 0.04 down and 0.018 of alpha
		// off per frame.
		Assert.Equal(-0.4f, number.position.y, 4);
		Assert.Equal(0.82f, number.GetComponent<Renderer>().material.color.a, 4);
	}
}
