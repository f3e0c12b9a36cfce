/*
 * Builds a string-keyed dictionary for each analytics event and sends it with
 * TalkingDataGA.OnEvent. onStep reports the shared GameBean.talkingDataYinDaoStep counter and then
 * increments it, so each call reports the step after the previous one.
 */
using System.Collections.Generic;
using TalkingData;

/// <summary>
/// 统计事件上报。
/// </summary>
public static class TalkingDataControl
{
    /// <summary>
    /// 人物状态：type 4 解锁熊，5 升级熊，6 解锁宠物，7 升级宠物。
    /// </summary>
    public static void onEvent_RenWuZhuangTai(int type, string name, int lv)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", type);
        data.Add("name", name);
        data.Add("lv", lv);
        TalkingDataGA.OnEvent("RenWuZhuangTai", data);
    }

    /// <summary>
    /// 上报当前的新手引导步骤，然后进到下一步。
    /// </summary>
    public static void onStep()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("step", GameBean.talkingDataYinDaoStep);
        TalkingDataGA.OnEvent("YinDao", data);
        GameBean.talkingDataYinDaoStep++;
    }
}
