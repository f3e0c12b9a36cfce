using System;
using System.Net.Http;

/// <summary>
/// Synchronous requests to the game server at Contant.url. Each returns the server's JSON text and
/// throws on any network failure (no answer, timeout, error status); callers catch.
/// </summary>
public static class FHttp {

    private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(3) };

    private static string Get(string path)
    {
        HttpResponseMessage response = client.GetAsync(Contant.url.TrimEnd('/') + "/" + path).GetAwaiter().GetResult();
        response.EnsureSuccessStatusCode();
        return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
    }

    private static string Esc(string s)
    {
        return Uri.EscapeDataString(s ?? string.Empty);
    }

    /// <summary>
    /// 兑换码：{"code":0,"object":"0,500;1,50"}，失败 {"code":1}
    /// </summary>
    public static string getCDKey(string gameUid, string code, string uid)
    {
        return Get("cdkey?gameUid=" + Esc(gameUid) + "&code=" + Esc(code) + "&uid=" + Esc(uid));
    }

    /// <summary>
    /// 邮件列表：JSON 数组，不含 alreadyJson 里已领取的邮件 id
    /// </summary>
    public static string mailList(string gameUid, string uid, string alreadyJson)
    {
        return Get("mailList?gameUid=" + Esc(gameUid) + "&uid=" + Esc(uid) + "&already=" + Esc(alreadyJson));
    }

    /// <summary>
    /// 营销开关：{"code":0,"object":"0,1,1,..."}，下标即 MarketingController.ONOFF
    /// </summary>
    public static string onOff(string gameUid)
    {
        return Get("onOff?gameUid=" + Esc(gameUid));
    }

    /// <summary>
    /// 我的排名：{"code":0,"object":{"rank":3,"name":"..","score":100}}，rank 0 为未上榜。board: "zbs" 或 "newzbs"
    /// </summary>
    public static string myTop(string board, string uid)
    {
        return Get("rank/my?board=" + Esc(board) + "&uid=" + Esc(uid));
    }

    /// <summary>
    /// 世界排行：{"code":0,"object":[{"rank":1,"name":"..","score":100},...]}
    /// </summary>
    public static string worldTop(string board)
    {
        return Get("rank/world?board=" + Esc(board));
    }

    /// <summary>
    /// Q币专区文字：{"code":0,"object":"..."}
    /// </summary>
    public static string getQB(string gameUid)
    {
        return Get("qb?gameUid=" + Esc(gameUid));
    }

    public static string ping()
    {
        return Get("ping");
    }
}
