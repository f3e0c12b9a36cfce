/*
 * Drives the lobby menu end to end through Harness. Each test boots a fresh save with Harness.Menu
 * and calls the handlers that the buttons and toggles call. It then lets the frame loop run so
 * coroutines and UI refreshes land, and reads both the GameBean statics and the texts the panels
 * show. Restarts go through Harness.Restart, which rebuilds the scene objects and resets the game
 * statics from their snapshot while keeping PlayerPrefs, so only what was saved survives. The
 * starting values asserted here (1000 gold, 50 diamonds, 20/20 power) are those of an empty save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Read through the singleton on every use, because each Restart builds a new panel and a
    /// reference kept from before would point at the discarded one.
    /// </summary>
    static DataBeanMenuUI Panel { get { return DataBeanMenuUI.Instance; } }

    /// <summary>
    /// Finds a child of the grid by object name and returns its component; if no child has that
    /// name, GetComponent is called on null and throws.
    /// </summary>
    static T Row<T>(GameObject grid, string name) where T : Component
    {
        return grid.transform.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// DATA_Gamebase.powerTime counted in seconds and converted to ticks, so tests can move
    /// GameBean.powerTime, which holds DateTime ticks, back by whole intervals.
    /// </summary>
    static long Interval { get { return TimeSpan.TicksPerSecond * GameData.DATA_Gamebase.powerTime; } }

    [Fact]
    public void BrowseBearsAndPets()
    {
        LobbyUIController lobby = Harness.Menu();
        // The shown level is the stored one plus one over 11, so stored levels run from 0 to 10
        // (see the max-level test).
        Assert.Equal("1/11", Panel.player_lv.text);
        Assert.Equal("100", Panel.player_hp.text);
        Assert.Equal("10", Panel.player_att.text);
        // 200 is the gold cost of the first bear upgrade, which the upgrade test charges.
        Assert.Equal("200", Panel.upgroud_gold.text);
        Assert.True(Panel.unlockPlane.activeSelf);

        // Bear 3 starts locked, so the lock plane replaces the unlock plane and shows a money
        // price from SDKControl.curprice[1]; m_playerZhuazi[3] and the bear's model under
        // playerList are the ones made active.
        Harness.Tap(lobby.labelPlayer, 3);
        Assert.Equal(3, GameBean.player_selectPlayerID);
        Assert.True(Panel.lockPlane.activeSelf);
        Assert.False(Panel.unlockPlane.activeSelf);
        Assert.Equal(SDKControl.curprice[1] + "元", Panel.unlockNeedRmb.text);
        Assert.True(lobby.m_playerZhuazi[3].gameObject.activeSelf);
        Assert.False(lobby.m_playerZhuazi[0].gameObject.activeSelf);
        Assert.True(menuMapController.s_menuMapContrl.playerList.transform.GetChild(3).gameObject.activeSelf);

        // The argument is a step that wraps over the five bears: from 3, two steps of +1 go to 4
        // and then 0, and a step of -1 from 0 lands on 4, which also turns the matching toggle on.
        lobby.clickleftArrow(1);
        lobby.clickleftArrow(1);
        Assert.Equal(0, GameBean.player_selectPlayerID);
        Assert.Equal("1/11", Panel.player_lv.text);
        lobby.clickleftArrow(-1);
        Assert.Equal(4, GameBean.player_selectPlayerID);
        Assert.True(lobby.labelPlayer.GetChild(4).GetComponent<Toggle>().isOn);

        // The second labelChoose toggle switches from the bear list to the pet list; a pet upgrade
        // costs 20 diamonds instead of 200 gold.
        Harness.Tap(lobby.labelChoose.transform, 1);
        Assert.True(lobby.petNameList.gameObject.activeSelf);
        Assert.False(lobby.playerNameList.gameObject.activeSelf);
        Assert.Equal("1/11", Panel.pet_lv.text);
        Assert.Equal("护盾保护5秒", Panel.pet_skill[0].text);
        Assert.Equal("20", Panel.upgroud_gold.text);
        // Stepping back from pet 0 wraps to pet 4, which is locked with a price of 800; pet 2
        // shows 300.
        lobby.clickleftArrow(-1);
        Assert.Equal(4, GameBean.player_selectPetID);
        Assert.True(Panel.lockPlane.activeSelf);
        Assert.Equal("800", Panel.unlockPrice.text);
        Harness.Tap(lobby.labelPet, 2);
        Assert.Equal(2, GameBean.player_selectPetID);
        Assert.Equal("300", Panel.unlockPrice.text);
        Assert.True(lobby.m_petZhuazi[2].gameObject.activeSelf);
    }

    [Fact]
    public void UpgradePaysRaisesTheLevelShowsTheEffectAndSaves()
    {
        LobbyUIController lobby = Harness.Menu();
        // Worked cost: 1000 starting gold minus 200 leaves 800. Stored level 0 becomes 1 and shows
        // as 2/11, HP goes from 100 to 140, and the next cost doubles to 400.
        Panel.upgroud();
        Harness.Run(1);
        Assert.Equal(800, GameBean.player_gold);
        Assert.Equal(1, GameBean.player_Lv[0]);
        Assert.Equal("2/11", Panel.player_lv.text);
        Assert.Equal("140", Panel.player_hp.text);
        Assert.Equal("400", Panel.upgroud_gold.text);
        Assert.True(Panel.hpSkel.gameObject.activeSelf);
        // The upgrade effect is spawned under the bear's map model and is gone again three seconds
        // later; by then the save string in PlayerPrefs already holds the new gold.
        Transform bear = menuMapController.s_menuMapContrl.playerList.transform.GetChild(0);
        Assert.Equal(1, bear.childCount);
        Harness.Run(3);
        Assert.Equal(0, bear.childCount);
        Assert.Contains("\"player_gold\":800", PlayerPrefs.GetString("GameBean"));

        Harness.Tap(lobby.labelChoose.transform, 1);
        // Pet upgrade: 50 diamonds minus 20 leaves 30.
        Panel.upgroud();
        Harness.Run(1);
        Assert.Equal(30, GameBean.player_diamond);
        Assert.Equal(1, GameBean.player_petLv[0]);
        Assert.Equal("2/11", Panel.pet_lv.text);
        Assert.Contains("\"player_diamond\":30", PlayerPrefs.GetString("GameBean"));
    }

    [Fact]
    public void UpgradeAtTheLevelShownAsMaxSaysSoAndChargesNothing()
    {
        LobbyUIController lobby = Harness.Menu();
        GameBean.player_gold = 20000;
        // Ten upgrades from level 0 cost 200, 400, ... 2000, that is 200 × (1 + 2 + ... + 10) =
        // 11000. That leaves 9000 of the 20000 and level 10, shown as 11/11.
        for (int i = 0; i < 10; i++)
        {
            Panel.upgroud();
        }
        Harness.Run(1);
        Assert.Equal(10, GameBean.player_Lv[0]);
        Assert.Equal(20000 - 11000, GameBean.player_gold);
        Assert.Equal("11/11", Panel.player_lv.text);
        Assert.True(Panel.m_lvMax.gameObject.activeSelf);
        // An eleventh upgrade only prompts that the level is already the highest; neither the
        // level nor the gold changes.
        Panel.upgroud();
        Harness.Run(1);
        Assert.Equal("已经是最高级了！", Harness.Prompt());
        Assert.Equal(10, GameBean.player_Lv[0]);
        Assert.Equal(9000, GameBean.player_gold);

        Harness.Tap(lobby.labelChoose.transform, 1);
        GameBean.player_diamond = 2000;
        // Pet costs run 20, 40, ... 200, 1100 in all for ten upgrades. The eleventh call is
        // refused at the maximum, so 900 of the 2000 diamonds remain.
        for (int i = 0; i < 11; i++)
        {
            Panel.upgroud();
        }
        Harness.Run(1);
        Assert.Equal(10, GameBean.player_petLv[0]);
        Assert.Equal(2000 - 1100, GameBean.player_diamond);
        Assert.Equal("11/11", Panel.pet_lv.text);
        Assert.Equal("已经是最高级了！", Harness.Prompt());
    }

    [Fact]
    public void UpgradeShortOfGoldOrDiamondsOpensTheShopAndChargesNothing()
    {
        LobbyUIController lobby = Harness.Menu();
        // One gold below the 200 the first upgrade costs: the gold shop opens, and day mission 3
        // keeps state 0, so a refused upgrade does not count towards it.
        GameBean.player_gold = 199;
        Panel.upgroud();
        Harness.Run(1);
        Assert.Equal("金币不足！", Harness.Prompt());
        Assert.True(Shop.Instance.goldShop2.activeSelf);
        Assert.Equal(199, GameBean.player_gold);
        Assert.Equal(0, GameBean.player_Lv[0]);
        Assert.Equal(0, GameBean.beanDayMission[3].state);

        Harness.Tap(lobby.labelChoose.transform, 1);
        // Likewise, 19 diamonds against the pet's cost of 20 opens the diamond shop.
        GameBean.player_diamond = 19;
        Panel.upgroud();
        Harness.Run(1);
        Assert.Equal("钻石不足！", Harness.Prompt());
        Assert.True(Shop.Instance.diamondShop.activeSelf);
        Assert.Equal(19, GameBean.player_diamond);
        Assert.Equal(0, GameBean.player_petLv[0]);
    }

    [Fact]
    public void ResourceBarFollowsChangesAndPowerRefillsByTime()
    {
        Harness.Menu();
        AddPowerByTime refill = Harness.Find<AddPowerByTime>();
        // At full power the refill countdown is hidden.
        Assert.Equal("20/20", Panel.p_power_menu.text);
        Assert.Equal("1000", Panel.p_gold_menu.text);
        Assert.Equal("50", Panel.p_diamond_menu.text);
        Assert.False(refill.timeShow.gameObject.activeSelf);

        GameBean.player_gold += 5;
        GameBean.player_diamond += 7;
        GameBean.player_power -= 5;
        GameBean.setUsePowerTimer(); // as entering a level spends power
        Harness.Run(1);
        Assert.Equal("1005", Panel.p_gold_menu.text);
        Assert.Equal("57", Panel.p_diamond_menu.text);
        Assert.Equal("15/20", Panel.p_power_menu.text);
        Assert.True(refill.timeShow.gameObject.activeSelf);

        // Two intervals and ten seconds of real time have passed.
        GameBean.powerTime = DateTime.Now.Ticks - 2 * Interval - 10 * TimeSpan.TicksPerSecond;
        // Two whole intervals add 2 power (15 → 17). The countdown shows what is left of the third
        // interval once its first 10 seconds have passed.
        Harness.Run(1);
        Assert.Equal("17/20", Panel.p_power_menu.text);
        Assert.Equal("04:50", refill.timeShow.text);

        // Ten more intervals would add 10, but power stops at 20 and the countdown is hidden
        // again.
        GameBean.powerTime -= 10 * Interval;
        Harness.Run(1);
        Assert.Equal("20/20", Panel.p_power_menu.text);
        Assert.False(refill.timeShow.gameObject.activeSelf);
    }

    [Fact]
    public void PowerRefillsWhileTheGameIsClosed()
    {
        Harness.Menu();
        // 14 power is saved with the refill clock moved back two intervals. After the restart, the
        // refill computed from the saved time gives 16, still below 20, so the countdown keeps
        // showing.
        GameBean.player_power = 14;
        GameBean.setUsePowerTimer();
        GameBean.powerTime -= 2 * Interval; // saved two intervals ago
        GameDataController.s_gameDataController.localDataController.SaveLocalBean();
        // next() taps through the loading screen so the menu and its resource bar get built.
        Harness.Restart().next();
        Harness.Run(1);
        Assert.Equal("16/20", Panel.p_power_menu.text);
        Assert.True(Harness.Find<AddPowerByTime>().timeShow.gameObject.activeSelf);
    }

    [Fact]
    public void MissionsAndAchievementsAdvanceAndPayTheirRewards()
    {
        LobbyUIController lobby = Harness.Menu();
        // The red tip shows when something can be claimed; the first upgrade makes day mission 3
        // claimable.
        GameObject redTip = DayMissionController.s_dayMissionController.redTip;
        Assert.False(redTip.activeSelf);
        Panel.upgroud();
        Harness.Run(1);
        Assert.True(redTip.activeSelf);

        lobby.gotoChengjiu();
        Harness.Run(1);
        Assert.True(lobby.renwu.activeSelf);
        // Opening the missions panel slides the background to x 352; backChengjiu later returns it
        // to 820 and the upgrade plane to y -130.
        Assert.Equal(352f, lobby.backgroud.anchoredPosition.x, 1);
        ItemRenwuControl mission = Row<ItemRenwuControl>(lobby.renwuGrid, "3");
        Assert.Equal("1/1", mission.progress.text);
        Assert.True(mission.b_lingqu.activeSelf);
        // Claiming pays 300 gold (800 → 1100) and moves the mission to state 2, which shows the
        // done mark on its rebuilt row.
        mission.lingqu();
        Harness.Run(1);
        Assert.Equal(800 + 300, GameBean.player_gold);
        Assert.Equal(2, GameBean.beanDayMission[3].state);
        Assert.True(Row<ItemRenwuControl>(lobby.renwuGrid, "3").done.activeSelf);

        lobby.chooseRenwuChengjiuPlane(1);
        ItemChengjiuControl achievement = Row<ItemChengjiuControl>(lobby.chengjiuGrid, "chengjiu1");
        Assert.True(achievement.b_lingqu.activeSelf);
        // The first achievement pays 500 (1100 → 1600); with nothing left to claim, the red tip
        // turns off.
        achievement.lingqu();
        Harness.Run(1);
        Assert.Equal(1100 + 500, GameBean.player_gold);
        Assert.Equal(2, GameBean.beanChengjiu[1].state);
        Assert.False(redTip.activeSelf);

        lobby.backChengjiu();
        Harness.Run(1);
        Assert.Equal(820f, lobby.backgroud.anchoredPosition.x, 1);
        Assert.Equal(-130f, lobby.upgradePlane.anchoredPosition.y, 1);
    }

    [Fact]
    public void AClaimPaysOnceAndANewDayStartsTheMissionsOver()
    {
        LobbyUIController lobby = Harness.Menu();
        Panel.upgroud();
        lobby.gotoChengjiu();
        Harness.Run(1);
        // Each claim is called twice but pays once: 800 + 300 + 500 = 1600.
        Row<ItemRenwuControl>(lobby.renwuGrid, "3").lingqu();
        Row<ItemRenwuControl>(lobby.renwuGrid, "3").lingqu();
        Row<ItemChengjiuControl>(lobby.chengjiuGrid, "chengjiu1").lingqu();
        Row<ItemChengjiuControl>(lobby.chengjiuGrid, "chengjiu1").lingqu();
        Harness.Run(1);
        Assert.Equal(800 + 300 + 500, GameBean.player_gold);

        Harness.Restart();
        Assert.Equal(2, GameBean.beanDayMission[3].state);
        Assert.Equal(1600, GameBean.player_gold);

        // Setting the last login a day back makes the next launch a new day: day missions return
        // to state and progress 0, while achievements keep their claimed state 2.
        PlayerPrefs.SetString("lastLoginDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        Harness.Restart();
        Assert.Equal(0, GameBean.beanDayMission[3].state);
        Assert.Equal(0, GameBean.beanDayMission[3].progress);
        Assert.Equal(2, GameBean.beanChengjiu[1].state);
    }

    [Fact]
    public void FreeGiftPackPaysOnceAndStaysHiddenAfterARestart()
    {
        LobbyUIController lobby = Harness.Menu();
        Assert.True(lobby.mianfeilibaoObj.activeSelf);
        // The free pack adds 5000 gold and 500 diamonds (1000 → 6000, 50 → 550) and hides its
        // button, which stays hidden after a restart.
        lobby.lingquMianfeilibao();
        Harness.Run(0.5f);
        Assert.Equal(6000, GameBean.player_gold);
        Assert.Equal(550, GameBean.player_diamond);
        Assert.False(lobby.mianfeilibaoObj.activeSelf);
        Assert.Equal("获得金币x5000，钻石x500", Harness.Prompt());

        Harness.Restart();
        Assert.False(LobbyUIController.s_lobbyUIController.mianfeilibaoObj.activeSelf);
        Assert.Equal(6000, GameBean.player_gold);
    }

    [Fact]
    public void WhatThePlayerHasIsThereAfterARestart()
    {
        LobbyUIController lobby = Harness.Menu();
        // One bear upgrade, then selecting locked bear 3, then one pet upgrade leave 800 gold and
        // 30 diamonds.
        Panel.upgroud();
        Harness.Tap(lobby.labelPlayer, 3);
        Harness.Tap(lobby.labelChoose.transform, 1);
        Panel.upgroud();
        Harness.Run(1);

        Harness.Restart().next();
        Harness.Run(1);
        // -1 marks a locked bear or pet and -2 the unreleased pet 4. The selected bear survives
        // the restart, so the lock plane is shown for it.
        Assert.Equal(new[] { 1, -1, -1, -1, -1 }, GameBean.player_Lv);
        Assert.Equal(new[] { 1, -1, -1, -1, -2 }, GameBean.player_petLv);
        Assert.Equal(800, GameBean.player_gold);
        Assert.Equal(30, GameBean.player_diamond);
        Assert.Equal(3, GameBean.player_selectPlayerID);
        // State 1 is claimable but not yet claimed, which is why the red tip is on again after the
        // restart.
        Assert.Equal(1, GameBean.beanDayMission[4].state);
        Assert.Equal(1, GameBean.beanChengjiu[3].state);
        Assert.True(Panel.lockPlane.activeSelf);
        Assert.True(DayMissionController.s_dayMissionController.redTip.activeSelf);
    }
}
