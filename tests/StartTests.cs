using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingRunsEveryBootStepAndTheTapOpensTheCover()
    {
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

        loading.next();
        Harness.Run(1);
        Assert.False(loading.LoadinGameObject.activeSelf);
        Assert.True(LobbyUIController.s_lobbyUIController.enterGame.activeSelf);
    }
}
