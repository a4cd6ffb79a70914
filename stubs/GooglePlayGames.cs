// Stand-in for the Play Games sign-in and leaderboard service, which is not on this machine: Activate makes it
// Social.Active, Authenticate signs the local player in, ReportScore keeps each board's best score, and
// ShowLeaderboardUI prints the board. The types that the game's scripts only name are empty declarations.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		readonly Dictionary<string, long> _best = new Dictionary<string, long> ();

		public ILocalUser localUser { get; } = new PlayGamesLocalUser ();

		public static void Activate () => Social.Active = Social.Active as PlayGamesPlatform ?? new PlayGamesPlatform ();

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!_best.TryGetValue (board, out var best) || score > best)
				_best [board] = score;
			callback (true);
		}

		public void ShowLeaderboardUI (string board) =>
			Console.WriteLine ("Play Games: leaderboard " + board + ": " + (_best.TryGetValue (board, out var best) ? "best score " + best : "no scores"));
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			if (!authenticated)
				Console.WriteLine ("Play Games: signed in as the local player");
			authenticated = true;
			callback (true);
		}

		public class PlayerStats
		{
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
	}
}

namespace GooglePlayGames.BasicApi.Quests
{
}

namespace GooglePlayGames.BasicApi.Events
{
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
