/*
 * Loads the game's JSON tables from Resources into GameData's statics and builds a fresh player
 * state in GameBean from them. It then changes that state: rewards add to gold, diamond, power or
 * props and are saved through localDataController, and day missions and achievements move toward
 * their targets. InitData must run before InitBean, which reads the loaded tables for counts and
 * starting values. rewardText names a reward both for the mail panel and for the prompt that
 * showReward builds.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads the tables into GameData, resets GameBean from them, grants rewards and advances
/// mission and achievement progress.
/// </summary>
public class GameDataController : MonoBehaviour
{
    public static GameDataController s_gameDataController;
    /// <summary>
    /// The save helper; showReward saves through it after every grant.
    /// </summary>
    public LocalDataController localDataController = new LocalDataController();

    /// <summary>Reward type names: 0 gold, 1 diamond, 2 power, 3..5 props 0..2.</summary>
    static readonly string[] rewardNames = { "金币", "钻石", "体力", "道具一", "道具二", "道具三" };

    /// <summary>One reward as text, e.g. "金币x500".</summary>
    public static string rewardText(int type, int num)
    {
        return rewardNames[type] + "x" + num;
    }

    void Awake()
    {
        s_gameDataController = this;
    }

    public void InitData()
    {
        GameData.DATA_PlayerBase = Load<List<DataPlayerBase>>("PlayerBase");
        GameData.DATA_PetBase = Load<List<DataPetBase>>("PetBase");
        GameData.Data_PetSkillType = Load<List<DataPetSkillType>>("PetSkillType");
        GameData.DATA_Gamebase = Load<DataGamebase>("Gamebase");
        GameData.DATA_Zhang = Load<List<List<LevelStruct>>>("Zhang");
        GameData.DATA_TiaoZhan = Load<List<DataTiaoZhan>>("TiaoZhan");
        GameData.DATA_DayMission = Load<List<DataDayMission>>("DayMission");
        GameData.DATA_Chengjiu = Load<List<DataChengjiu>>("Chengjiu");
        GameData.Data_GuoguanTuijian = Load<List<DataGGTuijian>>("GuoguanTuijian");
    }

    static T Load<T>(string name)
    {
        TextAsset text = Resources.Load<TextAsset>("Data/" + name);
        // The asset is read from Resources/Data/<name>, and LitJson maps its text onto T's public
        // fields.
        return JsonMapper.ToObject<T>(text.text);
    }

    /// <summary>A fresh player: everything from the tables' initial values.</summary>
    public void InitBean()
    {
        GameBean.s_gameBean = new GameBean();
        int bears = GameData.DATA_PlayerBase.Count;
        GameBean.player_Lv = new int[bears];
        for (int i = 0; i < bears; i++)
        {
            GameBean.player_Lv[i] = GameData.DATA_PlayerBase[i].initLv;
        }
        int pets = GameData.DATA_PetBase.Count;
        GameBean.player_petLv = new int[pets];
        for (int i = 0; i < pets; i++)
        {
            GameBean.player_petLv[i] = GameData.DATA_PetBase[i].initLv;
        }
        GameBean.player_selectPlayerID = 0;
        GameBean.player_selectPetID = 0;

        DataGamebase gb = GameData.DATA_Gamebase;
        GameBean.player_gold = gb.gold;
        GameBean.player_diamond = gb.diamond;
        GameBean.player_power = gb.power;
        GameBean.player_powerMax = gb.powerMax;
        // Cloned so that granting props changes the player's array and not the table's propNum.
        GameBean.player_propNum = (int[])gb.propNum.Clone();
        // The refill clock starts stopped; GameBean.setUsePowerTimer starts it when power drops
        // below max.
        GameBean.isPowerDate = false;
        GameBean.powerTime = 0;

        GameBean.zhangIndex = 0;
        GameBean.guanIndex = 0;
        GameBean.beanZhang = new List<BeanZhang>();
        for (int z = 0; z < GameData.DATA_Zhang.Count; z++)
        {
            BeanZhang zhang = new BeanZhang();
            for (int g = 0; g < GameData.DATA_Zhang[z].Count; g++)
            {
                BeanGuan guan = new BeanGuan();
                // Only the first level of chapter 0 starts open, and every other level starts
                // locked (-1).
                guan.state = (z == 0 && g == 0) ? 0 : -1;
                // One progress slot per challenge, sized from tzTargetID, all starting at 0 (not
                // done).
                guan.tiaozhanProgress = new int[GameData.DATA_Zhang[z][g].tzTargetID.Length];
                zhang.guan.Add(guan);
            }
            GameBean.beanZhang.Add(zhang);
        }
        GameBean.beanDayMission = new List<BeanDayMission>();
        for (int i = 0; i < GameData.DATA_DayMission.Count; i++)
        {
            // New rows have state 0 and progress 0, so every mission and achievement starts open.
            GameBean.beanDayMission.Add(new BeanDayMission());
        }
        GameBean.beanChengjiu = new List<BeanChengjiu>();
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            GameBean.beanChengjiu.Add(new BeanChengjiu());
        }

        GameBean.player_isBuyBear3 = 0;
        GameBean.payYuekalibao = 0;
        GameBean.baoyueLingqu = 0;
        GameBean.payXinshoulibao = 0;
        GameBean.isEnterBossLv2 = 0;
        GameBean.tuijiePlayerId = 0;
        GameBean.willunlockPlayerId = 0;
        GameBean.talkingDataYinDaoStep = 0;
        GameBean.oneGame = 0;
        GameBean.player_emailList = new List<Email>();
        GameBean.alreadyRead = new List<int>();
        GameBean.alreadyRewardEmailList = new List<int>();
    }

    /// <summary>Grants "type,num;type,num" (gift codes, mail attachments).</summary>
    public void showReward(string rewards)
    {
        List<int> ids = new List<int>();
        List<int> nums = new List<int>();
        // Empty pairs are skipped, so a trailing ';' is allowed. For example, "0,500;1,50" grants
        // 500 gold and 50 diamonds.
        foreach (string pair in rewards.Split(';'))
        {
            if (pair.Trim().Length == 0)
            {
                continue;
            }
            string[] parts = pair.Split(',');
            ids.Add(int.Parse(parts[0].Trim()));
            nums.Add(int.Parse(parts[1].Trim()));
        }
        showReward(ids.ToArray(), nums.ToArray(), true);
    }

    /// <summary>Grants nums[i] of type ids[i], shows what was got when show is set, and saves.</summary>
    public void showReward(int[] ids, int[] nums, bool show)
    {
        string text = string.Empty;
        for (int i = 0; i < ids.Length; i++)
        {
            switch (ids[i])
            {
                case 0:
                    GameBean.player_gold += nums[i];
                    break;
                case 1:
                    GameBean.player_diamond += nums[i];
                    break;
                case 2:
                    // Power is added as given, with no clamp to player_powerMax.
                    GameBean.player_power += nums[i];
                    break;
                case 3:
                case 4:
                case 5:
                    GameBean.player_propNum[ids[i] - 3] += nums[i];
                    break;
                default:
                    // Unknown types grant nothing and are left out of the prompt text.
                    continue;
            }
            // The first reward gets the "获得" prefix and later ones a full-width comma, so types 0
            // and 1 with 500 and 50 give "获得金币x500，钻石x50".
            text += (text.Length > 0 ? "，" : "获得") + rewardText(ids[i], nums[i]);
        }
        if (show && text.Length > 0)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText(text);
        }
        // Saves even when nothing was granted or shown.
        localDataController.SaveLocalBean();
    }

    /// <summary>Advances the open day's missions of this type.</summary>
    public void AddDayMission(int type, int n)
    {
        for (int i = 0; i < GameData.DATA_DayMission.Count; i++)
        {
            BeanDayMission b = GameBean.beanDayMission[i];
            // b is the stored row object, so the ref arguments update GameBean directly.
            addProgress(GameData.DATA_DayMission[i].type == type, n, GameData.DATA_DayMission[i].target, ref b.progress, ref b.state);
        }
    }

    /// <summary>Advances the open achievements of this type.</summary>
    public void AddChengjiu(int type, int n)
    {
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            BeanChengjiu b = GameBean.beanChengjiu[i];
            addProgress(GameData.DATA_Chengjiu[i].type == type, n, GameData.DATA_Chengjiu[i].target, ref b.progress, ref b.state);
        }
    }

    /// <summary>An open row (state 0) of the type moves on; reaching the target makes it claimable.</summary>
    static void addProgress(bool ofType, int n, int target, ref int progress, ref int state)
    {
        // Rows of another type are left alone, as are rows already claimable (1) or done (2).
        if (!ofType || state != 0)
        {
            return;
        }
        // Progress is capped at the target: with target 5, progress 4 and n 3, progress becomes 5
        // and the state becomes 1.
        progress = System.Math.Min(progress + n, target);
        if (progress == target)
        {
            state = 1;
        }
    }
}
