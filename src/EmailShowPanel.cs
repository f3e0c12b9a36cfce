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

    public void Init()
    {
        t_title.text = m_email.Title;
        t_sender.text = m_email.Sender;
        t_time.text = m_email.SendTime;
        t_content.text = m_email.Description;

        string fujie = string.Empty;
        for (int i = 0; i < m_email.FujieList.Count; i++)
        {
            fujie += (i > 0 ? "  " : "") + GameDataController.rewardText(m_email.FujieList[i].Type, m_email.FujieList[i].Num);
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
    /// Claim button: records the id, then grants the attachments once (showReward saves).
    /// </summary>
    public void Lingqu()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        if (!hasFujie() || isLingqu())
        {
            b_lingqu.SetActive(false);
            return;
        }
        int[] ids = new int[m_email.FujieList.Count];
        int[] nums = new int[m_email.FujieList.Count];
        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = m_email.FujieList[i].Type;
            nums[i] = m_email.FujieList[i].Num;
        }

        string already = PlayerPrefs.GetString("alreadyEmail", string.Empty);
        PlayerPrefs.SetString("alreadyEmail", already.Length > 0 ? already + "," + m_email.ID : m_email.ID.ToString());
        PlayerPrefs.Save();
        GameDataController.s_gameDataController.showReward(ids, nums, true);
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
