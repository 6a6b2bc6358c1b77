// Stand-in for Game Center (a sign-in service): one signed-in local player whose best score per
// board is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement { string id { get; } }
	public interface IScore { int rank { get; } long value { get; } }
	public interface ILocalUser { void Authenticate(Action<bool> callback); }
	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		internal static Dictionary<string, long> best = new Dictionary<string, long>();

		class LocalUser : ILocalUser
		{
			/// <summary>
			/// Sign-in always succeeds here, and no achievements are ever loaded, unlike Game
			/// Center.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(true); }
		}
		class Score : IScore
		{
			public int rank { get; set; }
			public long value { get; set; }
		}
		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore localUserScore { get; private set; }
			public void LoadScores(Action<bool> callback)
			{
				long v;
				localUserScore = best.TryGetValue(id, out v) ? new Score { rank = 1, value = v } : new Score();
				callback(true);
			}
		}

		public static ILocalUser localUser { get { return new LocalUser(); } }
		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
		public static void ShowLeaderboardUI()
		{
			List<string> boards = new List<string>();
			foreach (KeyValuePair<string, long> b in best) boards.Add(b.Key + "=" + b.Value);
			Debug.Log("[Social] leaderboards: " + string.Join(", ", boards));
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long v;
			if (!best.TryGetValue(board, out v) || score > v) best[board] = score;
			callback(true);
		}
	}
}
