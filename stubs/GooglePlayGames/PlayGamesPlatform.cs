// Stand-in for the Play Games sign-in and leaderboard plug-in (GooglePlayGames). No service is reached:
// sign-in succeeds with a local player name, and each board keeps the best score reported to it.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum LeaderboardStart { TopScores, PlayerCentered }
	public enum LeaderboardCollection { Public, Social }
	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }

	public class LeaderboardScoreData
	{
		public IScore PlayerScore { get; internal set; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		class Score : IScore
		{
			public long value { get; set; }
			public int rank { get; set; }
		}

		/// <summary>Only a test sets this, to make sign-in fail.</summary>
		public static bool failSignIn;

		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance { get; private set; }
		public bool authenticated { get; private set; }
		public string userName { get; private set; } = string.Empty;

		public ILocalUser localUser
		{
			get { return this; }
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform();
		}

		/// <summary>Makes the instance the engine's Social.Active, so Social.localUser goes through it.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !failSignIn;
			userName = authenticated ? "LocalPlayer" : string.Empty;
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
				best[board] = Math.Max(score, Best(board));
			callback(authenticated);
		}

		/// <summary>The player's own row: best score and rank 1 once a score was reported, else 0 and 0.</summary>
		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			callback(new LeaderboardScoreData { PlayerScore = new Score { value = Best(board), rank = best.ContainsKey(board) ? 1 : 0 } });
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("Leaderboard " + board + ": " + userName + " " + Best(board));
		}

		public void ShowLeaderboardUI()
		{
			foreach (string board in best.Keys)
				ShowLeaderboardUI(board);
		}

		long Best(string board)
		{
			long score;
			best.TryGetValue(board, out score);
			return score;
		}
	}
}
