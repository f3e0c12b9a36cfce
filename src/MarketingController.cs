/*
 * Holds marketing switches and opens the purchase pop-ups for gold, diamonds, bears, pets and prop
 * packs. Awake fills the isOn list with built-in defaults. Init can then overwrite its slots from
 * the comma-separated "object" string of a server JSON reply, and it picks the channel price table
 * SDKControl.curprice. The panel openers read that table by index to fill their price labels.
 * ShowBuy, OpenFailedPanel, OpenYingXiaoAtFirstEnterGame and the gold and diamond shop openers
 * send each request to a Shop panel, to a panel of this class, or straight to a charge:
 * SDKControl.successCallBack when the isSucceedBySdk slot or BearMainController's isSucceedSdk is
 * set (and, in some methods, off Android), SDKControl.onBilling otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 营销活动控制器
/// </summary>
public class MarketingController : MonoBehaviour {
    // 是否天宇SDK
    public bool isTianYuSDK = false;
    // 营销活动数据
    private IDictionary marketData;
    // 当前是哪个渠道
    private int curChannel;
    // 当前是要购买什么
    private MarketId curMarketId;
    public Sprite[] FinterSprites;

    /// <summary>
    /// The numeric suffixes are not the enum values: bear5 sits at 2, so allAward_2 is 3, vip_3 is
    /// 4, diamond2000_6 is 7, gold20000_9 is 10 and prop is 11. ShowBuy passes these values to
    /// unlock as charge ids when the yingxiao_3 slot is off.
    /// </summary>
    public enum MarketId {
        bear1_0,// 购买熊
        bear2_1,// 购买熊
        bear5,// 购买超级熊

        allAward_2,// 活动礼包
        vip_3,// 购买默认四个角色vip
        diamond400_4,
        diamond1000_5,
        diamond2000_6,
        gold4000_7,
        gold10000_8,
        gold20000_9,
        prop,
    }
    // Buy/领取礼包 按钮的文字描述
    public static bool isShowBuyBtn;
    // 金币弹板相关变量
    public GameObject goldPanel;
    public GameObject diamondPanel;

    // 购买钻石2
    public Text gold2_Price;
    /// <summary>
    /// The _mm label replaces gold2_Price when yidongMM_20 or migu_23 is on. _mohu and _qingxi are
    /// extra "￥" labels built from curprice[9]; mohuTixing_24 turns on the first, or else
    /// qingxiTixing_25 turns on the second.
    /// </summary>
    public Text gold2_Price_mm;
    public Text gold2_Price_mohu;
    public Text gold2_Price_qingxi;

    // 购买钻石3
    public Text diamond2_Price;
    /// <summary>
    /// Same roles as the gold labels, but the extra "￥" labels use curprice[6].
    /// </summary>
    public Text diamond2_Price_mm;
    public Text diamond2_Price_mohu;
    public Text diamond2_Price_qingxi;

    // 角色购买弹板
    public GameObject bearPanel;
    public GameObject petPanel;

    // 购买熊弹板的组件
    public Image bearImage;
    /// <summary>
    /// OpenBearPanel uses only elements 0, 2 and 3.
    /// </summary>
    public Sprite[] bearSprite;
    // 要购买的当前熊id
    private int curToBuyBearId;

    // 购买宠物弹板的组件
    public Image petImage;
    /// <summary>
    /// Indexed with id - 1 by OpenPetPanel, so pet id 1 shows element 0 and ids must start at 1.
    /// </summary>
    public Sprite[] petSprites;
    // 要购买的当前宠物id
    private int curToBuyPetId;

    /// <summary>
    /// Shown by OpenLevelInfo when bear 2 or 3 is still locked; hidden again by Start and
    /// OpenSelectTuijie.
    /// </summary>
    public GameObject selectlevelTip;

    // 道具弹板
    public Text propRmbDesc;
    /// <summary>
    /// Same pattern as the gold labels, using price index 10.
    /// </summary>
    public Text propRmbDesc_MM;
    public Text propRmbDesc_mohu;
    public Text propRmbDesc_qingxi;

    // 购买熊的RMB价格
    public Text t_priceBear;
    /// <summary>
    /// Same pattern as the gold labels. The index comes from OpenBearPanel's id: 0 for id 0, 1 for
    /// id 2, 12 for id 4.
    /// </summary>
    public Text t_priceBear_MM;
    public Text t_priceBear_mohu;
    public Text t_priceBear_qingxi;

    // 领取大礼包的面板
    public GameObject p_awardView;

    // 神秘光点面板
    public GameObject sbGuangdianPanel;

    // 营销活动开关配置
	public List<int> isOn = new List<int> ();

	//构建一个单例
	public static MarketingController Instance = null;
	//构造函数
	public MarketingController(){
        // Instance is set when the component object is built, so it is already assigned when Awake
        // runs; every read of Instance.isOn inside this class reads this object's own list.
        Instance = this;
	}

    // switch on\off about MarketingActivity
    public enum ONOFF {
        /// <summary>
        /// Each member's int value indexes isOn, and here the suffixes do match the values. Bare
        /// numbers used elsewhere refer to the same slots: isOn[0] is showRmb_0, 1 is
        /// showGoldAndDiamond_1, 3 is yingxiao_3, 4 is vip_4, 6 is failed_6, 15 is
        /// showGoldAndDiamond2_15, 23 is migu_23, 31 is xinshouBuzu_31 and 36 is buyButton_36.
        /// Slots 44 to 49 of the 50-slot list have no member.
        /// </summary>
        showRmb_0,// 购买按钮价格是否显示
        showGoldAndDiamond_1,
        tuijian_2,
        yingxiao_3,
        vip_4,
        showShop_5,
        failed_6,
        zhangMeng_7,
        leTu_8,
        baiDu_9,
        yiFu_10,
        yiFu_11,
        yiFu_12,
        yiFu_13,
        Debug,
        showGoldAndDiamond2_15,
        entryBossLevel_16,
        yingXiaoFinger_17,
        backSelectLvTuiJie_18,
        isSucceedBySdk,
        yidongMM_20,
        yidongMMQuxiao_21,
        liantong_22,
        migu_23,
        mohuTixing_24,
        qingxiTixing_25,
        baoxiangZhanshi_26,
        baoxiangHouYingXiao_27,
        moniZiyuan_28,
        moniRenwu_29,
        moniDaoju_30,
        xinshouBuzu_31,
        xinshouJinru_32,
        huodong_33,
        qqhuodong_34,
        moniAll_35,
		buyButton_36,
		yuekaButton_37,
        gameName_38,
        letshiExit_39,
        yuekaTuijian_40,
        yuekaPriceMohu_41,
        qiangjinbi_42,
        wobilibao_43,
    }

	/// <summary>
	/// Defaults are filled here, before Start, so Start's dump and any later read find all 50
	/// slots.
	/// </summary>
	void Awake () {
        InitIsOn();
    }

	/// <summary>
	/// The early return keeps a list that already has entries, for example one filled through the
	/// serialized public field. For the same reason, the call in Init's "500" branch leaves a
	/// filled list as it is.
	/// </summary>
	private void InitIsOn(){
		if (isOn.Count > 0)
			return;
		isOn.Clear ();
        // Builds 50 zeros and raises 13 named slots to 1. The first 25 slots then read
        // 0111111100000000110100001. With these defaults, isSucceedBySdk is on, so charges go to
        // successCallBack until the server clears slot 19.
        for (int i = 0; i < 50; i++)
        {
            isOn.Add(0);
            if (i == (int)ONOFF.showGoldAndDiamond_1 || i == (int)ONOFF.tuijian_2 || i == (int)ONOFF.yingxiao_3 || i == (int)ONOFF.vip_4 || i == (int)ONOFF.showShop_5 || i == (int)ONOFF.failed_6 || i == (int)ONOFF.zhangMeng_7 || i == (int)ONOFF.entryBossLevel_16 || i == (int)ONOFF.yingXiaoFinger_17 || i == (int)ONOFF.isSucceedBySdk || i == (int)ONOFF.mohuTixing_24 ||
					i == (int)ONOFF.letshiExit_39 || i == (int)ONOFF.yuekaTuijian_40) {
				isOn[i] = 1;
			}
        }
    }


    /// <summary>
    /// Hides every pop-up so none shows at scene start, then writes the current switch string to
    /// BearMainController's log.
    /// </summary>
    void Start () {
        diamondPanel.SetActive(false);
        goldPanel.SetActive(false);
        bearPanel.SetActive(false);
        petPanel.SetActive(false);
		petPanel.SetActive (false);
        selectlevelTip.SetActive(false);

        BearMainController.s_bearMainController.loggerr += "\n ONOFF 显示  Awake";

        // Slot values are joined with no separator, so 50 one-digit slots give a 50-character
        // string.
        string st = string.Empty;
        for (int i = 0; i < Instance.isOn.Count; i++)
        {
            st += Instance.isOn[i].ToString();
        }
        BearMainController.s_bearMainController.loggerr += "\n" + st;
    }

    public void Init(string jsonData) {

        // When isUse is false, nothing is parsed: isOn keeps its defaults and no price table is
        // chosen here.
        if (!isUse)
        {
            return;
        }
		// MiniJSON returns the top-level object as a dictionary, which is read below through the
		// IDictionary interface.
		marketData = (IDictionary)MiniJSON.Json.Deserialize (jsonData);

		// A reply with no "code" key counts as a failed call, and the current list is kept, or
		// built if it is empty.
		if (marketData.Contains ("code")) {
			if (isOn.Count < 1)
				InitIsOn ();
			
			string code = marketData ["code"].ToString ();
			string result = string.Empty;
			// On "0", entry i of the comma-split "object" string sets slot i. For example, "0,1,1"
			// sets slots 0, 1 and 2 and leaves slots 3 to 49 at their defaults. Entries other than
			// "0" to "4", such as "5" or " 1", leave their slot unchanged. The string must hold no
			// more entries than isOn has slots, because each entry indexes the list directly.
			if (code == "0") {// 上线返回值成功
				result = marketData ["object"].ToString ();
				string[] strTemp = result.Split(',');    
				for(int i=0; i<strTemp.Length; i++){        
					if(strTemp[i] == "0"){
						isOn [i] = 0;
					}else if (strTemp [i] == "1") {
						isOn [i] = 1;
					}else if (strTemp [i] == "2") {
						isOn [i] = 2;
					}else if (strTemp [i] == "3") {
						isOn [i] = 3;
					}else if (strTemp [i] == "4") {
						isOn [i] = 4;
					}
				}    

				// The static flag only ever becomes true in this class. Once set, every panel
				// shows BtnSprites[0] on its button.
				if (isOn [1] == 1 || isOn[36] == 1)
					isShowBuyBtn = true;
				
			} else if (code == "500") {// 服务器繁忙，等会再试
				InitIsOn ();
			}
		} else {
			if (isOn.Count < 1)
				InitIsOn ();	//	上线返回失败
		}

        // isShowRmbInShop mirrors slot 1 and decides whether each panel shows its plain or _mm
        // price label.
        if (isOn[(int)ONOFF.showGoldAndDiamond_1] == 1)
            BearMainController.s_bearMainController.isShowRmbInShop = true;
        else
            BearMainController.s_bearMainController.isShowRmbInShop = false;

        // The loop scans slots from 7 upward; the first 1 in 7, 8, 9, 10, 11 or 13 picks the table
        // and ends the loop. Case 12 sets price_yifu3 without stopping, so an on slot 13 can still
        // replace it. With the defaults, slot 7 is on, so price_zhangmeng is used. curChannel
        // keeps the last on slot the loop reached.
        bool isShowCurprice = false;
		for (int i = 7; i < isOn.Count; i++) {
            if (isOn[i] == 1)
            {
                curChannel = i;
                switch (curChannel)
                {
                    case 7:
                        SDKControl.curprice = SDKControl.price_zhangmeng;
                        isShowCurprice = true;
                        break;
                    case 8:
                        SDKControl.curprice = SDKControl.price_letu;
                        isShowCurprice = true;
                        break;
                    case 9:
                        SDKControl.curprice = SDKControl.price_baidu;
                        isShowCurprice = true;
                        break;
                    case 12:
                        SDKControl.curprice = SDKControl.price_yifu3;
                        break;
                    case 10:
                    case 11:
                    case 13:
                        // Slots 10, 11 and 13 share a table, chosen by the isTianYuSDK inspector
                        // flag.
                        if (isTianYuSDK)
                        {
                            SDKControl.curprice = SDKControl.price_yifu;
                        }
                        else {
                            SDKControl.curprice = SDKControl.price_baidu;
                        }
                        isShowCurprice = true;
                        break;
                }
            }
            if (isShowCurprice) {
                break;
            }
        }
        // Falls back only when no table was ever set; a table set by an earlier call is kept.
        if (SDKControl.curprice == null)
            SDKControl.curprice = SDKControl.price_baidu;
        // An empty table is only logged. The panels index curprice at 0, 1, 6, 9, 10 and 12, so it
        // needs at least 13 entries.
        if (SDKControl.curprice.Length <= 0)
        {
            Debug.LogError("SDKControl.curprice is init failed!");
        }
        BearMainController.s_bearMainController.loggerr += "\n ONOFF 显示 Init";

        string st = string.Empty;
        for (int i = 0; i < Instance.isOn.Count; i++)
        {
            st += Instance.isOn[i].ToString();
        }
        BearMainController.s_bearMainController.loggerr += "\n" + st;
    }

    /// <summary>
    /// 是否显示开关页面都显示
    /// </summary>
    public bool isUse = true;
    /// <summary>
    /// 显示商店
    /// </summary>
    /// <param name="id"></param>
    public void ShowBuy(MarketId id) {
	
        // Gates run in a fixed order. Month card first, then the new-player gift, then the native
        // shop for gold and diamonds, then a direct charge when marketing is off, and only then a
        // marketing panel. Each gate that fires returns.
        if (isUse == false)
        {
            return;
        }

		// 月卡开启
		if (isOn[(int)ONOFF.yuekaButton_37] == 1) {
			
			if (id == MarketId.diamond2000_6 || id == MarketId.gold20000_9) {
				// Only diamond2000_6 and gold20000_9 go to the month-card panel. They do so when
				// yuekaButton_37 and yuekaTuijian_40 are on and payYuekalibao is still 0.
				if (GameBean.payYuekalibao == 0 && Instance.isOn [(int)ONOFF.yuekaTuijian_40] == 1) {
					Shop.Instance.openYuekaPlane ();

					return;
				}
            }
        }

        // 开启礼物推荐
        if (isOn[0] == 1 && isOn[23] == 1 && isOn[31] == 1 && GameBean.payXinshoulibao == 0) {
            // This gate needs slots 0, 23 and 31 at 1 and payXinshoulibao at 0, and it applies
            // only to the two big packs. With yingxiao_3 off, it charges id 11 at once; otherwise
            // it opens Shop's new-player panel.
            if (id == MarketId.diamond2000_6 || id == MarketId.gold20000_9) {
                if (isOn[3] == 0) {
					if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
						SDKControl._Instance.successCallBack (11);
					} else {
						SDKControl.onBilling (11);
					}
                } else {
                    Shop.Instance.openXinshou(-1);
                }
                return;
            }
        }
        // 游戏本身购买金币钻石
        if (isOn[0] == 0)
        {
            // With showRmb_0 off, a big gold or diamond request only closes its panel. The close
            // handlers then open Shop's native store when showShop_5 is on.
            if (id == MarketId.diamond2000_6 || id == MarketId.gold20000_9) {
                if (id == MarketId.diamond2000_6) {
                    CloseDiamondPanel();
                }
				if (id == MarketId.gold20000_9) {
                    CloseGoldPanel();
                }

                return;
            }
        }

        // The charge id is the enum's int value. For example, MarketId.prop charges 11 and
        // diamond2000_6 charges 7.
        if (isOn[(int)ONOFF.yingxiao_3] == 0)
        {
            unlock((int)id);
            return;
        }

        curMarketId = id;
        // bear2_1 opens OpenBearPanel(2) and vip_3 opens OpenBearPanel(1). bear5, the small packs
        // and allAward_2 open nothing, but they still reach showMMBtnLogic.
        switch (curMarketId) {
            case MarketId.bear1_0:
                OpenBearPanel(0);
                break;
            case MarketId.bear2_1:
                OpenBearPanel(2);
                break;
            case MarketId.vip_3:
                OpenBearPanel(1);
                break;
            case MarketId.bear5:
                break;
            case MarketId.diamond400_4:
                break;
            case MarketId.diamond1000_5:
                break;
            case MarketId.diamond2000_6:
				OpenDiamondPanel();
                break;
            case MarketId.gold4000_7:
                break;
            case MarketId.gold10000_8:
                break;
            case MarketId.gold20000_9:
				OpenGoldPanel();
                break;
            case MarketId.prop:
				OpenPropPanel();
                break;
            default:
                break;
        }
        // Runs for every id that reaches the switch, including ids with no panel.
        showMMBtnLogic();
    }

    /// <summary>
    /// 打开金币面板
    /// </summary>
    private void OpenGoldPanel() {
        if (isUse == false)
        {
            return;
        }

        // Both hint labels are cleared first, because at most one is turned on below and the panel
        // may still carry the state of an earlier opening.
        gold2_Price_mohu.gameObject.SetActive(false);
        gold2_Price_qingxi.gameObject.SetActive(false);

        goldPanel.SetActive(true);
        // This relies on the panel's child order. Child 2 is the button image, child 3 follows
        // isShowRmbInShop, and child 4 follows yingXiaoFinger_17.
        goldPanel.transform.GetChild(2).GetComponent<Image>().sprite = Shop.Instance.BtnSprites[isShowBuyBtn ? 0 : 1];
        goldPanel.transform.GetChild(3).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
	    // Index 9 is used for the description, for the curprice entry, for showZifeiInfor, and as
	    // the charge id in BuyGold.
	    gold2_Price.text = SDKControl.priceDescription(9);
		gold2_Price_mm.text = SDKControl.priceDescription(9);

        gold2_Price_mohu.text = "￥" + SDKControl.curprice[9];
        gold2_Price_qingxi.text = "￥" + SDKControl.curprice[9];

        // Either mobile switch moves the price to the _mm label. Neither label shows while
        // isShowRmbInShop is false.
        if (Instance.isOn[(int)ONOFF.yidongMM_20] == 0 && Instance.isOn[(int)ONOFF.migu_23] == 0) {
            gold2_Price.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            gold2_Price_mm.gameObject.SetActive(false);
        } else {
            gold2_Price.gameObject.SetActive(false);
            gold2_Price_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        }

        // mohu wins: when both hint switches are on, only the mohu label shows.
        if (Instance.isOn[(int)ONOFF.mohuTixing_24] == 1) {
            gold2_Price_mohu.gameObject.SetActive(true);
        } else if (Instance.isOn[(int)ONOFF.qingxiTixing_25] == 1) {
            gold2_Price_qingxi.gameObject.SetActive(true);
        }

        if (isOn[(int)ONOFF.yingXiaoFinger_17] == 1)
        {
            goldPanel.transform.GetChild(4).gameObject.SetActive(true);
        }
        else {
            goldPanel.transform.GetChild(4).gameObject.SetActive(false);
        }
        Shop.Instance.showZifeiInfor(9);
    }

    public void BuyGold() {
        // Charges id 9, the same index whose price OpenGoldPanel shows.
        unlock(9);
    }

    /// <summary>
    /// This is also ShowBuy's route for gold when showRmb_0 is off. Closing falls back to Shop's
    /// gold store when showShop_5 is on.
    /// </summary>
    public void CloseGoldPanel() {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        goldPanel.SetActive(false);
        if (isOn[(int)ONOFF.showShop_5] == 1) {
            Shop.Instance.OpenGoldShop2();
        }
    }

    /// <summary>
    /// 打开钻石面板
    /// </summary>
    private void OpenDiamondPanel() {
        if (isUse == false)
        {
            return;
        }
        // Same sequence as OpenGoldPanel, with price and charge index 6 and the same child order
        // (2 button, 3 label group, 4 finger).
        diamond2_Price_mohu.gameObject.SetActive(false);
        diamond2_Price_qingxi.gameObject.SetActive(false);

        diamondPanel.SetActive(true);
        diamondPanel.transform.GetChild(2).GetComponent<Image>().sprite = Shop.Instance.BtnSprites[isShowBuyBtn ? 0 : 1];

        diamondPanel.transform.GetChild(3).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        diamond2_Price.text = SDKControl.priceDescription(6);
		diamond2_Price_mm.text = SDKControl.priceDescription(6);
        diamond2_Price_mohu.text = "￥" + SDKControl.curprice[6];
        diamond2_Price_qingxi.text = "￥" + SDKControl.curprice[6];

        // Same label choice as the gold panel: the mobile switches select _mm, and isShowRmbInShop
        // controls visibility.
        if (Instance.isOn[(int)ONOFF.yidongMM_20] == 0 && Instance.isOn[(int)ONOFF.migu_23] == 0) {
            diamond2_Price.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            diamond2_Price_mm.gameObject.SetActive(false);
        } else {
            diamond2_Price.gameObject.SetActive(false);
            diamond2_Price_mm.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        }

        if (Instance.isOn[(int)ONOFF.mohuTixing_24] == 1) {
            diamond2_Price_mohu.gameObject.SetActive(true);
        } else if (Instance.isOn[(int)ONOFF.qingxiTixing_25] == 1) {
            diamond2_Price_qingxi.gameObject.SetActive(true);
        }

        if (isOn[(int)ONOFF.yingXiaoFinger_17] == 1)
        {
            diamondPanel.transform.GetChild(4).gameObject.SetActive(true);
        }
        else {
            diamondPanel.transform.GetChild(4).gameObject.SetActive(false);
        }

        Shop.Instance.showZifeiInfor(6);
    }

    public void BuyDiamond() {
        // Charges id 6, the index whose price OpenDiamondPanel shows.
        unlock(6);
    }

    public void CloseDiamondPanel() {
        diamondPanel.SetActive(false);
        // Unlike CloseGoldPanel, this plays no click and skips Shop's store while the game is in
        // the Pause UI state.
        if (isOn[(int)ONOFF.showShop_5] == 1 && ProcessController.curUiState != ProcessController.UiState.Pause)
        {
            Shop.Instance.OpenDiamondShop();
        }
    }

    /// <summary>
    /// 打开解锁不需要通关的熊页面
    /// </summary>
    /// <param name="id"></param>
    public void OpenBearPanel(int id) {
        // Maps the panel id to a bear. Id 0 is bear 1, with sprite 0 and price 0. Id 1 is bear 2,
        // which opens Shop's bear-3 panel and leaves bearPanel hidden. Id 2 is bear 3, with sprite
        // 2 and price 1. Id 4 is bear 4, with sprite 3 and price 12 shown as a plain "元" amount.
        // Any other id keeps the previous curToBuyBearId.
        print("id="+id);

        t_priceBear_mohu.gameObject.SetActive(false);
        t_priceBear_qingxi.gameObject.SetActive(false);
        if (id == 0) {
            bearPanel.SetActive(true);
            bearImage.sprite = bearSprite[0];
            curToBuyBearId = 1;
            t_priceBear.text = SDKControl.priceDescription(0);
            t_priceBear_MM.text = SDKControl.priceDescription(0);
            t_priceBear_mohu.text = "￥" + SDKControl.curprice[0];
            t_priceBear_qingxi.text = "￥" + SDKControl.curprice[0];

            // showZifeiInfor receives the bear id (1, 3 or 4), not the price index.
            Shop.Instance.showZifeiInfor(curToBuyBearId);
        }else if (id == 1) {
            curToBuyBearId = 2;
            Shop.Instance.OpenBear3Panel(false);
        } else if(id == 2){
            bearPanel.SetActive(true);
            bearImage.sprite = bearSprite[2];
            curToBuyBearId = 3;
            t_priceBear.text = SDKControl.priceDescription(1);
			t_priceBear_MM.text = SDKControl.priceDescription(1);
            t_priceBear_mohu.text = "￥" + SDKControl.curprice[1];
            t_priceBear_qingxi.text = "￥" + SDKControl.curprice[1];

            Shop.Instance.showZifeiInfor(curToBuyBearId);
        }else if (id == 4) {
            bearPanel.SetActive(true);
            bearImage.sprite = bearSprite[3];
            curToBuyBearId = 4;
            t_priceBear.text = SDKControl.curprice[12] + "元";
            t_priceBear_MM.text = SDKControl.curprice[12] + "元";
            t_priceBear_mohu.text = "￥" + SDKControl.curprice[12];
            t_priceBear_qingxi.text = "￥" + SDKControl.curprice[12];

            Shop.Instance.showZifeiInfor(curToBuyBearId);
        }
        // EntryBossLvAfterBuyVip and OpenSelectTuijie read this value later. It is written even
        // for ids that match no branch.
        GameBean.willunlockPlayerId = curToBuyBearId;
        // The bear panel's children sit one place further than on the gold panel: 3 is the button,
        // 4 the label group and 5 the finger. These are set even when id 1 leaves the panel
        // hidden.
        bearPanel.transform.GetChild(3).GetComponent<Image>().sprite = Shop.Instance.BtnSprites[isShowBuyBtn ? 0 : 1];
        bearPanel.transform.GetChild(4).gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);

        if (isOn[(int)ONOFF.yingXiaoFinger_17] == 1)
        {
            bearPanel.transform.GetChild(5).gameObject.SetActive(true);
        }
        else {
            bearPanel.transform.GetChild(5).gameObject.SetActive(false);
        }
        if (Instance.isOn[(int)ONOFF.yidongMM_20] == 0 && Instance.isOn[(int)ONOFF.migu_23] == 0) {
            t_priceBear.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
            t_priceBear_MM.gameObject.SetActive(false);
        } else {
            t_priceBear.gameObject.SetActive(false);
            t_priceBear_MM.gameObject.SetActive(BearMainController.s_bearMainController.isShowRmbInShop);
        }

        if (Instance.isOn[(int)ONOFF.mohuTixing_24] == 1) {
            t_priceBear_mohu.gameObject.SetActive(true);
        } else if (Instance.isOn[(int)ONOFF.qingxiTixing_25] == 1) {
            t_priceBear_qingxi.gameObject.SetActive(true);
        }

        showMMBtnLogic();
    }

    /// <summary>
    /// 点击打开宠物面板
    /// </summary>
    /// <param name="id"></param>
    public void OpenPetPanel(int id) {
        curToBuyPetId = id;
        petPanel.SetActive(true);
        // The price text goes to the panel's last child. The description index is negative, for
        // example -3 for pet 2, and the finger is child 5.
        petImage.sprite = petSprites[id - 1];
        petPanel.transform.GetChild(petPanel.transform.childCount - 1).GetComponent<Text>().text = SDKControl.priceDescription(-(id + 1));
        if (isOn[(int)ONOFF.yingXiaoFinger_17] == 1)
        {
            petPanel.transform.GetChild(5).gameObject.SetActive(true);
        }
        else {
            petPanel.transform.GetChild(5).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 购买宠物
    /// </summary>
    public void BuyPet() {
        // Buys the pet last opened by OpenPetPanel, through unlockPet and not through SDK billing.
        unlockPet(curToBuyPetId);
    }

    /// <summary>
    /// 关闭宠物面板
    /// </summary>
    public void ClosePetPanel() {
        petPanel.SetActive(false);
        int petId = 0;
        // Scans pet slots from 3 down to 0 and picks the highest one with a level above -1. For
        // example, levels {0, -1, 2, -1} give petId 2. If no pet is unlocked, 0 is kept.
        for (int i = 0; i < 4; i++)
        {
            if (GameBean.player_petLv[3 - i] > -1)
            {
                petId = 3 - i;
                break;
            }
        }
        // The lobby toggle runs only while a live DataBeanMenuUI instance exists.
        if (DataBeanMenuUI.Instance)
        {
            LobbyUIController.s_lobbyUIController.togglePet(petId);
        }
    }

    public void OpenFailedPanel() {

        if (isUse == false)
        {
            return;
        }

        // The month-card offer comes first, under the same conditions as in ShowBuy.
        if(isOn[(int)ONOFF.yuekaButton_37] == 1) {
            if (GameBean.payYuekalibao == 0 && Instance.isOn[(int)ONOFF.yuekaTuijian_40] == 1) {
				Shop.Instance.openYuekaPlane ();
                return;
            }
        }

        // Offers the first locked bear in the order 4, 2, 3, and records it as the unlock,
        // recommend and selected player. If all three are unlocked, nothing happens.
        if (GameBean.player_Lv[4] < 0)
        {
            GameBean.willunlockPlayerId = 4;
            GameBean.tuijiePlayerId = 4;
            GameBean.player_selectPlayerID = 4;
            // failed_6 on opens the bear panel: OpenBearPanel(4) for bear 4, (1) for bear 2 and
            // (2) for bear 3. Off, it charges 13, 3 or 1 directly. Unlike unlock, this path uses
            // onBilling on any platform when the success flags are clear.
            if (isOn[6] == 1)
            {
                OpenBearPanel(4);
            }
            else
            {
				if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
					SDKControl._Instance.successCallBack (13);
				} else {
					SDKControl.onBilling (13);
				}

			}
        }
        else if (GameBean.player_Lv[2] < 0)
        {
            GameBean.tuijiePlayerId = 2;
            GameBean.willunlockPlayerId = 2;
            GameBean.player_selectPlayerID = 2;
            if (isOn[6] == 1)
            {
                OpenBearPanel(1);
            }
            else
            {
				if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
					SDKControl._Instance.successCallBack (3);
				} else {
					SDKControl.onBilling (3);
				}
            }
        }
        else if (GameBean.player_Lv[3] < 0)
        {
            GameBean.willunlockPlayerId = 3;
            GameBean.tuijiePlayerId = 3;
            GameBean.player_selectPlayerID = 3;
            if (isOn[6] == 1)
            {
                OpenBearPanel(2);
            }
            else
            {
				if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
					SDKControl._Instance.successCallBack (1);
				} else {
					SDKControl.onBilling (1);
				}

			}
        }
    }

    /// <summary>
    /// 购买熊
    /// </summary>
    public void BuyBear() {
        // Maps bear id to charge id: 1 charges 0, 2 charges 3, 3 charges 1 and 4 charges 13. Any
        // other value charges nothing.
        switch (curToBuyBearId) {
            case 1:
                unlock(0);
                break;
            case 2:
                unlock(3);
                break;
            case 3:
                unlock(1);
                break;
            case 4:
                unlock(13);
                break;
        }

    }

    /// <summary>
    /// 关闭熊
    /// </summary>
    public void CloseBearPanel() {
        bearPanel.SetActive(false);

        BearMainController.s_bearMainController.loggerr += "\n  CloseBearPanel 调用 entry";

		// Passing false enters the level without changing the selected player, and only from the
		// LevelInfo state with the boss flag set.
		EntryBossLvAfterBuyVip (false);

        // Restores the lose music when the panel was closed over the Failed screen.
        if (ProcessController.curUiState == ProcessController.UiState.Failed)
        {
            AudioController.Instance.PlayBackSound(AudioController.Instance.m_ui_gameLoseClip,false);
        }
    }

    // 进入关卡第一次判断购买问题
    public void OpenYingXiaoAtFirstEnterGame() {
        // The vip_4 slot gates the whole first-entry offer.
        if (isOn[4] == 0)
        {
            return;
        }
        // 新手包
        if (isOn[(int)ONOFF.migu_23] == 1 && isOn[(int)ONOFF.xinshouJinru_32] == 1 && GameBean.payXinshoulibao == 0) {
            Shop.Instance.openXinshou(-1);
            return;
        }
        // OpenBearPanel(1) offers bear 2 and (2) offers bear 3. When both are owned, the prop pack
        // goes through ShowBuy and all of its gates.
        if (GameBean.player_Lv[2] < 0) {
            OpenBearPanel(1);
        } else if (GameBean.player_Lv[3] < 0) {
            OpenBearPanel(2);
        } else {
            ShowBuy(MarketId.prop);
        }
    }

    public void unlock(int id) {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
		// On Android, a set success flag completes the purchase through successCallBack without
		// onBilling. On any other platform, successCallBack is always called directly.
		if (Application.platform == RuntimePlatform.Android) {
			if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
				SDKControl._Instance.successCallBack (id);
			} else {
				SDKControl.onBilling (id);
			}

		} else {
			SDKControl._Instance.successCallBack (id);
		}
    }

    public void unlockPet(int id) {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // With no menu data instance, the level is raised in GameBean directly, for example -1 to
        // 0 for a locked pet, and the pet is selected. Otherwise the menu object does the unlock.
        if (DataBeanMenuUI.Instance == null)
        {
            GameBean.player_petLv[id]++;
            GameBean.player_selectPetID = id;
        }
        else
        {
            DataBeanMenuUI.Instance.unlockPet(id);
        }
    }

    public void CloseBear() {
        bearPanel.SetActive(false);
        // TuiJieController refreshes only when the level-select controller exists and has its
        // level info panel open.
        if (SelectLevelController.instince != null && SelectLevelController.instince.isOpenLevelInfoPanel) {
            TuiJieController.Instance.SetUiState();
        }
    }

    public void ClosePet() {
        petPanel.SetActive(false);

        // Same refresh rule as CloseBear.
        if (SelectLevelController.instince != null && SelectLevelController.instince.isOpenLevelInfoPanel)
        {
            TuiJieController.Instance.SetUiState();
        }
    }
    public void BuyBear3()
    {
        Shop.Instance.BuyBear3();
        // Only logs after delegating; the purchase itself happens in Shop.
        BearMainController.s_bearMainController.loggerr += "\n BuyBear3 调用 entry";
    }

    public void CloseBear3Panel()
    {
        BearMainController.s_bearMainController.loggerr += "\n  CloseBear 3 Panel 调用 entry";
        // Tries the boss-level entry before Shop closes the panel, then turns 3D clicks back on.
        Instance.EntryBossLvAfterBuyVip(false);
        Shop.Instance.CloseBear3Panel();
        GuideController.Instance.isCanClick3DObj = true;
        if (ProcessController.curUiState == ProcessController.UiState.Failed)
        {
            AudioController.Instance.PlayBackSound(AudioController.Instance.m_ui_gameLoseClip,false);
        }
    }

    public void OpenPowerShop()
    {
        // Forwards to Shop without any switch checks. The wrappers below do the same.
        Shop.Instance.OpenPowerShop();
    }

    public void BuyPower(GameObject btn)
    {
        Shop.Instance.buyPower(btn);
    }

    public void ClosePowerShop()
    {
        Shop.Instance.ClosePowerShop();
    }
    /// <summary>
    /// 购买金币
    /// </summary>
    public void buyGold2(int id)
    {
        Shop.Instance.BuyGold2(id);
    }

    public void CloseDiamondShop()
    {
        Shop.Instance.CloseDiamondShop();
    }

    public void CloseGoldShop2()
    {
        Shop.Instance.CloseGoldShop2();
    }

	public void OpenPropPanel(){
		// Uses Shop's prop panel: child 1 is the button image and child 3 the finger, with price
		// and charge index 10. Unlike the gold and diamond panels, this does not check isUse.
		Shop.Instance.propPanel.SetActive (true);
		Shop.Instance.propPanel.transform.GetChild(1).GetComponent<Image> ().sprite = Shop.Instance.BtnSprites [isShowBuyBtn ? 0 : 1];
		propRmbDesc_mohu.gameObject.SetActive (false);
		propRmbDesc_qingxi.gameObject.SetActive (false);
		propRmbDesc.text = SDKControl.priceDescription (10);
		propRmbDesc_MM.text = SDKControl.priceDescription (10);
		propRmbDesc_mohu.text = "￥" + SDKControl.curprice[10];
		propRmbDesc_qingxi.text = "￥" + SDKControl.curprice[10];

		if (Instance.isOn [(int)ONOFF.yidongMM_20] == 0 && Instance.isOn[(int)ONOFF.migu_23] == 0) {
			propRmbDesc.gameObject.SetActive (BearMainController.s_bearMainController.isShowRmbInShop);
			propRmbDesc_MM.gameObject.SetActive (false);
		} else {
			propRmbDesc.gameObject.SetActive (false);
			propRmbDesc_MM.gameObject.SetActive (BearMainController.s_bearMainController.isShowRmbInShop);
		}

        if (Instance.isOn[(int)ONOFF.mohuTixing_24] == 1) {
            propRmbDesc_mohu.gameObject.SetActive(true);
        } else if (Instance.isOn[(int)ONOFF.qingxiTixing_25] == 1) {
            propRmbDesc_qingxi.gameObject.SetActive(true);
        }

		if (isOn[(int)ONOFF.yingXiaoFinger_17] == 1)
		{
			Shop.Instance.propPanel.transform.GetChild(3).gameObject.SetActive(true);
		}
		else {
			Shop.Instance.propPanel.transform.GetChild(3).gameObject.SetActive(false);
		}
		Shop.Instance.showZifeiInfor (10);
	}

	public void buyPropLibao(){
        // Time.timeScale is set back to 1 before charging, so the game runs again whatever the
        // outcome.
        Time.timeScale = 1;
		if (Application.platform == RuntimePlatform.Android) {
			if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
				SDKControl._Instance.successCallBack (10);
			} else {
				SDKControl.onBilling (10);
			}
		} else {
			SDKControl._Instance.successCallBack (10);
		}
	}

    internal void OpenGoldShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // showRmb_0 off sends the player to Shop's own gold store with no charge.
        if (isOn[(int)ONOFF.showRmb_0] == 0)
        {
            Shop.Instance.OpenGoldShop2();
        }
        else
        {
            // The new-player pack takes over when migu_23 and xinshouBuzu_31 are on and the pack
            // is unbought. With slot 15 off it charges 11 directly; with slot 15 on it opens
            // Shop's pack panel with argument 0.
            if (isOn[(int)ONOFF.migu_23] == 1 && isOn[(int)ONOFF.xinshouBuzu_31] == 1 && GameBean.payXinshoulibao == 0)
            {
                if (isOn[15] == 0) {
					if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
						SDKControl._Instance.successCallBack (11);
					} else {
						SDKControl.onBilling (11);
					}
                } else {
                    Shop.Instance.openXinshou(0);
                }

                return;
            }

            // Slot 15 decides between a direct charge of id 9 and the gold marketing panel. These
            // direct charges skip the Android check that unlock makes.
            if (isOn[15] == 0) {
				if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
					SDKControl._Instance.successCallBack (9);
				} else {
					SDKControl.onBilling (9);
				}
            } else {
                Instance.OpenGoldPanel();
            }
        }
    }

    internal void OpenDiamondShop()
    {
        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Mirrors OpenGoldShop, with Shop's pack panel opened with argument 1 and the direct
        // charge id 6.
        if (isOn[(int)ONOFF.showRmb_0] == 0)
        {
            Shop.Instance.OpenDiamondShop();
        }
        else
        {
            if (isOn[(int)ONOFF.migu_23] == 1 && isOn[(int)ONOFF.xinshouBuzu_31] == 1 && GameBean.payXinshoulibao == 0)
            {
                if (isOn[15] == 0) {
					if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
						SDKControl._Instance.successCallBack (11);
					} else {
						SDKControl.onBilling (11);
					}
                } else {
                    Shop.Instance.openXinshou(1);
                }



                return;
            }

            // Slot 15 off charges id 6 directly; on, it opens the diamond panel.
            if (isOn[15] == 0) {
				if (Instance.isOn [(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk) {
					SDKControl._Instance.successCallBack (6);
				} else {
					SDKControl.onBilling (6);
				}

            } else {
                Instance.OpenDiamondPanel();
            }
        }
    }
    internal void OpenLevelInfo()
    {
        // Only an exact -1 level counts as locked here. Bear 2 is checked before bear 3. With both
        // owned, the level starts at once and the tip stays hidden.
        if (GameBean.player_Lv[2] == -1)
        {
            GameBean.willunlockPlayerId = 2;
        }
        else if (GameBean.player_Lv[3] == -1)
        {
            GameBean.willunlockPlayerId = 3;
        }
        else
        {
            SelectLevelController.instince.EntryLevelTrue();
            return;
        }
        selectlevelTip.SetActive(true);

    }

    public void OpenSelectTuijie()
    {
        selectlevelTip.SetActive(false);
        // Setting this flag lets a later EntryBossLvAfterBuyVip start the level after a bear panel
        // closes or a purchase completes.
        GameBean.isEnterBossLv2 = 1;

		if (Application.platform == RuntimePlatform.Android) {
			// entryBossLevel_16 on opens a panel: willunlockPlayerId 1, 2 and 3 open OpenBearPanel
			// 0, 1 and 2. Off, they charge 0, 3 and 1. Other ids do nothing but leave the flag
			// set.
			if (isOn [(int)ONOFF.entryBossLevel_16] == 1) {
				switch (GameBean.willunlockPlayerId) {
				case 1:
					OpenBearPanel (0);
					break;
				case 2:
					OpenBearPanel (1);
					break;
				case 3:
					OpenBearPanel (2);
					break;
				}

			} else {
				switch (GameBean.willunlockPlayerId) {
				case 1:
                    if (Instance.isOn[(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
                    {
						SDKControl._Instance.successCallBack (0);
					} else {
						SDKControl.onBilling (0);
					}

					break;
				case 2:
                    if (Instance.isOn[(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
                    {
						SDKControl._Instance.successCallBack (3);
					} else {
						SDKControl.onBilling (3);
					}
					break;
				case 3:
                    if (Instance.isOn[(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
                    {
						SDKControl._Instance.successCallBack(1);
					} else {
						SDKControl.onBilling (1);
					}
					break;
				}
			}
		} else {
			// Off Android, the same mapping applies, but charges go straight to successCallBack.
			if (isOn[(int)ONOFF.entryBossLevel_16] == 1) {
				switch (GameBean.willunlockPlayerId) {
				case 1:
					OpenBearPanel (0);
					break;
				case 2:
					OpenBearPanel (1);
					break;
				case 3:
					OpenBearPanel (2);
					break;
				}

			} else {
				switch (GameBean.willunlockPlayerId) {
				case 1:
					SDKControl._Instance.successCallBack(0);
					break;
				case 2:
					SDKControl._Instance.successCallBack(3);
					break;
				case 3:
					SDKControl._Instance.successCallBack(1);
					break;
				}
			}
		}
    }

    public void EntryBossLvAfterBuyVip(bool isSucee)
    {
        print("           isEnterBossLv2============="+GameBean.isEnterBossLv2);
        // Acts only in the LevelInfo state after OpenSelectTuijie has set the flag. Any call ends
        // with the flag cleared, so the level is entered at most once per flag.
        if (ProcessController.curUiState == ProcessController.UiState.LevelInfo && GameBean.isEnterBossLv2 == 1)
        {
            BearMainController.s_bearMainController.loggerr += "\n 进入boss关 调用 ==============================";
            BearMainController.s_bearMainController.loggerr += "\n 进入boss关 调用 GameBean.player_selectPlayerID =  " + GameBean.player_selectPlayerID +string.Empty;
            BearMainController.s_bearMainController.loggerr += "\n 进入boss关 调用 GameBean.willunlockPlayerId =  " + GameBean.willunlockPlayerId + string.Empty;

            // After a purchase, ids 0 to 3 become the selected player and both bear panels close
            // before entry. Without a purchase, the level is entered with the current selection.
            if (isSucee)
            {
                switch (GameBean.willunlockPlayerId)
                {
                    case 0:
                        GameBean.player_selectPlayerID = 0;
                        break;
                    case 1:
                        GameBean.player_selectPlayerID = 1;
                        break;
                    case 2:
                        GameBean.player_selectPlayerID = 2;
                        break;
                    case 3:
                        GameBean.player_selectPlayerID = 3;
                        break;
                }
                bearPanel.SetActive(false);
                Shop.Instance.CloseBear3Panel();
                SelectLevelController.instince.EntryLevelTrue();
            }
            else
            {
                SelectLevelController.instince.EntryLevelTrue();
            }
        }
        GameBean.isEnterBossLv2 = 0;
    }

    private void showMMBtnLogic(){
       
        // Shop's MM close button follows slot 21: 0 hides it and any other value shows it.
        if (Instance.isOn [(int)ONOFF.yidongMMQuxiao_21] == 0) {
            Shop.Instance.SetMMCloseBtn (false);
        } else {
            Shop.Instance.SetMMCloseBtn (true);
        }
    }


 
    /// <summary>
    /// 购买新手大礼包
    /// </summary>
    public void buyXinshou()
    {

        // Id 11 is the same charge the new-player branches in ShowBuy, OpenGoldShop and
        // OpenDiamondShop make directly.
        int i = 11;

        AudioController.Instance.PlayUiClickSound(AudioController.Instance.m_ui_clickClip);
        // Same platform and success-flag routing as unlock.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Instance.isOn[(int)ONOFF.isSucceedBySdk] == 1 || BearMainController.s_bearMainController.isSucceedSdk)
            {
                SDKControl._Instance.successCallBack(i);
            }
            else
            {
                SDKControl.onBilling(i);
            }
        }
        else
        {
            SDKControl._Instance.successCallBack(i);
        }
    }
}
