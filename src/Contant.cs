using System;

/// <summary>
/// Server address. serverUrl comes from the environment variable GAME_SERVER_URL, with a loopback
/// default; FHttp sends every request to the URL last given to setURL (serverUrl until then).
/// </summary>
public static class Contant {

    public static string serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") is string env && env.Length > 0 ? env : "http://127.0.0.1:8765/";

    private static string s_url;

    public static void setURL(string url)
    {
        s_url = url;
    }

    /// <summary>
    /// The URL FHttp uses now.
    /// </summary>
    internal static string url
    {
        get { return s_url ?? serverUrl; }
    }
}
