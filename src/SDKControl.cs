/*
 * Handles billing through per-channel price tables indexed by billing id, the player's lasting
 * uid, the Android call that starts a payment, and the callback that grants what was bought. A
 * purchase starts in onBilling and ends in successCallBack, which unlocks a bear or grants
 * currency through showReward, closes the selling panel and then saves GameBean. priceDescription
 * builds the fee text from curprice, so curprice must be set before any price is shown.
 */
using System;
using UnityEngine;

/// <summary>
/// 支付与渠道信息。计费点 id：0 熊1，1 熊3，2 活动礼包，3 VIP（熊2），4/5/6 钻石400/1000/2000，
/// 7/8/9 金币4000/10000/20000，10 道具礼包，11 新手礼包，12 熊4价格，13 熊4计费。
/// </summary>
public class SDKControl : MonoBehaviour
{
    public static SDKControl _Instance;

    public static bool isMoreGame = false;
    public static string ver = "1.0.0";
    public static string gameName = "熊熊大冒险";
    public static int gameNameIndex = 0;

    // 当前渠道的价格（元），由 MarketingController.Init 按渠道选定
    public static int[] curprice;
    /// <summary>
    /// Each table has 14 entries, one per billing id from 0 to 13, so curprice[id] works for every
    /// id in the list above.
    /// </summary>
    public static int[] price_zhangmeng = { 6, 10, 20, 20, 4, 10, 20, 4, 10, 20, 6, 1, 29, 29 };
    public static int[] price_letu = { 8, 12, 20, 20, 4, 10, 20, 4, 10, 20, 8, 2, 30, 30 };
    public static int[] price_baidu = { 6, 12, 20, 15, 4, 10, 20, 4, 10, 20, 6, 1, 30, 30 };
    public static int[] price_yifu = { 5, 10, 15, 15, 4, 10, 20, 4, 10, 20, 5, 1, 25, 25 };
    public static int[] price_yifu3 = { 6, 10, 20, 20, 4, 10, 20, 4, 10, 20, 6, 1, 29, 29 };

    /// <summary>
    /// 玩家的唯一标识，第一次读取时生成并保存在 PlayerPrefs 的 "uid" 中。
    /// </summary>
    public static string uid
    {
        get
        {
            if (!PlayerPrefs.HasKey("uid"))
            {
                // The "N" format gives 32 hex digits without hyphens; once stored, the same value
                // is returned on every later read.
                PlayerPrefs.SetString("uid", Guid.NewGuid().ToString("N"));
                PlayerPrefs.Save();
            }
            return PlayerPrefs.GetString("uid");
        }
    }

    void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// 资费说明。id &lt; 0 是宠物 -(id+1)，用游戏货币标价。
    /// </summary>
    public static string priceDescription(int id)
    {
        if (id < 0)
        {
            // Pets use negative ids: -1 is pet 0 and -3 is pet 2. A price type of 0 reads as gold,
            // and any other type as diamonds.
            DataPetBase pet = GameData.DATA_PetBase[-(id + 1)];
            return pet.priceValue + (pet.priceType == 0 ? "金币" : "钻石");
        }
        // For example, with price_baidu as curprice, id 4 gives a fee of 4 yuan.
        return "资费：" + curprice[id] + "元";
    }

    /// <summary>
    /// 向渠道发起支付请求，结果由渠道回调 successCallBack。
    /// </summary>
    public static void onBilling(int id)
    {
        Debug.Log("onBilling " + id);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jc.GetStatic<AndroidJavaObject>("currentActivity").Call("pay", id);
    }

    /// <summary>
    /// 支付成功：发放计费点 id 的物品，关闭出售它的面板并保存。
    /// </summary>
    public void successCallBack(int id)
    {
        Debug.Log("successCallBack " + id);
        MarketingController mc = MarketingController.Instance;
        switch (id)
        {
            case 0:
                unlockBear(1);
                mc.CloseBear();
                break;
            case 1:
                unlockBear(3);
                mc.CloseBear();
                break;
            // Id 3 unlocks bear 2 the way unlockBear does, but it refreshes the lobby through
            // togglePlayerWithVip and, when no lobby is up, also sets player_isBuyBear3. Its panel
            // closes even if the bear was already unlocked.
            case 3:
                if (GameBean.player_Lv[2] < 0)
                {
                    if (DataBeanMenuUI.Instance)
                    {
                        GameBean.player_Lv[2] = -1;
                        LobbyUIController.s_lobbyUIController.togglePlayerWithVip(2);
                    }
                    else
                    {
                        GameBean.player_Lv[2] = 0;
                        GameBean.player_isBuyBear3 = 1;
                    }
                    BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("解锁成功！");
                }
                Shop.Instance.CloseBear3Panel();
                break;
            case 13:
                unlockBear(4);
                mc.CloseBear();
                break;
            case 4:
                // Reward type 1 is diamonds and type 0 is gold, so id 5, for example, hides the
                // diamond panel and grants 1000 diamonds.
                grant(mc.diamondPanel, new int[] { 1 }, new int[] { 400 });
                break;
            case 5:
                grant(mc.diamondPanel, new int[] { 1 }, new int[] { 1000 });
                break;
            case 6:
                grant(mc.diamondPanel, new int[] { 1 }, new int[] { 2000 });
                break;
            case 7:
                grant(mc.goldPanel, new int[] { 0 }, new int[] { 4000 });
                break;
            case 8:
                grant(mc.goldPanel, new int[] { 0 }, new int[] { 10000 });
                break;
            case 9:
                grant(mc.goldPanel, new int[] { 0 }, new int[] { 20000 });
                break;
            case 10:
                // Types 3, 4 and 5 are the three props, five of each.
                grant(Shop.Instance.propPanel, new int[] { 3, 4, 5 }, new int[] { 5, 5, 5 });
                break;
            case 11:
                // The flag is set before the grant, so the saves that follow record the pack as
                // bought.
                GameBean.payXinshoulibao = 1;
                grant(Shop.Instance.xinshouPanel, new int[] { 0, 1, 3, 4, 5 }, new int[] { 10000, 1000, 3, 3, 3 });
                break;
        }
        // Reached for every id, including 2, 12 and any unknown id, none of which grant anything
        // in the switch.
        BearMainController.s_bearMainController.GameDataControllerMemory.localDataController.SaveLocalBean();
        mc.EntryBossLvAfterBuyVip(true);
    }

    /// <summary>
    /// 解锁熊，只在仍未解锁时生效。大厅在时经由 DataBeanMenuUI 刷新界面。
    /// </summary>
    void unlockBear(int bearId)
    {
        // A level of 0 or more means the bear is already unlocked, so a repeated callback grants
        // nothing a second time.
        if (GameBean.player_Lv[bearId] >= 0)
        {
            return;
        }
        // With the lobby up, the level is left at -1 and DataBeanMenuUI.UnlockPlayerWithVIP takes
        // the bear; otherwise the level becomes 0 directly.
        if (DataBeanMenuUI.Instance)
        {
            GameBean.player_Lv[bearId] = -1;
            DataBeanMenuUI.Instance.UnlockPlayerWithVIP(bearId);
        }
        else
        {
            GameBean.player_Lv[bearId] = 0;
        }
        BearMainController.s_bearMainController.PromptOptionInfomationControllerMemory.ShowPromptText("解锁成功！");
    }

    void grant(GameObject panel, int[] ids, int[] nums)
    {
        // Hides the panel that sold the item, then hands the ids and amounts to showReward, which
        // pairs them by position.
        panel.SetActive(false);
        GameDataController.s_gameDataController.showReward(ids, nums, true);
    }
}
