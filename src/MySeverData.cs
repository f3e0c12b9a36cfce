/*
 * Each public call gets one reply from FHttp, parses it in Request, and hands the result to
 * UIActivity's ranking texts or to the toast. The two boards differ only in the name passed to
 * FHttp. Any failure along the way is thrown into the caller's catch and ends in Failed, which
 * logs it and shows the network-error toast; this covers a non-zero code, a missing key, a wrong
 * type or a number that won't parse. The single instance is created on first use and then kept.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Championship rankings and the Q-coin corner, fetched from the game server. "zbs" is the
/// championship board, "newzbs" the new season's; the results go to UIActivity's ranking panel.
/// </summary>
public class MySeverData {

    public static bool isPlay_NewZBS = false;
    private static MySeverData s_instance;

    public static MySeverData Instance()
    {
        if (s_instance == null)
        {
            s_instance = new MySeverData();
        }
        return s_instance;
    }

    public void http_getMyTop()
    {
        getMyTop("zbs");
    }

    public void http_getWorldTop()
    {
        getWorldTop("zbs");
    }

    public void http_getMyTop_NewZBS()
    {
        getMyTop("newzbs");
    }

    public void http_getWorldTop_NewZBS()
    {
        getWorldTop("newzbs");
    }

    public void http_getQB()
    {
        try
        {
            IDictionary data = Request(FHttp.getQB(GameSystemController.Instance.gameUid));
            // The "object" field is shown through its ToString, as it arrives.
            ShowPrompt(data["object"].ToString());
        }
        catch (Exception e)
        {
            Failed(e);
        }
    }

    private void getMyTop(string board)
    {
        try
        {
            IDictionary data = Request(FHttp.myTop(board, SDKControl.uid));
            IDictionary me = (IDictionary)data["object"];
            // A rank above 0 shows the rank and me["score"]; for example, rank "3" shows place 3.
            // A rank of 0 or below shows the unranked text.
            int rank = int.Parse(me["rank"].ToString());
            if (rank > 0)
            {
                UIActivity.Instance.showMyTop("我的排名：第" + rank + "名  积分：" + me["score"]);
            }
            else
            {
                UIActivity.Instance.showMyTop("我的排名：未上榜");
            }
        }
        catch (Exception e)
        {
            Failed(e);
        }
    }

    private void getWorldTop(string board)
    {
        try
        {
            IDictionary data = Request(FHttp.worldTop(board));
            IList list = (IList)data["object"];
            string text = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                IDictionary each = (IDictionary)list[i];
                // Each entry becomes "rank. name  score" on its own line, so two entries give "1.
                // A  900\n2. B  850" once the trailing newline is trimmed. An empty list shows the
                // no-ranking text instead.
                text += each["rank"] + ". " + each["name"] + "  " + each["score"] + "\n";
            }
            UIActivity.Instance.showWorldTop(list.Count > 0 ? text.TrimEnd('\n') : "暂无排名");
        }
        catch (Exception e)
        {
            Failed(e);
        }
    }

    /// <summary>
    /// The answer as a dictionary; a code other than 0 counts as a failure.
    /// </summary>
    private IDictionary Request(string str)
    {
        Debug.Log(str);
        IDictionary data = (IDictionary)MiniJSON.Json.Deserialize(str);
        // A reply without "code" yields null from the dictionary indexer, so ToString throws here,
        // and the caller's catch handles it the same way as a non-zero code.
        if (data["code"].ToString() != "0")
        {
            throw new Exception("code " + data["code"]);
        }
        return data;
    }

    private void Failed(Exception e)
    {
        Debug.Log("{\"error\":\"connectToServer\",\"error_description\":\"" + e.Message + "\"}");
        ShowPrompt("联网失败，请检查网络！");
    }

    private void ShowPrompt(string text)
    {
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText(text);
    }
}
