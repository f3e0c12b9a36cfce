/*
 * Shows how many levels of the chapter being browsed are passed, as "passed/total" text. It reads
 * the chapter index from the lobby's level selector and the level states from GameBean.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关地图上正在浏览那一章的通关进度。
/// </summary>
public class CollectUIController : MonoBehaviour
{
    LobbyUIController m_lobbyUIController;
    // 本章已通关数 / 关卡数
    public Text collectNum;

    public void Initlization(LobbyUIController lobbyUIController)
    {
        m_lobbyUIController = lobbyUIController;
        InitFunc();
    }

    /// <summary>
    /// 正在浏览的那一章已通关的关卡数。
    /// </summary>
    public void InitFunc()
    {
        int zhang = m_lobbyUIController.m_selectLevelControllerMemory.tempZhangIndex;
        int passed = 0;
        foreach (BeanGuan guan in GameBean.beanZhang[zhang].guan)
        {
            // Only a state above 0 counts as passed, so states -1, 0, 1, 1 give "2/4".
            if (guan.state > 0)
            {
                passed++;
            }
        }
        collectNum.text = passed + "/" + GameBean.beanZhang[zhang].guan.Count;
    }
}
