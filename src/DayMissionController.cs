using UnityEngine;

/// <summary>
/// The missions and achievements screen on the lobby UI, and the red dot shown while a row can
/// be claimed.
/// </summary>
public class DayMissionController : MonoBehaviour
{
    public static DayMissionController s_dayMissionController;
    public GameObject redTip;
    private LobbyUIController m_lobby;

    public void Initlization(LobbyUIController lobby)
    {
        s_dayMissionController = this;
        m_lobby = lobby;
    }

    public void Init()
    {
        m_lobby.initRenwuChengjiu();
        InitRedTip();
    }

    public void InitRedTip()
    {
        bool claimable = false;
        for (int i = 0; i < GameBean.beanDayMission.Count; i++)
        {
            claimable |= GameBean.beanDayMission[i].state == 1;
        }
        for (int i = 0; i < GameBean.beanChengjiu.Count; i++)
        {
            claimable |= GameBean.beanChengjiu[i].state == 1;
        }
        redTip.SetActive(claimable);
    }
}
