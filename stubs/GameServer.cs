// Stand-in for the game's server, on loopback at a free port with its players in memory, or in a
// file when given one: the score service (POST /register, /update_score, /get_leaderboard), the
// JSON documents that the game fetches (server/*.json, chosen by a segment of the path) and a blank
// placeholder for every image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	class Player
	{
		public string uid, dId, name, key;
		public Dictionary<int, (int score, int balls)> best = new Dictionary<int, (int, int)>();
	}

	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	readonly List<Player> players = new List<Player>();
	readonly HttpListener listener = new HttpListener();
	readonly string file;
	public readonly string Url;

	public GameServer(string file = null)
	{
		this.file = file;
		if (File.Exists(file))
			players.AddRange(JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(file), options));
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		Task.Run(Serve);
	}

	public void Dispose() => listener.Close();

	void Save()
	{
		if (file != null)
			File.WriteAllText(file, JsonSerializer.Serialize(players, options));
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		string path = context.Request.Url.AbsolutePath;
		byte[] body = null;
		if (context.Request.HttpMethod == "POST")
		{
			JsonNode request = JsonNode.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
			JsonObject answer;
			lock (players)
				answer = path switch
				{
					"/register" => Register(request),
					"/update_score" => UpdateScore(request),
					"/get_leaderboard" => Leaderboard(request),
					_ => null
				};
			body = answer == null ? null : Encoding.UTF8.GetBytes(answer.ToJsonString());
		}
		else
		{
			string file = path.EndsWith(".png") ? "blank.png" : path.Split('/').Select(s => s + ".json").FirstOrDefault(Exists);
			if (file != null)
				body = new BinaryReader(typeof(GameServer).Assembly.GetManifestResourceStream(file)).ReadBytes(1 << 20);
		}
		context.Response.StatusCode = body == null ? 404 : 200;
		context.Response.OutputStream.Write(body ?? new byte[0]);
		context.Response.Close();
	}

	static bool Exists(string resource) => typeof(GameServer).Assembly.GetManifestResourceInfo(resource) != null;
	static string Field(JsonNode request, string name) => request?[name]?.ToString();
	static JsonObject Result(bool ok) => new JsonObject { ["result"] = ok };

	// A uid makes a player (or finds the one that device made); a dId renames its player. Either
	// way the player keeps the key it was first given.
	JsonObject Register(JsonNode request)
	{
		string name = Field(request, "pName") ?? "", dId = Field(request, "dId"), uid = Field(request, "uid");
		Player p = dId != null ? players.Find(x => x.dId == dId) : players.Find(x => x.uid == uid);
		if (name == "" || (p == null && dId != null))
			return Result(false);
		if (p == null)
			players.Add(p = new Player { uid = uid, dId = Guid.NewGuid().ToString("N") });
		p.name = name;
		p.key ??= Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
		Save();
		JsonObject answer = Result(true);
		answer["data"] = new JsonObject { ["key"] = p.key, ["dId"] = p.dId, ["name"] = p.name };
		return answer;
	}

	// Accepted only with the SHA-1 of the score text and the player's key; the best score stays.
	JsonObject UpdateScore(JsonNode request)
	{
		Player p = players.Find(x => x.dId == Field(request, "dId"));
		string score = Field(request, "score");
		if (p == null || !int.TryParse(score, out int s) || !int.TryParse(Field(request, "level"), out int level)
			|| Field(request, "hash") != Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(score + p.key))).ToLowerInvariant())
			return Result(false);
		int.TryParse(Field(request, "ball"), out int balls);
		if (!p.best.TryGetValue(level, out var old) || s > old.score)
		{
			p.best[level] = (s, balls);
			Save();
		}
		return Result(true);
	}

	JsonObject Leaderboard(JsonNode request)
	{
		int.TryParse(Field(request, "level"), out int level);
		List<Player> ranked = players.Where(p => p.best.ContainsKey(level))
			.OrderByDescending(p => p.best[level].score).ThenBy(p => p.best[level].balls).ToList();
		Player me = players.Find(x => x.dId == Field(request, "dId"));
		JsonArray position = new JsonArray();
		if (ranked.Contains(me))
		{
			JsonObject row = Row(me, level);
			row["rank"] = (ranked.IndexOf(me) + 1).ToString();
			position.Add(row);
		}
		JsonObject answer = Result(true);
		answer["data"] = new JsonObject
		{
			["leaderboard"] = new JsonArray(ranked.Select(p => (JsonNode)Row(p, level)).ToArray()),
			["position"] = position
		};
		return answer;
	}

	static JsonObject Row(Player p, int level)
	{
		(int score, int balls) best = p.best[level];
		return new JsonObject { ["name"] = p.name, ["highscore"] = best.score.ToString(), ["balls"] = best.balls.ToString() };
	}
}
