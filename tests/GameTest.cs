/*
 * Test base whose constructor wipes the engine's static state, the two ad fields and the request
 * redirect before every test, which is why the assembly attribute turns off parallel tests.
 * Helpers drive the game through Program.Command and then run a fixed number of frames. They find
 * objects by name and count logged lines containing a given text.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine and server stand-in, with the scenes as the example builds them.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer server = new GameServer();

	protected GameTest()
	{
		Host.Reset();
		ThirdParties.bannerView = null;
		ThirdParties.interstitial = null;
		WWW.Redirect = server.Url;
		Scenes.Register(server.Url);
	}

	public void Dispose() => server.Dispose();

	protected static void Do(string command) => Program.Command(command);

	protected static void Register(string name)
	{
		Scenes.Open();
		Do("name " + name);
		Host.Run(2);
	}

	protected static void Play(int wickets, int score, int balls)
	{
		Do($"play {wickets} {score} {balls}");
		Host.Run(3);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static Vector2 Anchored(string name) => Get<RectTransform>(name).anchoredPosition;
	protected static string TextOf(Transform parent, int child) => parent.GetChild(child).GetComponent<Text>().text;
	protected static int Count(string text) => Host.Output.Count(l => l != null && l.Contains(text));
	protected static bool Logged(string text) => Count(text) > 0;
}
