using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's state as statics. GameDataController.InitBean resets it from the tables and
/// LocalDataController saves it to PlayerPrefs and reads it back.
/// Levels: -2 not released, -1 locked (buyable), else the index into the level list.
/// </summary>
public class GameBean
{
    public static GameBean s_gameBean;

    public static int player_selectPlayerID;
    public static int player_selectPetID;
    public static int[] player_Lv;
    public static int[] player_petLv;
    public static int player_gold;
    public static int player_diamond;
    public static int player_power;
    public static int player_powerMax;
    public static int[] player_propNum;

    public static int zhangIndex;
    public static int guanIndex;
    public static List<BeanZhang> beanZhang;
    public static List<BeanDayMission> beanDayMission;
    public static List<BeanChengjiu> beanChengjiu;

    public static int player_isBuyBear3;
    public static int payYuekalibao;
    public static int baoyueLingqu;
    public static int payXinshoulibao;
    public static int isEnterBossLv2;
    public static int tuijiePlayerId;
    public static int willunlockPlayerId;
    public static int talkingDataYinDaoStep;
    public static int oneGame;

    public static List<Email> player_emailList = new List<Email>();
    public static List<int> alreadyRead = new List<int>();
    public static List<int> alreadyRewardEmailList = new List<int>();

    /// <summary>True while power is below max and a point is on its way.</summary>
    public static bool isPowerDate;
    /// <summary>Real time (DateTime ticks) the last point was counted from.</summary>
    public static long powerTime;

    public string alreadyRewardEmailListToJson()
    {
        return JsonMapper.ToJson(alreadyRewardEmailList);
    }

    /// <summary>Starts the refill clock when power falls below max; stops it at max.</summary>
    public static void setUsePowerTimer()
    {
        if (player_power >= player_powerMax)
        {
            isPowerDate = false;
            return;
        }
        if (!isPowerDate)
        {
            isPowerDate = true;
            powerTime = DateTime.Now.Ticks;
        }
    }

    /// <summary>Adds a point for each whole interval of real time passed; stops at max.</summary>
    public static void updataPowerTimer()
    {
        if (!isPowerDate)
        {
            return;
        }
        if (player_power >= player_powerMax)
        {
            isPowerDate = false;
            return;
        }
        long interval = TimeSpan.TicksPerSecond * GameData.DATA_Gamebase.powerTime;
        long points = (DateTime.Now.Ticks - powerTime) / interval;
        if (points > 0)
        {
            player_power = (int)Math.Min(player_powerMax, player_power + points);
            powerTime += points * interval;
            if (player_power >= player_powerMax)
            {
                isPowerDate = false;
            }
        }
    }

    /// <summary>"mm:ss" until the next point.</summary>
    public static string getPowerTime()
    {
        long passed = Math.Max(0, (DateTime.Now.Ticks - powerTime) / TimeSpan.TicksPerSecond);
        int left = (int)Math.Max(0, GameData.DATA_Gamebase.powerTime - passed);
        return MyTools.ConvertSecondToTime(left);
    }
}

public class BeanZhang
{
    public List<BeanGuan> guan = new List<BeanGuan>();
}

public class BeanGuan
{
    /// <summary>-1 locked, 0 open, 1 passed.</summary>
    public int state;
    /// <summary>One entry per challenge of the level: 0 not done, 1 done.</summary>
    public int[] tiaozhanProgress;
}

public class BeanDayMission
{
    /// <summary>0 open, 1 claimable, 2 done.</summary>
    public int state;
    public int progress;
}

public class BeanChengjiu
{
    /// <summary>0 open, 1 claimable, 2 done.</summary>
    public int state;
    public int progress;
}
