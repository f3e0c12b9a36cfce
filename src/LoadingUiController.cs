/*
 * Runs the loading screen frame by frame. While isRun is set, Update advances a float timer and
 * fires setup steps at exact timer values, with the sequence chosen by
 * BearMainController.isFirstInGame. Case 0 is the full first boot and ends waiting for a tap. Case
 * 1 returns to the menu map, and case 2 rebuilds the lobby and ends its process. Separately, Init
 * starts an additive async scene load held back from activation, which Loading releases once its
 * smoothed progress reaches 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml.Serialization;
using UnityEngine.SocialPlatforms;

public class LoadingUiController : MonoBehaviour
{
    /// <summary>
    /// Set by Initlization rather than Awake, so it is null until BearMainController initializes
    /// this component.
    /// </summary>
    public static LoadingUiController Instance;
    public int gamingBackId = 0;
    public int isFaildUpgrade = 0;
    public Sprite[] m_loadingSpriteTips;
    public Image loadingTipsImage;

    /// <summary>
    /// Steps of 0.5 or 1 are exact in float arithmetic, so the == checks in RunLoading do hit.
    /// SpawnAdd and NextStep keep it on the same half-step grid.
    /// </summary>
    public float timer;
    public bool isRun;
    public Text dengdaiDes;
    public GameObject nextButton;
    public GameObject duquzhong;

    internal string levelName;
    internal bool isSucceedLoaded;
    AsyncOperation async;
    float _nowprocess;
    uint toProcess;

    public GameObject LoadinGameObject;
    public Slider m_loadSlider;
    public Text m_LoadText;
    int framesAtFull;


    LoadingUiController() { }
    internal void Initlization(BearMainController bearMainController) {
        Instance = this;
    }

    void Update() { 
            RunLoading();
    }
    void OnEnable() {
    }

    //加载场景的初始化工作
    public void Init()
    { 
            isSucceedLoaded = false;
            toProcess = 0;
            _nowprocess = 0;
            // The integer Random.Range excludes its maximum, giving 0 to 3, so m_loadingSpriteTips
            // needs at least four sprites.
            int n = Random.Range(0, 4);
            loadingTipsImage.sprite = m_loadingSpriteTips[n];        
            StartCoroutine(loadScene(levelName));
    }
    /// <summary>
    /// Unity stops reported progress at 0.9 while activation is held, so 0.9 or more counts as 100.
    /// Otherwise progress 0.45 gives a target of 45. The displayed value climbs 0.5 per call, so
    /// reaching 100 takes at least 200 calls. At 100 activation is allowed and async is cleared, so
    /// later calls return early.
    /// </summary>
    public void Loading()
    {
        if (async == null) {
            return;
        }
        if (async.progress < 0.9f)
        {
            toProcess = (uint)(async.progress * 100);
        }
        else
            toProcess = 100;
        //循序渐进的显示进度，不是一下子显示出来的
        if (_nowprocess < toProcess)
        {
            _nowprocess += 0.5f;
        }

        if (_nowprocess == 100)
        {
            async.allowSceneActivation = true;
            isSucceedLoaded = true;
            async = null;
            return;
        }
        Debug.Log("async.allowSceneActivation==" + async.allowSceneActivation + "    async.progress ==" + async.progress);
    }

    IEnumerator loadScene(string levelName)
    {
        // Additive loading keeps the current scene and adds the new one on top.
        async = Application.LoadLevelAdditiveAsync(levelName);
        //默认情况下allowSceneActivation为true，为true的时候加载完成会直接跳转，这里设置为false，先不进行跳转
        async.allowSceneActivation = false;
         yield return async;
    }


    public void SpawnAdd() {
        timer += 0.5f;       
    }

    public void InitTips() {
        int n = Random.Range(0, 4);
        loadingTipsImage.sprite = m_loadingSpriteTips[n]; 
    }



    public void RunLoading() {
        if (!isRun) {
            return;
        }
        switch (BearMainController.isFirstInGame)
        {

            // Adds 0.5 per frame, so timer 1 is reached on the second frame and timer 2 on the
            // fourth. The cap check lets timer reach 100.5, which the later clamp pulls back to
            // 100.
            case 0:
                dengdaiDes.gameObject.SetActive(true);

                if (timer <= 100)
                {
                    timer += 0.5f;
                    m_LoadText.text = (int)timer + "%";
                    this.m_loadSlider.value = timer / 100;
                }
                if (timer == 1)
                {
                    BearMainController.s_bearMainController.InitAudioController();
                    AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_fengmian, true);
                }
                if (timer == 2)
                {
                    BootPorcess.Instance.IniUI();
                    BearMainController.s_bearMainController.InitGameData();
                    GameDataController.s_gameDataController.InitData();
                    GameDataController.s_gameDataController.InitBean();//通过基类初始化游戏中心数据

                }
                // The int cast matches both 5 and 5.5. Jumping to 6 makes InitLocalBean run once.
                if ((int)timer == 5)
                {
                    GameDataController.s_gameDataController.localDataController.InitLocalBean();//本地数据资源
                    timer = 6;
                }

                // Past 40, while getIsLoadFinish is below 2: a value of 1 triggers the
                // service-download step each frame, and any other value pulls the timer back to
                // 40, so the bar waits there until loading reports done.
                if (timer > 40 && GameDataController.s_gameDataController.localDataController.getIsLoadFinish() < 2)
                {
                    if (GameDataController.s_gameDataController.localDataController.getIsLoadFinish() == 1)
                    {
                        //lcoaldatacontroller开启,过完40 执行之后的内容
                        GameDataController.s_gameDataController.localDataController.setDataInGame_serviceDownLoadFinish();
                    }
                    else
                    {
                        //强制停止
                        timer = 40;
                    }
                }
                if (timer == 48)
                { //初始化一些之后需要生成的东西

                    BearMainController.s_bearMainController.IniSpawnPoolManager();
                }

                if (timer == 59)
                {
                    timer = 59;
                    BearMainController.s_bearMainController.IniModule();
                }
                if (timer == 61)
                {//启动项目
                    timer = 61;
                    BootPorcess.Instance.EndCurProcess();
                }
                if (timer == 70)
                {//启动项目
                    timer = 70;
                    StartCoroutine(LobbyProcess.m_lobby.InitLobbyUi());
                }

                if (timer == 80)
                {
                    timer = 80;
                }
                if (timer == 90)
                {
                    timer = 90;
                    StartCoroutine(LobbyProcess.m_lobby.InitMenuMapUi());
                }
                if (timer >= 100)
                {
                    timer = 100;
                }

                // framesAtFull counts frames spent at 100; on the first frame the tap prompt appears,
                // and after that the text blinks 10 frames on, 10 off.
                if (timer == 100)
                {
                    if (framesAtFull == 0)
                    {
                        duquzhong.SetActive(false);
                        nextButton.SetActive(true);
                        dengdaiDes.text = "点击屏幕继续";
                    }
                    framesAtFull++;
                    if (framesAtFull % 20 < 10)
                    {
                        dengdaiDes.gameObject.SetActive(true);
                    }
                    else
                    {
                        dengdaiDes.gameObject.SetActive(false);
                    }
                }

                break;

            // Adds 1 per frame from whatever value timer holds, so the == checks hit only if it
            // starts on a whole number. At 100 it stops running, hides the screen and returns to
            // the menu map with gamingBackId.
            case 1:
                dengdaiDes.gameObject.SetActive(false);
                if (timer <= 100)
                {
                    timer += 1f;
                    m_LoadText.text = (int)timer + "%";
                    this.m_loadSlider.value = timer / 100;
                }
                if (timer >= 100)
                {
                    timer = 100;
                }
                if (timer == 30)
                {
                    timer = 30;
                    StartCoroutine(LobbyProcess.m_lobby.InitLobbyUi());
                }
                if (timer == 40)
                {//启动项目
                    timer = 40;
                }

                if (timer == 50)
                {
                    timer = 50;
                    StartCoroutine(LobbyProcess.m_lobby.InitMenuMapUi());
                }
                if (timer >= 100)
                {
                    timer = 100;
                }
                if (timer == 100)
                {
                    isRun = false;
                    LoadinGameObject.SetActive(false);

                    menuMapController.s_menuMapContrl.gameBackToMenu(gamingBackId);
                }
                break;
            // At 90 the timer jumps to 91, ends the lobby process and hides the screen. It keeps
            // counting in the background until 100, then clears isRun. This case prints timer
            // without the int cast.
            case 2:
                dengdaiDes.gameObject.SetActive(true);
                if (timer <= 100)
                {
                    timer += 1f;
                    m_LoadText.text = timer + "%";
                    this.m_loadSlider.value = timer / 100;
                }
                if (timer >= 100)
                {
                    timer = 100;
                }
                if (timer == 40)
                {//启动项目
                    StartCoroutine(LobbyProcess.m_lobby.InitLobbyUi());
                }

                if (timer == 60)
                {
                    StartCoroutine(LobbyProcess.m_lobby.InitMenuMapUi());
                }
                if (timer == 90)
                {
                    timer = 91;
                    LobbyProcess.m_lobby.EndProcess();
                    LoadinGameObject.SetActive(false);
                }
                if (timer == 91)
                {
                    timer = 91;
                }
                if (timer == 100)
                {
                    isRun = false;
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the timer one unit forward outside the per-frame stepping.
    /// </summary>
    public void NextStep() {
        timer++;
    }

    /// <summary>
    /// Stops RunLoading, hides the screen and puts nextButton and duquzhong back in their pre-100
    /// state for the next use.
    /// </summary>
    public void next() {
        isRun = false;
        LoadinGameObject.SetActive(false);
        nextButton.SetActive(false);
        duquzhong.SetActive(true);
    }
}
