namespace Enum
{
	/// <summary>
	/// Where an icon ad is placed.
	/// </summary>
	public enum NendIconID {
		Menu,
		Result
	}

	/// <summary>
	/// Store links and the leaderboard id.
	/// </summary>
	public static class ConstTable {
		public const string MiddleBoyURL = "https://play.google.com/store/apps/details?id=com.example.middleboy";
		public const string MonhapeURL = "https://play.google.com/store/apps/details?id=com.example.monhape";
		public const string KaijuURL = "https://play.google.com/store/apps/details?id=com.example.attackkaiju&hl=ja";
		public const string scoreBoardID = "challenge_ranking";
	}

	/// <summary>
	/// Ranking mode ids of the ScoreBoard.
	/// </summary>
	public static class ScoreRanking {
		public const int Challenge = 1;
	}
}
