using System.Collections;
using System.Threading.Tasks;

/// <summary>
/// Server ping for the coin arena. PingServers sends the ping on a background task and the
/// coroutine runs until it is answered or times out; isPing reports the last ping's answer.
/// </summary>
public static class HttpTools {

    private static Task<bool> pingTask;

    public static IEnumerator PingServers()
    {
        Task<bool> task = Task.Run(() => Ping());
        pingTask = task;
        while (!task.IsCompleted)
        {
            yield return null;
        }
    }

    /// <summary>
    /// True when the last ping answered. A ping still on its way is waited for (FHttp's timeout
    /// bounds the wait), so the answer doesn't depend on how fast frames run.
    /// </summary>
    public static bool isPing()
    {
        Task<bool> task = pingTask;
        return task != null && task.Result;
    }

    private static bool Ping()
    {
        try
        {
            FHttp.ping();
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
