using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Activity panels on the Module prefab: the ranking panel of the championship (MySeverData fills
/// it). isPlayLeiTaiSai is true while the level was entered from the coin arena.
/// </summary>
public class UIActivity : MonoBehaviour {

    public static UIActivity Instance;
    public static bool isPlayLeiTaiSai = false;

    public GameObject paihangPanel;
    public Text t_paihangTitle;
    public Text t_myTop;
    public Text t_worldTop;

    void Awake()
    {
        Instance = this;
        paihangPanel.SetActive(false);
    }

    public void openPaihang()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        t_paihangTitle.text = MySeverData.isPlay_NewZBS ? "新赛季争霸赛排行榜" : "争霸赛排行榜";
        t_myTop.text = string.Empty;
        t_worldTop.text = string.Empty;
        paihangPanel.SetActive(true);
    }

    public void closePaihang()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        paihangPanel.SetActive(false);
    }

    public void showMyTop(string text)
    {
        t_myTop.text = text;
    }

    public void showWorldTop(string text)
    {
        t_worldTop.text = text;
    }
}
