using System;
using UnityEngine;

/// <summary>
/// The boot object's controller: starts the boot process and the loading screen, creates the
/// audio, the game data, the spawn pools and the module prefab when the loading timer reaches
/// their steps (LoadingUiController.RunLoading), and hands out the modules through the ...Memory
/// properties.
/// </summary>
public class BearMainController : MonoBehaviour
{
    public static BearMainController s_bearMainController;
    /// <summary>0 first start, 1 back from a level, 2 reload the lobby (the loading screen's mode).</summary>
    public static int isFirstInGame = 0;

    public LoadingUiController loadingUiController;
    internal CGController m_cgController;
    internal GameObject m_CGPanel;
    public bool isShowRmbInShop;
    public bool isSucceedSdk;
    /// <summary>Running log text that the marketing code appends to.</summary>
    public string loggerr = string.Empty;

    PromptOptionInfomationController m_promptOptionInfomationController;
    SpawnPoolManagerController m_spawnPoolManagerController;

    internal PromptOptionInfomationController PromptOptionInfomationControllerMemory
    {
        get { return m_promptOptionInfomationController; }
    }

    internal SpawnPoolManagerController SpawnPoolManagerControllerMemory
    {
        get { return m_spawnPoolManagerController; }
    }

    internal GameDataController GameDataControllerMemory
    {
        get { return GameDataController.s_gameDataController; }
    }

    internal AudioController AudioControllerMemory
    {
        get { return AudioController.Instance; }
    }

    void Start()
    {
        s_bearMainController = this;
        new BootPorcess(this);
        loadingUiController.Initlization(this);
        loadingUiController.isRun = true;
    }

    void Update()
    {
        // Moves the level scene's loading on once LobbyProcess.EndProcess has started it.
        loadingUiController.Loading();
    }

    public void InitAudioController()
    {
        if (AudioController.Instance != null)
        {
            return;
        }
        GameObject obj = new GameObject("AudioController");
        obj.transform.SetParent(transform);
        obj.AddComponent<AudioController>();
    }

    public void InitGameData()
    {
        if (GameDataController.s_gameDataController != null)
        {
            return;
        }
        GameObject obj = new GameObject("GameDataController");
        obj.transform.SetParent(transform);
        obj.AddComponent<GameDataController>();
    }

    public void IniSpawnPoolManager()
    {
        if (m_spawnPoolManagerController != null)
        {
            return;
        }
        GameObject obj = new GameObject("SpawnPoolManager");
        obj.transform.SetParent(transform);
        m_spawnPoolManagerController = obj.AddComponent<SpawnPoolManagerController>();
    }

    public void IniModule()
    {
        GameObject module = (GameObject)Instantiate(Resources.Load("Prefabs/Module", typeof(GameObject)));
        module.name = "Module";
        m_promptOptionInfomationController = module.GetComponent<PromptOptionInfomationController>();

        // The marketing switches come from the server; on failure the error goes to Init, whose
        // own defaults then stay.
        string s;
        try
        {
            s = FHttp.onOff(GameSystemController.Instance.gameUid);
        }
        catch (Exception e)
        {
            s = "{\"error\":\"connectToServer\",\"error_description\":\"" + e.Message + "\"}";
        }
        MarketingController.Instance.Init(s);
    }
}
