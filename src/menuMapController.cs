using DG.Tweening;
using UnityEngine;

/// <summary>
/// The 3D menu scene behind the lobby: the selected bear and pet, and the camera moves between
/// the cover, the menu and the chapter map.
/// </summary>
public class menuMapController : MonoBehaviour
{
    public static menuMapController s_menuMapContrl;
    /// <summary>The lobby's entry path, copied from BearMainController.isFirstInGame.</summary>
    public static int isFirstInGame = 0;

    /// <summary>A child per bear and per pet; only the selected one is shown.</summary>
    public GameObject playerList;
    public GameObject petList;
    public Transform m_camera;
    public Vector3 coverCamPos = new Vector3(0, 2, -12);
    public Vector3 menuCamPos = new Vector3(0, 1, -6);
    public Vector3 selectLevelCamPos = new Vector3(0, 12, -6);
    public float camMoveTime = 1;

    int shownPlayer = -1;
    int shownPet = -1;

    void Awake()
    {
        s_menuMapContrl = this;
    }

    void Start()
    {
        m_camera.localPosition = isFirstInGame == 0 ? coverCamPos : menuCamPos;
    }

    void Update()
    {
        if (shownPlayer != GameBean.player_selectPlayerID)
        {
            shownPlayer = GameBean.player_selectPlayerID;
            ShowOnly(playerList, shownPlayer);
        }
        if (shownPet != GameBean.player_selectPetID)
        {
            shownPet = GameBean.player_selectPetID;
            ShowOnly(petList, shownPet);
        }
    }

    static void ShowOnly(GameObject list, int index)
    {
        for (int i = 0; i < list.transform.childCount; i++)
        {
            list.transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }

    /// <summary>The shown bear leaves; the selected one comes in on the next frame.</summary>
    public void playerJumpOut()
    {
        shownPlayer = -1;
    }

    public void petJumpOut()
    {
        shownPet = -1;
    }

    public void selectPlayer()
    {
        playerJumpOut();
    }

    public void selectPet()
    {
        petJumpOut();
    }

    /// <summary>From the cover to the menu; the menu panels come in when the camera arrives.</summary>
    public void camMoveStart()
    {
        AudioController.Instance.PlayBackSound(AudioController.Instance.m_bg_menuClip, true);
        m_camera.DOLocalMove(menuCamPos, camMoveTime, false).OnComplete(delegate ()
        {
            LobbyUIController.s_lobbyUIController.showMenuUI();
        });
    }

    public void backToCover()
    {
        m_camera.DOLocalMove(coverCamPos, camMoveTime, false).OnComplete(delegate ()
        {
            LobbyUIController.s_lobbyUIController.showCover();
        });
    }

    public void backToMenu()
    {
        LobbyUIController.s_lobbyUIController.showMenuUI();
    }

    public void openSelectLevel(float moveTime)
    {
        m_camera.DOLocalMove(selectLevelCamPos, moveTime, false);
    }

    /// <summary>The chapter map has taken over the screen: the menu scene hides.</summary>
    public void openSelectDone()
    {
        m_camera.localPosition = selectLevelCamPos;
        gameObject.SetActive(false);
    }

    public void closeSelectLevel(float moveTime)
    {
        m_camera.DOLocalMove(menuCamPos, moveTime, false);
    }

    /// <summary>Back from a level: 1 opens the chapter map, anything else the menu.</summary>
    public void gameBackToMenu(int id)
    {
        if (id == 1)
        {
            LobbyUIController.s_lobbyUIController.gameBackSelectMap();
        }
        else
        {
            m_camera.localPosition = menuCamPos;
            LobbyUIController.s_lobbyUIController.showMenuUI();
        }
    }
}
