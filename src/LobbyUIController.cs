using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LobbyUIController : MonoBehaviour
{
    /// <summary>
    /// Taken from LobbyProcess.m_lobby in Init; every menu-map call in this class goes through its
    /// m_menuMapControllerMemory.
    /// </summary>
    protected LobbyProcess m_lobbyProcess;
    /// <summary>
    /// Stays null until InitSelectLevelIe attaches the SelectLevelUI object, so
    /// OpenSelectLevelPanel, gameBackSelectMap and closeSelectLevel need that to have happened
    /// first.
    /// </summary>
    protected SelectLevelController m_selectLevelController;
    protected CollectUIController m_collectUIController;
    /// <summary>
    /// Fetched from this GameObject in Init; gotoChengjiu calls its Init before the chengjiu panel
    /// slides in.
    /// </summary>
    internal DayMissionController m_dayMissionController;

    /// <summary>
    /// The logo, start-button and email skeletons are driven by setting AnimationName and loop and
    /// then calling Reset, in the cover sequence Showlogo, logoIdle and HideLogo.
    /// </summary>
    public SkeletonAnimation logo_skAnim;
    public SkeletonAnimation beginGame_skAnim;
    public SkeletonAnimation email_skAnim;
    public RectTransform img_rightButton;
    public RectTransform img_leftButton;
    public GameObject menuUI;
    public GameObject chengjiuUI;
    public GameObject enterGame;
    public GameObject resPlane;
    public Image cloudBack;
    internal DataBeanSelectUI m_dataBeanSelectUI;
    internal DataBeanMenuUI m_dataBeanMenuUI;
    internal LoginControl loginC;
    public Image mask;
    public RectTransform upgradePlane;
    public RectTransform res_plane;
    public RectTransform down_Item;
    public RectTransform label_change;
    public RectTransform b_left_arrow;
    public RectTransform b_right_arrow;
    public RectTransform b_vip;
    public RectTransform backToMenu;
    public RectTransform backgroud;
    public RectTransform item;
    /// <summary>
    /// Read by OpenBackSelectLevelTuijie; in this class it is only cleared, in gameBackSelectMap,
    /// after that read.
    /// </summary>
    public static bool isShowTuijian = false;
    /// <summary>
    /// Duration in seconds of every panel slide and arrow fade in showMenuUI, closeUI, backChengjiu
    /// and showChengjiuUI. The 0.4 s and 0.5 s Invoke delays used with it are longer, so the
    /// follow-up steps start after the slides finish.
    /// </summary>
    float actionTime = 0.3f;
    /// <summary>
    /// Written only in SetSelectEffect.
    /// </summary>
    int curGuanSelect = 0;
    /// <summary>
    /// Cloud fade durations: openLevelFadeT1 fades the cloud in before openSelectLevelDone(0), and
    /// openLevelFadeT2 fades it out before stage 1. The close pair does the same for
    /// closeSelectLevelDone.
    /// </summary>
    public float openLevelFadeT1 = 1;
    public float openLevelFadeT2 = 1;
    public float closeLevelFadeT1 = 1;
    public float closeLevelFadeT2 = 1;
    /// <summary>
    /// Passed as the duration of the menu-map and select-level camera moves in the open and close
    /// transitions.
    /// </summary>
    public float camMoveTime = 1;
    public GameObject xieyi;
    public GameObject yiyuedu;
    public GameObject b_renwu;
    public RectTransform enterGameButton;
    public GameObject labelChoose;
    public RectTransform labelPlayer;
    public RectTransform labelPet;
    public RectTransform playerNameList;
    public RectTransform petNameList;
    /// <summary>
    /// 0 means the player tab is showing and 1 means the pet tab; clickleftArrow and
    /// getChooseLabelIndex branch on it.
    /// </summary>
    internal int labelIndex = 0;
    public GameObject uiMask;
    public GameObject coverMask;
    /// <summary>
    /// Indexed directly by GameBean.player_selectPlayerID and player_selectPetID in setPlayerZhuazi
    /// and setPetZhuazi, so each array must be longer than the highest id that can be selected.
    /// </summary>
    public Image[] m_playerZhuazi;
    public Image[] m_petZhuazi;
    public GameObject itemChengjiu;
    public GameObject itemRenwu;
    public Image[] toggleback;
    public GameObject renwu;
    public GameObject chengjiu;
    public GameObject renwuGrid;
    public GameObject chengjiuGrid;
    public ScrollRect renwuSR;
    public ScrollRect chengjiuSR;
    /// <summary>
    /// Hold the pooled list items currently on screen, so initRenwuChengjiu can despawn them before
    /// it rebuilds both lists.
    /// </summary>
    List<GameObject> itemChengjiuList = new List<GameObject>();
    List<GameObject> itemRenwuList = new List<GameObject>();
    /// <summary>
    /// Static access to the live instance, assigned in Init.
    /// </summary>
    public static LobbyUIController s_lobbyUIController = null;
    public Slider huoyueJindu;
    public Transform huoyueNum;
    /// <summary>
    /// Read-only view of m_lobbyProcess; m_lobbyProcess can only be reassigned in this class.
    /// </summary>
    internal LobbyProcess m_lobbyProcessMemory
    {
        get
        {
            return m_lobbyProcess;
        }
    }
    internal SelectLevelController m_selectLevelControllerMemory
    {
        get
        {
            return m_selectLevelController;
        }

        set
        {
            m_selectLevelController = value;
        }
    }
    internal CollectUIController CollectUIControllerMemory
    {
        get
        {
            return m_collectUIController;
        }

        set
        {
            m_collectUIController = value;
        }
    }

    #region 初始化
    /// <summary>
    /// Runs Init, then reads the stored oneGame counter, using the current GameBean value as the
    /// default. Trace: on a first run nothing is stored, so oneGame is 0 and openXieyi(true) opens
    /// the panel and saves 1; the next launch reads 1 and skips the panel.
    /// </summary>
    internal void Initialization(LobbyProcess lobbyProcess)
    {
        this.Init();
        GameBean.oneGame = PlayerPrefs.GetInt("oneGame", GameBean.oneGame);

        if (GameBean.oneGame == 0)
        {
            openXieyi(true);
        }
    }

    //外界执行的初始化，要依次从最里面执行到最外层
    public void Init()
    {
        // The static instance is set before anything else, so it is already available to every
        // call made later in this method.
        s_lobbyUIController = this;
        this.m_lobbyProcess = LobbyProcess.m_lobby;
        // Both zhuazi markers are set from the saved selection before the menu data is built.
        setPlayerZhuazi();
        setPetZhuazi();
        // DataBeanMenuUI, DayMissionController and LoginControl must be on this same GameObject;
        // GetComponent returns null otherwise, and the call on the next line then fails.
        m_dataBeanMenuUI = this.GetComponent<DataBeanMenuUI>();
        m_dataBeanMenuUI.init(this);
        m_dayMissionController = this.GetComponent<DayMissionController>();
        m_dayMissionController.Initlization(this);
        loginC = this.GetComponent<LoginControl>();
        loginC.setData();
        initFun();
        initPlayer_pet_label();
        // A value of 0 also makes InitSelectLevelIe wait 2 seconds instead of one frame.
        if (BearMainController.isFirstInGame == 0)
        {
            BearMainController.s_bearMainController.loadingUiController.NextStep();
        }
        ProcessController.curUiState = ProcessController.UiState.Lobby;
        // Loads the SelectLevelUI scene additively in the background;
        // InitSelectLevelIe(GameObject) wires a SelectLevelUI object handed to it without loading
        // anything.
        Application.LoadLevelAdditiveAsync("SelectLevelUI");
        // The object is hidden first and shown only while the stored newMianfeilibao is below 1.
        // lingquMianfeilibao stores 1, so after it is claimed the object stays hidden on later
        // launches.
        mianfeilibaoObj.SetActive(false);
        newMianfeilibao = PlayerPrefs.GetInt("newMianfeilibao", newMianfeilibao);
        Debug.Log("newMianfeilibao====>" + newMianfeilibao);
        if (newMianfeilibao < 1)
        {
            mianfeilibaoObj.SetActive(true);
        }
    }
    public void InitSelectLevel()
    {
        // Runs the prefab-based set-up as a coroutine so that it can wait before instantiating.
        StartCoroutine(InitSelectLevelIe());
    }
    //通过协程逐级初始化
    IEnumerator InitSelectLevelIe()
    {
        // Waits 2 seconds when BearMainController.isFirstInGame is 0 and only to the end of the
        // frame otherwise. The select UI is built after this wait.
        if (BearMainController.isFirstInGame == 0)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
        GameObject obj = Instantiate(Resources.Load("Prefabs/Lobby/SelectLevelUI", typeof(GameObject)) as GameObject);
        // Parented to the grandparent of menuUI so it sits beside the menu. The local position and
        // scale are reset because assigning transform.parent keeps the world pose.
        obj.transform.parent = menuUI.transform.parent.parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // The select-level controller is initialised before the select data bean and the collect
        // controller, each receiving this controller where the call takes one.
        m_selectLevelControllerMemory = obj.GetComponent<SelectLevelController>();
        m_selectLevelControllerMemory.Initliazition(this);   //初始化理面板
        m_dataBeanSelectUI = obj.GetComponent<DataBeanSelectUI>();
        m_dataBeanSelectUI.init();
        m_collectUIController = obj.GetComponent<CollectUIController>();
        m_collectUIController.Initlization(this);
    }
    /// <summary>
    /// Performs the same parenting and component wiring as the coroutine, but for an object the
    /// caller has already created, and without any wait.
    /// </summary>
    public void InitSelectLevelIe(GameObject obj)
    {
        obj.transform.parent = menuUI.transform.parent.parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        m_selectLevelControllerMemory = obj.GetComponent<SelectLevelController>();
        m_selectLevelControllerMemory.Initliazition(this);   //初始化理面板
        m_dataBeanSelectUI = obj.GetComponent<DataBeanSelectUI>();
        m_dataBeanSelectUI.init();
        m_collectUIController = obj.GetComponent<CollectUIController>();
        m_collectUIController.Initlization(this);
    }
    #endregion

    #region 结束当前进程--大厅
    public void EndCurretnProcess()
    {
        // Ending the lobby is left to LobbyProcess.
        this.m_lobbyProcessMemory.EndProcess();
    }
    #endregion


    void initFun()
    {
        // menuMapController.isFirstInGame picks the cover state. With 1, menu music plays and the
        // cover slides away at once; with 2, the cover is left as it is; any other value plays the
        // cover intro.
        menuUI.SetActive(true);
        coverMask.transform.parent.gameObject.SetActive(true);
        if (menuMapController.isFirstInGame == 1)
        {
            AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_menuClip, true);
            enterGame.SetActive(false);
            closeCoverAction();
        }
        else if (menuMapController.isFirstInGame == 2)
        {

        }
        else
        {
            showCoverAction();
        }
        // Red-tip markers are refreshed after the cover state is chosen, whichever branch ran.
        DayMissionController.s_dayMissionController.InitRedTip();
    }

    public void initPlayer_pet_label()
    {
    }
    public void showMenuUI()
    {
        // Clears both input masks, then slides the panels to their on-screen targets (upgradePlane
        // y -130, res_plane y -22.4, down_Item y 80, label_change x 75.75) and fades the arrows to
        // 0.6. closeUI moves them to y 300, 35.5, -46 and x -170.75.
        coverMask.SetActive(false);
        uiMask.SetActive(false);
        upgradePlane.DOAnchorPos(new Vector2(upgradePlane.anchoredPosition.x, -130), actionTime, false).SetEase(Ease.OutBack);
        res_plane.DOAnchorPos(new Vector2(res_plane.anchoredPosition.x, -22.4f), actionTime, false).SetEase(Ease.InOutQuad);
        down_Item.DOAnchorPos(new Vector2(down_Item.anchoredPosition.x, 80), actionTime, false).SetEase(Ease.InOutQuad);
        label_change.DOAnchorPos(new Vector2(75.75f, label_change.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        b_left_arrow.GetComponent<Image>().DOFade(0.6f, actionTime).SetEase(Ease.InOutQuad);
        b_right_arrow.GetComponent<Image>().DOFade(0.6f, actionTime).SetEase(Ease.InOutQuad);
        // The 0.4 s delay is longer than the 0.3 s slides, so the guide opens after the panels
        // have arrived.
        Invoke("ShowGuide", 0.4f);
        AudioController.Instance.PlayBearSound(GameBean.player_selectPlayerID);
    }
    private void ShowGuide()
    {
        // Puts the UI state back to Lobby before opening guide 0, and returns to the player tab if
        // the pet tab was active.
        ProcessController.curUiState = ProcessController.UiState.Lobby;
        GuideController.Instance.OpenGuide(0);
        getChooseLabelIndex();
    }
    /// <summary>
    /// resClose false leaves res_plane on screen; gotoChengjiu uses this to keep it visible while
    /// the chengjiu panel is up. gotoCover and OpenSelectLevelPanel pass true.
    /// </summary>
    public void closeUI(bool resClose)
    {
        upgradePlane.DOAnchorPos(new Vector2(upgradePlane.anchoredPosition.x, 300), actionTime, false).SetEase(Ease.InBack);
        if (resClose)
        {
            res_plane.DOAnchorPos(new Vector2(res_plane.anchoredPosition.x, 35.5f), actionTime, false).SetEase(Ease.InOutQuad);
        }
        down_Item.DOAnchorPos(new Vector2(down_Item.anchoredPosition.x, -46), actionTime, false).SetEase(Ease.InOutQuad);
        label_change.DOAnchorPos(new Vector2(-170.75f, label_change.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        b_left_arrow.GetComponent<Image>().DOFade(0f, actionTime).SetEase(Ease.InOutQuad);
        b_right_arrow.GetComponent<Image>().DOFade(0f, actionTime).SetEase(Ease.InOutQuad);
    }

    public void backChengjiu()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Slides the chengjiu panel out; backChengjiuEnd runs after 0.5 s, once the 0.3 s slides
        // are done.
        backToMenu.DOAnchorPos(new Vector2(-80, backToMenu.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        backgroud.DOAnchorPos(new Vector2(820, backgroud.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        item.DOAnchorPos(new Vector2(item.anchoredPosition.x, -50), actionTime, false).SetEase(Ease.InOutQuad);
        Invoke("backChengjiuEnd", 0.5f);
    }
    private void backChengjiuEnd()
    {
        // Returns the menu map to the menu view and selects the first tab toggle. labelIndex and
        // the two label positions are also set here directly, to the same values selectLabelPlayer
        // uses.
        m_lobbyProcess.m_menuMapControllerMemory.backToMenu();
        labelChoose.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
        labelIndex = 0;
        labelPlayer.DOAnchorPos(Vector3.up * 30f, 0.5f);
        labelPet.DOAnchorPos(Vector3.up * -100, 0.5f);
    }
    public void showChengjiuUI()
    {
        // Slides the panel in to its on-screen targets, the reverse of backChengjiu, and refreshes
        // the three counts.
        backToMenu.DOAnchorPos(new Vector2(35, backToMenu.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        backgroud.DOAnchorPos(new Vector2(352, backgroud.anchoredPosition.y), actionTime, false).SetEase(Ease.InOutQuad);
        item.DOAnchorPos(new Vector2(item.anchoredPosition.x, 50), actionTime, false).SetEase(Ease.InOutQuad);
        InitChengjiuItem();
    }
    public void InitChengjiuItem()
    {

        // The Unity null check skips the refresh when chengjiuUI is unset or destroyed.
        // Transform.Find returns null for a path that is not there, so each of the three item
        // paths must exist, and GameBean.player_propNum needs at least three entries.
        if (chengjiuUI)
        {
            Text num1 = chengjiuUI.transform.Find("item/item1/num").GetComponent<Text>();
            Text num2 = chengjiuUI.transform.Find("item/item2/num").GetComponent<Text>();
            Text num3 = chengjiuUI.transform.Find("item/item3/num").GetComponent<Text>();
            num1.text = GameBean.player_propNum[0] + string.Empty;
            num2.text = GameBean.player_propNum[1] + string.Empty;
            num3.text = GameBean.player_propNum[2] + string.Empty;
        }
    }
    public void getChooseLabelIndex()
    {
        // Only acts when the pet tab is active: it selects the first toggle and sets labelIndex
        // back to 0.
        if (labelIndex == 1)
        {
            labelChoose.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            labelIndex = 0;
        }
    }
    public int getLabelIndex()
    {
        return labelIndex;
    }
    public void OpenSelectLevelPanel()
    {
        // Data is saved, and the state is set to LevelMap, before any check, so these happen even
        // when a locked player or pet stops the transition.
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        ProcessController.curUiState = ProcessController.UiState.LevelMap;
        GuideController.Instance.NextStep();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        int playerId = GameBean.player_selectPlayerID;
        int petId = GameBean.player_selectPetID;

        // A negative GameBean.player_Lv entry marks the selected player as locked, and a negative
        // player_petLv entry does the same for the pet. The player is checked first, so when both
        // are locked only the player prompt appears.
        if (GameBean.player_Lv[playerId] < 0)
        {
            labelChoose.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
            // The MarketingController.isOn[6] value chooses between opening a panel and calling
            // unlock. Example: player 3 with isOn[6] equal to 1 shows the prompt and opens panel
            // 2; with any other value it calls unlock(1). Ids with no case get only the tab
            // switch.
            if (MarketingController.Instance.isOn[6] == 1)
            {
                switch (GameBean.player_selectPlayerID)
                {
                    case 1:
                        //进入熊厂->选熊解锁熊一
                        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选熊未解锁，请先解锁");
                        MarketingController.Instance.OpenBearPanel(0);
                        break;
                    case 2:
                        //进入熊厂->选熊解锁熊三
                        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("购买VIP后解锁");
                        // Bear 2 shows the VIP prompt in every case, but its panel opens only when
                        // yidongMMQuxiao_21 is not 1.
                        if (MarketingController.Instance.isOn[(int)MarketingController.ONOFF.yidongMMQuxiao_21] == 1) { }
                        else
                        {
                            MarketingController.Instance.OpenBearPanel(1);
                        }
                        break;
                    case 3:
                        //进入熊厂->选熊解锁熊二
                        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选熊未解锁，请先解锁");
                        MarketingController.Instance.OpenBearPanel(2);
                        break;
                    case 4:
                        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选熊未解锁，请先解锁");
                        MarketingController.Instance.OpenBearPanel(4);
                        break;
                }
            }
            else
            {
                // Maps player ids 1, 2 and 3 to unlock(0), unlock(3) and unlock(1).
                switch (GameBean.player_selectPlayerID)
                {
                    case 1:
                        //提示解锁
                        MarketingController.Instance.unlock(0);
                        break;
                    case 2:
                        //提示解锁
                        MarketingController.Instance.unlock(3);
                        break;
                    case 3:
                        //提示解锁
                        MarketingController.Instance.unlock(1);
                        break;
                }
            }
        }
        else if (GameBean.player_petLv[petId] < 0)
        {
            // Switches to the pet tab, shows the prompt and opens the pet panel for the selected
            // pet id.
            labelChoose.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("所选宠物未解锁，请先解锁！");
            MarketingController.Instance.OpenPetPanel(petId);
        }
        else
        {
            // The map and menu are hidden and the cloud is faded up over openLevelFadeT1; the rest
            // continues in openSelectLevelDone. The menu-map camera move starts at the same time,
            // with no wait for the fade.
            m_lobbyProcess.m_menuMapControllerMemory.gameObject.SetActive(false);
            m_selectLevelControllerMemory.OpenSelectLevelUI(true);
            menuUI.SetActive(false);
            closeUI(true);
            cloudBack.gameObject.SetActive(true);
            cloudBack.DOFade(1, openLevelFadeT1).OnComplete(
                delegate ()
                {
                    openSelectLevelDone(0);
                }
                );
            m_lobbyProcess.m_menuMapControllerMemory.openSelectLevel(camMoveTime);
            m_dataBeanSelectUI.setChestsProcess();
            // Step 1 is reported here, after the player has reached the level map from the menu;
            // gotoMenu reports step 0.
            if (GameBean.talkingDataYinDaoStep == 1)
            {
                TalkingDataControl.onStep();
            }


        }

    }

    public void gameBackSelectMap()
    {
        // Returning from a game skips the cloud fades. The menu-map camera move is given 0.01 s
        // and then finished straight away, and isFirstInGame is set to 0 so later lobby entries
        // take the default cover path.
        coverMask.SetActive(false);
        uiMask.SetActive(false);
        m_lobbyProcess.m_menuMapControllerMemory.openSelectLevel(0.01f);
        m_lobbyProcess.m_menuMapControllerMemory.openSelectDone();
        m_selectLevelControllerMemory.openSelectLevel();
        menuMapController.isFirstInGame = 0;
        menuUI.SetActive(false);
        DataBeanSelectUI.s_dataBeanSelectUI.setMapData();
        SelectLevelController.instince.setZhangName();
        m_dataBeanSelectUI.setChestsProcess();
        // The tuijie check runs only when IsPlayUnlockPetSpine returns false. petIndex and
        // isShowTuijian are cleared afterwards in both cases.
        if (SelectLevelController.instince.IsPlayUnlockPetSpine())
        {

        }
        else
        {
            OpenBackSelectLevelTuijie();
        }
        SelectLevelController.petIndex = -1;
        isShowTuijian = false;
    }

    public void OpenBackSelectLevelTuijie()
    {
        // The diagnostic text is appended to loggerr on every call, before the isShowTuijian
        // check.
        BearMainController.s_bearMainController.loggerr += string.Format("\n 胜利后 返回选关界面、准备打开推荐熊,dataGuoguantuijie.count= {0},服务器开关为{1},isShowTuiJian={2}", GameData.Data_GuoguanTuijian.Count, MarketingController.Instance.isOn[(int)MarketingController.ONOFF.backSelectLvTuiJie_18] == 1 ? "true" : "false", isShowTuijian);
        if (isShowTuijian)
        {
            // Player levels 2, 3 and 4 are checked in that order, and the first locked one is
            // recommended by setting tuijiePlayerId and willunlockPlayerId to its id and opening
            // the matching panel: id 2 opens panel 1, id 3 opens panel 2, id 4 opens panel 4.
            if (GameBean.player_Lv[2] < 0)
            {
                // Looks for an entry whose zhang and guan equal GameBean.zhangIndex and guanIndex;
                // the first match opens a panel and ends the loop.
                for (int i = 0; i < GameData.Data_GuoguanTuijian.Count; i++)
                {
                    DataGGTuijian data = GameData.Data_GuoguanTuijian[i];
                    if (GameBean.zhangIndex == data.zhang && GameBean.guanIndex == data.guan)
                    {
                        if (GameBean.player_Lv[2] < 0)
                        {
                            BearMainController.s_bearMainController.loggerr += "返回 推荐熊三";
                            GameBean.tuijiePlayerId = 2;
                            GameBean.willunlockPlayerId = 2;
                            MarketingController.Instance.OpenBearPanel(1);


                        }
                        else if (GameBean.player_Lv[3] < 0)
                        {
                            BearMainController.s_bearMainController.loggerr += "返回 推荐熊四";
                            GameBean.willunlockPlayerId = 3;
                            GameBean.tuijiePlayerId = 3;
                            MarketingController.Instance.OpenBearPanel(2);
                        }
                        break;
                    }
                }
                // After the loop, the id-2 values are set and panel 1 is opened, whether or not an
                // entry matched.
                GameBean.tuijiePlayerId = 2;
                GameBean.willunlockPlayerId = 2;
                MarketingController.Instance.OpenBearPanel(1);

            }
            else if (GameBean.player_Lv[3] < 0)
            {
                GameBean.willunlockPlayerId = 3;
                GameBean.tuijiePlayerId = 3;
                MarketingController.Instance.OpenBearPanel(2);
            }
            else if (GameBean.player_Lv[4] < 0)
            {
                BearMainController.s_bearMainController.loggerr += "返回 推荐熊五";
                GameBean.willunlockPlayerId = 4;
                GameBean.tuijiePlayerId = 4;
                MarketingController.Instance.OpenBearPanel(4);
            }
        }

    }

    private void openSelectLevelDone(int id)
    {
        // Stage 0 runs once the cloud fully covers the screen: it starts the fade-out, opens the
        // select UI and its camera move, and finishes the menu-map transition. Stage 1 runs after
        // the fade-out: it hides the cloud, loads map data, opens guide 1 and sets the chapter
        // name.
        switch (id)
        {
            case 0:
                cloudBack.DOFade(0, openLevelFadeT2).OnComplete(
                    delegate ()
                    {
                        openSelectLevelDone(1);
                    }
                    );
                m_selectLevelControllerMemory.OpenSelectLevelUI(true);
                m_selectLevelControllerMemory.openSelectLevel(camMoveTime);
                m_lobbyProcess.m_menuMapControllerMemory.openSelectDone();
                menuUI.SetActive(false);
                break;
            case 1:
                cloudBack.gameObject.SetActive(false);
                DataBeanSelectUI.s_dataBeanSelectUI.setMapData();
                GuideController.Instance.OpenGuide(1);
                SelectLevelController.instince.setZhangName();
                break;
        }
    }
    public void SetSelectEffect()
    {
        // Does nothing until the static DataBeanSelectUI instance exists.
        if (DataBeanSelectUI.s_dataBeanSelectUI)
        {
            curGuanSelect = GameBean.guanIndex;
            //取在这章中最新的关卡
            curGuanSelect = MyTools.getCurNewGuanIndex();
            // bagEff is parented to the GameBean.guanIndex child of chapter map
            // GameBean.zhangIndex, its local position is zeroed, and it is lifted by 2 units. Both
            // indices must be in range for map and for that map's children.
            DataBeanSelectUI.s_dataBeanSelectUI.bagEff.gameObject.SetActive(true);
            DataBeanSelectUI.s_dataBeanSelectUI.bagEff.transform.parent = DataBeanSelectUI.s_dataBeanSelectUI.map[GameBean.zhangIndex].GetChild(GameBean.guanIndex).transform;
            DataBeanSelectUI.s_dataBeanSelectUI.bagEff.transform.localPosition = Vector3.zero;
            DataBeanSelectUI.s_dataBeanSelectUI.bagEff.transform.localPosition += Vector3.up * 2f;
        }
    }
    public void closeSelectLevel()
    {
        // The reverse of the open sequence. The select-level camera move starts together with the
        // cloud fade-in over closeLevelFadeT1.
        cloudBack.gameObject.SetActive(true);
        cloudBack.DOFade(1, closeLevelFadeT1).OnComplete(
            delegate ()
            {
                closeSelectLevelDone(0);
            }
                );

        m_selectLevelControllerMemory.closeSelectLevel(camMoveTime);
    }
    private void closeSelectLevelDone(int id)
    {
        switch (id)
        {
            // Under full cloud cover, stage 0 closes the level UI, moves the menu-map camera and
            // re-enables the menu. Stage 1 runs after the fade-out and slides the menu panels in
            // through showMenuUI.
            case 0:
                cloudBack.DOFade(0, closeLevelFadeT2).OnComplete(
                    delegate ()
                    {
                        closeSelectLevelDone(1);
                    }
                   );
                m_selectLevelControllerMemory.closeLevelUI();
                m_lobbyProcess.m_menuMapControllerMemory.closeSelectLevel(camMoveTime);
                menuUI.SetActive(true);
                break;
            case 1:
                showMenuUI();
                cloudBack.gameObject.SetActive(false);
                break;
        }
    }

    public void openXieyi(bool isOpen)
    {
        // Each open adds one to the oneGame counter and saves it at once; closing leaves the
        // counter unchanged.
        xieyi.SetActive(isOpen);
        if (isOpen)
        {
            GameBean.oneGame += 1;
            PlayerPrefs.SetInt("oneGame", GameBean.oneGame);
            PlayerPrefs.Save();
        }

    }

    public void setYiyuedu()
    {
        // Flips the yiyuedu object on or off; gotoMenu treats it being active as the condition for
        // continuing.
        if (yiyuedu.activeSelf)
        {
            yiyuedu.SetActive(false);
        }
        else
        {
            yiyuedu.SetActive(true);
        }
    }
    public void gotoMenu(GameObject button)
    {
        // Stops with a prompt while yiyuedu is inactive. Otherwise it hides yiyuedu's grandparent
        // container, which gotoCover shows again.
        if (!yiyuedu.activeSelf)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("请先同意用户协议");
            return;
        }
        yiyuedu.transform.parent.parent.gameObject.SetActive(false);
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // uiMask blocks input during the camera move. showMenuUI clears it when the menu appears.
        uiMask.SetActive(true);
        m_lobbyProcess.m_menuMapControllerMemory.camMoveStart();
        // closeCoverAction slides the cover out and plays the logo and email outros, and EntryGame
        // cancels the pending logo idle so it cannot restart afterwards.
        closeCoverAction();
        EntryGame();
        if (GameBean.talkingDataYinDaoStep == 0)
        {
            TalkingDataControl.onStep();
        }
    }
    public void gotoChengjiu()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Passing false keeps res_plane on screen. The renwu tab is selected and
        // DayMissionController is initialised before the panel slides in 0.5 s later.
        closeUI(false);
        chooseRenwuChengjiuPlane(0);
        m_dayMissionController.Init();
        // Invoke calls the method by its name, so renaming showChengjiuUI would silently stop the
        // panel from appearing.
        m_lobbyProcess.m_lobbyUIControllerMemory.Invoke("showChengjiuUI", 0.5f);
    }
    public void gotoCover(GameObject button)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Switches to the cover music, blocks the menu with coverMask, slides every panel out
        // (including res_plane), and shows yiyuedu's container again for the next gotoMenu.
        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_fengmian, true);
        coverMask.SetActive(true);
        closeUI(true);
        m_lobbyProcess.m_menuMapControllerMemory.backToCover();
        yiyuedu.transform.parent.parent.gameObject.SetActive(true);
    }
    public void showCover()
    {
        showCoverAction();
    }

    void showCoverAction()
    {
        // Moves the three cover buttons on screen over 1 s. closeCoverAction moves them off:
        // enterGameButton y 46 to -60, img_rightButton y -44 to 44, img_leftButton x 65 to -65.
        enterGame.SetActive(true);
        enterGameButton.DOAnchorPos(new Vector3(-85f, 46f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        img_rightButton.DOAnchorPos(new Vector3(-140f, -44f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        img_leftButton.DOAnchorPos(new Vector3(65f, 106f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        Showlogo();
    }

    void Showlogo()
    {
        // SDKControl.gameNameIndex chooses the logo clip set. Index 1 uses action_3, action_4 and
        // action_5 for the intro, idle and outro; index 2 uses action_6, action_7 and action_8;
        // any other value uses action_0, action_1 and action_2.
        if (SDKControl.gameNameIndex == 1)
        {
            logo_skAnim.AnimationName = "action_3";
        }
        else if (SDKControl.gameNameIndex == 2)
        {
            logo_skAnim.AnimationName = "action_6";
        }
        else
        {
            logo_skAnim.AnimationName = "action_0";
        }
        logo_skAnim.loop = false;
        logo_skAnim.Reset();
        beginGame_skAnim.AnimationName = "action_0";
        beginGame_skAnim.loop = false;
        beginGame_skAnim.Reset();
        // The intro plays once, and logoIdle starts the looping clips 3 s later. The Invoke is by
        // name, and EntryGame cancels it with the same name.
        Invoke("logoIdle", 3f);
        ShowEmail();
    }

    void logoIdle()
    {
        // Switches the logo and start button to their looping idle clips and puts the email
        // skeleton into its loop as well.
        if (SDKControl.gameNameIndex == 1)
        {
            logo_skAnim.AnimationName = "action_4";
        }
        else if (SDKControl.gameNameIndex == 2)
        {
            logo_skAnim.AnimationName = "action_7";
        }
        else
        {
            logo_skAnim.AnimationName = "action_1";
        }
        logo_skAnim.loop = true;
        logo_skAnim.Reset();
        beginGame_skAnim.AnimationName = "action_1";
        beginGame_skAnim.loop = true;
        beginGame_skAnim.Reset();
        EmailIdle();
    }

    void HideLogo()
    {
        // The one-shot outro clips for the logo, start button and email, played when
        // closeCoverAction slides the cover away.
        if (SDKControl.gameNameIndex == 1)
        {
            logo_skAnim.AnimationName = "action_5";
        }
        else if (SDKControl.gameNameIndex == 2)
        {
            logo_skAnim.AnimationName = "action_8";
        }
        else
        {
            logo_skAnim.AnimationName = "action_2";
        }
        logo_skAnim.loop = false;
        logo_skAnim.Reset();
        beginGame_skAnim.AnimationName = "action_2";
        beginGame_skAnim.loop = false;
        beginGame_skAnim.Reset();
        HideEmail();
    }

    void EntryGame()
    {
        // Cancelling the pending idle stops logoIdle from switching the logo back to a loop after
        // the cover has started to close.
        CancelInvoke("logoIdle");
        beginGame_skAnim.AnimationName = "action_2";
        beginGame_skAnim.loop = false;
        beginGame_skAnim.Reset();
    }

    void ShowEmail()
    {
        // The email skeleton uses action_0 for its intro, action_1 for its loop and action_2 for
        // its outro. ClickExchangeBtn plays action_3 once and ClickEmailBtn plays action_4 once,
        // and neither returns to the loop afterwards.
        email_skAnim.AnimationName = "action_0";
        email_skAnim.loop = false;
        email_skAnim.Reset();
    }
    void EmailIdle()
    {
        email_skAnim.AnimationName = "action_1";
        email_skAnim.loop = true;
        email_skAnim.Reset();
    }
    void HideEmail()
    {
        email_skAnim.AnimationName = "action_2";
        email_skAnim.loop = false;
        email_skAnim.Reset();
    }

    public void ClickEmailBtn()
    {
        email_skAnim.AnimationName = "action_4";
        email_skAnim.loop = false;
        email_skAnim.Reset();
    }

    public void ClickExchangeBtn()
    {
        email_skAnim.AnimationName = "action_3";
        email_skAnim.loop = false;
        email_skAnim.Reset();
    }

    void closeCoverAction()
    {
        enterGameButton.DOAnchorPos(new Vector3(-85f, -60f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        img_rightButton.DOAnchorPos(new Vector3(-140f, 44f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        img_leftButton.DOAnchorPos(new Vector3(-65f, 106f, 0f), 1.0f, false).SetEase(Ease.InOutBack);
        HideLogo();
    }

    /// <summary>
    /// Toggle callbacks fire on both select and deselect, so only the select (isOn true) proceeds,
    /// and reselecting the current tab is ignored.
    /// </summary>
    public void selectLabelPlayer(bool isOn)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // The skeleton upgrade view is closed and the click sound played before the isOn check, so
        // this also happens on deselect events.
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
        if (!isOn)
            return;
        if (labelIndex == 0)
        {
            return;
        }
        labelIndex = 0;
        playerNameList.gameObject.SetActive(true);
        petNameList.gameObject.SetActive(false);
        labelPlayer.DOAnchorPos(Vector3.up * 30f, 0.5f);
        labelPet.DOAnchorPos(Vector3.up * -100, 0.5f);
        m_lobbyProcess.m_menuMapControllerMemory.selectPlayer();
        m_dataBeanMenuUI.setPlayerInfor();
    }
    public void selectLabelPet(bool isOn)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // The same guard as selectLabelPlayer, but CloseSkelUpgrade is not called here.
        if (!isOn)
            return;
        if (labelIndex == 1)
        {
            return;
        }
        labelIndex = 1;
        petNameList.gameObject.SetActive(true);
        playerNameList.gameObject.SetActive(false);
        labelPlayer.DOAnchorPos(Vector3.up * -100, 0.5f);
        labelPet.DOAnchorPos(Vector3.up * 30f, 0.5f);
        m_lobbyProcess.m_menuMapControllerMemory.selectPet();
        m_dataBeanMenuUI.setPetInfor();
    }
    public void enableChooseToggle()
    {
        // Only enableChooseToggle checks uiMask for null before using it.
        if (uiMask)
            uiMask.SetActive(true);
    }
    public void disableChooseToggle()
    {
        uiMask.SetActive(false);
    }
    public void togglePlayer(int index)
    {
        // Reads the toggle under labelPlayer at this index, so the deselect event of the toggle
        // being switched off returns here. Picking the current player again only replays its sound
        // while the state is Lobby.
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (!labelPlayer.transform.GetChild(index).GetComponent<Toggle>().isOn)
            return;
        if (GameBean.player_selectPlayerID == index)
        {
            if (ProcessController.curUiState == ProcessController.UiState.Lobby)
            {
                AudioController.Instance.PlayBearSound(index);
            }
            return;
        }
        if (ProcessController.curUiState == ProcessController.UiState.Lobby)
        {
            AudioController.Instance.PlayBearSound(index);
        }
        // selectPlayer runs before the id changes, so the jump-out on the menu map acts on the
        // previously selected player. The marker and info are then refreshed for the new id.
        selectPlayer();
        GameBean.player_selectPlayerID = index;
        setPlayerZhuazi();
        m_dataBeanMenuUI.setPlayerInfor();
    }
    public void togglePlayerWithVip(int index)
    {
        // Sets player_isBuyBear3 to 1 on every call. The selection switches only if the id
        // differs, and UnlockPlayerWithVIP(2) is called afterwards in every case.
        GameBean.player_isBuyBear3 = 1;
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (GameBean.player_selectPlayerID != index)
        {
            selectPlayer();
            GameBean.player_selectPlayerID = index;
            setPlayerZhuazi();
        }
        m_dataBeanMenuUI.setPlayerInfor();
        m_dataBeanMenuUI.UnlockPlayerWithVIP(2);
    }
    public void SetPlayer()
    {
        menuMapController.s_menuMapContrl.playerJumpOut();
        DataBeanMenuUI.Instance.setPlayerInfor();
    }
    public void SetPet()
    {
    }
    public void setPlayerZhuazi()
    {
        // Hides every marker and then shows the one for the selected id; an id at or past the
        // array length throws IndexOutOfRangeException.
        for (int i = 0; i < m_playerZhuazi.Length; i++)
        {
            m_playerZhuazi[i].gameObject.SetActive(false);
        }
        m_playerZhuazi[GameBean.player_selectPlayerID].gameObject.SetActive(true);
    }
    public void clickLeftRightSelectPlayer(int dir)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        selectPlayer();
        // Wraps the id within the child count of labelPlayer. Example: with 5 children, id 4 and
        // dir +1 give 5, which wraps to 0; id 0 and dir -1 give -1, which wraps to 4.
        GameBean.player_selectPlayerID += dir;
        if (GameBean.player_selectPlayerID < 0)
        {
            GameBean.player_selectPlayerID = labelPlayer.transform.childCount - 1;
        }
        else if (GameBean.player_selectPlayerID >= labelPlayer.transform.childCount)
        {
            GameBean.player_selectPlayerID = 0;
        }

        // Sets the toggle for the new id on, so the tab shows the selection that was just
        // computed.
        labelPlayer.transform.GetChild(GameBean.player_selectPlayerID).GetComponent<Toggle>().isOn = true;
        m_dataBeanMenuUI.setPlayerInfor();
    }
    void selectPlayer()
    {
        // Plays the click sound again even though its callers have already played one, then sends
        // the current player out on the menu map.
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        m_lobbyProcessMemory.m_menuMapControllerMemory.playerJumpOut();
        switch (GameBean.player_selectPlayerID)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    public void togglePet(int index)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // The same guards as togglePlayer: a deselect event or the already-selected pet returns
        // early. Pet ids 0 to 4 each play their own clip; other ids play none.
        if (!labelPet.transform.GetChild(index).GetComponent<Toggle>().isOn)
            return;
        if (GameBean.player_selectPetID == index)
        {
            return;
        }
        selectPet();
        GameBean.player_selectPetID = index;
        setPetZhuazi();
        m_dataBeanMenuUI.setPetInfor();
        switch (GameBean.player_selectPetID)
        {
            case 0:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet1Clip, false);
                break;
            case 1:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet2Clip, false);
                break;
            case 2:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet3Clip, false);
                break;
            case 3:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet4Clip, false);
                break;
            case 4:
                AudioController.Instance.PlayBearSound(AudioController.Instance.m_ui_pet5Clip, false);
                break;
        }
    }
    public void setPetZhuazi()
    {
        for (int i = 0; i < m_petZhuazi.Length; i++)
        {
            m_petZhuazi[i].gameObject.SetActive(false);
        }
        m_petZhuazi[GameBean.player_selectPetID].gameObject.SetActive(true);
    }
    public void clickLeftRightSelectPet(int dir)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        selectPet();
        // The same wrap-around as clickLeftRightSelectPlayer, using the child count of labelPet.
        GameBean.player_selectPetID += dir;
        if (GameBean.player_selectPetID < 0)
        {
            GameBean.player_selectPetID = labelPet.transform.childCount - 1;
        }
        else if (GameBean.player_selectPetID >= labelPet.transform.childCount)
        {
            GameBean.player_selectPetID = 0;
        }
        labelPet.transform.GetChild(GameBean.player_selectPetID).GetComponent<Toggle>().isOn = true;
        m_dataBeanMenuUI.setPetInfor();
    }
    void selectPet()
    {
        // Unlike selectPlayer, no click sound is played here.
        m_lobbyProcessMemory.m_menuMapControllerMemory.petJumpOut();
        switch (GameBean.player_selectPetID)
        {
            case 0:

                break;
            case 1:

                break;
            case 2:

                break;
            case 3:

                break;
        }
    }

    public void clickleftArrow(int dir)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Sends dir to the player or pet stepper according to labelIndex; any value other than 0
        // or 1 does nothing.
        switch (labelIndex)
        {
            case 0:
                clickLeftRightSelectPlayer(dir);
                setPlayerZhuazi();
                break;
            case 1:
                clickLeftRightSelectPet(dir);
                setPetZhuazi();
                break;
        }
    }
    public void showUIPlane(int id)
    {
    }
    public void closeUIPlane(int id)
    {
    }
    public void chooseRenwuChengjiuPlane(int id)
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Id 0 shows renwu and id 1 shows chengjiu, and each scrolls its list to the top (a
        // vertical normalized position of 1 is the top). The two toggleback images show the
        // reverse of the panel selection; other ids change nothing.
        if (id == 0)
        {
            renwu.SetActive(true);
            chengjiu.SetActive(false);
            renwuSR.verticalNormalizedPosition = 1;
            renwuSR.normalizedPosition = new Vector2(0, 1);
            toggleback[0].gameObject.SetActive(false);
            toggleback[1].gameObject.SetActive(true);
        }
        else if (id == 1)
        {
            renwu.SetActive(false);
            chengjiu.SetActive(true);
            chengjiuSR.verticalNormalizedPosition = 1;
            toggleback[0].gameObject.SetActive(true);
            toggleback[1].gameObject.SetActive(false);
        }
    }
    public void initRenwuChengjiu()
    {
        // Every item from the previous build is returned to the pool and the lists are cleared, so
        // repeated calls do not pile up items.
        for (int i = 0; i < itemChengjiuList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(itemChengjiuList[i]);
        }
        itemChengjiuList.Clear();
        for (int i = 0; i < itemRenwuList.Count; i++)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(itemRenwuList[i]);
        }
        itemRenwuList.Clear();
        //任务，顺序要求：可领取，未完成，已完成
        //可领取
        for (int i = 0; i < GameData.ToDayMissions.Count; i++)
        {
            // Each list takes three passes so items are spawned in state order 1, then 0, then 2,
            // and entries with any other state are never shown. Example: states [2, 1, 0] spawn
            // index 1, then 2, then 0. beanDayMission needs at least as many entries as
            // ToDayMissions.
            DataDayMission m = GameData.ToDayMissions[i];
            if (GameBean.beanDayMission[i].state == 1)
            {
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemrenwu");
                itemRenwuList.Add(g);
                g.transform.SetParent(renwuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                // Position, scale and anchored position are reset so each pooled item starts at a
                // zero offset and unit scale under the grid, whatever its last use was.
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                // Renwu items also get their index i; chengjiu items receive only their data.
                g.transform.GetComponent<ItemRenwuControl>().setData(m, i);
            }
        }
        //未完成
        for (int i = 0; i < GameData.ToDayMissions.Count; i++)
        {
            if (GameBean.beanDayMission[i].state == 0)
            {
                DataDayMission m = GameData.ToDayMissions[i];
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemrenwu");
                itemRenwuList.Add(g);
                g.transform.SetParent(renwuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                g.transform.GetComponent<ItemRenwuControl>().setData(m, i);
            }
        }
        //已完成
        for (int i = 0; i < GameData.ToDayMissions.Count; i++)
        {
            if (GameBean.beanDayMission[i].state == 2)
            {
                DataDayMission m = GameData.ToDayMissions[i];
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemrenwu");
                itemRenwuList.Add(g);
                g.transform.SetParent(renwuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                g.transform.GetComponent<ItemRenwuControl>().setData(m, i);
            }
        }
        //成就，顺序要求：可领取，未完成，已完成
        //可领取
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            // Same three-pass order for chengjiu, pairing GameData.DATA_Chengjiu[i] with
            // GameBean.beanChengjiu[i].
            DataChengjiu m = GameData.DATA_Chengjiu[i];
            if (GameBean.beanChengjiu[i].state == 1)
            {
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemchengjiu");
                itemChengjiuList.Add(g);
                g.transform.SetParent(chengjiuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                g.transform.GetComponent<ItemChengjiuControl>().setData(m);
            }
        }
        //未完成
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            DataChengjiu m = GameData.DATA_Chengjiu[i];
            if (GameBean.beanChengjiu[i].state == 0)
            {
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemchengjiu");
                itemChengjiuList.Add(g);
                g.transform.SetParent(chengjiuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                g.transform.GetComponent<ItemChengjiuControl>().setData(m);
            }
        }
        //已完成
        for (int i = 0; i < GameData.DATA_Chengjiu.Count; i++)
        {
            DataChengjiu m = GameData.DATA_Chengjiu[i];
            if (GameBean.beanChengjiu[i].state == 2)
            {
                GameObject g = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("itemchengjiu");
                itemChengjiuList.Add(g);
                g.transform.SetParent(chengjiuGrid.transform);
                RectTransform r = g.GetComponent<RectTransform>();
                r.transform.localPosition = Vector3.zero;
                r.transform.localScale = Vector3.one;
                r.anchoredPosition = Vector3.zero;
                g.transform.GetComponent<ItemChengjiuControl>().setData(m);
            }
        }
    }
    public void awardRenwu(GameObject obj)
    {
        // The id comes from the clicked object's name, which must be an integer string because
        // int.Parse throws on anything else. The mission is marked 2 and the lists are rebuilt
        // before the rewards are added.
        int id = int.Parse(obj.name);
        GameBean.beanDayMission[id].state = 2;
        initRenwuChengjiu();
        // rwardType and rwardNum are parallel string arrays. Type 0 adds to gold, 1 to diamond and
        // 2 to power, and any other type is skipped. Example: types ["0","2"] with nums
        // ["100","5"] add 100 gold and 5 power.
        for (int i = 0; i < GameData.DATA_DayMission[id].rwardType.Length; i++)
        {
            int num = int.Parse(GameData.DATA_DayMission[id].rwardNum[i]);
            switch (int.Parse(GameData.DATA_DayMission[id].rwardType[i]))
            {
                case 0:
                    GameBean.player_gold += num;
                    break;
                case 1:
                    GameBean.player_diamond += num;
                    break;
                case 2:
                    GameBean.player_power += num;
                    break;
            }
        }
        // Saved only after all rewards are applied; the red tips are then refreshed.
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        DayMissionController.s_dayMissionController.InitRedTip();
    }

    public void OpenGoldShop()
    {
        // Each shop opener also closes the skeleton upgrade view. Only OpenDiamondShop plays the
        // click sound.
        MarketingController.Instance.OpenGoldShop();
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
    }

    public void CloseGoldShop()
    {
    }
    public void OpenDiamondShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        MarketingController.Instance.OpenDiamondShop();
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
    }

    public void CloseDiamondShop()
    {
    }

    public void OpenPowerShop()
    {
        Shop.Instance.OpenPowerShop();
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
    }

    public void ClosePowerShop()
    {
    }

    public void OpenBear3Panel()
    {
        // Opens the same bear panel index 1 that OpenSelectLevelPanel and
        // OpenBackSelectLevelTuijie use.
        MarketingController.Instance.OpenBearPanel(1);
        DataBeanMenuUI.Instance.CloseSkelUpgrade();
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
    }


    public void OpenPropPanel()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        MarketingController.Instance.ShowBuy(MarketingController.MarketId.prop);
    }

    public void lingquMianfeilibao()
    {
        // The claim is written to both the static field and PlayerPrefs, so Init keeps
        // mianfeilibaoObj hidden from then on. The reward ids {0, 1} with amounts {5000, 500} are
        // passed to showReward.
        newMianfeilibao = 1;
        mianfeilibaoObj.SetActive(false);
        int[] rewardId = new int[2];
        rewardId[0] = 0;
        rewardId[1] = 1;
        int[] number = new int[2];
        number[0] = 5000;
        number[1] = 500;
        GameDataController.s_gameDataController.showReward(rewardId, number, true);
        PlayerPrefs.SetInt("newMianfeilibao", 1);
        PlayerPrefs.Save();
    }
    public GameObject mianfeilibaoObj;
    /// <summary>
    /// Its value serves as the default when Init reads the stored value, so with nothing stored the
    /// object is shown.
    /// </summary>
    public static int newMianfeilibao = 0;
}
