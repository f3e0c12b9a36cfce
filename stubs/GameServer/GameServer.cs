// Stand-in for the game's HTTP server (gift codes, mail, marketing switches, rankings, Q-coin text, ping), loopback only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

// Answers, all GET, all JSON ({"code":0,"object":...} on success, {"code":1} on refusal):
//   /ping                                  {"code":0,"object":"pong"}
//   /cdkey?gameUid=&code=&uid=             {"code":0,"object":"0,500;1,50"} once per (code, uid), else {"code":1}
//   /mailList?gameUid=&uid=&already=[1,2]  [{"id","type","title","context","fromName","createDate","accessory"}] minus the ids in already
//   /onOff?gameUid=                        {"code":0,"object":"0,1,1,..."} (the marketing switch string)
//   /rank/my?board=zbs|newzbs&uid=         {"code":0,"object":{"rank":n,"name":..,"score":..}} (rank 0: not on the board)
//   /rank/world?board=zbs|newzbs           {"code":0,"object":[{"rank":1,"name":..,"score":..},..]} (top 10)
//   /qb?gameUid=                           {"code":0,"object":"text"}
// Data comes from data.json beside the program; used gift codes are kept in memory per server.
public static class GameServer
{
    public const string DefaultUrl = "http://127.0.0.1:8765/";

    static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main(string[] args)
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        HttpListener listener = Start(string.IsNullOrEmpty(url) ? DefaultUrl : url);
        Console.WriteLine("GameServer listening on " + listener.Prefixes.First() + " (end of input stops it)");
        while (Console.ReadLine() != null) { }
        listener.Stop();
    }

    /// <summary>Starts a server on a loopback URL (e.g. "http://127.0.0.1:8765/") and returns its listener; Stop() ends it.</summary>
    public static HttpListener Start(string url, string dataPath = null)
    {
        if (!url.EndsWith("/")) url += "/";
        Uri uri = new Uri(url);
        if (!uri.IsLoopback) throw new ArgumentException("GameServer listens on loopback only: " + url);
        JsonObject data = JsonNode.Parse(File.ReadAllText(dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
        HashSet<string> usedCodes = new HashSet<string>();

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { break; }
                Handle(ctx, data, usedCodes);  // one at a time: the data and the used codes need no locks
            }
        });
        return listener;
    }

    static void Handle(HttpListenerContext ctx, JsonObject data, HashSet<string> usedCodes)
    {
        int status = 200;
        object answer;
        try
        {
            var q = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
            switch (ctx.Request.Url.AbsolutePath.TrimEnd('/'))
            {
                case "/ping": answer = Ok("pong"); break;
                case "/cdkey": answer = CdKey(data, usedCodes, q["code"], q["uid"]); break;
                case "/mailList": answer = MailList(data, q["already"]); break;
                case "/onOff": answer = Ok((string)data["onOff"]); break;
                case "/rank/my": answer = MyRank(data, q["board"], q["uid"]); break;
                case "/rank/world": answer = WorldTop(data, q["board"]); break;
                case "/qb": answer = Ok((string)data["qb"]); break;
                default: status = 404; answer = new Dictionary<string, object> { { "code", 404 } }; break;
            }
        }
        catch (Exception e)
        {
            status = 500;
            answer = new Dictionary<string, object> { { "code", 500 }, { "error", e.Message } };
        }
        byte[] body = Encoding.UTF8.GetBytes(answer is JsonNode node ? node.ToJsonString(JsonOptions) : JsonSerializer.Serialize(answer, JsonOptions));
        try
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
        catch (Exception) { }
    }

    static object Ok(object value) => new Dictionary<string, object> { { "code", 0 }, { "object", value } };

    static readonly object Refused = new Dictionary<string, object> { { "code", 1 } };

    /// <summary>A known code pays its reward string once per uid.</summary>
    static object CdKey(JsonObject data, HashSet<string> usedCodes, string code, string uid)
    {
        code = (code ?? "").Trim();
        JsonNode reward = data["giftCodes"][code];
        if (reward == null || string.IsNullOrEmpty(uid)) return Refused;
        if (!usedCodes.Add(code + "\n" + uid)) return Refused;
        return Ok((string)reward);
    }

    /// <summary>Every mail except those whose ids appear in already (any list of integers, e.g. "[1,3]").</summary>
    static object MailList(JsonObject data, string already)
    {
        HashSet<long> skip = new HashSet<long>(Regex.Matches(already ?? "", @"\d+").Select(m => long.Parse(m.Value)));
        JsonArray mails = new JsonArray();
        foreach (JsonNode mail in data["mails"].AsArray())
        {
            if (!skip.Contains((long)mail["id"])) mails.Add(mail.DeepClone());
        }
        return mails;
    }

    /// <summary>The board sorted by score, highest first, as (rank, entry).</summary>
    static List<(int rank, JsonNode entry)> Board(JsonObject data, string board)
    {
        JsonNode list = data["rankings"][board ?? ""];
        if (list == null) return null;
        return list.AsArray().OrderByDescending(e => (long)e["score"]).Select((e, i) => (i + 1, e)).ToList();
    }

    static object MyRank(JsonObject data, string board, string uid)
    {
        var sorted = Board(data, board);
        if (sorted == null) return Refused;
        foreach (var (rank, entry) in sorted)
        {
            if ((string)entry["uid"] == uid) return Ok(Row(rank, entry));
        }
        return Ok(new Dictionary<string, object> { { "rank", 0 }, { "name", "" }, { "score", 0 } });
    }

    static object WorldTop(JsonObject data, string board)
    {
        var sorted = Board(data, board);
        if (sorted == null) return Refused;
        return Ok(sorted.Take(10).Select(r => Row(r.rank, r.entry)).ToList());
    }

    static Dictionary<string, object> Row(int rank, JsonNode entry) =>
        new Dictionary<string, object> { { "rank", rank }, { "name", (string)entry["name"] }, { "score", (long)entry["score"] } };
}
