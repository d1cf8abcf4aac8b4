// Stand-in for the game's own server: a small console program (HttpListener on 127.0.0.1) that
// answers the PHP endpoints the game calls, in the k=v&k2=v2 form that WWWMana parses. Every answer
// is computed from the request and the server's state (ids, uploads, the time ranking, cloud
// backups), which it keeps in its data folder; time= is its clock at the reply (Unix seconds, UTC).
// Bug reports go to mail.txt there, each zip beside it. No purchase receipt is valid (ch=0).
// Settings: GAME_SERVER_PORT (default 8181, the port of GAME_SERVER_URL's default) and
// GAME_SERVER_DATA (default ./serverdata). Info181.txt in the data folder holds what Info181.php
// sends; it is read at each request, so it can be changed while the server runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

public sealed class GameServer : IDisposable
{
	/// <summary>What the server remembers, saved as state.json in its data folder.</summary>
	public sealed class State
	{
		/// <summary>Player id (s_id) to MID, handed out in sequence from 1.</summary>
		public Dictionary<string, int> mids = new Dictionary<string, int>();
		/// <summary>NID to the MID, player id and random id it was made for.</summary>
		public Dictionary<int, string[]> nids = new Dictionary<int, string[]>();
		/// <summary>The last upload of each MID, by endpoint.</summary>
		public Dictionary<string, Dictionary<string, string>> uploads = new Dictionary<string, Dictionary<string, string>>();
		/// <summary>Time ranking: "day league playMode" to each MID's best floor of that server day.</summary>
		public Dictionary<string, Dictionary<string, int>> ranking = new Dictionary<string, Dictionary<string, int>>();
		/// <summary>Cloud backups (Save.php) by "s_gid s_id".</summary>
		public Dictionary<string, string> saves = new Dictionary<string, string>();
	}

	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
	readonly HttpListener listener = new HttpListener();
	public readonly string dataDir;
	public readonly State state;

