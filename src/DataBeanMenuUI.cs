/*
 * Drives the lobby panel where the player views, unlocks and levels up bears and pets. init,
 * called with the LobbyUIController, fills the currency bar and the bear panel, and a short
 * coroutine then raises the selected slot and shows its name. Update keeps the currency texts in
 * step with GameBean every frame. setPlayerInfor and setPetInfor read the selected index and its
 * level from GameBean and the per-level rows from GameData, then pick the locked, top-level or
 * normal layout. The upgrade and unlock methods charge gold or diamonds, change GameBean levels,
 * rebuild the panel and usually save, with lc.labelIndex 0 choosing bears and any other value
 * pets.
 */
using System.Collections.Generic;
using System;
using LitJson;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
using System.Collections;

public class DataBeanMenuUI : MonoBehaviour
{

    /// <summary>
    /// Lobby controller handed to init. It supplies labelIndex, the name lists and the label
    /// transforms, so it is null until init runs and the methods that read it must not be called
    /// before then.
    /// </summary>
    private LobbyUIController lc;
    /// <summary>
    /// Assigned in the constructor, so it refers to the most recently created instance. Other
    /// controllers and several methods here reach the panel through it.
    /// </summary>
    public static DataBeanMenuUI Instance;
    /// <summary>
    /// Backgrounds that setLockInfor puts behind unlockPrice: bearSprite for bears 1 to 4 and
    /// petSprite for any pet.
    /// </summary>
    public Sprite bearSprite;
    public Sprite petSprite;
    public Text p_power_menu;
    public Text p_gold_menu;
    public Text p_diamond_menu;
    public Text renwuDescr;
    /// <summary>
    /// Max-level badge. It is shown once the selected bear or pet reaches stored level Count - 2 of
    /// its level list, and hidden again at the start of each rebuild.
    /// </summary>
    public Image m_lvMax;
    public Slider player_lvSlider;
    public Image player_lvImage;
    public Text player_lv;
    public Text player_lv_after;
    public Text player_hp;
    public Text player_hp_after;
    public Text player_att;
    public Text player_att_after;
    /// <summary>
    /// Next-level indicators for the bear view. setPlayerInfor hides them each time it runs.
    /// </summary>
    public Image[] player_array;
    public Slider pet_lvSlider;
    public Image pet_lvImage;
    public Text pet_lv;
    public Text pet_lv_after;
    /// <summary>
    /// Two passive-skill rows per pet: description, value at the current level and value for the
    /// next level. Both values are printed with a percent sign.
    /// </summary>
    public Text[] pet_passivitySkillInfo;
    public Text[] pet_passivitySkillCurValue;
    public Text[] pet_passivitySkillNextValue;
    /// <summary>
    /// Index 0 holds the active-skill description, index 1 the buff time at the current level and
    /// index 2 the buff time shown for the next level.
    /// </summary>
    public Text[] pet_skill;
    public Image[] pet_array;
    public Text upgroud_gold;
    public Image upgroud_Type;
    public GameObject upgroundEffect;
    /// <summary>
    /// Per-bear slot images indexed by bear id. Each of these arrays needs at least
    /// GameData.DATA_PlayerBase.Count entries because SetPlayerLayer loops over that count.
    /// </summary>
    public Image[] m_PlayerLayers;
    public Image[] m_PlayerMask1;
    public Image[] m_PlayerMask2;
    public Image[] m_PlayerClock;
    /// <summary>
    /// Per-pet slot images indexed by pet id. Each needs at least GameData.DATA_PetBase.Count
    /// entries.
    /// </summary>
    public Image[] m_PetLayers;
    public Image[] m_PetMask1;
    public Image[] m_PetMask2;
    public Image[] m_PetClock;
    public Text[] m_playerName;
    public Text[] m_petName;
    /// <summary>
    /// Applied by SetPlayerLayer as they stand: locked entries get the unlock* colour and unlocked
    /// entries the lock* colour. The selected unlocked entry is then overridden with white.
    /// </summary>
    public Color lockPlayerNameColor;
    public Color lockPetNameColor;
    public Color unlockPlayerNameColor;
    public Color unlockPetNameColor;
    public Text infor;
    public Text infor2;
    /// <summary>
    /// Index 0 holds the bear description and index 1 the pet description, with "||" turned into
    /// line breaks.
    /// </summary>
    public Text[] unlockInfo;
    public Text unlockPrice;
    public Image unlockType;
    public Image vipBtn;
    public Image buyBtn_mm;
    /// <summary>
    /// setPlayerInfor and setPetInfor show exactly one of the two planes: lockPlane while the
    /// selected level is negative, otherwise unlockPlane. Child 0 of unlockPlane is the bear view
    /// and child 1 the pet view.
    /// </summary>
    public GameObject unlockPlane;
    public GameObject lockPlane;
    public Color lockGreyColor;
    public SkeletonAnimation UnlockSkeletonAnimation;
    /// <summary>
    /// Real-money price labels for bears 1 to 4, filled from SDKControl.curprice by setLockInfor.
    /// It shows at most one of the first two and at most one of the last two.
    /// </summary>
    public Text unlockNeedRmb;
    public Text unlockNeedRmb_mm;
    public Text unlockNeedRmb_mohu;
    public Text unlockNeedRmb_qingxi;
    public GameObject b_unlock;
    public GameObject mm_viptips;
    public SkeletonAnimation skelUpGrade;
    /// <summary>
    /// Base row of the selected bear, cached by setPlayerInfor.
    /// </summary>
    private DataPlayerBase dataPlayerBase;
    /// <summary>
    /// Bar fills written by setHpAndAttack. The Back images show the value at the bear's top level
    /// and the front images the current level.
    /// </summary>
    public Image hp;
    public Image hpBack;
    public Image attack;
    public Image attackBack;
    /// <summary>
    /// Played once by PlaySkelAnim after a bear upgrade. init hides them.
    /// </summary>
    public SkeletonAnimation hpSkel;
    public SkeletonAnimation atkSkel;

