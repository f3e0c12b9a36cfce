using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby process: builds the lobby UI and the menu map, and leaves the lobby for a level.
/// </summary>
public class LobbyProcess
{
    public static LobbyProcess m_lobby;
    BearMainController m_bearMainController;
    LobbyUIController m_lobbyUIController;
    menuMapController m_menuMapController;

    internal LobbyUIController m_lobbyUIControllerMemory
    {
        get { return m_lobbyUIController; }
    }

    internal menuMapController m_menuMapControllerMemory
    {
        get { return m_menuMapController; }
    }

    public LobbyProcess(BearMainController bearMainController)
    {
        m_lobby = this;
        m_bearMainController = bearMainController;
    }

    public IEnumerator InitLobbyUi()
    {
        // A reload replaces the lobby that is still up.
        if (m_lobbyUIController)
        {
            Object.Destroy(m_lobbyUIController.gameObject);
        }
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Lobby/LobbyUI", typeof(GameObject)));
        obj.name = "LobbyUI";
        m_lobbyUIController = obj.GetComponent<LobbyUIController>();
        // The lobby picks its entry path (cover, menu or reload) from this.
        menuMapController.isFirstInGame = BearMainController.isFirstInGame;
        m_lobbyUIController.Initialization(this);
        yield return null;
    }

    public IEnumerator InitMenuMapUi()
    {
        if (m_menuMapController)
        {
            Object.Destroy(m_menuMapController.gameObject);
        }
        GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Lobby/MenuMap", typeof(GameObject)));
        obj.name = "MenuMap";
        m_menuMapController = obj.GetComponent<menuMapController>();
        yield return null;
    }

    /// <summary>
    /// Leaves the lobby for the chosen level: the lobby objects go, and the loading screen loads
    /// the level scene (BearMainController.Update drives LoadingUiController.Loading).
    /// </summary>
    public void EndProcess()
    {
        if (SelectLevelController.instince)
        {
            Object.Destroy(SelectLevelController.instince.gameObject);
        }
        SelectLevelController.instince = null;
        if (m_lobbyUIController)
        {
            Object.Destroy(m_lobbyUIController.gameObject);
        }
        if (m_menuMapController)
        {
            Object.Destroy(m_menuMapController.gameObject);
        }
        m_lobbyUIController = null;
        m_menuMapController = null;

        LoadingUiController loading = m_bearMainController.loadingUiController;
        loading.levelName = "Level_" + GameBean.zhangIndex + "_" + GameBean.guanIndex;
        loading.LoadinGameObject.SetActive(true);
        loading.Init();
    }
}
