/*
 * Shows the recommended bear for the current level, read from GameData with GameBean.zhangIndex
 * and guanIndex, and shows its lock state from GameBean.player_Lv. Init must run first, because
 * curBearId carries its choice to SetUiState and BuyTuijian, and both do nothing useful while it
 * is -1. Awake publishes the instance through the static Instance field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡详情里的推荐熊：显示关卡推荐的熊、是否解锁，未解锁时给出购买按钮。
/// </summary>
public class TuiJieController : MonoBehaviour
{
    public static TuiJieController Instance;
    public GameObject TuijianPanel;
    public Image bearImage;
    public Sprite[] bearSprites;
    public Text stateText;
    public GameObject lockMark;
    public GameObject buyButton;

    // 当前推荐的熊，-1 表示没有
    int curBearId = -1;

    void Awake()
    {
        Instance = this;
    }

    public void Init(bool isTuijian)
    {
        TuijianPanel.SetActive(isTuijian);
        if (!isTuijian)
        {
            curBearId = -1;
            return;
        }
        // Only the first tuijian entry is used, and it indexes both bearSprites and player_Lv, so
        // it must be in range for both.
        curBearId = GameData.DATA_Zhang[GameBean.zhangIndex][GameBean.guanIndex].tuijian[0];
        bearImage.sprite = bearSprites[curBearId];
        SetUiState();
    }

    /// <summary>
    /// 购买后刷新推荐熊的解锁状态。
    /// </summary>
    public void SetUiState()
    {
        if (curBearId < 0)
        {
            return;
        }
        // A negative level means locked: for example, player_Lv[2] = -1 shows the lock and the buy
        // button, and the text 推荐熊3：未解锁.
        bool isLock = GameBean.player_Lv[curBearId] < 0;
        lockMark.SetActive(isLock);
        buyButton.SetActive(isLock);
        stateText.text = "推荐熊" + (curBearId + 1) + (isLock ? "：未解锁" : "：已解锁");
    }

    /// <summary>
    /// 打开推荐熊的购买面板。
    /// </summary>
    public void BuyTuijian()
    {
        GameBean.tuijiePlayerId = curBearId;
        // Bears 1 to 4 open panels 0, 1, 2 and 4. Any other id opens nothing, but tuijiePlayerId
        // is still set.
        switch (curBearId)
        {
            case 1:
                MarketingController.Instance.OpenBearPanel(0);
                break;
            case 2:
                MarketingController.Instance.OpenBearPanel(1);
                break;
            case 3:
                MarketingController.Instance.OpenBearPanel(2);
                break;
            case 4:
                MarketingController.Instance.OpenBearPanel(4);
                break;
        }
    }
}
