using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the mail list (pool prefab "emailItem"). Children: 0 the state Image, 1 the title,
/// 2 the sender, 3 the time.
/// </summary>
public class EmailListItem : MonoBehaviour {

    public Email m_email;

    public void Init()
    {
        transform.GetChild(1).GetComponent<Text>().text = m_email.Title;
        transform.GetChild(2).GetComponent<Text>().text = m_email.Sender;
        transform.GetChild(3).GetComponent<Text>().text = m_email.SendTime;
    }

    /// <summary>
    /// Tap on the row: opens the mail. Rows are spawned in player_emailList order, so the row's
    /// place in About's list is the mail's index.
    /// </summary>
    public void OnClick()
    {
        int index = About.s_about.emailItemList.IndexOf(this);
        if (index >= 0)
        {
            About.s_about.OpenEmailDescription(index);
        }
    }
}
