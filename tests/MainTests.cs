/*
 * Drives the Main scene through Play as a player would and checks the stage loop: each stage's
 * tolerance range and background, per-shot scoring, a miss that ends in Fail, the hundred-kill
 * special, the one-time tutorial and both pause paths. Setting the "tutorial" pref to 1 before the
 * first frames skips the tutorial, so every test except the tutorial one does that first.
 * Play.Stage waits for the stage cutin, shoots at the target plus an offset and waits for the
 * result, and a tap on ActivePlane then moves on.
 */
using System;
using UnityEngine;
using Xunit;

public class MainTests
{
	/// <summary>
	/// Reads the name of the main texture on the named object's shared material, which is how the
	/// stage background is told apart.
	/// </summary>
	static string Texture(string name) { return Play.Find(name).GetComponent<Renderer>().sharedMaterial.mainTexture.name; }

	[Fact]
	public void ClearingEveryStageOpensClearWithTolerancesAndBackgroundsByStage()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			// Tolerances for stages 1 to 5: stage 2 with target 40 shows 10 to 70, and stage 1
			// with target 40 shows 1 to 100 after clamping.
			int[] tolerance = { 100, 30, 15, 5, 3 };
			p.Do("wait 0.5");
			for (int stage = 1; stage < 16; stage++)
			{
				// Init zeroes the tolerance and only stages 1 to 5 set it again.
				int target = p.Target(), tol = stage <= 5 ? tolerance[stage - 1] : 0;
				Assert.Equal(Math.Max(1, target - tol).ToString(), p.Text("MinNumber"));
				Assert.Equal(Math.Min(100, target + tol).ToString(), p.Text("MaxNumber"));
				// The background changes at stages 6 and 11.
				Assert.Equal(stage < 6 ? "Stage1BG" : stage < 11 ? "Stage6BG" : "Stage11BG", Texture("BG(Clone)"));
				// A shot exactly on target is a perfect worth 2000, and fifteen of them give the
				// 30000 total checked after the loop.
				p.Stage(0);
				Assert.Equal("2000", p.Text("PerfectCutin/PerfectScore"));
				// The tap on the result cutin starts the next stage.
				p.Do("tap ActivePlane", "wait 0.5");
			}
			Assert.Equal("Clear", Application.loadedLevelName);
			Assert.Equal(30000, PlayerPrefs.GetInt("totalScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("continuityCount"));
		}
	}

