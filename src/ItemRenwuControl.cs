using UnityEngine;
using UnityEngine.UI;

/// <summary>A row of the day's missions. The object's name is the mission's index.</summary>
public class ItemRenwuControl : MonoBehaviour
{
    public Text title;
    public Text progress;
    public Text reward;
    public GameObject b_lingqu;
    public GameObject done;

    public void setData(DataDayMission mission, int index)
    {
        gameObject.name = index.ToString();
        BeanDayMission bean = GameBean.beanDayMission[index];
        title.text = mission.infor;
        progress.text = bean.progress + "/" + mission.target;
        reward.text = string.Empty;
        for (int i = 0; i < mission.rwardType.Length; i++)
        {
            reward.text += (i > 0 ? " " : string.Empty) + GameDataController.rewardText(int.Parse(mission.rwardType[i]), int.Parse(mission.rwardNum[i]));
        }
        b_lingqu.SetActive(bean.state == 1);
        done.SetActive(bean.state == 2);
    }

    /// <summary>The claim button: only a claimable row (state 1) is handed to awardRenwu.</summary>
    public void lingqu()
    {
        if (GameBean.beanDayMission[int.Parse(gameObject.name)].state != 1)
        {
            return;
        }
        LobbyUIController.s_lobbyUIController.awardRenwu(gameObject);
    }
}
