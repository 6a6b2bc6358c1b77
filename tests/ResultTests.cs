/*
 * Checks the Clear and Fail scenes: the streak bonus, the best-score record, the streak on
 * leaving, and the share and ranking buttons. Result sets the prefs after Menu's first frames and
 * only then loads the scene, so the scene reads exactly these values.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	static Play Result(string scene, int total, int streak, int best)
	{
		Play p = new Play("Menu");
		p.Do("wait 0.2");
		PlayerPrefs.SetInt("totalScore", total);
		PlayerPrefs.SetInt("continuityCount", streak);
		PlayerPrefs.SetInt("bestScore", best);
		p.Do("load " + scene, "wait 0.2");
		return p;
	}

	[Fact]
	public void ClearAddsTheStreakBonusKeepsTheRecordAndPlaysAgain()
	{
		using (Play p = Result("Clear", 25000, 1, 30000))
		{
			// 25000 plus a 10000 bonus for a streak of 1 makes 35000, which beats the best of
			// 30000.
			Assert.Equal("35000", p.Text("TotalScore"));
			Assert.Equal("35000", p.Text("BestScore"));
			Assert.Equal("NEW RECORD!", p.Text("NewRecord"));
			Assert.True(p.Logged("BGMSource: BGM3"));
			// With no session, the score is not sent.
			Assert.True(p.Logged("Don't Login"));
			p.Do("tap PlayAgain");
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.Equal(1, PlayerPrefs.GetInt("ClearFlag"));
			// Play again keeps the streak.
			Assert.Equal(1, PlayerPrefs.GetInt("continuityCount"));
		}
	}

	[Fact]
	public void AFailWithATieSetsNoRecordAndResetsTheStreak()
	{
		using (Play p = Result("Fail", 25000, 2, 35000))
		{
			// 35000 ties the best, and a tie sets no record.
			Assert.Equal("35000", p.Text("TotalScore"));
			Assert.Null(p.Text("NewRecord"));
			Assert.True(p.Logged("BGMSource: stop"));
			p.Do("tap MainMenu", "wait 0.2");
			Assert.Equal("Menu", Application.loadedLevelName);
			// Leaving a Fail resets the streak to 0.
			Assert.Equal("0", p.Text("StreakCount"));
		}
	}

	[Fact]
	public void FacebookPostsOnlyAfterYesAndTwitterPosts()
	{
		using (Play p = Result("Clear", 500, 0, 0))
		{
			// Answering "no" in the dialog posts nothing, and "yes" posts the score text as shown.
			p.Do("tap Facebook", "dialog no");
			Assert.False(p.Logged("[FBPostPlugin]"));
			p.Do("tap Facebook", "dialog yes");
			Assert.True(p.Logged("[FBPostPlugin] post: recorded a score500 pts"));
			Assert.True(p.Logged("[DialogManager] posted [Close]"));
			p.Do("dialog yes", "tap Twitter");
			Assert.True(p.Logged("[SocialConector] Twitter: recorded a score500 pts"));
		}
	}

	[Fact]
	public void TheRankingButtonShowsTheLeaderboard()
	{
		using (Play p = Result("Fail", 0, 0, 0))
		{
			p.Do("tap Ranking");
			Assert.True(p.Logged("[GameFeatObserver] leaderboard " + Enum.ConstTable.scoreBoardID));
		}
	}
}
