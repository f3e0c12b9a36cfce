using System;

/// <summary>
/// Server address. serverUrl comes from the environment variable GAME_SERVER_URL, with a loopback
/// default; FHttp sends every request to the URL last given to setURL (serverUrl until then).
/// </summary>
public static class Contant {

    private static string s_serverUrl = WithSlash(Environment.GetEnvironmentVariable("GAME_SERVER_URL"), "http://127.0.0.1:8765/");
    private static string s_url = s_serverUrl;

    /// <summary>
    /// Setting it also points FHttp at the new address.
    /// </summary>
    public static string serverUrl
    {
        get { return s_serverUrl; }
        set { s_serverUrl = WithSlash(value, s_serverUrl); s_url = s_serverUrl; }
    }

    /// <summary>
    /// The URL FHttp uses now.
    /// </summary>
    public static string url
    {
        get { return s_url; }
    }

    public static void setURL(string url)
    {
        s_url = WithSlash(url, s_url);
    }

    private static string WithSlash(string url, string fallback)
    {
        if (string.IsNullOrEmpty(url))
        {
            return fallback;
        }
        return url.EndsWith("/") ? url : url + "/";
    }
}
