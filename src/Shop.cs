/*
 * Drives the shop panels: it opens and closes each one and runs the in-game exchanges that turn
 * diamonds into power or gold. Exchanges go through payDiamond, which takes the cost from GameBean
 * or, when the player is short, shows a toast and opens the diamond offer; showReward then hands
 * out the reward. Panels sold for money show their price text from SDKControl.priceDescription
 * only when isShowRmbInShop is set. Purchase results arrive in SDKControl.successCallBack, which
 * closes the selling panels itself. Awake starts with every panel and the extra close buttons
 * hidden.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店面板：体力、金币（钻石兑换）、钻石、VIP、道具礼包、新手礼包、月卡等。
/// </summary>
public class Shop : MonoBehaviour
{
    public static Shop Instance;

    // 购买按钮图片：0 购买，1 领取
    public Sprite[] BtnSprites;
    public GameObject propPanel;
    public GameObject bear3Panel;
    public Text bear3Price;
    public GameObject powerShop;
    public GameObject goldShop2;
    public GameObject diamondShop;
    // 钻石商店三档（计费点 4/5/6）的价格
    public Text[] diamondPrices;
    public GameObject yuekaPanel;
    public GameObject xinshouPanel;
    public Text xinshouPrice;
    public GameObject baoyuejiangliPanel;
    public GameObject wobiPanel;
    // 资费说明
    public Text zifeiText;
    // 营销面板上的另一种关闭按钮
    public GameObject[] mmCloseBtns;

    // 体力兑换：按钮名 0/1/2
    static readonly int[] powerNum = { 5, 10, 20 };
    /// <summary>
    /// Paired by tier with powerNum, so tier 2 costs 40 diamonds for 20 power.
    /// </summary>
    static readonly int[] powerCost = { 10, 20, 40 };
    // 金币兑换：id 0/1/2
    static readonly int[] goldNum = { 1000, 5000, 10000 };
    /// <summary>
    /// Paired by tier with goldNum, so BuyGold2(1) costs 450 diamonds for 5000 gold.
    /// </summary>
    static readonly int[] goldCost = { 100, 450, 800 };

    // 新手礼包从哪个商店打开：0 金币，1 钻石，-1 其他
    int xinshouFrom = -1;

    void Awake()
    {
        Instance = this;
        propPanel.SetActive(false);
        bear3Panel.SetActive(false);
        powerShop.SetActive(false);
        goldShop2.SetActive(false);
        diamondShop.SetActive(false);
        yuekaPanel.SetActive(false);
        xinshouPanel.SetActive(false);
        baoyuejiangliPanel.SetActive(false);
        wobiPanel.SetActive(false);
        SetMMCloseBtn(false);
    }

    /// <summary>
    /// 打开 VIP（熊2）面板；isAnim 为 true 时弹出动画。
    /// </summary>
    public void OpenBear3Panel(bool isAnim)
    {
        bear3Panel.SetActive(true);
        if (isAnim)
        {
            // The panel grows from zero to full size over 0.3 seconds through DOTween.
            bear3Panel.transform.localScale = Vector3.zero;
            bear3Panel.transform.DOScale(Vector3.one, 0.3f);
        }
        bear3Price.text = SDKControl.priceDescription(3);
        bear3Price.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        showZifeiInfor(3);
    }

    public void CloseBear3Panel()
    {
        bear3Panel.SetActive(false);
    }

    public void BuyBear3()
    {
        // Starts the paid unlock of billing id 3; on success, SDKControl.successCallBack closes
        // this panel.
        MarketingController.Instance.unlock(3);
    }

    public void ClosePropPanel()
    {
        propPanel.SetActive(false);
    }

    public void OpenPowerShop()
    {
        powerShop.SetActive(true);
    }

    public void ClosePowerShop()
    {
        powerShop.SetActive(false);
    }

    /// <summary>
    /// 用钻石买体力，按钮名（或 "_" 后的部分）是档位 0/1/2。
    /// </summary>
    public void buyPower(GameObject btn)
    {
        // The part after the last '_' is the tier, so "power_2" gives 2. A name without '_' is
        // parsed whole, because LastIndexOf returns -1. A tier outside 0..2 throws.
        int id = int.Parse(btn.name.Substring(btn.name.LastIndexOf('_') + 1));
        if (!payDiamond(powerCost[id]))
        {
            return;
        }
        GameDataController.s_gameDataController.showReward(new int[] { 2 }, new int[] { powerNum[id] }, true);
    }

    public void OpenGoldShop2()
    {
        goldShop2.SetActive(true);
    }

    public void CloseGoldShop2()
    {
        goldShop2.SetActive(false);
    }

    /// <summary>
    /// 用钻石买金币，id 是档位 0/1/2。
    /// </summary>
    public void BuyGold2(int id)
    {
        if (!payDiamond(goldCost[id]))
        {
            return;
        }
        GameDataController.s_gameDataController.showReward(new int[] { 0 }, new int[] { goldNum[id] }, true);
    }

    // 扣钻石（showReward 随后发放并保存）；不足时提示并转去买钻石
    bool payDiamond(int cost)
    {
        // The click sound plays whether or not the payment goes through.
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // A cost equal to the balance is accepted and leaves 0 diamonds.
        if (GameBean.player_diamond < cost)
        {
            BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("钻石不足！");
            MarketingController.Instance.ShowBuy(MarketingController.MarketId.diamond2000_6);
            return false;
        }
        GameBean.player_diamond -= cost;
        return true;
    }

    /// <summary>
    /// 钻石商店，三档用人民币购买（计费点 4/5/6，按钮调 MarketingController.unlock）。
    /// </summary>
    public void OpenDiamondShop()
    {
        diamondShop.SetActive(true);
        // diamondPrices needs three entries, for billing ids 4, 5 and 6 in that order.
        for (int i = 0; i < 3; i++)
        {
            diamondPrices[i].text = SDKControl.priceDescription(4 + i);
            diamondPrices[i].gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        }
    }

    public void CloseDiamondShop()
    {
        diamondShop.SetActive(false);
    }

    public void openYuekaPlane()
    {
        yuekaPanel.SetActive(true);
    }

    public void closeYuekaPlane()
    {
        yuekaPanel.SetActive(false);
    }

    /// <summary>
    /// 新手礼包（计费点 11，按钮调 MarketingController.buyXinshou）。from：0 金币商店，1 钻石商店，-1 其他。
    /// </summary>
    public void openXinshou(int from)
    {
        // Stored for closeXinshou, and it keeps this value until the next open.
        xinshouFrom = from;
        xinshouPanel.SetActive(true);
        xinshouPrice.text = SDKControl.priceDescription(11);
        xinshouPrice.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        showZifeiInfor(11);
    }

    /// <summary>
    /// 关闭新手礼包，回到打开它的商店。
    /// </summary>
    public void closeXinshou()
    {
        xinshouPanel.SetActive(false);
        // Any value other than 0 or 1 closes the pack without opening another shop.
        if (xinshouFrom == 0)
        {
            OpenGoldShop2();
        }
        else if (xinshouFrom == 1)
        {
            OpenDiamondShop();
        }
    }

    public void openBaoyuejiangliPanel()
    {
        baoyuejiangliPanel.SetActive(true);
    }

    public void closeBaoyuejiangliPanel()
    {
        baoyuejiangliPanel.SetActive(false);
    }

    public void openWobiPlane()
    {
        wobiPanel.SetActive(true);
    }

    public void closeWobiPlane()
    {
        wobiPanel.SetActive(false);
    }

    public void SetMMCloseBtn(bool isShow)
    {
        // Every slot of the array must be assigned, since each one is shown or hidden in turn.
        for (int i = 0; i < mmCloseBtns.Length; i++)
        {
            mmCloseBtns[i].SetActive(isShow);
        }
    }

    /// <summary>
    /// 显示计费点 id 的资费说明。
    /// </summary>
    public void showZifeiInfor(int id)
    {
        zifeiText.text = SDKControl.priceDescription(id);
        // The text is made visible on each call, whichever panel asked for it.
        zifeiText.gameObject.SetActive(true);
    }
}
