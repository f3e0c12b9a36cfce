/*
 * Keeps the player's progress between runs by copying GameBean's lasting fields into a SaveBean
 * and storing it as one JSON string in PlayerPrefs. InitLocalBean must run before
 * setDataInGame_serviceDownLoadFinish: the first only parses and holds the save, and the second
 * writes it over GameBean and then sets up the power timer. isLoadFinish lets other code poll
 * which of these steps has been reached. SaveLocalBean can run at any time after that and takes a
 * new snapshot of GameBean on each call.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The local save: GameBean as JSON (LitJson) in PlayerPrefs under "GameBean". InitLocalBean reads
/// it (load state 1), setDataInGame_serviceDownLoadFinish applies it over the fresh bean (state 2).
/// </summary>
public class LocalDataController
{
    const string SaveKey = "GameBean";
    /// <summary>
    /// InitLocalBean moves it to 1 and setDataInGame_serviceDownLoadFinish moves it to 2; nothing
    /// in this class moves it back.
    /// </summary>
    int isLoadFinish = 0;
    SaveBean loaded;

    public void InitLocalBean()
    {
        // Cleared first so that, when there is no save key, a later apply leaves the fresh bean
        // untouched instead of reusing an earlier parse.
        loaded = null;
        if (PlayerPrefs.HasKey(SaveKey))
        {
            loaded = JsonMapper.ToObject<SaveBean>(PlayerPrefs.GetString(SaveKey));
        }
        isLoadFinish = 1;
    }

    /// <summary>0 loading, 1 loaded and waiting, 2 applied.</summary>
    public int getIsLoadFinish()
    {
        return isLoadFinish;
    }

    public void setDataInGame_serviceDownLoadFinish()
    {
        if (loaded != null)
        {
            loaded.ApplyTo();
            // Dropped after use so a second call doesn't write the old save over values changed
            // since.
            loaded = null;
        }
        // Runs after ApplyTo so it sees the restored power fields; it also runs on a first start
        // with no save.
        GameBean.setUsePowerTimer();
        isLoadFinish = 2;
    }

    public void SaveLocalBean()
    {
        // FromGameBean shares GameBean's arrays and lists rather than copying them, which does no
        // harm here because ToJson serializes them at once.
        PlayerPrefs.SetString(SaveKey, JsonMapper.ToJson(SaveBean.FromGameBean()));
        PlayerPrefs.Save();
    }
}

/// <summary>What the save holds: the GameBean fields that last between runs.</summary>
public class SaveBean
{
    /// <summary>
    /// Each field here must appear in both FromGameBean and ApplyTo; a field left out of one is
    /// either never saved or never restored. A field missing from an older save keeps its default
    /// (0, false or null) after LitJson parses it, and ApplyTo copies that default over GameBean.
    /// </summary>
    public int player_selectPlayerID;
    public int player_selectPetID;
    public int[] player_Lv;
    public int[] player_petLv;
    public int player_gold;
    public int player_diamond;
    public int player_power;
    public int player_powerMax;
    public int[] player_propNum;
    public bool isPowerDate;
    public long powerTime;
    public int zhangIndex;
    public int guanIndex;
    public List<BeanZhang> beanZhang;
    public List<BeanDayMission> beanDayMission;
    public List<BeanChengjiu> beanChengjiu;
    public int player_isBuyBear3;
    public int payYuekalibao;
    public int baoyueLingqu;
    public int payXinshoulibao;
    public List<int> alreadyRead;
    public int talkingDataYinDaoStep;

    public static SaveBean FromGameBean()
    {
        SaveBean s = new SaveBean();
        s.player_selectPlayerID = GameBean.player_selectPlayerID;
        s.player_selectPetID = GameBean.player_selectPetID;
        s.player_Lv = GameBean.player_Lv;
        s.player_petLv = GameBean.player_petLv;
        s.player_gold = GameBean.player_gold;
        s.player_diamond = GameBean.player_diamond;
        s.player_power = GameBean.player_power;
        s.player_powerMax = GameBean.player_powerMax;
        s.player_propNum = GameBean.player_propNum;
        s.isPowerDate = GameBean.isPowerDate;
        s.powerTime = GameBean.powerTime;
        s.zhangIndex = GameBean.zhangIndex;
        s.guanIndex = GameBean.guanIndex;
        s.beanZhang = GameBean.beanZhang;
        s.beanDayMission = GameBean.beanDayMission;
        s.beanChengjiu = GameBean.beanChengjiu;
        s.player_isBuyBear3 = GameBean.player_isBuyBear3;
        s.payYuekalibao = GameBean.payYuekalibao;
        s.baoyueLingqu = GameBean.baoyueLingqu;
        s.payXinshoulibao = GameBean.payXinshoulibao;
        s.alreadyRead = GameBean.alreadyRead;
        s.talkingDataYinDaoStep = GameBean.talkingDataYinDaoStep;
        return s;
    }

    /// <summary>Puts the saved values in place of the fresh bean's.</summary>
    public void ApplyTo()
    {
        GameBean.player_selectPlayerID = player_selectPlayerID;
        GameBean.player_selectPetID = player_selectPetID;
        // The arrays and lists are handed over as they are, so GameBean ends up holding the
        // objects LitJson built from the save.
        GameBean.player_Lv = player_Lv;
        GameBean.player_petLv = player_petLv;
        GameBean.player_gold = player_gold;
        GameBean.player_diamond = player_diamond;
        GameBean.player_power = player_power;
        GameBean.player_powerMax = player_powerMax;
        GameBean.player_propNum = player_propNum;
        GameBean.isPowerDate = isPowerDate;
        GameBean.powerTime = powerTime;
        GameBean.zhangIndex = zhangIndex;
        GameBean.guanIndex = guanIndex;
        GameBean.beanZhang = beanZhang;
        GameBean.beanDayMission = beanDayMission;
        GameBean.beanChengjiu = beanChengjiu;
        GameBean.player_isBuyBear3 = player_isBuyBear3;
        GameBean.payYuekalibao = payYuekalibao;
        GameBean.baoyueLingqu = baoyueLingqu;
        GameBean.payXinshoulibao = payXinshoulibao;
        GameBean.alreadyRead = alreadyRead;
        GameBean.talkingDataYinDaoStep = talkingDataYinDaoStep;
    }
}
