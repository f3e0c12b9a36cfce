/*
 * Fills one challenge row from plain values: the texts, a reward sprite looked up by
 * awardSpriteType in the shared RwardTypeSpritControl table, and a done mark shown for any state
 * above zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡详情里的一条挑战。
/// </summary>
public class TiaoZhanInfoItem : MonoBehaviour
{
    public Text contentText;
    public Text targetNumText;
    public Image awardImage;
    public Text awardNumText;
    // 挑战完成的标记
    public GameObject doneMark;

    public void SetValue(int targetNum, int state, string content, int awardSpriteType, int awardNum)
    {
        contentText.text = content;
        targetNumText.text = targetNum + string.Empty;
        // awardSpriteType must be a valid index into TypeSprites, or this lookup throws.
        awardImage.sprite = RwardTypeSpritControl.s_rwardTypeSpriiteControl.TypeSprites[awardSpriteType];
        awardNumText.text = "x" + awardNum;
        doneMark.SetActive(state > 0);
    }
}
