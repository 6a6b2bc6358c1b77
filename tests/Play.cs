using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its commands, as a player would, with the ranking
/// stand-in on a free loopback port when asked for, and reads what the game shows and logs.
/// </summary>
public class Play : IDisposable
{
	public readonly Commands Game;
	WebApplication server;

	public Play(string scene, bool ranking = false)
	{
		string proxy = null;
		if (ranking)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			proxy = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = RankingServer.Build(new[] { "--urls", proxy });
			server.StartAsync().Wait();
		}
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		Game = new Commands(scene);
	}

	public void Dispose()
	{
		if (server != null) server.StopAsync().Wait();
	}

	public void StopServer() { server.StopAsync().Wait(); server = null; }

	/// <summary>Another device's request, straight to the ranking stand-in in plain JSON.</summary>
	public void Post(string request, string json)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
		{
			var form = new System.Net.Http.FormUrlEncodedContent(new[] { new System.Collections.Generic.KeyValuePair<string, string>("reqParam", json) });
			client.PostAsync(server.Urls.First() + "/async/" + request, form).Result.EnsureSuccessStatusCode();
		}
	}

	public string Do(params string[] lines) { return string.Concat(lines.Select(Game.Run)); }

	/// <summary>The text `look` shows for an active TextMesh (path "parent/name" or "name"), or null.</summary>
	public string Text(string path)
	{
		string line = Do("look").Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
		return line == null ? null : line.Substring(path.Length + 2);
	}

	public int Mark { get { return Host.Log.Count; } }
	public bool Logged(string text, int since = 0) { return Host.Log.Skip(since).Any(l => l.Contains(text)); }
	public int Count(string text, int since = 0) { return Host.Log.Skip(since).Count(l => l.Contains(text)); }

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Script<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	public void Until(Func<bool> done, float seconds = 30)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame();
		Assert.True(done(), "timed out");
	}

	public static int Percent() { return (int)(Find("Beam").transform.localScale.x / 6 * 100 + 0.5f); }
	public int Target() { return int.Parse(Text("TargetNumber")); }

	/// <summary>Fires when the beam shows the given percentage, then waits for the result cutin.</summary>
	public void Shoot(int percent)
	{
		Until(() => Percent() == Math.Clamp(percent, 1, 100));
		Do("tap ActivePlane");
		Until(() => Script<GameManagerScript>("GameManager").initFlag);
	}

	/// <summary>Opens the stage's cutin and shoots the target plus the offset.</summary>
	public void Stage(int offset)
	{
		Do("wait 0.5", "tap StageCutin");
		Shoot(Target() + offset);
	}
}
