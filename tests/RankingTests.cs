/*
 * Exercises the score board against the ranking server that Play starts on a loopback port: name
 * entry, login on the next start, the board's rows, menu and scroll, score sending from results
 * and from the debug panel, encryption on the wire and failures. Other players are posted straight
 * to the server in plain JSON. Registered and Rival build the shared setup, and the caller of
 * Registered owns the returned Play and must dispose it.
 */
using System;
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>
	/// Opens Menu with the server, enters the name and waits a second for the registration round
	/// trip.
	/// </summary>
	static Play Registered(string name = "Me")
	{
		Play p = new Play("Menu", true);
		p.Do("wait 0.7", "tap InputField", "type " + name, "tap BtnInput", "wait 1");
		return p;
	}

	static void Rival(Play p, string uuid, int mode, int score)
	{
		// The uuid doubles as the user name and is pasted into the JSON unescaped, so it must hold
		// no quotes.
		p.Post("async-user/regist", "{\"uuid\":\"" + uuid + "\",\"userName\":\"" + uuid + "\",\"appId\":9}");
		p.Post("async-score/send-score", "{\"uuid\":\"" + uuid + "\",\"modeId\":" + mode + ",\"score\":" + score + "}");
	}

	[Fact]
	public void ANewDeviceEntersANameCutAtTwentyAndTheNextStartLogsStraightIn()
	{
		using (Play p = new Play("Menu", true))
		{
			p.Do("wait 0.7");
			Assert.Equal("Input a name.", p.Text("EntryWindow/LblTitle"));
			p.Do("tap InputField", "type abcdefghijklmnopqrstuvwxyz", "wait 0.1");
			// Twenty-six letters are typed and the name keeps the first twenty.
			Assert.Equal("abcdefghijklmnopqrst", p.Text("EntryWindow/TxtName"));
			p.Do("tap BtnInput", "wait 1");
			Assert.True(ScoreBoard.instance.Logined());
			Assert.Equal("abcdefghijklmnopqrst", ScoreBoard.instance.mUserInfo.userName);
			Assert.NotNull(Camera.main);
			// The next start logs in with the saved user and shows no entry window, and two
			// successful responses are logged across the two starts.
			p.Do("load Menu", "wait 0.7");
			Assert.Null(p.Text("EntryWindow/LblTitle"));
			Assert.Equal(2, p.Count("getWWWResponse OUT:{\"resultFlg\":1"));
		}
	}

	[Fact]
	public void AnEmptyNameRegistersNoNameWithTheLabelsInTheDevicesLanguage()
	{
		string lang = Environment.GetEnvironmentVariable("LANG");
		// The labels follow the LANG variable, which is restored in finally so later tests see
		// their own language.
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		try
		{
			using (Play p = new Play("Menu", true))
			{
				p.Do("wait 0.7");
				Assert.Equal("名前を決めよう", p.Text("EntryWindow/LblTitle"));
				// An empty name is registered as "No Name".
				p.Do("tap BtnInput", "wait 1");
				Assert.Equal("No Name", ScoreBoard.instance.mUserInfo.userName);
			}
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void TheBoardShowsRanksUnitsTheOwnRowMenuScrollAndClose()
	{
		using (Play p = Registered())
		{
			bool closed = false;
			// The delegate records that closing the board called back.
			ScoreBoard.instance.setDelegate(() => closed = true);
			p.Do("tap RankingButton", "wait 0.2");
			Assert.True(p.Logged("No Score Data"));
			Assert.Null(Play.Find("ListWindow"));
			// Eleven rivals in mode 1 score 1000, 900 and so on down to 0, and rival0 also has 7
			// in mode 2.
			for (int i = 0; i < 11; i++) Rival(p, "rival" + i, 1, 1000 - i * 100);
			Rival(p, "rival0", 2, 7);
			// 550 falls below 1000, 900, 800, 700 and 600, so the own rank is 6 and LineItem006 is
			// the own row, highlighted while the others stay white.
			p.Do("send ScoreBoard sendScore 1 550", "tap RankingButton", "wait 0.2");
			Assert.Equal("Challenge", p.Text("ListWindow/AppTitle"));
			Assert.Equal("6", p.Text("UserItem/TxtRank"));
			Assert.Equal("550 pts", p.Text("UserItem/TxtScore"));
			Assert.Equal("rival0", p.Text("LineItem001/TxtName"));
			Assert.Equal("Me", p.Text("LineItem006/TxtName"));
			Assert.Equal(new Color(1, 0.8f, 0.2f), Play.Find("LineItem006").GetComponent<SpriteRenderer>().color);
			Assert.Equal(Color.white, Play.Find("LineItem005").GetComponent<SpriteRenderer>().color);
			Transform scroll = Play.Find("Scroll").transform;
			p.Do("drag Scroll 0 -200", "wait 1");
			// Dragging down past the top clamps at 0.
			Assert.Equal(0f, scroll.position.y, 2);
			p.Do("drag Scroll 0 3000", "wait 1");
			// Dragging far up clamps at |2.5 - 11 * 1.2| - 5 = 5.7.
			Assert.Equal(Math.Abs(2.5f - 11 * 1.2f) - 5f, scroll.position.y, 2);
			p.Do("tap BtnMenu", "tap LineItem_2", "wait 0.2");
			Assert.Equal("Endless", p.Text("ListWindow/AppTitle"));
			// There is no own score in mode 2, so the own row shows a dash and "Lv No Data" while
			// rival0's 7 comes first.
			Assert.Equal("-", p.Text("UserItem/TxtRank"));
			Assert.Equal("Lv No Data", p.Text("UserItem/TxtScore"));
			Assert.Equal("7", p.Text("LineItem001/TxtScore"));
			p.Do("tap BtnClose", "wait 0.1");
			Assert.Null(Play.Find("ListWindow"));
			Assert.NotNull(Camera.main);
			Assert.True(closed);
		}
	}

	[Fact]
	public void AResultSendsItsTotalAndALowerOneKeepsTheBest()
	{
		using (Play p = Registered())
		{
			// Clear sends 700, and Fail with 300 sends less, yet the board opened from the debug
			// panel still shows 700.
			PlayerPrefs.SetInt("totalScore", 700);
			p.Do("load Clear", "wait 0.2");
			Assert.True(p.Logged("Success!"));
			PlayerPrefs.SetInt("continuityCount", 0);
			PlayerPrefs.SetInt("totalScore", 300);
			p.Do("load Fail", "wait 0.2", "load Menu", "wait 0.5", "gui 20 75", "wait 0.2");
			Assert.Equal("700 pts", p.Text("UserItem/TxtScore"));
		}
	}

	[Fact]
	public void TheWireIsEncryptedWithCryptAndPlainWithout()
	{
		using (Play p = Registered())
		{
			// With the default encryption no request line holds a brace, so nothing goes out as
			// plain JSON.
			Assert.Contains(Host.Log, l => l.StartsWith("setWWWRequest OUT:") && !l.Contains("{"));
			Assert.True(ScoreBoard.instance.Logined());
		}
		using (Play p = new Play("Menu", true))
		{
			// Turning _Crypt off before the first frames sends the login as plain JSON, and the
			// server still accepts it.
			Play.Script<ScoreBoard>("ScoreBoard")._Crypt = false;
			p.Do("wait 0.7", "tap BtnInput", "wait 1");
			Assert.Contains(Host.Log, l => l.StartsWith("setWWWRequest OUT:{"));
			Assert.True(ScoreBoard.instance.Logined());
		}
	}

	[Fact]
	public void TheDebugPanelOpensEntryAndRankingAndSendsAndShowsPerBoard()
	{
		using (Play p = Registered())
		{
			// The debug panel is driven by screen points: the field at 470,40 takes 4321 and the
			// button at 450,60 sends it.
			p.Do("gui 470 40", "type 4321", "gui 450 60", "wait 0.2");
			Assert.True(p.Logged("Success!"));
			// 550,110 opens a board with no scores, and 550,60 opens the one that got 4321.
			p.Do("gui 550 110", "wait 0.2");
			Assert.True(p.Logged("No Score Data"));
			p.Do("gui 550 60", "wait 0.2");
			Assert.Equal("4321 pts", p.Text("UserItem/TxtScore"));
			p.Do("tap BtnClose", "wait 0.2", "gui 20 75", "wait 0.2");
			Assert.Equal("Challenge", p.Text("ListWindow/AppTitle"));
			// 20,20 reopens the entry window filled with the saved name.
			p.Do("tap BtnClose", "wait 0.2", "gui 20 20", "wait 0.7");
			Assert.Equal("Me", p.Text("EntryWindow/TxtName"));
		}
	}

	[Fact]
	public void AFailedLoginRetriesThreeTimesAndARequestErrorLetsTheGameGoOn()
	{
		using (Play p = new Play("Menu", true))
		{
			// With an unknown app id the login is tried four times, one try plus three retries,
			// and ends with one failure line and no session.
			Play.Script<ScoreBoard>("ScoreBoard")._AppId = 99;
			p.Do("wait 0.5");
			Assert.Equal(4, p.Count("WWW:http://ranking.example/async/async-user/login"));
			Assert.Equal(1, p.Count("Login failed:unknown app"));
			Assert.False(ScoreBoard.instance.Logined());
			// With the server gone, requests fail, the error is logged and Start still loads Main.
			p.StopServer();
			p.Do("load Menu", "wait 0.5");
			Assert.True(p.Logged("Request Error:"));
			p.Do("tap StartButton");
			Assert.Equal("Main", Application.loadedLevelName);
		}
	}
}