    /// <summary>
    /// Runs when Unity creates the component, so Instance is registered before init is called.
    /// </summary>
    public DataBeanMenuUI()
    {
        Instance = this;
    }
    /// <summary>
    /// Entry point from LobbyUIController. lc must be set first, because setPlayerInfor reads
    /// lc.labelIndex through setLockInfor for a locked bear and the initName coroutine uses lc's
    /// name lists.
    /// </summary>
    public void init(LobbyUIController lobby)
    {

        lc = lobby;
        UnlockSkeletonAnimation.gameObject.SetActive(false);
        setRes();
        setPlayerInfor();
        hpSkel.gameObject.SetActive(false);
        atkSkel.gameObject.SetActive(false);
        // A flag value of 1 on LoadingUiController keeps the upgrade hint animation looping until
        // CloseSkelUpgrade clears the flag.
        if (LoadingUiController.Instance.isFaildUpgrade == 1)
        {
            skelUpGrade.gameObject.SetActive(true);
            skelUpGrade.loop = true;
            skelUpGrade.Reset();
        }
        else
        {
            skelUpGrade.gameObject.SetActive(false);
        }
        StartCoroutine(initName());
        
    }

    /// <summary>
    /// Coroutine started by init. After the 0.3 s wait it restyles the slots, then leaves active
    /// only the child of lc.playerNameList and lc.petNameList at the selected index. Each list
    /// therefore needs at least as many children as m_playerName or m_petName has entries.
    /// </summary>
    IEnumerator initName()
    {
        yield return new WaitForSeconds(0.3f);
        SetPlayerLayer();

        for (int i = 0; i < m_playerName.Length; i++)
        {

            if (i == GameBean.player_selectPlayerID)
            {
                lc.playerNameList.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                lc.playerNameList.GetChild(i).gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < m_petName.Length; i++)
        {

            if (i == GameBean.player_selectPetID)
            {
                lc.petNameList.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                lc.petNameList.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the failed-upgrade flag and hides the looping hint. When the flag is not 1 it does
    /// nothing, so upgroud can call it on every press.
    /// </summary>
    public void CloseSkelUpgrade()
    {
        if (LoadingUiController.Instance.isFaildUpgrade == 1)
        {
            LoadingUiController.Instance.isFaildUpgrade = 0;
            Instance.skelUpGrade.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restyles every bear and pet slot from GameBean. The selected slot tweens to local y 12 and
    /// the others to y -9 over 0.2 s through DOTween. Slots with level -1 or lower are greyed and
    /// show their clock icon, while unlocked slots are white. Called from setPlayerInfor,
    /// setPetInfor and initName, so it runs on each panel refresh.
    /// </summary>
    public void SetPlayerLayer()
    {

        for (int i = 0; i < GameData.DATA_PlayerBase.Count; i++)
        {
            if (i == GameBean.player_selectPlayerID)
            {
                m_PlayerLayers[i].transform.DOLocalMoveY(12f, 0.2f);
            }
            else
            {
                if (m_PlayerLayers[i].transform.localScale.y != -9f)
                {
                    m_PlayerLayers[i].transform.DOLocalMoveY(-9f, 0.2f);
                }
            }
            // A level of -1 or below marks a locked bear. The value -2 is the one unlockPlayer
            // refuses as not yet open.
            if (GameBean.player_Lv[i] <= -1)
            {

				m_PlayerLayers[i].color = Color.grey;
                m_PlayerMask1[i].color = Color.grey;
				m_PlayerMask2[i].color = Color.grey;
                m_playerName[i].color = unlockPlayerNameColor;
				m_PlayerClock[i].gameObject.SetActive(true);
			}
            else
            {
				m_PlayerLayers[i].color = Color.white;
                m_PlayerMask1[i].color = Color.white;
				m_PlayerMask2[i].color = Color.white;
                m_playerName[i].color = lockPlayerNameColor;
				m_PlayerClock[i].gameObject.SetActive(false);
			}
        }

        for (int i = 0; i < GameData.DATA_PetBase.Count; i++)
        {
            if (i == GameBean.player_selectPetID)
            {
                m_PetLayers[i].transform.DOLocalMoveY(12f, 0.2f);
            }
            else
            {
                if (m_PetLayers[i].transform.localScale.y != -9f)
                {
                    m_PetLayers[i].transform.DOLocalMoveY(-9f, 0.2f);
                }
            }
            if (GameBean.player_petLv[i] <= -1)
            {

                m_PetLayers[i].color = Color.grey;
                m_PetMask1[i].color = Color.grey;
                m_PetMask2[i].color = Color.grey;
                m_petName[i].color = unlockPetNameColor;
                m_PetClock[i].gameObject.SetActive(true);
            }
            else
            {
                m_PetLayers[i].color = Color.white;
                m_PetMask1[i].color = Color.white;
                m_PetMask2[i].color = Color.white;
                m_petName[i].color = lockPetNameColor;
                m_PetClock[i].gameObject.SetActive(false);
            }
        }

        // Runs after both loops, so white overrides the colour set above for the selected bear,
        // and only while it is unlocked.
        if (GameBean.player_Lv[GameBean.player_selectPlayerID] >= 0)
        {
            m_playerName[GameBean.player_selectPlayerID].color = Color.white;
        }

        if (GameBean.player_petLv[GameBean.player_selectPetID] >= 0)
        {
            m_petName[GameBean.player_selectPetID].color = Color.white;
        }

    }



    /// <summary>
    /// Per-frame refresh that writes a text only when its value differs. Power above its maximum is
    /// wrapped in one colour tag and power of exactly 0 in another; for example power 12 with max
    /// 10 shows a tinted 12 before "/10".
    /// </summary>
    public void Update()
    {
        if (p_power_menu.text != GameBean.player_power + "/" + GameBean.player_powerMax)
        {
            if (GameBean.player_power > GameBean.player_powerMax)
            {
                p_power_menu.text = "<color=#3fa2ffff>" + GameBean.player_power + "</color>/" + GameBean.player_powerMax;
            }
            else if (GameBean.player_power == 0)
            {
                p_power_menu.text = "<color=#ef5d5dff>" + GameBean.player_power + "</color>/" + GameBean.player_powerMax;
            }
            else
            {
                p_power_menu.text = GameBean.player_power + "/" + GameBean.player_powerMax;
            }
        }
        if (p_gold_menu.text != GameBean.player_gold + string.Empty)
        {
            p_gold_menu.text = GameBean.player_gold + string.Empty;
        }
        if (p_diamond_menu.text != GameBean.player_diamond + string.Empty)
        {
            p_diamond_menu.text = GameBean.player_diamond + string.Empty;
        }
    }

    /// <summary>
    /// Writes the three currency texts unconditionally. init calls it so the bar is filled before
    /// the first Update.
    /// </summary>
    public void setRes()
    {
        p_power_menu.text = GameBean.player_power + "/" + GameBean.player_powerMax;
        p_gold_menu.text = GameBean.player_gold + string.Empty;
        p_diamond_menu.text = GameBean.player_diamond + string.Empty;
    }


    /// <summary>
    /// Shows the upgrade cost. type is used directly as an index into the shared TypeSprites array;
    /// the upgrade methods treat type 0 as gold and any other value as diamonds.
    /// </summary>
    public void setUpgroud_gold(int num, int type)
    {
        upgroud_gold.text = num + string.Empty;
        upgroud_Type.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[type];
    }

    /// <summary>
    /// Rebuilds the bear panel for GameBean.player_selectPlayerID. Stored level L reads row L of
    /// dataPlayerLv and is shown as L + 1 of Count - 1, and row Count - 2 is the top level. With 11
    /// rows the top stored level is 9, shown as 10/10. A negative level switches to the lock panel
    /// and returns early, skipping setPlayerZhuazi.
    /// </summary>
    public void setPlayerInfor()
    {
        SetPlayerLayer();
        // Every next-level indicator and the max badge are reset first; the branches below turn on
        // only what their case needs.
        renwuDescr.text = "人物特点";
        player_att_after.gameObject.SetActive(false);
        player_hp_after.gameObject.SetActive(false);
        for (int i = 0; i < player_array.Length; i++)
        {
            player_array[i].gameObject.SetActive(false);
        }
        m_lvMax.gameObject.SetActive(false);



        dataPlayerBase = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID];
        unlockInfo[0].text = dataPlayerBase.infor.Replace("||", "\n");
        int id = GameBean.player_selectPlayerID;
        // Locked bear: setLockInfor fills the purchase view instead of the stats.
        if (GameBean.player_Lv[id] < 0)
        {
            lockPlane.SetActive(true);
            unlockPlane.SetActive(false);
            setLockInfor();
            return;
        }
        else if (GameBean.player_Lv[id] == GameData.DATA_PlayerBase[id].dataPlayerLv.Count - 2)
        {
            setHpAndAttack(true);
            lockPlane.SetActive(false);
            unlockPlane.SetActive(true);
            unlockPlane.transform.GetChild(0).gameObject.SetActive(true);
            unlockPlane.transform.GetChild(1).gameObject.SetActive(false);
            DataPlayer p_dataPlayer_Sure = GameData.DATA_PlayerBase[id].dataPlayerLv[GameBean.player_Lv[id]];
            DataPlayer p_dataPlayer_Next = GameData.DATA_PlayerBase[id].dataPlayerLv[GameBean.player_Lv[id]];
            player_lvSlider.interactable = false;
            player_lvSlider.minValue = 0;
            player_lvSlider.maxValue = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1;
            player_lvSlider.value = GameBean.player_Lv[id] + 1;
            player_lvImage.fillAmount = (GameBean.player_Lv[id] + 1) / (GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1);
            player_lv.text = p_dataPlayer_Sure.lv + "/" + (GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1);
            player_hp.text = p_dataPlayer_Sure.hp + string.Empty;
			player_hp_after.text = p_dataPlayer_Next.hp + string.Empty;
			player_att.text = p_dataPlayer_Sure.att + string.Empty;
			player_att_after.text = p_dataPlayer_Next.att + string.Empty;
			setUpgroud_gold(p_dataPlayer_Sure.upgradPriceValue, p_dataPlayer_Sure.upgradPriceType);
            player_att_after.gameObject.SetActive(false);
            player_hp_after.gameObject.SetActive(false);
            for (int i = 0; i < player_array.Length; i++)
            {
                player_array[i].gameObject.SetActive(false);
            }
            m_lvMax.gameObject.SetActive(true);
        }
        else
        {
            // Normal level: reads current row L and next row L + 1. Both rows exist because L is
            // below Count - 2.
            setHpAndAttack(false);
            lockPlane.SetActive(false);
            unlockPlane.SetActive(true);
            unlockPlane.transform.GetChild(0).gameObject.SetActive(true);
            unlockPlane.transform.GetChild(1).gameObject.SetActive(false);
            DataPlayer p_dataPlayer_Sure = GameData.DATA_PlayerBase[id].dataPlayerLv[GameBean.player_Lv[id]];
            DataPlayer p_dataPlayer_Next = GameData.DATA_PlayerBase[id].dataPlayerLv[GameBean.player_Lv[id] + 1];
            player_lvSlider.interactable = false;
            player_lvSlider.minValue = 0;
            player_lvSlider.maxValue = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1;
            player_lvSlider.value = GameBean.player_Lv[id] + 1;
            // Casting to float before dividing keeps the fill fractional; for example stored level
            // 4 with 11 rows gives 5 / 10 = 0.5.
            float slid = GameBean.player_Lv[id] + 1;
            player_lvImage.fillAmount = slid / (GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1);
            player_lv.text = (GameBean.player_Lv[id] + 1) + "/" + (GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 1);
            player_hp.text = p_dataPlayer_Sure.hp + string.Empty;
			player_hp_after.text = p_dataPlayer_Next.hp + string.Empty;
			player_att.text = p_dataPlayer_Sure.att + string.Empty;
			player_att_after.text = p_dataPlayer_Next.att + string.Empty;
			// The cost shown comes from the current row, the same row upgroudPlayer charges.
			setUpgroud_gold(p_dataPlayer_Sure.upgradPriceValue, p_dataPlayer_Sure.upgradPriceType);
        }
        // Only reached for unlocked bears.
        LobbyUIController.s_lobbyUIController.setPlayerZhuazi();
    }

    /// <summary>
    /// Pet counterpart of setPlayerInfor for GameBean.player_selectPetID, using dataPetLv rows. It
    /// first turns every next-value text and indicator on, and the top-level branch turns them off
    /// again.
    /// </summary>
    public void setPetInfor()
    {
        renwuDescr.text = "宠物解锁";
        SetPlayerLayer();
        for (int i = 0; i < pet_passivitySkillNextValue.Length; i++)
        {
            pet_passivitySkillNextValue[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < pet_array.Length; i++)
        {
            pet_array[i].gameObject.SetActive(true);
        }
        DataPetBase data = GameData.DATA_PetBase[GameBean.player_selectPetID];
        unlockInfo[1].text = data.infor.Replace("||", "\n");
        m_lvMax.gameObject.SetActive(false);
        int id = GameBean.player_selectPetID;
        if (GameBean.player_petLv[id] < 0)
        {
            lockPlane.SetActive(true);
            unlockPlane.SetActive(false);
            setLockInfor();
        }
        else if (GameBean.player_petLv[id] == GameData.DATA_PetBase[id].dataPetLv.Count - 2)
        {
            lockPlane.SetActive(false);
            unlockPlane.SetActive(true);
            unlockPlane.transform.GetChild(0).gameObject.SetActive(false);
            unlockPlane.transform.GetChild(1).gameObject.SetActive(true);
            DataPet p_dataPet_Sure = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[id]];
            pet_lvSlider.interactable = false;
            pet_lvSlider.minValue = 0;
            pet_lvSlider.maxValue = GameData.DATA_PetBase[id].dataPetLv.Count - 1;
            pet_lvSlider.value = GameBean.player_petLv[id] + 1;
            float slid = GameBean.player_petLv[id] + 1;
            pet_lvImage.fillAmount = slid / (GameData.DATA_PetBase[id].dataPetLv.Count - 1);
            pet_lv.text = (GameBean.player_petLv[id] + 1) + "/" + (GameData.DATA_PetBase[id].dataPetLv.Count - 1);
            // The next level is shown as stored level + 2, one above the displayed level.
            pet_lv_after.text = (GameBean.player_petLv[id] + 2) + string.Empty;

            int skillid = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillType;
            float autoSkillTime = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].buffTime;
            float timeafter = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].buffTime;

            // The skill type's description has its X placeholder replaced with the buff time; for
            // example a buffTime of 5 puts 5 in place of X.
            string autoSkillPrice = GameData.Data_PetSkillType[skillid].info.Replace("X", autoSkillTime.ToString());

            string[] passiveSkillId = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].passiveSkillType;
            float[] passiveSkillValue = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues;
            float[] passiveSkillValuenext = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues;

            // Exactly two passive skills are shown. passiveSkillType holds ids as strings that are
            // parsed into indexes of Data_PetSkillType, so each row needs at least two ids and two
            // values.
            for (int i = 0; i < 2; i++)
            {
                pet_passivitySkillInfo[i].text = GameData.Data_PetSkillType[int.Parse(passiveSkillId[i])].info;//描述
                pet_passivitySkillCurValue[i].text = passiveSkillValue[i] + "%";
                pet_passivitySkillNextValue[i].text = passiveSkillValuenext[i] + "%";
            }

            pet_skill[0].text = autoSkillPrice;
            pet_skill[1].text = autoSkillTime + "秒";
            pet_skill[2].text = timeafter + "秒";
            // Only the first entry of each price list is used, parsed from text.
            setUpgroud_gold(int.Parse(p_dataPet_Sure.upgradPriceValue[0]), int.Parse(p_dataPet_Sure.upgradPriceType[0]));
            for (int i = 0; i < pet_passivitySkillNextValue.Length; i++)
            {
                pet_passivitySkillNextValue[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < pet_array.Length; i++)
            {
                pet_array[i].gameObject.SetActive(false);
            }
            m_lvMax.gameObject.SetActive(true);
        }
        else
        {
            lockPlane.SetActive(false);
            unlockPlane.SetActive(true);
            unlockPlane.transform.GetChild(0).gameObject.SetActive(false);
            unlockPlane.transform.GetChild(1).gameObject.SetActive(true);
            // Row used for the displayed cost. A stored level of 11 reads row 10 instead.
            int priceLv = GameBean.player_petLv[id];
            if (GameBean.player_petLv[id] == 11)
            {
                priceLv = 10;
            }

            DataPet p_dataPet_Sure = GameData.DATA_PetBase[id].dataPetLv[priceLv];

            pet_lvSlider.interactable = false;
            pet_lvSlider.minValue = 0;
            pet_lvSlider.maxValue = GameData.DATA_PetBase[id].dataPetLv.Count - 1;
            pet_lvSlider.value = GameBean.player_petLv[id] + 1;
            float slid = GameBean.player_petLv[id] + 1;
            pet_lvImage.fillAmount = slid / (GameData.DATA_PetBase[id].dataPetLv.Count - 1);
            pet_lv.text = (GameBean.player_petLv[id] + 1) + "/" + (GameData.DATA_PetBase[id].dataPetLv.Count - 1);
            pet_lv_after.text = (GameBean.player_petLv[id] + 2) + string.Empty;


            int skillid = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillType;
            float autoSkillTime = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].buffTime;
            // Next-level values come from row L + 1, which exists because L is below Count - 2.
            float timeafter = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID] + 1].buffTime;

            string autoSkillPrice = GameData.Data_PetSkillType[skillid].info.Replace("X", autoSkillTime.ToString());

            string[] passiveSkillId = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].passiveSkillType;
            float[] passiveSkillValue = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID]].skillValues;
            float[] passiveSkillValuenext = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[GameBean.player_selectPetID] + 1].skillValues;

            for (int i = 0; i < 2; i++)
            {
                pet_passivitySkillInfo[i].text = GameData.Data_PetSkillType[int.Parse(passiveSkillId[i])].info;//描述
                pet_passivitySkillCurValue[i].text = passiveSkillValue[i] + "%";
                pet_passivitySkillNextValue[i].text = passiveSkillValuenext[i] + "%";
            }
            pet_skill[0].text = autoSkillPrice;
            pet_skill[1].text = autoSkillTime + "秒";
            pet_skill[2].text = timeafter + "秒";

            setUpgroud_gold(int.Parse(p_dataPet_Sure.upgradPriceValue[0]), int.Parse(p_dataPet_Sure.upgradPriceType[0]));
        }
    }

    /// <summary>
    /// Upgrade button handler. It plays the click, clears any looping upgrade hint, then upgrades
    /// the bear when lc.labelIndex is 0 and the pet otherwise.
    /// </summary>
    public void upgroud()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        Instance.CloseSkelUpgrade();

        if (lc.labelIndex == 0)
        {
            upgroudPlayer();
        }
        else
        {
            upgroudPet();
        }

    }

    /// <summary>
    /// Holds the level-up effect most recently created by an upgrade. Each effect is destroyed 3 s
    /// after it is created.
    /// </summary>
    GameObject obj;

    /// <summary>
    /// Charges the current row's upgrade price, raises the selected bear's level by one, then
    /// rebuilds the panel, saves and plays the effects.
    /// </summary>
    void upgroudPlayer()
    {
        // Count - 2 is the level the panel shows as max, so it is refused before anything is
        // charged; the level + 1 reads in setPlayerInfor stay inside the list.
        if (GameBean.player_Lv[GameBean.player_selectPlayerID] >= GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 2)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("已经是最高级了！");
        }
        else
        {
            player_att_after.gameObject.SetActive(false);
            player_hp_after.gameObject.SetActive(false);
            for (int i = 0; i < player_array.Length; i++)
            {
                player_array[i].gameObject.SetActive(false);
            }
            m_lvMax.gameObject.SetActive(false);
            int id = GameBean.player_selectPlayerID;
            DataPlayer p_dataPlayer_Sure = GameData.DATA_PlayerBase[id].dataPlayerLv[GameBean.player_Lv[id]];
            // The currency check comes before any state change. On a shortfall the matching market
            // offer opens, a prompt is shown and the method returns with nothing charged or
            // levelled.
            if (p_dataPlayer_Sure.upgradPriceType == 0)
            {
                if (GameBean.player_gold < p_dataPlayer_Sure.upgradPriceValue)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("金币不足！");
                    return;
                }
                else
                {
                    GameBean.player_gold -= p_dataPlayer_Sure.upgradPriceValue;
                }
            }
            else
            {
                if (GameBean.player_diamond < p_dataPlayer_Sure.upgradPriceValue)
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足！");
                    return;
                }
                else
                {
                    GameBean.player_diamond -= p_dataPlayer_Sure.upgradPriceValue;
                }
            }

            // Day-mission and achievement counters are credited only after payment succeeds.
            GameDataController.s_gameDataController.AddDayMission(4, 1);
            GameDataController.s_gameDataController.AddChengjiu(7, 1);
            DayMissionController.s_dayMissionController.InitRedTip();
            // The level rises before setPlayerInfor, so the panel and the reported event show the
            // new value, and before SaveLocalBean, so the save holds both the charge and the new
            // level.
            GameBean.player_Lv[id]++;
            TalkingDataControl.onEvent_RenWuZhuangTai(5, "熊" + (id + 1), GameBean.player_Lv[id]);
            setPlayerInfor();

            BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
            // The effect is parented to the selected bear's slot but placed at the position of
            // slot 0.
            obj = Instantiate(MyEffect.myEffect.eff_levelUp);
            obj.transform.parent = menuMapController.s_menuMapContrl.playerList.transform.GetChild(GameBean.player_selectPlayerID);
            obj.transform.position = menuMapController.s_menuMapContrl.playerList.transform.GetChild(0).position;
            Destroy(obj, 3f);
            PlaySkelAnim();
            // Once Count - 2 is reached, the next press is refused by the gate above. This branch
            // shows the max prompt and badge instead of the level-up sound.
            if (GameBean.player_Lv[GameBean.player_selectPlayerID] == GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 2)
            {
                player_att_after.gameObject.SetActive(false);
                player_hp_after.gameObject.SetActive(false);
                for (int i = 0; i < player_array.Length; i++)
                {
                    player_array[i].gameObject.SetActive(false);
                }
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("已经是最高级了！");
                m_lvMax.gameObject.SetActive(true);
            }
            else
            {
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_lvUpClip);
            }
        }
    }

    /// <summary>
    /// Pet counterpart of upgroudPlayer. Prices are string lists whose first entries are parsed to
    /// int, the counters credited use ids 5 and 8 instead of 4 and 7, and the hp/attack animation
    /// is not played.
    /// </summary>
    void upgroudPet()
    {
        // Same gate as for bears: Count - 2, the level the panel shows as max, is refused.
        if (GameBean.player_petLv[GameBean.player_selectPetID] >= GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv.Count - 2)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("已经是最高级了！");
        }
        else
        {
            // Turns the next-value texts back on in case an earlier top-level view hid them.
            for (int i = 0; i < pet_passivitySkillNextValue.Length; i++)
            {
                pet_passivitySkillNextValue[i].gameObject.SetActive(true);
            }
            for (int i = 0; i < pet_array.Length; i++)
            {
                pet_array[i].gameObject.SetActive(true);
            }
            m_lvMax.gameObject.SetActive(false);
            int id = GameBean.player_selectPetID;
            DataPet p_dataPet_Sure = GameData.DATA_PetBase[id].dataPetLv[GameBean.player_petLv[id]];
            // The price type is the first entry of a string list: 0 means gold and any other value
            // diamonds.
            if (int.Parse(p_dataPet_Sure.upgradPriceType[0]) == 0)
            {
                if (GameBean.player_gold < int.Parse(p_dataPet_Sure.upgradPriceValue[0]))
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("金币不足！");
                    return;
                }
                else
                {
                    GameBean.player_gold -= int.Parse(p_dataPet_Sure.upgradPriceValue[0]);
                }
            }
            else
            {
                if (GameBean.player_diamond < int.Parse(p_dataPet_Sure.upgradPriceValue[0]))
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足！");
                    return;
                }
                else
                {
                    GameBean.player_diamond -= int.Parse(p_dataPet_Sure.upgradPriceValue[0]);
                }
            }
            GameDataController.s_gameDataController.AddDayMission(5, 1);
            GameDataController.s_gameDataController.AddChengjiu(8, 1);
            DayMissionController.s_dayMissionController.InitRedTip();
            // The pet level rises before setPetInfor and the save, in the same order as for bears.
            GameBean.player_petLv[id]++;
            TalkingDataControl.onEvent_RenWuZhuangTai(7, "宠物" + (id + 1), GameBean.player_petLv[id]);
            setPetInfor();
            BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
            obj = Instantiate(MyEffect.myEffect.eff_levelUp);
            obj.transform.parent = menuMapController.s_menuMapContrl.petList.transform.GetChild(GameBean.player_selectPetID);
            obj.transform.position = menuMapController.s_menuMapContrl.petList.transform.GetChild(0).position;
            Destroy(obj, 3f);
            if (GameBean.player_petLv[GameBean.player_selectPetID] == GameData.DATA_PetBase[GameBean.player_selectPetID].dataPetLv.Count - 2)
            {
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("已经是最高级了！");
                for (int i = 0; i < pet_passivitySkillNextValue.Length; i++)
                {
                    pet_passivitySkillNextValue[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < pet_array.Length; i++)
                {
                    pet_array[i].gameObject.SetActive(false);
                }
                m_lvMax.gameObject.SetActive(true);
            }
            else
            {
                AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_lvUpClip);
            }

        }
    }

    /// <summary>
    /// Unlock button handler. Each of bears 1 to 4 maps to its own MarketingController panel or
    /// offer, while bear 0 and any other id get only the click sound. Pets go to
    /// MarketingController.unlockPet with the selected pet index.
    /// </summary>
    public void unlock()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (lc.labelIndex == 0)
        {
            switch (GameBean.player_selectPlayerID)
            {
                case 1:
                    MarketingController.Instance.OpenBearPanel(0);
                    break;
                case 2:
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.vip_3);
                    break;
                case 3:
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.bear2_1);
                    break;
                case 4:
                    MarketingController.Instance.OpenBearPanel(4);
                    break;
            }
            
        }
        else
        {
            MarketingController.Instance.unlockPet(GameBean.player_selectPetID);
        }
    }

    /// <summary>
    /// Unlocks bear id after a purchase made elsewhere by adding one to its level, for example from
    /// -1 to 0. The label list and panel are rebuilt, the effect moves over the selected label,
    /// TuiJieController refreshes when the UI state is LevelInfo, and the result is saved.
    /// </summary>
    public void UnlockPlayerWithVIP(int id)
    {        
        GameBean.player_Lv[id]++;
        TalkingDataControl.onEvent_RenWuZhuangTai(4, "熊" + (id + 1), GameBean.player_Lv[id]);
        
        // The label list is rebuilt before setPlayerInfor so both reflect the new level.
        lc.initPlayer_pet_label();

        setPlayerInfor();
        upgroundEffect.SetActive(true);
        upgroundEffect.transform.position = lc.labelPlayer.GetChild(GameBean.player_selectPlayerID).position;
        if (ProcessController.curUiState == ProcessController.UiState.LevelInfo)
        {
            TuiJieController.Instance.SetUiState();
        }
        
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
    }

    /// <summary>
    /// In-game currency unlock for the selected bear. Level -2 means not yet open and is refused.
    /// priceValue is text parsed to int: priceType 0 charges gold, 1 charges diamonds, and 2 opens
    /// the shop's bear-3 panel and returns without unlocking.
    /// </summary>
    void unlockPlayer()
    {
        int id = GameBean.player_selectPlayerID;
        if (GameBean.player_Lv[id] == -2)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选熊未开放，尽请期待！");
            return;
        }

        DataPlayerBase p_dataPlayerBase = GameData.DATA_PlayerBase[id];
        switch (p_dataPlayerBase.priceType)
        {
            case 0:
                if (GameBean.player_gold < int.Parse(p_dataPlayerBase.priceValue))
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("金币不足！");
                    return;
                }
                else
                {
                    GameBean.player_gold -= int.Parse(p_dataPlayerBase.priceValue);
                }
                break;
            case 1:
                if (GameBean.player_diamond < int.Parse(p_dataPlayerBase.priceValue))
                {
                    MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足！");
                    return;
                }
                else
                {
                    GameBean.player_diamond -= int.Parse(p_dataPlayerBase.priceValue);
                }
                break;
            case 2:
                Shop.Instance.OpenBear3Panel(false);
                return;
        }
        upgroundEffect.SetActive(true);
        upgroundEffect.transform.position = lc.labelPlayer.GetChild(GameBean.player_selectPlayerID).position;
        // CloseUnlockEffect runs 2 s later and deactivates UnlockSkeletonAnimation.
        Invoke("CloseUnlockEffect", 2f);
        GameBean.player_Lv[id]++;
        TalkingDataControl.onEvent_RenWuZhuangTai(4, "熊" + (id + 1), GameBean.player_Lv[id]);

        setPlayerInfor();

    }

    /// <summary>
    /// Buys pet petIndex with gold when priceType is 0 and with diamonds otherwise; here priceValue
    /// is already numeric. Level -2 is refused as not yet open. On success the pet becomes
    /// selected, and the panel, the market pet view, the map and the lobby selection are refreshed.
    /// </summary>
    public void unlockPet(int petIndex)
    {
        if (GameBean.player_petLv[petIndex] == -2)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选宠物未开放，尽请期待！");
            return;
        }
        DataPetBase p_petBase = GameData.DATA_PetBase[petIndex];
        if (p_petBase.priceType == 0)
        {
            if (GameBean.player_gold < p_petBase.priceValue)
            {
                MarketingController.Instance.ShowBuy(MarketingController.MarketId.gold20000_9);
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("金币不足！");
                return;
            }
            else
            {
                GameBean.player_gold -= p_petBase.priceValue;
            }
        }
        else
        {
            if (GameBean.player_diamond < p_petBase.priceValue)
            {
                MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
                BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足！");
                return;
            }
            else
            {
                GameBean.player_diamond -= p_petBase.priceValue;
            }
        }
        GameBean.player_petLv[petIndex]++;
        // The selection changes before setPetInfor so the panel and the effect position use the
        // new pet.
        GameBean.player_selectPetID = petIndex;
        TalkingDataControl.onEvent_RenWuZhuangTai(6, "宠物" + (petIndex + 1), GameBean.player_petLv[petIndex]);
        setPetInfor();
        upgroundEffect.SetActive(true);
        upgroundEffect.transform.position = lc.labelPet.GetChild(GameBean.player_selectPetID).position;
        MarketingController.Instance.ClosePet();
        menuMapController.s_menuMapContrl.petJumpOut();
        Instance.setPetInfor();
        LobbyUIController.s_lobbyUIController.setPetZhuazi();
        LobbyUIController.s_lobbyUIController.SetSelectEffect();
        Invoke("CloseUnlockEffect", 2f);

    }

    /// <summary>
    /// Fills the lock panel for the selected bear or pet. Every purchase widget is switched off
    /// first, so each call starts from the same hidden state and only the widgets for the current
    /// case end up on.
    /// </summary>
    private void setLockInfor()
    {
        mm_viptips.SetActive(false);
        buyBtn_mm.gameObject.SetActive(false);
        vipBtn.gameObject.SetActive(false);
        unlockNeedRmb.gameObject.SetActive(false);
        unlockNeedRmb_mm.gameObject.SetActive(false);
        unlockNeedRmb_mohu.gameObject.SetActive(false);
        unlockNeedRmb_qingxi.gameObject.SetActive(false);

        if (lc.labelIndex == 0)			//0:player 1:pet
        {

            DataPlayerBase p_dataPlayerBase = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID];
            infor2.text = p_dataPlayerBase.infor.Replace("||", "\n");
            infor.text = p_dataPlayerBase.character;
            unlockPrice.text = p_dataPlayerBase.priceValue + string.Empty;
            unlockType.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[p_dataPlayerBase.priceType];
            b_unlock.SetActive(true);
            // Bear 2 is sold through VIP. When yidongMMQuxiao_21 is 1, the VIP tip replaces the
            // unlock button.
            if (GameBean.player_selectPlayerID == 2)
            {
                if (MarketingController.Instance.isOn[(int)MarketingController.ONOFF.yidongMMQuxiao_21] == 1)
                {
                    mm_viptips.SetActive(true);
                    b_unlock.SetActive(false);
                }
                // Bear 2 shows the VIP button in place of the currency icon whether or not the tip
                // replaced the unlock button.
                unlockType.gameObject.SetActive(false);
                vipBtn.gameObject.SetActive(true);
            }
            else
            {
                vipBtn.gameObject.SetActive(false);
                unlockType.gameObject.SetActive(true);
            }
            // Bears 1 to 4 are priced in real money: the coin price and its icon are hidden and
            // bearSprite backs the price area.
            if (GameBean.player_selectPlayerID == 1 || GameBean.player_selectPlayerID == 2 || GameBean.player_selectPlayerID == 3 || GameBean.player_selectPlayerID==4)
            {
                unlockPrice.transform.parent.GetComponent<Image>().sprite = bearSprite;
                unlockPrice.gameObject.SetActive(false);
                unlockType.gameObject.SetActive(false);
                // Each bear reads its own SDKControl.curprice entry. All four labels get the same
                // value, two with a trailing 元 and two with a leading ￥.
                switch (GameBean.player_selectPlayerID)
                {
                    case 1:
                        unlockNeedRmb.text = SDKControl.curprice[0] + "元";
                        unlockNeedRmb_mm.text = SDKControl.curprice[0] + "元";
                        unlockNeedRmb_mohu.text = "￥"+ SDKControl.curprice[0];
                        unlockNeedRmb_qingxi.text ="￥"+ SDKControl.curprice[0];
                        break;
                    case 2:
                        unlockNeedRmb.text = SDKControl.curprice[3] + "元";
                        unlockNeedRmb_mm.text = SDKControl.curprice[3] + "元";
                        unlockNeedRmb_mohu.text = "￥" + SDKControl.curprice[3];
                        unlockNeedRmb_qingxi.text = "￥" + SDKControl.curprice[3];
                        break;
                    case 3:
                        unlockNeedRmb.text = SDKControl.curprice[1] + "元";
                        unlockNeedRmb_mm.text = SDKControl.curprice[1] + "元";
                        unlockNeedRmb_mohu.text = "￥" + SDKControl.curprice[1];
                        unlockNeedRmb_qingxi.text = "￥" + SDKControl.curprice[1];
                        break;
                    case 4:
                        unlockNeedRmb.text = SDKControl.curprice[12] + "元";
                        unlockNeedRmb_mm.text = SDKControl.curprice[12] + "元";
                        unlockNeedRmb_mohu.text = "￥" + SDKControl.curprice[12];
                        unlockNeedRmb_qingxi.text = "￥" + SDKControl.curprice[12];
                        break;
                }
                // yidongMM_20 and migu_23 pick which price label and buy button to show. The shop's
                // isShowRmbInShop flag still decides whether the price text appears.
                if (MarketingController.Instance.isOn[(int)MarketingController.ONOFF.yidongMM_20] == 0 && MarketingController.Instance.isOn[(int)MarketingController.ONOFF.migu_23] == 0)
                {
                    unlockNeedRmb.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
                    unlockNeedRmb_mm.gameObject.SetActive(false);
                    buyBtn_mm.gameObject.SetActive(false);
                }
                else
                {
                    unlockNeedRmb.gameObject.SetActive(false);
                    unlockNeedRmb_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
                    buyBtn_mm.gameObject.SetActive(true);
                }
                // mohuTixing_24 takes priority over qingxiTixing_25. At most one of these two alternate
                // price labels is turned on.
                if (MarketingController.Instance.isOn[(int)MarketingController.ONOFF.mohuTixing_24] == 1)
                {
                    unlockNeedRmb_mohu.gameObject.SetActive(true);
                }
                else if (MarketingController.Instance.isOn[(int)MarketingController.ONOFF.qingxiTixing_25] == 1)
                {
                    unlockNeedRmb_qingxi.gameObject.SetActive(true);
                }

            }

        }
        else
        {
            // Pets are priced in the in-game currency named by priceType, so the price and its
            // currency icon are shown over petSprite.
            DataPetBase p_dataPetBase = GameData.DATA_PetBase[GameBean.player_selectPetID];
            //设置解锁面板的显示信息
            infor2.text = p_dataPetBase.infor.Replace("||", "\n");
            infor.text = p_dataPetBase.character;
            unlockPrice.text = p_dataPetBase.priceValue + string.Empty;
            unlockType.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[p_dataPetBase.priceType];
            unlockPrice.transform.parent.GetComponent<Image>().sprite = petSprite;
            unlockPrice.gameObject.SetActive(true);
            unlockType.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Invoked by name from unlockPlayer and unlockPet after 2 s, so the string passed to Invoke
    /// must match this method name.
    /// </summary>
    void CloseUnlockEffect()
    {
        UnlockSkeletonAnimation.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the hp and attack bar fills for the selected bear. hp is measured against hpBase times
    /// (bear 0's row count - 1); for example hp 300 with hpBase 50 and 11 rows gives 300 / 500 =
    /// 0.6. Attack is measured against bear 3's attack at row Count - 2 of the selected bear's
    /// list. The back bars take this bear's top-level value and the front bars the current one.
    /// </summary>
    private void setHpAndAttack(bool isMax)
    {
        float hpSure = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameBean.player_Lv[GameBean.player_selectPlayerID]].hp;
        float hpBeforeAndBehind = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 2].hp;
        float hpMax = GameData.DATA_Gamebase.hpBase * (GameData.DATA_PlayerBase[0].dataPlayerLv.Count - 1);
        hpBack.fillAmount = hpBeforeAndBehind / hpMax;
        hp.fillAmount = hpSure / hpMax;

        float attackSure = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameBean.player_Lv[GameBean.player_selectPlayerID]].att;
        float attackBeforeAndBehind = GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv[GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 2].att;
        float attackMax = GameData.DATA_PlayerBase[3].dataPlayerLv[GameData.DATA_PlayerBase[GameBean.player_selectPlayerID].dataPlayerLv.Count - 2].att;
        attackBack.fillAmount = attackBeforeAndBehind / attackMax;

        attack.fillAmount = attackSure / attackMax;
    }

    /// <summary>
    /// Restarts both stat animations from action_0 without looping. Called after each successful
    /// bear upgrade.
    /// </summary>
    private void PlaySkelAnim()
    {
        hpSkel.gameObject.SetActive(true);
        atkSkel.gameObject.SetActive(true);
        hpSkel.AnimationName = "action_0";
        hpSkel.loop =false;
        hpSkel.Reset();
        atkSkel.AnimationName = "action_0";
        atkSkel.loop = false;
        atkSkel.Reset();
    }
}
