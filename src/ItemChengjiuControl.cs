/*
 * Fills one achievement row from its data entry and the bean at the same list position, and claims
 * its reward. setData stores that position so lingqu can reach both lists again later.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A row of the achievements.</summary>
public class ItemChengjiuControl : MonoBehaviour
{
    public Text title;
    public Text progress;
    public Text reward;
    public GameObject b_lingqu;
    public GameObject done;
    private int index;

    public void setData(DataChengjiu a)
    {
        // The entry must be an element of GameData.DATA_Chengjiu, because its position also
        // indexes GameBean.beanChengjiu; an entry that is not found gives -1, and the bean lookup
        // then throws.
        index = GameData.DATA_Chengjiu.IndexOf(a);
        gameObject.name = "chengjiu" + index;
        BeanChengjiu bean = GameBean.beanChengjiu[index];
        title.text = a.infor;
        progress.text = bean.progress + "/" + a.target;
        reward.text = string.Empty;
        for (int i = 0; i < a.rwardType.Length; i++)
        {
            reward.text += (i > 0 ? " " : string.Empty) + GameDataController.rewardText(int.Parse(a.rwardType[i]), int.Parse(a.rwardNum[i]));
        }
        // State 1 shows the claim button, state 2 the done mark, and any other state shows
        // neither.
        b_lingqu.SetActive(bean.state == 1);
        done.SetActive(bean.state == 2);
    }

    /// <summary>Grants the reward once (showReward saves), marks the row done and refreshes the lists.</summary>
    public void lingqu()
    {
        if (GameBean.beanChengjiu[index].state != 1)
        {
            return;
        }
        // The state becomes 2 before the reward is granted, so a second tap returns at the check
        // above.
        GameBean.beanChengjiu[index].state = 2;
        DataChengjiu a = GameData.DATA_Chengjiu[index];
        GameDataController.s_gameDataController.showReward(System.Array.ConvertAll(a.rwardType, int.Parse), System.Array.ConvertAll(a.rwardNum, int.Parse), true);
        LobbyUIController.s_lobbyUIController.initRenwuChengjiu();
        DayMissionController.s_dayMissionController.InitRedTip();
    }
}
