using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The open mail (on About.EmailShowObj). Opening marks it read in GameBean.alreadyRead; a type 1
/// mail's attachments are claimed once, and the claimed id is kept in PlayerPrefs "alreadyEmail"
/// (comma-separated), which About.GetEmailLsit sends so the server leaves the mail out.
/// </summary>
public class EmailShowPanel : MonoBehaviour {

    public Email m_email;

    public Text t_title;
    public Text t_sender;
    public Text t_time;
    public Text t_content;
    public Text t_fujie;
    public GameObject b_lingqu;

    private static readonly string[] rewardNames = { "金币", "钻石", "体力", "道具1", "道具2", "道具3" };

    public void Init()
    {
        t_title.text = m_email.Title;
        t_sender.text = m_email.Sender;
        t_time.text = m_email.SendTime;
        t_content.text = m_email.Description;

        string fujie = string.Empty;
        for (int i = 0; i < m_email.FujieList.Count; i++)
        {
            Fujie f = m_email.FujieList[i];
            string name = f.Type >= 0 && f.Type < rewardNames.Length ? rewardNames[f.Type] : "奖励";
            fujie += (i > 0 ? "  " : "") + name + "x" + f.Num;
        }
        t_fujie.text = fujie.Length > 0 ? "附件：" + fujie : string.Empty;
        b_lingqu.SetActive(hasFujie() && !isLingqu());

        m_email.isRead = true;
        if (!GameBean.alreadyRead.Contains(m_email.ID))
        {
            GameBean.alreadyRead.Add(m_email.ID);
            BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        }
    }

    /// <summary>
    /// Claim button: grants the attachments once, then records the id and saves.
    /// </summary>
    public void Lingqu()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (!hasFujie() || isLingqu())
        {
            b_lingqu.SetActive(false);
            return;
        }
        string reward = string.Empty;
        for (int i = 0; i < m_email.FujieList.Count; i++)
        {
            reward += (i > 0 ? ";" : "") + m_email.FujieList[i].Type + "," + m_email.FujieList[i].Num;
        }

        string already = PlayerPrefs.GetString("alreadyEmail", string.Empty);
        PlayerPrefs.SetString("alreadyEmail", already.Length > 0 ? already + "," + m_email.ID : m_email.ID.ToString());
        PlayerPrefs.Save();
        if (!GameBean.alreadyRewardEmailList.Contains(m_email.ID))
        {
            GameBean.alreadyRewardEmailList.Add(m_email.ID);
        }

        GameDataController.s_gameDataController.showReward(reward);
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        b_lingqu.SetActive(false);
    }

    private bool hasFujie()
    {
        return m_email.Type == 1 && m_email.FujieList.Count > 0;
    }

    private bool isLingqu()
    {
        string already = "," + PlayerPrefs.GetString("alreadyEmail", string.Empty) + ",";
        return already.Contains("," + m_email.ID + ",");
    }
}
