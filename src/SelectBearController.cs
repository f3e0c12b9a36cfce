using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制小熊选择界面
/// </summary>
public class SelectBearController : MonoBehaviour {

 
    internal LobbyUIController m_lobbyUIController;
    public GameObject selectBearUIRoot;

    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="lobbyUIController"></param>
    public void Initlization(LobbyUIController lobbyUIController)
    {
        m_lobbyUIController = lobbyUIController;
    }

    public void IniFunc()
    {
    }

    /// <summary>
    /// 模型操作按钮点击响应
    /// </summary>
    /// <param name="btn"></param>
    public void ClickButtonSelectBear(GameObject btn)
    {
    }
}
