using System.Collections.Generic;

/// <summary>
/// The game's tables, loaded by GameDataController.InitData from Resources/Data/*.json.
/// </summary>
public class GameData
{
    public static List<DataPlayerBase> DATA_PlayerBase;
    public static List<DataPetBase> DATA_PetBase;
    public static List<DataPetSkillType> Data_PetSkillType;
    public static DataGamebase DATA_Gamebase;
    /// <summary>DATA_Zhang[chapter][level].</summary>
    public static List<List<LevelStruct>> DATA_Zhang;
    public static List<DataTiaoZhan> DATA_TiaoZhan;
    public static List<DataDayMission> DATA_DayMission;
    public static List<DataChengjiu> DATA_Chengjiu;
    public static List<DataGGTuijian> Data_GuoguanTuijian;

    /// <summary>The day's missions: the same list as DATA_DayMission.</summary>
    public static List<DataDayMission> ToDayMissions
    {
        get { return DATA_DayMission; }
    }

    /// <summary>The coin arena's opponent: bear id and level.</summary>
    public static int LTS_AI_ID;
    public static int LTS_AI_Lv;
}

/// <summary>A bear. initLv: -2 not released, -1 locked, 0 owned.</summary>
public class DataPlayerBase
{
    public string infor;
    public string character;
    public int initLv;
    /// <summary>0 gold, 1 diamond, 2 sold through the shop panel.</summary>
    public int priceType;
    public string priceValue;
    /// <summary>One row per level; the last row is the cap, so the max shown is Count - 2.</summary>
    public List<DataPlayer> dataPlayerLv;
}

public class DataPlayer
{
    public int lv;
    public int hp;
    public int att;
    public int upgradPriceType;
    public int upgradPriceValue;
}

/// <summary>A pet. initLv: -2 not released, -1 locked, 0 owned.</summary>
public class DataPetBase
{
    public string infor;
    public string character;
    public int initLv;
    /// <summary>0 gold, else diamond.</summary>
    public int priceType;
    public int priceValue;
    /// <summary>One row per level; the last row is the cap, so the max shown is Count - 2.</summary>
    public List<DataPet> dataPetLv;
}

public class DataPet
{
    public int lv;
    /// <summary>The active skill, an index into Data_PetSkillType.</summary>
    public int skillType;
    public float buffTime;
    /// <summary>Two passive skills, indexes into Data_PetSkillType.</summary>
    public string[] passiveSkillType;
    public float[] skillValues;
    public string[] upgradPriceType;
    public string[] upgradPriceValue;
}

public class DataPetSkillType
{
    /// <summary>"X" is replaced by the buff time.</summary>
    public string info;
}

public class DataGamebase
{
    public int hpBase;
    public int gold;
    public int diamond;
    public int power;
    public int powerMax;
    /// <summary>Seconds of real time per power point.</summary>
    public int powerTime;
    public int[] propNum;
}

/// <summary>A level. The tz* arrays are parallel, one entry per challenge.</summary>
public class LevelStruct
{
    public int needPower;
    public string[] awardType;
    public string[] awardNum;
    /// <summary>Seconds; 0 for an untimed level.</summary>
    public int passLevelTime;
    public string[] tzTargetNum;
    public string[] tzTargetID;
    public string[] tzAwardType;
    public string[] tzAwardNum;
    /// <summary>tuijian[0]: the recommended bear id, or -1.</summary>
    public int[] tuijian;
}

public class DataTiaoZhan
{
    /// <summary>"X" is replaced by the target number.</summary>
    public string infor;
}

public class DataDayMission
{
    public int type;
    public string infor;
    public int target;
    public string[] rwardType;
    public string[] rwardNum;
}

public class DataChengjiu
{
    public int type;
    public string infor;
    public int target;
    public string[] rwardType;
    public string[] rwardNum;
}

/// <summary>A level after whose win a bear is recommended.</summary>
public class DataGGTuijian
{
    public int zhang;
    public int guan;
}
