/*
 * Checks the smaller components on their own scenes: sound effect handling, the social and ad
 * plugins, the card swipe, the sample posting scenes, the SDK loader and the visual effect scripts
 * in Main. Messages reach objects through Play's "send" command, and results are read from the
 * shared log, the text on screen or the objects' transforms and materials.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
	[Fact]
	public void Se8HoldsOffOtherSesForItsLengthAndSe7Loops()
	{
		using (Play p = new Play("Title"))
		{
			// SE4 requested 0.1 seconds into SE8 does not play, while a new request two seconds
			// later does, so SE8 holds other effects off for under about 2.1 seconds.
			p.Do("wait 0.1", "send AudioObject(Clone) SEPlay 8", "send AudioObject(Clone) SEPlay 4", "wait 0.1");
			Assert.False(p.Logged("SESource: SE4"));
			p.Do("wait 2", "send AudioObject(Clone) SEPlay 4", "wait 0.1");
			Assert.True(p.Logged("SESource: SE4"));
			// SE7 plays looped until AudioStop.
			p.Do("send AudioObject(Clone) SEPlay 7", "wait 0.1", "send AudioObject(Clone) AudioStop");
			Assert.True(p.Logged("SESource: SE7 (loop)"));
			Assert.True(p.Logged("SESource: stop"));
		}
	}

	[Fact]
	public void SocialPluginSignsInReportsAndShowsRankAndScore()
	{
		using (Play p = new Play("Menu"))
		{
			// Signing in logs the achievements error line, and the report of 1200 succeeds.
			p.Do("wait 0.1", "send SocialPlugin SessionSocial", "send SocialPlugin ReportScore 1200 ATTACKONKAIJURanking");
			Assert.True(p.Logged("エラー：Achievementsは見つかりませんでした。"));
			Assert.True(p.Logged("Report score successfully"));
			// getRankingScore writes the reported score into the named text, and ShowTopRanking
			// then writes the rank into that same text.
			p.Do("send SocialPlugin getRankingScore GameCenterScore");
			Assert.Equal("1200", p.Text("GameCenterScore"));
			p.Do("send SocialPlugin ShowTopRanking GameCenterScore", "send SocialPlugin ShowLeaderBoradUI");
			Assert.Equal("1", p.Text("GameCenterScore"));
			Assert.True(p.Logged("[Social] leaderboards: ATTACKONKAIJURanking=1200"));
		}
	}

	[Fact]
	public void ASwipeTurnsTheCardAndASwipeBackTurnsItBack()
	{
		using (Play p = new Play("Menu"))
		{
			// A swipe turns the card half a turn whatever its length: the 400 drag ends at 180
			// just as the 200 drag does.
			p.Do("wait 0.1", "drag SwipeCard 0 -200", "wait 1");
			Assert.Equal(180f, Play.Find("SwipeCard").transform.eulerAngles.y, 1);
			p.Do("drag SwipeCard 0 200", "wait 1");
			// The test takes the angle modulo 360 because the card back at rest may read 0 or 360.
			Assert.Equal(0f, Play.Find("SwipeCard").transform.eulerAngles.y % 360, 1);
			p.Do("drag SwipeCard 0 -400", "wait 1");
			Assert.Equal(180f, Play.Find("SwipeCard").transform.eulerAngles.y, 1);
		}
	}

	[Fact]
	public void WPAdsKeepsOneInstanceAndRaisesItsEvents()
	{
		using (Play p = new Play("Splash"))
		{
			p.Do("wait 0.1");
			WPAds first = WPAds.Instance;
			// Reloading Splash must keep the first instance, and the start line appears only once
			// across both loads.
			p.Do("send WPAds createAds", "send WPAds destroyAds", "load Splash", "wait 0.1");
			Assert.True(p.Logged("[WPAds app] create ads"));
			Assert.True(p.Logged("[WPAds app] destroy ads"));
			Assert.Same(first, WPAds.Instance);
			Assert.Equal(1, p.Count("WPAds!!"));
		}
	}

	[Fact]
	public void SamplePostsItsThreeMessagesInTurnAndTestPostsOnATap()
	{
		using (Play p = new Play("Sample"))
		{
			p.Do("wait 0.1");
			// Each press at that screen point posts the next message, and the fourth wraps back to
			// the first.
			foreach (string msg in new[] { "This is the first step", "This is the second talk.", "This is the third challenge", "This is the first step" })
			{
				p.Do("gui 150 25");
				// The "\\n" in the C# literal is a backslash and an n as plain characters,
				// matching the text as shown.
				Assert.StartsWith("Success \\n " + msg, p.Text("StatusText"));
			}
			// In the Test scene a tap on the background posts a fixed message and logs the success
			// line under its own spelling.
			p.Do("load Test", "wait 0.1", "tap TestBG");
			Assert.True(p.Logged("[FBPostPlugin] post: Test http://www.yahoo.co.jp"));
			Assert.True(p.Logged("succses"));
		}
	}

	[Fact]
	public void TheIOSLoaderHandsTheSdkItsComponent()
	{
		using (Play p = new Play("Splash"))
		{
			p.Do("wait 0.1");
			// The loader hands the SDK an IOSFacebook component.
			Assert.IsType<Facebook.IOSFacebook>(Facebook.FB.Instance);
			Assert.True(p.Logged("[FB] loaded IOSFacebook"));
		}
	}

	[Fact]
	public void TheSmallVisualScriptsPulseAnimateAndLog()
	{
		using (Play p = new Play("Main"))
		{
			PlayerPrefs.SetInt("tutorial", 1);
			p.Do("wait 0.3");
			// Values are sampled at 0.3 seconds, and each must have moved 0.25 seconds later,
			// which shows the pulse, sprite-sheet and shine scripts are running.
			float alpha = Play.Find("TapSign").GetComponent<Renderer>().material.color.a;
			Vector2 sheet = Play.Find("MoveBeamSprite").GetComponent<Renderer>().material.mainTextureOffset;
			float shine = Play.Find("Shine").GetComponent<Renderer>().material.GetFloat("_Shininess");
			p.Do("wait 0.25");
			Assert.NotEqual(alpha, Play.Find("TapSign").GetComponent<Renderer>().material.color.a);
			Assert.NotEqual(sheet, Play.Find("MoveBeamSprite").GetComponent<Renderer>().material.mainTextureOffset);
			Assert.NotEqual(shine, Play.Find("Shine").GetComponent<Renderer>().material.GetFloat("_Shininess"));
			Assert.Equal("Transparent/Specular", Play.Find("Shine").GetComponent<Renderer>().material.shader.name);
			Assert.True(p.Logged("distance : 60"));
			p.Do("send HitCutin HitCutInAnimation");
			Assert.True(p.Logged("[Animation] HitCutin: HitCutIn"));
			// A perfect shot logs both lines and moves the explosion's sprite sheet off its first
			// frame.
			p.Stage(0);
			Assert.True(p.Logged("inDis : "));
			Assert.True(p.Logged("Sprite!!!!!!!"));
			Assert.NotEqual(Vector2.zero, Play.Find("PerfectExplosion").GetComponent<Renderer>().material.mainTextureOffset);
		}
	}
}