	[Fact]
	public void ShotsScoreByDistanceAndAMissBeyondTheToleranceFails()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			// On stage 1, three over the target scores 970, which is 1000 less ten per point of
			// distance, the same rule the kill-shot test checks.
			p.Stage(3);
			Assert.Equal("970", p.Text("SuccessCutin/SuccessScore"));
			p.Do("tap ActivePlane", "wait 0.5");
			p.Stage(-1);
			Assert.Equal("1000", p.Text("SuccessCutin/SuccessScore"));
			// The total is the sum of both stages' scores.
			Assert.Equal("1970", p.Text("TotalScore"));
			p.Do("tap ActivePlane", "wait 0.5");
			// Mark lets Logged look only at lines written after this point, so the SE3 line must
			// come from the miss.
			int mark = p.Mark;
			// Twenty off is beyond stage 3's tolerance of 15, and it is aimed toward the middle so
			// the clamped shot still lands twenty away.
			p.Stage(p.Target() > 50 ? -20 : 20);
			Assert.True(Play.Find("MissCutin").activeSelf);
			Assert.True(p.Logged("SESource: SE3", mark));
			p.Do("tap ActivePlane");
			Assert.Equal("Fail", Application.loadedLevelName);
			// The miss adds nothing to the total.
			Assert.Equal(1970, PlayerPrefs.GetInt("totalScore"));
		}
	}

	[Fact]
	public void AHundredKillShotRunsTheSpecialAnimationAndBlowsUpTheHighway()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			// Shoot clamps the percentage to 100, so this fires at the top of the beam, and stage
			// 1's tolerance of 100 still counts it as a hit. With target 60 the score is 1000 - 10
			// * 40 = 600.
			p.Stage(100);
			Assert.Equal("100", p.Text("KillCounter"));
			Assert.True(p.Logged("HighwayExplosion"));
			Assert.True(Play.Find("Bomb").activeSelf);
			Assert.Equal((1000 - 10 * (100 - p.Target())).ToString(), p.Text("SuccessCutin/SuccessScore"));
		}
	}

	[Fact]
	public void TheFirstRunPlaysTheTutorialOnceThenStageOne()
	{
		using (Play p = new Play("Main"))
		{
			// No tutorial pref is set, so this run opens the tutorial, whose target is 50.
			p.Do("wait 0.5", "tap StageCutin");
			Assert.Equal("50", p.Text("TargetNumber"));
			// Six taps step the tutorial text forward until the target marker is visible.
			for (int i = 0; i < 6; i++) p.Do("tap Bottom");
			Assert.InRange(Play.Find("TutorialTarget").GetComponent<Renderer>().material.color.a, 0.01f, 1.1f);
			p.Until(() => Play.Script<TutorialScript>("Tutorial").TutorialCount == 9);
			p.Do("tap ActivePlane");
			p.Until(() => Play.Script<GameManagerScript>("GameManager").initFlag);
			Assert.Equal("2000", p.Text("PerfectCutin/PerfectScore"));
			// The tutorial's perfect shot is shown but not added to the total.
			Assert.Equal("0", p.Text("TotalScore"));
			Assert.Equal("TutorialText7", Play.Find("TutorialText").GetComponent<Renderer>().sharedMaterial.name);
			p.Do("tap Bottom", "wait 0.5");
			Assert.Null(Play.Find("Tutorial"));
			Assert.False(Play.Script<GameManagerScript>("GameManager").tutorialFlg);
			// Reloading Main after the tutorial has finished must not start it again.
			p.Do("load Main", "wait 0.5", "tap StageCutin");
			Assert.False(Play.Script<GameManagerScript>("GameManager").tutorialFlg);
			Assert.Null(Play.Find("Tutorial"));
		}
	}

	[Fact]
	public void PauseFreezesTimeAndTheBeamAndItsButtonsResumeRetryOrLeave()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			// A streak of 3 makes the reset to 0 on retry visible.
			PlayerPrefs.SetInt("continuityCount", 3);
			p.Do("wait 0.5", "tap StageCutin", "tap PauseButton");
			Vector3 scale = Play.Find("Beam").transform.localScale;
			// The beam's scale must not change during a second of paused time.
			p.Do("wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(scale, Play.Find("Beam").transform.localScale);
			p.Do("tap ContinueButton", "wait 0.1");
			Assert.Equal(1f, Time.timeScale);
			Assert.NotEqual(scale, Play.Find("Beam").transform.localScale);
			int mark = p.Mark;
			// Retry restarts the stage, which logs the robot cutin under the spelling the game
			// uses, after the mark.
			p.Do("tap PauseButton", "tap RetryButton", "wait 0.1");
			Assert.True(p.Logged("perfetctRobotCutin", mark));
			Assert.Equal(0, PlayerPrefs.GetInt("continuityCount"));
			p.Do("tap PauseButton", "tap MenuButton");
			Assert.Equal("Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void UIScriptsPauseMenuPausesReopensRetriesAndGoesToTitle()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			PlayerPrefs.SetInt("continuityCount", 3);
			// This path pauses through the UI scripts' Pause button, which opens a PauseMenu
			// object that Reopening removes again.
			p.Do("wait 0.5", "tap Pause");
			Assert.True(Play.Find("PauseMenu") != null);
			Assert.Equal(0f, Time.timeScale);
			p.Do("tap Reopening");
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(Play.Find("PauseMenu"));
			int mark = p.Mark;
			p.Do("tap Pause", "tap Retry", "wait 0.1");
			Assert.True(p.Logged("perfetctRobotCutin", mark));
			Assert.Equal(0, PlayerPrefs.GetInt("continuityCount"));
			// Retry also puts time back to normal speed, and the beam moves again once the stage
			// starts.
			Assert.Equal(1f, Time.timeScale);
			p.Do("wait 0.5", "tap StageCutin");
			Vector3 scale = Play.Find("Beam").transform.localScale;
			p.Do("wait 0.5");
			Assert.NotEqual(scale, Play.Find("Beam").transform.localScale);
			p.Do("wait 0.5", "tap Pause", "tap Title", "wait 0.1");
			Assert.Equal("Title", Application.loadedLevelName);
			// The Title scene starts BGM1.
			Assert.True(p.Logged("BGMSource: BGM1"));
		}
	}
}
