/*
 * Exercises the online features against the local game server that Harness starts on a loopback
 * port: gift codes, the mail list, the coin arena duel and the ranking boards. Replies arrive
 * asynchronously, so each action is followed by a short Harness.Run before the prompt text, the
 * GameBean currencies or the panels are checked. The last test points the client at a port where
 * connections are expected to be refused, and checks that each feature reports the failure and
 * leaves the player's resources as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 6: gift codes, mail, the coin arena and the rankings against the game server stand-in.</summary>
public class NetworkTests
{
    /// <summary>
    /// Loopback port 1, where the tests expect no server to answer.
    /// </summary>
    const string ServerDown = "http://127.0.0.1:1/";

    /// <summary>
    /// Types the code into the field and presses redeem; half a second of frames lets the reply
    /// arrive and the reward or prompt be applied.
    /// </summary>
    static void Redeem(string code)
    {
        About.s_about.huihuanCode.text = code;
        About.s_about.Duihuan();
        Harness.Run(0.5f);
    }

    static Transform Row(int i)
    {
        return About.s_about.EmailItemParent.transform.GetChild(i);
    }

    /// <summary>
    /// Children 1 to 3 of a mail row hold its title, sender and date; child 0 holds the read-state
    /// icon compared with emailState below.
    /// </summary>
    static string[] RowTexts(int i)
    {
        Transform row = Row(i);
        return new[] { row.GetChild(1).GetComponent<Text>().text, row.GetChild(2).GetComponent<Text>().text, row.GetChild(3).GetComponent<Text>().text };
    }

    [Fact]
    public void GiftCode()
    {
        Harness.Menu();
        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;

        // An empty code is refused with a prompt.
        Redeem("");
        Assert.Equal("兑换码不能为空！", Harness.Prompt());

        // The first redemption pays 500 gold and 50 diamonds; a second use of the same code is
        // refused and pays nothing.
        Redeem("XIONG666");
        Assert.Equal(gold + 500, GameBean.player_gold);
        Assert.Equal(diamond + 50, GameBean.player_diamond);

        Redeem("XIONG666");
        Assert.Equal("兑换失败！", Harness.Prompt());
        Assert.Equal(gold + 500, GameBean.player_gold);
    }

    [Fact]
    public void Mail()
    {
        Harness.Menu();
        About about = About.s_about;
        about.OpenEmailListPanel();
        Harness.Run(1);
        Assert.True(about.EmailListObj.gameObject.activeSelf);
        // The server sends three mails, and unread rows use emailState[0].
        Assert.Equal(3, about.emailItemList.Count);
        Assert.Equal(new[] { "开服礼包", "系统", "2024-05-01" }, RowTexts(0));
        Assert.Equal(new[] { "体力补偿", "系统", "2024-05-03" }, RowTexts(2));
        Assert.Same(about.emailState[0], Row(0).GetChild(0).GetComponent<Image>().sprite);

        // Open the first mail: shown, then the list comes back with its row read.
        about.emailItemList[0].OnClick();
        Harness.Run(1);
        EmailShowPanel show = about.EmailShowObj.GetComponent<EmailShowPanel>();
        Assert.True(about.EmailShowObj.gameObject.activeSelf);
        Assert.Equal("开服礼包", show.t_title.text);
        Assert.True(show.b_lingqu.activeSelf);

        int gold = GameBean.player_gold, diamond = GameBean.player_diamond;
        // Claiming the first mail pays 1000 gold and 50 diamonds and hides the claim button.
        show.Lingqu();
        Harness.Run(0.5f);
        Assert.Equal(gold + 1000, GameBean.player_gold);
        Assert.Equal(diamond + 50, GameBean.player_diamond);
        Assert.False(show.b_lingqu.activeSelf);

        // Closing the mail rebuilds the list: the opened row now shows emailState[1], while the
        // next row keeps the unread icon.
        about.CloseEmailDescription();
        Harness.Run(1);
        Assert.False(about.EmailShowObj.gameObject.activeSelf);
        Assert.Same(about.emailState[1], Row(0).GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(about.emailState[0], Row(1).GetChild(0).GetComponent<Image>().sprite);
    }

    [Fact]
    public void CoinArena()
    {
        Harness.Menu();
        SelectLevelController select = SelectLevelController.instince;
        GameBean.player_gold = 500;
        // A level refused for want of power leaves its cost behind; the duel is staked in gold.
        GameBean.player_power = 3;
        // Level 0 needs 4 power, so with 3 EnterLevel refuses and the arena panel stays closed;
        // the arena itself takes no power.
        select.SelectLevelItem("guan_0_0", 0);
        select.EnterLevel();
        Assert.False(select.jinbileitaiPanel.activeSelf);
        select.openJinbileitai();
        Assert.True(select.jinbileitaiPanel.activeSelf);

        // Matching starts: the matching panel shows, and no gold is taken yet.
        select.nextJinbileitai();
        Harness.Run(1);
        Assert.True(select.pipeiPanel.activeSelf);
        Assert.Equal(500, GameBean.player_gold);

        // About three seconds in, an opponent id from 0 to 4 is picked and its bear icon is shown
        // as hero2.
        Harness.Run(3);
        Assert.InRange(GameData.LTS_AI_ID, 0, 4);
        Assert.True(select.hero2.gameObject.activeSelf);
        Assert.Same(select.xiongIcon[GameData.LTS_AI_ID], select.hero2.sprite);

        // Two seconds later the duel starts: the 200 gold stake is taken (500 → 300), power stays
        // at 3, the level-select controller is destroyed and the loading screen comes up.
        Harness.Run(2);
        Assert.Equal(300, GameBean.player_gold);
        Assert.Equal(3, GameBean.player_power);
        Assert.True(UIActivity.isPlayLeiTaiSai);
        Assert.Null(SelectLevelController.instince);
        Assert.True(BearMainController.s_bearMainController.loadingUiController.LoadinGameObject.activeSelf);
    }

    [Fact]
    public void Rankings()
    {
        Harness.Menu();
        // A fixed uid, set before either board is requested; both boards report third place for
        // it.
        PlayerPrefs.SetString("uid", "p1002");
        SelectLevelController select = SelectLevelController.instince;
        UIActivity panel = UIActivity.Instance;

        // Without the monthly pack, the new-season button opens the monthly pack offer in the shop
        // instead of a board.
        select.openNewZhengbasai();
        Harness.Run(0.5f);
        Assert.True(Shop.Instance.yuekaPanel.activeSelf);
        Assert.False(panel.paihangPanel.activeSelf);

        select.openZhengbasai();
        Harness.Run(0.5f);
        Assert.True(panel.paihangPanel.activeSelf);
        Assert.Equal("争霸赛排行榜", panel.t_paihangTitle.text);
        Assert.Equal("我的排名：第3名  积分：7600", panel.t_myTop.text);
        Assert.Equal("1. 熊大力  9800\n2. 蜂蜜猎人  8450\n3. 小棕熊  7600\n4. 森林守卫  5200", panel.t_worldTop.text);

        // With the monthly pack claimed, the new season's board.
        GameBean.payYuekalibao = 1;
        GameBean.baoyueLingqu = 1;
        // Same rank, different board: this one has its own title and scores, with 2100 against the
        // leader's 3200.
        select.openNewZhengbasai();
        Harness.Run(0.5f);
        Assert.Equal("新赛季争霸赛排行榜", panel.t_paihangTitle.text);
        Assert.Equal("我的排名：第3名  积分：2100", panel.t_myTop.text);
        Assert.StartsWith("1. 新赛季王者  3200\n2. 冰原白熊  2750", panel.t_worldTop.text);

        // The Q-coin section only prompts that its event has not begun.
        select.openQQ();
        Harness.Run(0.5f);
        Assert.Equal("Q币专区：本期活动尚未开始，敬请期待！", Harness.Prompt());
    }

    [Fact]
    public void GiftCodePaysOncePerPlayerAcrossRestartsAndUnknownCodesFail()
    {
        Harness.Menu();
        // A code the server does not know is refused.
        Redeem("NOSUCHCODE");
        Assert.Equal("兑换失败！", Harness.Prompt());

        int power = GameBean.player_power;
        // This code adds 10 power.
        Redeem("TILI2024");
        Assert.Equal(power + 10, GameBean.player_power);

        // The same player after a restart: refused.
        Harness.Restart().next();
        Harness.Run(1);
        // Power is read again after the restart, so the refusal is checked against the loaded
        // value.
        power = GameBean.player_power;
        Redeem("TILI2024");
        Assert.Equal("兑换失败！", Harness.Prompt());
        Assert.Equal(power, GameBean.player_power);

        // Another player: paid.
        Harness.Menu();
        // Harness.Menu goes through Harness.Start, which deletes all PlayerPrefs, so this launch
        // counts as another player and the same code pays again.
        power = GameBean.player_power;
        Redeem("TILI2024");
        Assert.Equal(power + 10, GameBean.player_power);
    }

    [Fact]
    public void ClaimedMailIsGrantedOnceAndLeftOutAlsoAfterRestart()
    {
        Harness.Menu();
        About.s_about.OpenEmailListPanel();
        Harness.Run(1);
        // The mail at index 2 carries 5 power.
        About.s_about.emailItemList[2].OnClick();
        Harness.Run(1);
        EmailShowPanel show = About.s_about.EmailShowObj.GetComponent<EmailShowPanel>();
        int power = GameBean.player_power;
        show.Lingqu();
        // The second Lingqu pays nothing, and PlayerPrefs "alreadyEmail" records the claim as "3".
        show.Lingqu();
        Harness.Run(0.5f);
        Assert.Equal(power + 5, GameBean.player_power);
        Assert.Equal("3", PlayerPrefs.GetString("alreadyEmail"));

        About.s_about.CloseEmailDescription();
        Harness.Run(1);
        About.s_about.CloseEmailListPanel();
        Harness.Run(1);
        About.s_about.OpenEmailListPanel();
        Harness.Run(1);
        // The claimed mail is left out when the list is rebuilt, both in this session and after a
        // restart, and the 5 power is not granted again.
        Assert.Equal(2, About.s_about.emailItemList.Count);
        Assert.Equal("开服礼包", RowTexts(0)[0]);
        Assert.Equal("游戏公告", RowTexts(1)[0]);

        Harness.Restart().next();
        Harness.Run(1);
        About.s_about.OpenEmailListPanel();
        Harness.Run(1);
        Assert.Equal(2, About.s_about.emailItemList.Count);
        Assert.Equal("游戏公告", RowTexts(1)[0]);
        Assert.Equal(power + 5, GameBean.player_power);
    }

    [Fact]
    public void CoinArenaShortOfGoldOpensTheGoldShopAndTakesNothing()
    {
        Harness.Menu();
        SelectLevelController select = SelectLevelController.instince;
        // One gold below the 200 stake: after the match time the gold shop opens, nothing is
        // taken, and the level-select controller is kept.
        GameBean.player_gold = 199;
        select.openJinbileitai();
        select.nextJinbileitai();
        Harness.Run(5);
        Assert.True(Shop.Instance.goldShop2.activeSelf);
        Assert.Equal(199, GameBean.player_gold);
        Assert.NotNull(SelectLevelController.instince);
    }

    [Fact]
    public void ServerDownPromptsTheFailureAndTakesNothing()
    {
        Harness.Menu();
        // Every request after this line goes to the dead port.
        Contant.serverUrl = ServerDown;
        int gold = GameBean.player_gold = 500;

        Redeem("XIONG666");
        // Redeeming, the mail list and matching each show their own network-failure prompt.
        Assert.Equal("联网失败，请检查网络！", Harness.Prompt());

        About.s_about.OpenEmailListPanel();
        Harness.Run(1);
        Assert.Equal("网络连接失败，请检查联网状态！", Harness.Prompt());
        Assert.Empty(About.s_about.emailItemList);

        SelectLevelController select = SelectLevelController.instince;
        select.openJinbileitai();
        select.nextJinbileitai();
        // A failed match closes the matching panel, returns to jinbileitaiPanelXiong and leaves
        // isPlayLeiTaiSai false, with the 500 gold untouched.
        Harness.Run(5);
        Assert.Equal("匹配失败！", Harness.Prompt());
        Assert.False(select.pipeiPanel.activeSelf);
        Assert.True(select.jinbileitaiPanelXiong.activeSelf);
        Assert.Equal(gold, GameBean.player_gold);
        Assert.False(UIActivity.isPlayLeiTaiSai);
        Assert.NotNull(SelectLevelController.instince);
    }
}
