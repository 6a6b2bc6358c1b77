// Stand-in for the ranking server the ScoreBoard talks to (a game's server that can't be had).
// It answers the kit's four POSTs under any host name, as proxy-form requests arrive; a reqParam
// that is not JSON is AES-decrypted and answered in kind. Players and scores live in memory; the
// app, its boards and the kit's key come from ranking.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class RankingServer
{
	public static void Main(string[] args) { Build(args).Run(); }

	/// <summary>The server on 127.0.0.1:8765, or where --urls says.</summary>
	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:8765");
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		WebApplication app = builder.Build();
		Ranking ranking = new Ranking(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ranking.json"))).AsObject());
		app.MapPost("/{**path}", (HttpContext ctx) => ranking.Handle(ctx.Request.Path.Value, ctx.Request.Form["reqParam"].ToString()));
		app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("[RankingServer] listening on " + string.Join(", ", app.Urls)));
		return app;
	}
}

public class Ranking
{
	class Entry { public long score; public int prevRank; }

	readonly JsonObject config;
	readonly AESCrypt crypt = new AESCrypt();
	readonly Dictionary<string, string> names = new Dictionary<string, string>();
	readonly Dictionary<int, Dictionary<string, Entry>> scores = new Dictionary<int, Dictionary<string, Entry>>();

	public Ranking(JsonObject config) { this.config = config; }

	string Setting(string name) { return config[name].GetValue<string>(); }
	IEnumerable<JsonObject> Boards { get { return config["boards"].AsArray().Select(b => b.AsObject()); } }

	public string Handle(string path, string reqParam)
	{
		lock (this)
		{
			JsonObject req = Parse(reqParam);
			bool crypted = false;
			if (req == null && reqParam.Length > 0)
			{
				try { req = Parse(crypt.DecryptRJ256(Setting("key"), Setting("ivIn"), reqParam)); crypted = req != null; }
				catch (Exception) { req = null; }
			}
			JsonObject res = req == null ? Reply(0, "bad request")
				: path.EndsWith("async-user/login") ? Login(req)
				: path.EndsWith("async-user/regist") ? Regist(req)
				: path.EndsWith("async-score/get-score") ? GetScore(req)
				: path.EndsWith("async-score/send-score") ? SendScore(req)
				: Reply(0, "unknown request");
			string text = res.ToJsonString();
			return crypted ? crypt.EncryptRJ256(Setting("key"), Setting("ivOut"), text) : text;
		}
	}

	static JsonObject Parse(string text)
	{
		try { return JsonNode.Parse(text) as JsonObject; }
		catch (JsonException) { return null; }
	}

	static JsonObject Reply(int resultFlg, string msg) { return new JsonObject { ["resultFlg"] = resultFlg, ["msg"] = msg }; }

	static string Text(JsonNode node) { return node == null ? null : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString(); }

	bool KnownApp(JsonObject req) { return Text(req["appId"]) == Text(config["app"]["app_id"]); }

	JsonObject Login(JsonObject req)
	{
		if (!KnownApp(req)) return Reply(0, "unknown app");
		string uuid = Text(req["uuid"]);
		return names.ContainsKey(uuid) ? LoginInfo(uuid) : Reply(2, "not registered");
	}

	JsonObject Regist(JsonObject req)
	{
		if (!KnownApp(req)) return Reply(0, "unknown app");
		names[Text(req["uuid"])] = Text(req["userName"]);
		return LoginInfo(Text(req["uuid"]));
	}

	JsonObject LoginInfo(string uuid)
	{
		JsonObject res = Reply(1, "ok");
		res["userInfo"] = new JsonObject { ["uuid"] = uuid, ["user_name"] = names[uuid] }.ToJsonString();
		res["appInfo"] = config["app"].ToJsonString();
		JsonArray boards = new JsonArray();
		foreach (JsonObject board in Boards)
		{
			JsonObject info = board.DeepClone().AsObject();
			int rank = Rank(board, uuid);
			info["prev_rank"] = rank == 0 ? null : JsonValue.Create(rank);
			boards.Add(info);
		}
		res["scoreBoardInfo"] = boards.ToJsonString();
		return res;
	}

	JsonObject Board(JsonObject req)
	{
		return Boards.FirstOrDefault(b => Text(b["mode_id"]) == Text(req["modeId"]));
	}

	Dictionary<string, Entry> Scores(JsonObject board)
	{
		int mode = board["mode_id"].GetValue<int>();
		Dictionary<string, Entry> list;
		if (!scores.TryGetValue(mode, out list)) scores[mode] = list = new Dictionary<string, Entry>();
		return list;
	}

	// A score is better by the board's sort: 1 higher first, else lower first.
	static bool Better(JsonObject board, long a, long b) { return board["score_sort"].GetValue<int>() == 1 ? a > b : a < b; }

	// Ranks follow from each player's best; equal scores share a rank. 0 when the player has none.
	int Rank(JsonObject board, string uuid)
	{
		Dictionary<string, Entry> list = Scores(board);
		Entry mine;
		if (!list.TryGetValue(uuid, out mine)) return 0;
		return 1 + list.Values.Count(e => Better(board, e.score, mine.score));
	}

	JsonObject ScoreData(JsonObject board, string uuid)
	{
		Entry e = Scores(board)[uuid];
		return new JsonObject { ["mode_id"] = board["mode_id"].DeepClone(), ["uuid"] = uuid, ["user_name"] = names[uuid], ["score"] = e.score, ["prev_rank"] = e.prevRank, ["rank"] = Rank(board, uuid) };
	}

	JsonObject GetScore(JsonObject req)
	{
		JsonObject board = Board(req);
		string uuid = Text(req["uuid"]);
		if (board == null) return Reply(0, "unknown board");
		JsonObject res = Reply(1, "ok");
		res["userData"] = Scores(board).ContainsKey(uuid) ? ScoreData(board, uuid).ToJsonString() : "false";
		JsonArray data = new JsonArray();
		foreach (string player in Scores(board).Keys.OrderBy(p => Rank(board, p)).ThenBy(p => names[p], StringComparer.Ordinal)) data.Add(ScoreData(board, player));
		res["data"] = data.ToJsonString();
		return res;
	}

	JsonObject SendScore(JsonObject req)
	{
		JsonObject board = Board(req);
		string uuid = Text(req["uuid"]);
		long score;
		if (board == null || !names.ContainsKey(uuid) || !long.TryParse(Text(req["score"]), out score)) return Reply(0, "bad score");
		Dictionary<string, Entry> list = Scores(board);
		Entry e;
		if (!list.TryGetValue(uuid, out e)) list[uuid] = new Entry { score = score };
		else if (Better(board, score, e.score))
		{
			e.prevRank = Rank(board, uuid);
			e.score = score;
		}
		return Reply(1, "ok");
	}
}
