/*
 * Small lobby helpers: finding the newest open level of the current chapter, formatting seconds as
 * minutes and seconds, and an extension that fetches a transform's RectTransform.
 */
using UnityEngine;

public static class MyTools
{
    /// <summary>The newest open level (state above -1) in GameBean.zhangIndex's chapter.</summary>
    public static int getCurNewGuanIndex()
    {
        int newest = 0;
        BeanZhang zhang = GameBean.beanZhang[GameBean.zhangIndex];
        for (int g = 0; g < zhang.guan.Count; g++)
        {
            if (zhang.guan[g].state > -1)
            {
                // Each later open level overwrites this, so the last one wins; a chapter with no
                // open level returns 0.
                newest = g;
            }
        }
        return newest;
    }

    /// <summary>Seconds as "mm:ss", e.g. 185 gives "03:05".</summary>
    public static string ConvertSecondToTime(int seconds)
    {
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    public static RectTransform rectTransform(this Transform t)
    {
        return t.GetComponent<RectTransform>();
    }
}
