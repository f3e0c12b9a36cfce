/*
 * Covers the paid side of the lobby and the level map. The server's switch string picks the price
 * list in SDKControl.curprice, which the unlock and shop panels read. A money purchase only logs
 * an "onBilling id" line, captured by Log, and changes nothing until SDKControl.successCallBack
 * reports that id; the callback then unlocks a bear, pays diamonds or sets a pack flag. Pets and
 * exchanges are paid in gold or diamonds directly. The map tests open chapters and levels, check
 * power costs and locks, enter a level and simulate coming back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 5 (shops, switches, purchases) and issue 7 (level map, details, entering a level).</summary>
public class ShopMapTests
{
    /// <summary>
    /// Read on each use because every launch builds a new controller.
    /// </summary>
    static MarketingController Mc { get { return MarketingController.Instance; } }

    /// <summary>The lines the game logged while doing it (billing logs "onBilling id").</summary>
    static string[] Log(Action action)
    {
        // Console output is swapped out only for the action and the half second of frames after
        // it. The finally block restores the old writer even when the action throws, so later
        // tests log normally.
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
            Harness.Run(0.5f);
        }
        finally
        {
            Console.SetOut(old);
        }
        // Split into lines so that Assert.Contains matches whole lines: "onBilling 1" then never
        // matches inside "onBilling 13".
        return log.ToString().Split(Environment.NewLine);
    }

    static SelectLevelController OpenMap(out LobbyUIController lobby)
    {
        // Three seconds let the lobby-to-map transition finish before
        // SelectLevelController.instince is read.
        lobby = Harness.Menu();
        lobby.OpenSelectLevelPanel();
        Harness.Run(3);
        return SelectLevelController.instince;
    }

    static string Switches()
    {
        // Joins the switch values digit by digit, e.g. 0, 1, 1 becomes "011", so the whole set
        // compares as one string.
        return string.Concat(Mc.isOn.ConvertAll(v => v.ToString()));
    }

    // ------------------------------------------------------------------ issue 5

    [Fact]
    public void Switches_ServerStringAppliedAndChannelPricesShown()
    {
        LobbyUIController lobby = Harness.Menu();
        // The server's string differs from the defaults only at isSucceedBySdk (19): off.
        Assert.Equal(0, Mc.isOn[(int)MarketingController.ONOFF.isSucceedBySdk]);
        // zhangMeng_7 stays on, and that channel's list becomes curprice.
        Assert.Equal(1, Mc.isOn[(int)MarketingController.ONOFF.zhangMeng_7]);
        Assert.Same(SDKControl.price_zhangmeng, SDKControl.curprice);
        Assert.True(BearMainController.s_bearMainController.isShowRmbInShop);

        // Another channel (leTu, 8) picks its own price list; the panels show it.
        Mc.Init("{\"code\":0,\"object\":\"0,1,1,1,1,1,1,0,1\"}");
        // In this string the value at index 7 is 0 and the one at index 8 is 1, and curprice moves
        // to the leTu list.
        Assert.Same(SDKControl.price_letu, SDKControl.curprice);
        // Bear 1 costs 8 in that list, and the bear panel, the lock plane and the prop panel all
        // show it.
        Harness.Tap(lobby.labelPlayer, 1);
        DataBeanMenuUI.Instance.unlock();
        Harness.Run(0.5f);
        Assert.True(Mc.bearPanel.activeSelf);
        Assert.Equal("资费：8元", Mc.t_priceBear.text);
        Assert.True(Mc.t_priceBear.gameObject.activeSelf);
        Assert.Equal("8元", DataBeanMenuUI.Instance.unlockNeedRmb.text);
        lobby.OpenPropPanel();
        Assert.Equal("资费：8元", Mc.propRmbDesc.text);
    }

    [Fact]
    public void SwitchRequestFailedOr500_KeepsDefaults()
    {
        Harness.Start();
        // The module asks the server again, which is down now: Init gets the error.
        Contant.setURL("http://127.0.0.1:1/");
        // IniModule repeats the switch request, now against a URL that refuses connections.
        BearMainController.s_bearMainController.IniModule();
        Harness.Run(0.5f);
        // The 50 switch values a launch has without server data. A failed request and a reply with
        // code "500" both leave them, and the zhangmeng price list, as they were.
        string defaults = "01111111000000001101000010000000000000011000000000";
        Assert.Equal(defaults, Switches());
        Assert.Same(SDKControl.price_zhangmeng, SDKControl.curprice);

        Mc.Init("{\"code\":\"500\"}");
        Assert.Equal(defaults, Switches());
        Assert.Same(SDKControl.price_zhangmeng, SDKControl.curprice);
    }

    [Fact]
    public void UnlockBear_PanelWithPrice_BillingKeepsItLocked_GrantUnlocksAndSaves()
    {
        LobbyUIController lobby = Harness.Menu();
        Shop shop = Shop.Instance;
        // bear 1: bear panel, billing id 0
        Harness.Tap(lobby.labelPlayer, 1);
        // Unlocking a locked bear only opens its purchase panel; nothing is charged there.
        DataBeanMenuUI.Instance.unlock();
        Assert.True(Mc.bearPanel.activeSelf);
        Assert.Equal("资费：6元", Mc.t_priceBear.text);
        // Buying logs billing id 0 and leaves the bear at -1: only a success callback unlocks it.
        Assert.Contains("onBilling 0", Log(Mc.BuyBear));
        Assert.Equal(-1, GameBean.player_Lv[1]);
        Mc.CloseBearPanel();
        // bear 2: VIP panel, billing id 3
        Harness.Tap(lobby.labelPlayer, 2);
        DataBeanMenuUI.Instance.unlock();
        // Bear 2 is sold through the VIP panel bear3Panel at 20, under billing id 3.
        Assert.True(shop.bear3Panel.activeSelf);
        Assert.Equal("资费：20元", shop.bear3Price.text);
        Assert.Contains("onBilling 3", Log(Mc.BuyBear3));
        Assert.Equal(-1, GameBean.player_Lv[2]);
        Mc.CloseBear3Panel();
        // bear 3: bear panel, billing id 1
        Harness.Tap(lobby.labelPlayer, 3);
        DataBeanMenuUI.Instance.unlock();
        Assert.Equal("资费：10元", Mc.t_priceBear.text);
        Assert.Contains("onBilling 1", Log(Mc.BuyBear));
        Mc.CloseBearPanel();
        // bear 4: bear panel, billing id 13
        Harness.Tap(lobby.labelPlayer, 4);
        DataBeanMenuUI.Instance.unlock();
        // Bear 4's label carries no tariff prefix, only the price.
        Assert.Equal("29元", Mc.t_priceBear.text);
        Assert.Contains("onBilling 13", Log(Mc.BuyBear));
        // After four billing requests, every bear but bear 0 is still locked and the panel stays
        // open.
        Assert.Equal(new[] { 0, -1, -1, -1, -1 }, GameBean.player_Lv);
        Assert.True(Mc.bearPanel.activeSelf);
        Assert.True(DataBeanMenuUI.Instance.lockPlane.activeSelf);

        // The callback for id 13 unlocks bear 4 at level 0, closes the panel, swaps the lock plane
        // for the unlock plane and prompts success; the restart shows this was saved.
        SDKControl._Instance.successCallBack(13);
        Harness.Run(0.5f);
        Assert.Equal(0, GameBean.player_Lv[4]);
        Assert.False(Mc.bearPanel.activeSelf);
        Assert.False(DataBeanMenuUI.Instance.lockPlane.activeSelf);
        Assert.True(DataBeanMenuUI.Instance.unlockPlane.activeSelf);
        Assert.Equal("解锁成功！", Harness.Prompt());

        Harness.Restart();
        Assert.Equal(new[] { 0, -1, -1, -1, 0 }, GameBean.player_Lv);
    }

    [Fact]
    public void EachGrantUnlocksItsBearOnceAndPaysItsItem()
    {
        Harness.Menu();
        SDKControl sdk = SDKControl._Instance;
        // Billing ids map to bears as 0 → 1, 1 → 3 and 3 → 2 (13 → 4 above), so these three calls
        // unlock bears 1 to 3.
        sdk.successCallBack(0);
        sdk.successCallBack(1);
        sdk.successCallBack(3);
        Harness.Run(0.5f);
        Assert.Equal(new[] { 0, 0, 0, 0, -1 }, GameBean.player_Lv);
        // A second grant of a bought bear is no upgrade.
        sdk.successCallBack(0);
        sdk.successCallBack(3);
        Harness.Run(0.5f);
        Assert.Equal(new[] { 0, 0, 0, 0, -1 }, GameBean.player_Lv);

        int diamond = GameBean.player_diamond;
        // Id 6 pays 2000 diamonds at once, before any frame runs. Id 11 sets payXinshoulibao and
        // pays 1000 more, 3000 above the start in all.
        sdk.successCallBack(6);
        Assert.Equal(diamond + 2000, GameBean.player_diamond);
        sdk.successCallBack(11);
        Assert.Equal(1, GameBean.payXinshoulibao);
        Assert.Equal(diamond + 3000, GameBean.player_diamond);
        Harness.Run(0.5f);
    }

    [Fact]
    public void UnlockPet_PaysItsPriceAndSelectsIt()
    {
        LobbyUIController lobby = Harness.Menu();
        GameBean.player_gold = 6000;
        // The pet panel's last child is its price label; pet 1 costs 5000 gold.
        Mc.OpenPetPanel(1);
        Text price = Mc.petPanel.transform.GetChild(Mc.petPanel.transform.childCount - 1).GetComponent<Text>();
        Assert.Equal("5000金币", price.text);
        Mc.ClosePetPanel();
        Harness.Tap(lobby.labelChoose.transform, 1);
        Harness.Tap(lobby.labelPet, 1);
        Assert.True(DataBeanMenuUI.Instance.lockPlane.activeSelf);
        Assert.Equal("5000", DataBeanMenuUI.Instance.unlockPrice.text);

        // With 6000 gold the unlock pays 5000, leaving 1000. Pet 1 goes to level 0, becomes the
        // selected pet, and the resource bar shows the new gold.
        DataBeanMenuUI.Instance.unlock();
        Harness.Run(0.5f);
        Assert.Equal(1000, GameBean.player_gold);
        Assert.Equal(0, GameBean.player_petLv[1]);
        Assert.Equal(1, GameBean.player_selectPetID);
        Assert.False(DataBeanMenuUI.Instance.lockPlane.activeSelf);
        Assert.True(DataBeanMenuUI.Instance.unlockPlane.activeSelf);
        Assert.Equal("1000", DataBeanMenuUI.Instance.p_gold_menu.text);
    }

    [Fact]
    public void PetShortOfCurrencyOpensShop_UnreleasedPetPrompts_NothingCharged()
    {
        LobbyUIController lobby = Harness.Menu();
        Harness.Tap(lobby.labelChoose.transform, 1);
        // pet 1: 5000 gold, we have 1000
        Harness.Tap(lobby.labelPet, 1);
        // 1000 gold is short of 5000, so the gold shop opens.
        DataBeanMenuUI.Instance.unlock();
        Harness.Run(0.5f);
        Assert.Equal("金币不足！", Harness.Prompt());
        Assert.True(Shop.Instance.goldShop2.activeSelf);
        // pet 2: 300 diamonds, we have 50
        Harness.Tap(lobby.labelPet, 2);
        // 50 diamonds are short of 300, so the diamond shop opens.
        DataBeanMenuUI.Instance.unlock();
        Harness.Run(0.5f);
        Assert.Equal("钻石不足！", Harness.Prompt());
        Assert.True(Shop.Instance.diamondShop.activeSelf);
        // pet 4: not released (-2)
        Harness.Tap(lobby.labelPet, 4);
        // Pet 4 at -2 gets a prompt and no shop.
        DataBeanMenuUI.Instance.unlock();
        Harness.Run(0.5f);
        Assert.Equal("所选宠物未开放，尽请期待！", Harness.Prompt());

        // None of the three refusals charged anything or changed a pet's level.
        Assert.Equal(1000, GameBean.player_gold);
        Assert.Equal(50, GameBean.player_diamond);
        Assert.Equal(new[] { 0, -1, -1, -1, -2 }, GameBean.player_petLv);
    }

    [Fact]
    public void Shops_OpenAndClose_DiamondExchanges_PacksShowTariffAndGoToBilling()
    {
        LobbyUIController lobby = Harness.Menu();
        Shop shop = Shop.Instance;
        // Each shop opens and closes through its own pair of calls; the third diamond pack shows a
        // tariff of 20.
        lobby.OpenGoldShop();
        Assert.True(shop.goldShop2.activeSelf);
        Mc.CloseGoldShop2();
        Assert.False(shop.goldShop2.activeSelf);
        lobby.OpenDiamondShop();
        Assert.True(shop.diamondShop.activeSelf);
        Assert.Equal("资费：20元", shop.diamondPrices[2].text);
        Mc.CloseDiamondShop();
        Assert.False(shop.diamondShop.activeSelf);

        lobby.OpenPowerShop();
        Assert.True(shop.powerShop.activeSelf);
        GameBean.player_diamond = 120;
        GameBean.player_power = 0;
        // The power item at child 1 costs 20 diamonds for 10 power: 120 → 100 and 0 → 10.
        Mc.BuyPower(shop.powerShop.transform.GetChild(1).gameObject);
        Assert.Equal(100, GameBean.player_diamond);
        Assert.Equal(10, GameBean.player_power);
        // buyGold2(0) trades 100 diamonds for 1000 gold (1000 → 2000). A second try with 0
        // diamonds prompts and changes nothing.
        Mc.buyGold2(0);
        Assert.Equal(0, GameBean.player_diamond);
        Assert.Equal(2000, GameBean.player_gold);
        Mc.buyGold2(0);
        Harness.Run(0.5f);
        Assert.Equal("钻石不足！", Harness.Prompt());
        Assert.Equal(2000, GameBean.player_gold);
        Mc.ClosePowerShop();
        Assert.False(shop.powerShop.activeSelf);

        lobby.OpenPropPanel();
        Assert.True(shop.propPanel.activeSelf);
        Assert.Equal("资费：6元", Mc.propRmbDesc.text);
        Assert.Equal("资费：6元", shop.zifeiText.text);
        // The prop pack (billing id 10) and the novice pack (id 11) only log their billing
        // request: prop counts stay 1, 1, 1 and payXinshoulibao stays 0 until a grant.
        Assert.Contains("onBilling 10", Log(Mc.buyPropLibao));
        Assert.Equal(new[] { 1, 1, 1 }, GameBean.player_propNum);
        shop.openXinshou(-1);
        Assert.Equal("资费：1元", shop.xinshouPrice.text);
        Assert.Contains("onBilling 11", Log(Mc.buyXinshou));
        Assert.Equal(0, GameBean.payXinshoulibao);
    }

    [Fact]
    public void BossTipAndFailedOffer_OfferFirstLockedBear_ThenEnterLevel()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        // State 0 makes level 6 selectable. EnterLevel then shows selectlevelTip instead of
        // entering, leaves power at 20 and puts bear 2 in willunlockPlayerId.
        GameBean.beanZhang[0].guan[5].state = 0;
        map.SelectLevelItem("guan_0_5", 5);
        map.EnterLevel();
        Harness.Run(0.5f);
        Assert.True(Mc.selectlevelTip.activeSelf);
        Assert.Equal(2, GameBean.willunlockPlayerId);
        Assert.Equal(20, GameBean.player_power);
        // The tip's button opens the VIP panel for bear 2.
        Mc.OpenSelectTuijie();
        Assert.True(Shop.Instance.bear3Panel.activeSelf);
        Assert.Equal(2, GameBean.willunlockPlayerId);
        // Bought: the level is entered with the bear just unlocked.
        SDKControl._Instance.successCallBack(3);
        Harness.Run(0.5f);
        Assert.Equal(2, GameBean.player_selectPlayerID);
        Assert.Equal(14, GameBean.player_power);
        Assert.Null(Harness.Find<LobbyUIController>());
        Assert.True(BearMainController.s_bearMainController.loadingUiController.LoadinGameObject.activeSelf);

        // The level is lost: its offer is bear 4, then (bears 4 and 2 bought) bear 3.
        ProcessController.curUiState = ProcessController.UiState.Failed;
        // With the state set to Failed, the failed panel offers bear 4 at 29 while it is locked.
        // Once bear 4 is granted, the next failure puts bear 3 in tuijiePlayerId.
        Mc.OpenFailedPanel();
        Assert.True(Mc.bearPanel.activeSelf);
        Assert.Equal("29元", Mc.t_priceBear.text);
        Assert.Equal(4, GameBean.willunlockPlayerId);
        SDKControl._Instance.successCallBack(13);
        Assert.Equal(0, GameBean.player_Lv[4]);
        Mc.OpenFailedPanel();
        Harness.Run(0.5f);
        Assert.True(Mc.bearPanel.activeSelf);
        Assert.Equal(3, GameBean.tuijiePlayerId);
    }

    // ------------------------------------------------------------------ issue 7

    [Fact]
    public void OpenMap_ChapterLevelsByStateAndStars_LockedBearOrPetOpensItsPanel()
    {
        LobbyUIController lobby = Harness.Menu();
        Harness.Tap(lobby.labelPlayer, 1);
        // A locked selected bear blocks the map with a prompt and the bear panel; a locked
        // selected pet does the same with the pet panel.
        lobby.OpenSelectLevelPanel();
        Harness.Run(0.5f);
        Assert.Equal("所选熊未解锁，请先解锁", Harness.Prompt());
        Assert.True(Mc.bearPanel.activeSelf);
        Mc.CloseBearPanel();
        Harness.Tap(lobby.labelPlayer, 0);
        Harness.Tap(lobby.labelChoose.transform, 1);
        Harness.Tap(lobby.labelPet, 2);
        lobby.OpenSelectLevelPanel();
        Harness.Run(0.5f);
        Assert.Equal("所选宠物未解锁，请先解锁！", Harness.Prompt());
        Assert.True(Mc.petPanel.activeSelf);
        Mc.ClosePetPanel();
        Harness.Tap(lobby.labelPet, 0);

        // Progress {1, 0, 1} counts two stars, shown as 2/36. The first level is open and
        // selected, star1 shows and star2 does not, and level 2 is still locked.
        GameBean.beanZhang[0].guan[0].tiaozhanProgress = new[] { 1, 0, 1 };
        lobby.OpenSelectLevelPanel();
        Harness.Run(3);
        SelectLevelController map = SelectLevelController.instince;
        DataBeanSelectUI data = DataBeanSelectUI.s_dataBeanSelectUI;
        Assert.True(map.m_selectLevelUIRoot.activeSelf);
        // The map hides the lobby menu and the cloud backdrop.
        Assert.False(lobby.menuUI.activeSelf);
        Assert.False(lobby.cloudBack.gameObject.activeSelf);
        Assert.True(map.guanPoint.GetChild(0).GetComponent<Toggle>().isOn);
        Assert.Equal("2/36", data.starNum.text);
        Transform first = data.map[0].GetChild(0);
        Assert.False(first.Find("lock").gameObject.activeSelf);
        Assert.True(first.Find("select").gameObject.activeSelf);
        Assert.True(first.Find("stars/star1").gameObject.activeSelf);
        Assert.False(first.Find("stars/star2").gameObject.activeSelf);
        Assert.True(data.map[0].GetChild(1).Find("lock").gameObject.activeSelf);
    }

    [Fact]
    public void Chapters_SelectMapAndSwipe_PastLastOnePrompts()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        // Chapter 1 gets an open first level with all three challenges done.
        GameBean.beanZhang[1].guan[0].state = 1;
        GameBean.beanZhang[1].guan[0].tiaozhanProgress = new[] { 1, 1, 1 };
        // selectMap(1) steps one chapter on. The repeated call is dropped during the camera move,
        // so after 1.5 s the chapter is 1, not 2, with 3 stars and 1 of 12 collected.
        map.selectMap(1);
        map.selectMap(1); // ignored while the camera moves
        Harness.Run(1.5f);
        Assert.Equal(1, map.tempZhangIndex);
        Assert.True(map.guanPoint.GetChild(1).GetComponent<Toggle>().isOn);
        Assert.Equal("3/36", DataBeanSelectUI.s_dataBeanSelectUI.starNum.text);
        Assert.Equal("1/12", Harness.Find<CollectUIController>().collectNum.text);

        // Each drag from x 300 to x 100 swipes to the next chapter, so the two drags go from 1 to
        // 3.
        for (int i = 0; i < 2; i++)
        {
            Input.SetMousePosition(new Vector3(300, 100, 0));
            map.FingerMoveBegin();
            Input.SetMousePosition(new Vector3(100, 100, 0));
            map.FingerMoveEnd();
            Harness.Run(1.5f);
        }
        Assert.Equal(3, map.tempZhangIndex);
        // Chapter 3 is the last: a further step prompts that the level is not open yet, and the
        // chapter stays 3.
        map.selectMap(1);
        Harness.Run(0.5f);
        Assert.Equal("关卡暂未开启，敬请期待！", Harness.Prompt());
        Assert.Equal(3, map.tempZhangIndex);

        // A drag the other way goes back one chapter, to 2.
        Input.SetMousePosition(new Vector3(100, 100, 0));
        map.FingerMoveBegin();
        Input.SetMousePosition(new Vector3(300, 100, 0));
        map.FingerMoveEnd();
        Harness.Run(1.5f);
        Assert.Equal(2, map.tempZhangIndex);
    }

    [Fact]
    public void LevelDetails_LevelAndChallenges_RecommendationWhereSet_CloseAndBackToMenu()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        // Progress {1, 0, 0}: the first challenge row has its done mark and the second does not.
        GameBean.beanZhang[0].guan[0].tiaozhanProgress = new[] { 1, 0, 0 };
        map.SelectLevelItem("guan_0_0", 0);
        Harness.Run(0.5f);
        Assert.True(map.m_levelInfoPanel.activeSelf);
        Assert.Equal("1", map.m_TitleInfoText.text);
        // Level 1 needs 4 power and pays 100 gold. It has no pass time, so the time label is
        // hidden and the first layout, leveInfoPan[0], is used.
        Assert.Equal("x4", map.m_needPower.text);
        Assert.Equal("x100", map.m_awardGold.text);
        Assert.False(map.m_passLevelTime.gameObject.activeSelf);
        TiaoZhanInfoItem row0 = map.challengTargets[0].GetComponent<TiaoZhanInfoItem>();
        TiaoZhanInfoItem row1 = map.challengTargets[1].GetComponent<TiaoZhanInfoItem>();
        Assert.Equal("击败10个敌人", row0.contentText.text);
        Assert.True(row0.doneMark.activeSelf);
        Assert.Equal("收集50枚金币", row1.contentText.text);
        Assert.Equal("50", row1.targetNumText.text);
        Assert.Equal("x200", row1.awardNumText.text);
        Assert.False(row1.doneMark.activeSelf);
        Assert.True(map.leveInfoPan[0].activeSelf);
        // This level recommends no bear, so the recommendation panel stays hidden.
        Assert.False(TuiJieController.Instance.TuijianPanel.activeSelf);
        map.CloseLevelInfoPanel();
        Harness.Run(0.5f);
        Assert.False(map.m_levelInfoPanel.activeSelf);

        // Level 6 recommends bear 3 (id 2) and has a pass time.
        GameBean.beanZhang[0].guan[5].state = 0;
        // Opened as in the boss test. This level uses the second layout with a 03:00 pass time,
        // and the recommendation reports bear 3 as locked.
        map.SelectLevelItem("guan_0_5", 5);
        Harness.Run(0.5f);
        Assert.Equal("6", map.m_TitleInfoText.text);
        Assert.Equal("03:00", map.m_passLevelTime.text);
        Assert.True(map.leveInfoPan[1].activeSelf);
        Assert.True(TuiJieController.Instance.TuijianPanel.activeSelf);
        Assert.Equal("推荐熊3：未解锁", TuiJieController.Instance.stateText.text);
        // challengTargets2 are the second layout's challenge rows; their targets read 20, 125 and
        // 1.
        Assert.Equal("20 125 1", string.Join(" ", Array.ConvertAll(map.challengTargets2,
            r => r.GetComponent<TiaoZhanInfoItem>().targetNumText.text)));
        map.CloseLevelInfoPanel();
        Harness.Run(0.5f);
        Assert.False(map.m_levelInfoPanel.activeSelf);

        // Leaving the map brings back the lobby menu and the menu map after the 3-second
        // transition.
        map.CLoseSelectLevelForLobby();
        Harness.Run(3);
        Assert.False(map.m_selectLevelUIRoot.activeSelf);
        Assert.True(lobby.menuUI.activeSelf);
        Assert.True(menuMapController.s_menuMapContrl.gameObject.activeSelf);
    }

    [Fact]
    public void EnterLevel_TakesPowerAndLeavesLobbyForLevel()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        // Entering level 1 costs 4 power (20 → 16) and sets isPowerDate. It saves at once and
        // tears down the lobby and the map while the loading screen runs.
        map.SelectLevelItem("guan_0_0", 0);
        map.EnterLevel();
        Harness.Run(0.5f);
        Assert.Equal(16, GameBean.player_power);
        Assert.True(GameBean.isPowerDate);
        Assert.Contains("\"player_power\":16", PlayerPrefs.GetString("GameBean"));
        Assert.Null(Harness.Find<LobbyUIController>());
        Assert.Null(Harness.Find<SelectLevelController>());
        Assert.True(BearMainController.s_bearMainController.loadingUiController.LoadinGameObject.activeSelf);
    }

    [Fact]
    public void LockedLevelOpensNothing_ShortPowerPromptsAndOpensPowerShopChargingNothing()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        // Level index 3 is still locked, so selecting it opens no info and guanIndex stays 0.
        map.SelectLevelItem("guan_0_3", 3);
        Harness.Run(0.5f);
        Assert.False(map.m_levelInfoPanel.activeSelf);
        Assert.Equal(0, GameBean.guanIndex);

        map.SelectLevelItem("guan_0_0", 0);
        // 3 power is short of the 4 needed: a prompt, the power shop, no charge, and the lobby and
        // info panel stay.
        GameBean.player_power = 3;
        map.EnterLevel();
        Harness.Run(0.5f);
        Assert.Equal("体力不足！", Harness.Prompt());
        Assert.True(Shop.Instance.powerShop.activeSelf);
        Assert.Equal(3, GameBean.player_power);
        Assert.NotNull(Harness.Find<LobbyUIController>());
        Assert.True(map.m_levelInfoPanel.activeSelf);
    }

    [Fact]
    public void WonLevel_PendingPetUnlocksClosingAfter2s_ElseLockedBearOffered()
    {
        LobbyUIController lobby;
        SelectLevelController map = OpenMap(out lobby);
        map.SelectLevelItem("guan_0_0", 0);
        map.EnterLevel();
        Harness.Run(0.5f);

        // The level is won with pet 2 to unlock and goes back to the map, as the level scene does.
        SelectLevelController.petIndex = 2;
        // These fields put the loading screen into the return from a won level. Frames then run
        // one at a time, at most 300, until it hides, so the loop stops as soon as the map is
        // back.
        LoadingUiController loading = BearMainController.s_bearMainController.loadingUiController;
        BearMainController.isFirstInGame = 1;
        loading.gamingBackId = 1;
        loading.timer = 0;
        loading.isRun = true;
        loading.LoadinGameObject.SetActive(true);
        for (int i = 0; i < 300 && loading.LoadinGameObject.activeSelf; i++)
        {
            EngineLoop.RunFrames(1);
        }
        Harness.Run(0.5f);
        // The map is built anew, so the controller is read again.
        map = SelectLevelController.instince;
        Assert.False(loading.LoadinGameObject.activeSelf);
        Assert.True(map.m_selectLevelUIRoot.activeSelf);
        // The pending pet 2 is unlocked at level 0 with its panel shown, and petIndex is reset to
        // -1.
        Assert.True(map.UnlockPetPanel.activeSelf);
        Assert.Equal(0, GameBean.player_petLv[2]);
        Assert.Equal(-1, SelectLevelController.petIndex);
        // The panel refuses to close during its first 2 seconds; after 2 s of frames the same call
        // closes it.
        map.CloseUnlockPet();
        Assert.True(map.UnlockPetPanel.activeSelf);
        Harness.Run(2);
        map.CloseUnlockPet();
        Assert.False(map.UnlockPetPanel.activeSelf);
        Assert.False(Shop.Instance.bear3Panel.activeSelf);

        // Another win, no pet pending, recommendation on: the first locked bear (2, VIP) is offered.
        LobbyUIController.isShowTuijian = true;
        // gameBackSelectMap uses up isShowTuijian: the offer sets tuijiePlayerId to 2, and the
        // flag is false afterwards.
        LobbyUIController.s_lobbyUIController.gameBackSelectMap();
        Harness.Run(0.5f);
        Assert.False(map.UnlockPetPanel.activeSelf);
        Assert.True(Shop.Instance.bear3Panel.activeSelf);
        Assert.Equal(2, GameBean.tuijiePlayerId);
        Assert.False(LobbyUIController.isShowTuijian);
    }
}
