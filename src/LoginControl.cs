using System;
using UnityEngine;

/// <summary>The day's login: on the first start of a new day the day's missions start over.</summary>
public class LoginControl : MonoBehaviour
{
    public void setData()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("lastLoginDate", string.Empty) == today)
        {
            return;
        }
        for (int i = 0; i < GameBean.beanDayMission.Count; i++)
        {
            GameBean.beanDayMission[i].state = 0;
            GameBean.beanDayMission[i].progress = 0;
        }
        PlayerPrefs.SetString("lastLoginDate", today);
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
    }
}
