/*
 * Drives the game's startup and lobby flow through a test harness and checks the visible state
 * after each step. The flows covered are the boot loading screen, returning from a level in
 * different modes, the user-agreement gate between cover and menu, the first-launch-only agreement
 * panel, and the About panels. The static s_levelsBuilt counter is shared state: scene delegates
 * registered in one test increment it, and ReturnFromLevel reads it to confirm that a level is
 * built only after its loading wait.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingRunsEveryBootStepAndTheTapOpensTheCover()
    {
        // Start boots the game through its loading screen, so the checks here expect no logged
        // engine errors and expect every singleton the boot steps create to exist.
        LoadingUiController loading = Harness.Start();
        Assert.Empty(EngineLoop.Errors);
        Assert.Equal("100%", loading.m_LoadText.text);
        Assert.Equal("点击屏幕继续", loading.dengdaiDes.text);
        Assert.True(loading.nextButton.activeSelf);
        Assert.NotNull(AudioController.Instance);
        Assert.NotNull(GameDataController.s_gameDataController);
        Assert.NotNull(LobbyUIController.s_lobbyUIController);
        Assert.NotNull(menuMapController.s_menuMapContrl);
        Assert.NotNull(SelectLevelController.instince);

        // next is the tap handler, and one Run step later the loading screen is hidden and the
        // cover's enter-game view is showing.
        loading.next();
        Harness.Run(1);
        Assert.False(loading.LoadinGameObject.activeSelf);
        Assert.True(LobbyUIController.s_lobbyUIController.enterGame.activeSelf);
    }

    /// <summary>
    /// Static, so it keeps counting across every ReturnFromLevel call in the same process rather
    /// than resetting per call.
    /// </summary>
    static int s_levelsBuilt;

    /// <summary>What the level scene does on its way out: the loading screen runs again in this mode.</summary>
    static LoadingUiController ReturnFromLevel(int mode, int backId)
    {
        // The build count is snapshotted first, so the checks below prove that the level appears
        // only after the Run(6) wait: with 0 before, it is still 0 right after EnterLevel and 1
        // after the wait.
        int built = s_levelsBuilt;
        SelectLevelController.instince.EnterLevel();
        Harness.Run(1);
        // Entering a level destroys the lobby, and Unity's bool conversion on a destroyed object
        // gives false, which is why Assert.False passes here.
        Assert.False(LobbyUIController.s_lobbyUIController);
        LoadingUiController loading = BearMainController.s_bearMainController.loadingUiController;
        // Each level load shows its progress from 0 again before the level comes up.
        Assert.Equal(built, s_levelsBuilt);
        Harness.Run(6);
        Assert.Equal(built + 1, s_levelsBuilt);
        // Writing the mode, back id, a zeroed timer and isRun straight into the controller replays
        // the loading screen as the level does on leaving, and after Run(5) the screen must have
        // stopped and hidden itself.
        BearMainController.isFirstInGame = mode;
        loading.gamingBackId = backId;
        loading.timer = 0;
        loading.isRun = true;
        loading.LoadinGameObject.SetActive(true);
        Harness.Run(5);
        Assert.False(loading.isRun);
        Assert.False(loading.LoadinGameObject.activeSelf);
        return loading;
    }

    [Fact]
    public void BackFromALevelToTheMapOrTheMenuAndTheLobbyReload()
    {
        // Both level scenes increment the same counter, so the count check in ReturnFromLevel
        // holds whichever of them is loaded.
        Application.RegisterScene("Level_0_0", delegate () { s_levelsBuilt++; });
        Application.RegisterScene("Level_0_1", delegate () { s_levelsBuilt++; });
        Harness.Menu();
        // Mode 1 with back id 1 lands on level select, with the lobby cover, the menu and the map
        // all hidden.
        ReturnFromLevel(1, 1);
        LobbyUIController lobby = LobbyUIController.s_lobbyUIController;
        Assert.False(lobby.enterGame.activeSelf);
        Assert.False(lobby.menuUI.activeSelf);
        Assert.True(SelectLevelController.instince.m_selectLevelUIRoot.activeSelf);
        Assert.False(menuMapController.s_menuMapContrl.gameObject.activeSelf);

        // Mode 1 with back id 0 lands on the menu instead, with the camera at the menu position.
        ReturnFromLevel(1, 0);
        lobby = LobbyUIController.s_lobbyUIController;
        Assert.False(lobby.enterGame.activeSelf);
        Assert.True(lobby.menuUI.activeSelf);
        Assert.False(lobby.coverMask.activeSelf);
        Assert.Equal(-130f, lobby.upgradePlane.anchoredPosition.y, 1);
        Assert.Equal(menuMapController.s_menuMapContrl.menuCamPos, menuMapController.s_menuMapContrl.m_camera.localPosition);

        GameBean.guanIndex = 1;
        // Mode 2 leaves the lobby and map destroyed rather than reloaded.
        ReturnFromLevel(2, 0);
        Assert.False(LobbyUIController.s_lobbyUIController);
        Assert.False(menuMapController.s_menuMapContrl);
        Assert.Equal(20 - 3 * 4, GameBean.player_power);
    }

    [Fact]
    public void CoverAgreementGateMenuAndBackToCover()
    {
        Harness.Start().next();
        Harness.Run(1);
        LobbyUIController lobby = LobbyUIController.s_lobbyUIController;
        menuMapController map = menuMapController.s_menuMapContrl;
        Assert.True(lobby.xieyi.activeSelf);
        // The panel is closed without the agreed flag being set, so gotoMenu must refuse with a
        // prompt and keep the cover mask and cover camera.
        lobby.openXieyi(false);
        lobby.gotoMenu(null);
        Harness.Run(2);
        Assert.Equal("请先同意用户协议", Harness.Prompt());
        Assert.True(lobby.coverMask.activeSelf);
        Assert.Equal(map.coverCamPos, map.m_camera.localPosition);

        // Once setYiyuedu has run, the same gotoMenu call goes through to the menu layout.
        lobby.setYiyuedu();
        lobby.gotoMenu(null);
        Harness.Run(2);
        Assert.False(lobby.coverMask.activeSelf);
        Assert.False(lobby.yiyuedu.transform.parent.parent.gameObject.activeSelf);
        Assert.Equal(map.menuCamPos, map.m_camera.localPosition);
        Assert.Equal(-130f, lobby.upgradePlane.anchoredPosition.y, 1);
        Assert.Equal(-60f, lobby.enterGameButton.anchoredPosition.y, 1);

        // gotoCover restores every cover-side value that gotoMenu changed.
        lobby.gotoCover(null);
        Harness.Run(2);
        Assert.True(lobby.coverMask.activeSelf);
        Assert.True(lobby.enterGame.activeSelf);
        Assert.True(lobby.yiyuedu.transform.parent.parent.gameObject.activeSelf);
        Assert.Equal(map.coverCamPos, map.m_camera.localPosition);
        Assert.Equal(300f, lobby.upgradePlane.anchoredPosition.y, 1);
        Assert.Equal(46f, lobby.enterGameButton.anchoredPosition.y, 1);
    }

    [Fact]
    public void TheAgreementOpensOnlyOnTheFirstLaunch()
    {
        Harness.Start();
        Assert.True(LobbyUIController.s_lobbyUIController.xieyi.activeSelf);
        // A relaunch must not show the agreement panel a second time.
        Harness.Restart();
        Assert.False(LobbyUIController.s_lobbyUIController.xieyi.activeSelf);
    }

    /// <summary>
    /// After close, the panel must still be active at 0.1 and gone after another 0.5, so its hide
    /// lands between those times, and a null bg skips the background checks.
    /// </summary>
    static void OpensThenClosesAfterTheTween(Action open, Action close, GameObject panel, GameObject bg)
    {
        open();
        Harness.Run(1);
        Assert.True(panel.activeSelf);
        Assert.True(bg == null || bg.activeSelf);
        close();
        Harness.Run(0.1f);
        Assert.True(panel.activeSelf);
        Harness.Run(0.5f);
        Assert.False(panel.activeSelf);
        Assert.False(bg != null && bg.activeSelf);
    }

    [Fact]
    public void MenuPanelsInAboutOpenAndClose()
    {
        Harness.Menu();
        About about = About.s_about;
        GameObject bg = about.BG.gameObject;
        OpensThenClosesAfterTheTween(about.OpenSettingSoundPanel, AudioController.Instance.CloseSettingPanel, AudioController.Instance.m_settingPanel, null);
        OpensThenClosesAfterTheTween(about.OpenHelpPanel, about.CloseHelpPanel, about.HelpPanel.gameObject, bg);
        OpensThenClosesAfterTheTween(about.OpenAboutPanel, about.CloseAboutPanel, about.AboutPanel.gameObject, bg);
        OpensThenClosesAfterTheTween(about.openKefu, about.closeKefu, about.KefuPanel.gameObject, bg);
        Assert.Equal("版本号：" + SDKControl.ver + "\n游戏名称：" + SDKControl.gameName, about.t_infor.text);

        // A second LookCG must reuse the same CG object, so exactly one CGController exists and it
        // shows its click prompt again.
        about.LookCG();
        Harness.Run(1);
        CGController cg = Harness.Find<CGController>();
        Assert.True(cg.gameObject.activeSelf);
        Assert.True(cg.m_clickAnywhere.activeSelf);
        Assert.Equal("begin", cg.m_cgAnimation.AnimationName);
        cg.ClickAnywhere();
        Harness.Run(1);
        Assert.False(cg.gameObject.activeSelf);
        about.LookCG();
        Harness.Run(1);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CGController>());
        Assert.True(cg.m_clickAnywhere.activeSelf);

        Assert.False(about.b_moreGame.activeSelf);
        about.moreGame();
        Harness.Run(1);
    }
}