	public static int Main()
	{
		int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8181");
		string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? "serverdata";
		using (Start(port, dir))
		{
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/, data in " + Path.GetFullPath(dir));
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}

	GameServer(int port, string dir)
	{
		dataDir = dir;
		Directory.CreateDirectory(dir);
		if (!File.Exists(Path.Combine(dir, "Info181.txt"))) File.Copy(Path.Combine(AppContext.BaseDirectory, "Info181.txt"), Path.Combine(dir, "Info181.txt"));
		string saved = Path.Combine(dir, "state.json");
		state = File.Exists(saved) ? JsonSerializer.Deserialize<State>(File.ReadAllText(saved), json) : new State();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static GameServer Start(int port, string dataDir)
	{
		var server = new GameServer(port, dataDir);
		server.listener.Start();
		Task.Run(server.Serve);
		return server;
	}

	public void Dispose() { listener.Close(); }

	// One request at a time, so the state needs no lock.
	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string reply;
			try { reply = Answer(c.Request.Url.Segments.Last(), await Form(c.Request)); }
			catch (Exception e) { Console.Error.WriteLine(e); reply = null; }
			c.Response.StatusCode = reply == null ? 404 : 200;
			byte[] body = new UTF8Encoding(false).GetBytes(reply ?? "");
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	/// <summary>The fields of a form post, each decoded once. A file of a multipart post is kept in
	/// files under its field's name.</summary>
	async Task<Dictionary<string, string>> Form(HttpListenerRequest req)
	{
		files.Clear();
		var type = MediaTypeHeaderValue.Parse(req.ContentType ?? "text/plain");
		if (type.MediaType != "multipart/form-data")
		{
			string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
			return body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
				.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
		}
		var fields = new Dictionary<string, string>();
		var reader = new MultipartReader(HeaderUtilities.RemoveQuotes(type.Boundary).Value, req.InputStream);
		for (MultipartSection part; (part = await reader.ReadNextSectionAsync()) != null;)
		{
			var disposition = ContentDispositionHeaderValue.Parse(part.ContentDisposition);
			var data = new MemoryStream();
			await part.Body.CopyToAsync(data);
			string name = HeaderUtilities.RemoveQuotes(disposition.Name).Value;
			if (disposition.FileName.HasValue) files[name] = data.ToArray();
			else fields[name] = Encoding.UTF8.GetString(data.ToArray());
		}
		return fields;
	}

	readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

	static string Now() { return "time=" + DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	/// <summary>Info181.txt's key=value lines, in order; lines starting with # are comments.</summary>
	List<string> Settings()
	{
		return File.ReadAllLines(Path.Combine(dataDir, "Info181.txt")).Where(l => l.Contains('=') && !l.StartsWith("#")).ToList();
	}

	string Setting(string key) { return Settings().Select(l => l.Split('=', 2)).Where(p => p[0] == key).Select(p => p[1]).FirstOrDefault() ?? "0"; }

	void Save() { File.WriteAllText(Path.Combine(dataDir, "state.json"), JsonSerializer.Serialize(state, json)); }

	/// <summary>The reply to one endpoint, or null for an HTTP error.</summary>
	string Answer(string endpoint, Dictionary<string, string> f)
	{
		switch (endpoint)
		{
			case "Info181.php":
				return string.Join("&", Settings()) + "&" + Now();
			case "GetTimeAndVar181.php":
				return Now() + "&kupdtime=" + Setting("kupdtime") + "&kupdvar=" + Setting("kupdvar");
			case "GetTIME.php":
				return Now();
			case "GetMID181.php":
				if (!state.mids.TryGetValue(f["s_id"], out int mid))
				{
					state.mids[f["s_id"]] = mid = state.mids.Count + 1;
					Save();
				}
				return "MID=" + mid;
			case "GetNID.php":
				int nid = state.nids.Count + 2;
				state.nids[nid] = new[] { f["s_mid"], f["s_pid"], f["s_rid"] };
				Save();
				return "NID=" + nid;
			case "GetNIDCheck.php":
				return state.nids.ContainsKey(int.Parse(f["s_nid"])) ? "ok=1" : "ng=1";
			case "GetPlayerData181AndPlayer181.php":
			case "GetPlayerData181.php":
			case "GetPlayerData181AndPlayerItem181.php":
				state.uploads[f["s_mid"] + " " + endpoint] = f;
				Save();
				return "ok=1";
			case "NetDebugTest.php":
				return "ok=1&" + Now();
			case "TiRaCurrentData.php":
				return "date=" + DateTime.UtcNow.ToString("yyyy-MM-dd") + "&" + Now();
			case "TiRaSendFl.php":
			{
				string key = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 + " " + f["s_league"] + " " + f["s_playMode"];
				if (!state.ranking.TryGetValue(key, out Dictionary<string, int> day)) state.ranking[key] = day = new Dictionary<string, int>();
				day[f["s_mid"]] = Math.Max(day.GetValueOrDefault(f["s_mid"]), int.Parse(f["s_floor"]));
				Save();
				return "sendFloor=" + day[f["s_mid"]] + Rank(day, f["s_mid"]);
			}
			case "TiRaGetZyuni.php":
			{
				// The result of the day the player last ended a battle, or "no data".
				if (!state.ranking.TryGetValue(f["s_dayID"] + " " + f["s_league"] + " " + f["s_playMode"], out Dictionary<string, int> day) || !day.ContainsKey(f["s_mid"]))
					return "DataDelete=1";
				return "GetScore=" + day[f["s_mid"]] + Rank(day, f["s_mid"]);
			}
			case "SendMail.php":
			{
				string zip = null;
				if (files.TryGetValue("zip5", out byte[] bytes))
				{
					zip = "mail-" + DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff") + ".zip";
					File.WriteAllBytes(Path.Combine(dataDir, zip), bytes);
				}
				File.AppendAllText(Path.Combine(dataDir, "mail.txt"), "subject: " + f["subject"] + "\nmid: " + f["mid"] + "\ns_time: " + f["s_time"] + "\n" + Now()
					+ "\nzip: " + (zip ?? "none") + "\n" + f["message"] + "\n\n");
				return "ok=1";
			}
			case "Save.php":
				state.saves[f["s_gid"] + " " + f["s_id"]] = f["s_mdata"];
				Save();
				return "ok=1";
			case "Load.php":
				return state.saves.TryGetValue(f["s_gid"] + " " + f["s_id"], out string data) ? "sdata=" + data : "nodata=1";
			case "GetKakinSerber181.php":
				// The first check answers the clock (the shop asks to confirm), the second lets the
				// purchase go on to the store.
				return f["s_key"] == "i54hz" ? "\uFEFF" + Now() : f["s_key"] == "csl93z" ? "\uFEFFdbok=1" : null;
			case "buyand181.php":
			case "buyios181.php":
				// No receipt is valid here: every purchase is unpaid.
				return "ch=0";
		}
		return null;
	}

	/// <summary>The number of players of a ranking day and a player's place among them.</summary>
	static string Rank(Dictionary<string, int> day, string mid)
	{
		return "&GetSum=" + day.Count + "&GetRank=" + (1 + day.Values.Count(v => v > day[mid])) + "&" + Now();
	}
}
