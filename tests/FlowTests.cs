/*
 * xUnit tests that start a game scene through Play, script waits, taps, drags and loads, and then
 * check the loaded level, log lines, prefs-driven text, positions and material names. Scenes chain
 * from Splash to Top, Title and Menu, and then to Main. The help pages and the gallery slide are
 * also covered.
 */
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void SplashesActivateAdsThenReachTopKeepingTheCurtain()
	{
		using (Play p = new Play("Splash"))
		{
			p.Do("wait 3.1");
			Assert.Equal("ProjectSplash", Application.loadedLevelName);
			Assert.True(p.Logged("[GameFeatObserver] activate"));
			// The splash flow is expected to set targetFrameRate, and the Application stub logs
			// that setter.
			Assert.Equal(60, Application.targetFrameRate);
			p.Do("wait 3.6");
			Assert.Equal("Top", Application.loadedLevelName);
			Assert.NotNull(Play.Find("Curtain"));
		}
	}

	[Fact]
	public void ATapOnTopPlaysSe4AndOpensTitle()
	{
		using (Play p = new Play("Top"))
		{
			p.Do("wait 0.1", "tap TopLogo", "wait 0.1");
			Assert.True(p.Logged("SESource: SE4"));
			Assert.DoesNotContain("SendMessage PlaySE has no receiver!", Host.Log);
			Assert.Equal("Title", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TitlePlaysBgm1ScrollsItsLayersAndATapOpensMenu()
	{
		using (Play p = new Play("Title"))
		{
			p.Do("wait 1");
			Assert.True(p.Logged("BGMSource: BGM1"));
			// In xUnit the last argument is a count of decimal places, so this checks -0.4 to two
			// places after 1 s of play.
			Assert.Equal(-0.4f, Play.Find("Layer1").transform.position.x, 2);
			p.Do("wait 1.1");
			// After 2.1 s in all, Layer1 must have moved from -0.4 to 13.6, checked to one decimal
			// place.
			Assert.Equal(13.6f, Play.Find("Layer1").transform.position.x, 1);
			p.Do("tap TitleLogo", "wait 0.1");
			Assert.True(p.Logged("SESource: SE12"));
			Assert.Equal("Menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void MenuShowsStreakAndBestAndItsButtonsWork()
	{
		using (Play p = new Play("Menu"))
		{
			// The prefs are set before the first step, so the menu reads this streak and best
			// score rather than the defaults.
			PlayerPrefs.SetInt("continuityCount", 2);
			PlayerPrefs.SetInt("bestScore", 12345);
			p.Do("wait 1");
			Assert.Equal("2", p.Text("StreakCount"));
			Assert.Equal("12345", p.Text("BestScore"));
			Assert.True(p.Logged("Request Error"));
			Assert.True(p.Logged("[GameFeatObserver] icon ad Menu at (117.44, 844.80"));
			Assert.NotEqual(Quaternion.identity.eulerAngles, Play.Find("Icon1").transform.eulerAngles);
			Assert.NotEqual(new Vector3(3.5f, 96.8f, -0.5f), Play.Find("MoreGameLogo").transform.position);
			p.Do("tap MoreGame", "tap MiddleBoy", "tap Monhape");
			Assert.True(p.Logged("[GameFeatObserver] more games"));
			Assert.True(p.Logged("[OpenURL] " + Enum.ConstTable.MiddleBoyURL));
			Assert.True(p.Logged("[OpenURL] " + Enum.ConstTable.MonhapeURL));
			p.Do("tap StartButton");
			Assert.Equal("Main", Application.loadedLevelName);
			Assert.True(p.Logged("BGMSource: BGM2"));
		}
	}

	[Fact]
	public void HelpTurnsPagesUpToHelpMaxAndAnyOtherTapClosesIt()
	{
		using (Play p = new Play("Menu"))
		{
			p.Do("wait 0.5", "tap HelpButton", "tap HelpPlane", "tap HelpPlane");
			Assert.Equal("HelpPage2", Play.Find("HelpPlane").GetComponent<Renderer>().material.name);
			Assert.Null(Play.Find("Icon1"));
			Assert.True(p.Logged("icon ad removed"));
			p.Do("tap HelpPlane");
			Assert.Null(Play.Find("HelpPlane"));
			p.Do("tap HelpButton");
			// The mark is taken before tapping BG, so the icon ad check below only counts what is
			// logged after help closes the second time.
			int mark = p.Mark;
			p.Do("tap BG");
			Assert.Null(Play.Find("HelpPlane"));
			Assert.True(p.Logged("icon ad Menu", mark));
		}
	}

	[Fact]
	public void AfterAClearMenuLightsTheGalleryShowsItsTutorialOnceAndSlides()
	{
		using (Play p = new Play("Menu"))
		{
			// A stored clear of 1 is what the menu uses to light the gallery logo and show its
			// beam.
			PlayerPrefs.SetInt("clear", 1);
			p.Do("wait 0.5");
			Assert.Equal("gallery1", Play.Find("GalleryLogo").GetComponent<Renderer>().material.name);
			Assert.NotNull(Play.Find("GalleryBeam"));
			p.Do("tap Bottom");
			Assert.Null(Play.Find("Tutorial"));
			Transform cam = Camera.main.transform;
			p.Do("tap GalleryLogo", "wait 2");
			// After the tap, the camera must slide 1.4 from 2.71, to 4.11.
			Assert.Equal(2.71f + 1.4f, cam.position.x, 1);
			p.Do("drag BG 1000 0");
			// Dragging 1000 back must leave the camera at exactly 2.71. Dragging 2000 the other
			// way must leave it at exactly 8.09.
			Assert.Equal(2.71f, cam.position.x, 2);
			p.Do("drag BG -2000 0");
			Assert.Equal(8.09f, cam.position.x, 2);
			// After reloading Menu with the same prefs, the tutorial must not come back, because
			// it is shown once only.
			p.Do("load Menu", "wait 0.5");
			Assert.Null(Play.Find("Tutorial"));
		}
	}
}
