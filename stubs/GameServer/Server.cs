// Stand-in for the game's own server: a small console program (HttpListener on 127.0.0.1) that
// answers the PHP endpoints the game calls, in the k=v&k2=v2 form that WWWMana parses. Every answer
// is computed from the request and the server's state, which it keeps in its data folder; time= is
// its clock at the reply (Unix seconds, UTC).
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
	}

	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
	readonly HttpListener listener = new HttpListener();
	readonly string dataDir;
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
			try { reply = Answer(c.Request.Url.Segments.Last(), Form(c.Request)); }
			catch (Exception e) { Console.Error.WriteLine(e); reply = null; }
			c.Response.StatusCode = reply == null ? 404 : 200;
			byte[] body = new UTF8Encoding(false).GetBytes(reply ?? "");
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	/// <summary>The fields of a form post (URL-encoded), each decoded once.</summary>
	static Dictionary<string, string> Form(HttpListenerRequest req)
	{
		string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
		return body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
			.ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
	}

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
		}
		return null;
	}
}
