using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The newbie guide: each step is shown once (progress in PlayerPrefs "guideStep") and ends with
/// NextStep (the guide's tap, or the action it points at).
/// </summary>
public class GuideController : MonoBehaviour
{
    public static GuideController Instance;
    /// <summary>False while a shop panel lies over the 3D map.</summary>
    public bool isCanClick3DObj = true;
    public GameObject m_guidePanel;
    public Text m_guideText;

    static readonly string[] s_guideTips = { "点击“开始游戏”进入关卡地图", "点击第一关开始冒险" };
    int m_curStep = -1;

    void Awake()
    {
        Instance = this;
        m_guidePanel.SetActive(false);
    }

    public void OpenGuide(int step)
    {
        if (step < PlayerPrefs.GetInt("guideStep", 0) || step >= s_guideTips.Length || step == m_curStep)
        {
            return;
        }
        m_curStep = step;
        m_guideText.text = s_guideTips[step];
        m_guidePanel.SetActive(true);
    }

    public void NextStep()
    {
        if (m_curStep < 0)
        {
            return;
        }
        PlayerPrefs.SetInt("guideStep", m_curStep + 1);
        PlayerPrefs.Save();
        m_curStep = -1;
        m_guidePanel.SetActive(false);
    }
}
