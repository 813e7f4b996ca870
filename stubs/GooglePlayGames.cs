// Stand-in for the Google Play Games plugin, a sign-in service: no account is reached. Sign-in gives a local
// player, unless the setting GPGS_NO_ACCOUNT=1 says the device has no account; scores stay in this run.
using System;
using System.Collections.Generic;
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
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled;
		Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
		{
		}

		public static void Activate()
		{
			Social.Active = Instance;
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }
		public string userName => "Local Player";
		public string id => "local";
		public bool underage => false;

		/// <summary>
		/// Here the callback runs at once, before Authenticate returns; the plugin calls it later,
		/// once the sign-in attempt has finished.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = Environment.GetEnvironmentVariable("GPGS_NO_ACCOUNT") != "1";
			callback(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
			Console.WriteLine("signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.ContainsKey(board))
			{
				boards[board] = new List<long>();
			}
			boards[board].Add(score);
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("leaderboard " + board + ": " + (boards.ContainsKey(board) ? string.Join(", ", boards[board]) : "no scores"));
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("achievements: none");
		}
	}
}
