// Stand-in for the sign-in and achievements service (GooglePlayGames): a local player signs in at
// once, scores and progress are kept in memory, and each call prints what it did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

		public bool authenticated { get; private set; }
		public ILocalUser localUser => this;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Debug.Log("PlayGames: activated");
			return Instance;
		}

		/// <summary>
		/// Each call here calls back true, so sign-in and reports never fail as they can on the
		/// real platform.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("PlayGames: local player signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores[board] = score;
			Debug.Log("PlayGames: score " + score + " reported to '" + board + "'");
			callback(true);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			Progress[id] = progress;
			Debug.Log("PlayGames: achievement " + id + " at " + progress + "%");
			callback(true);
		}

		public void ShowLeaderboardUI() => Debug.Log("PlayGames: leaderboards shown: " + string.Join(", ", Scores.Select(s => s.Key + "=" + s.Value)));
		public void ShowAchievementsUI() => Debug.Log("PlayGames: achievements shown: " + string.Join(", ", Progress.Select(p => p.Key + "=" + p.Value + "%")));
	}
}
