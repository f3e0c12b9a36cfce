/// <summary>
/// The first process: the loading tips, then hands over to the lobby process.
/// </summary>
public class BootPorcess
{
    public static BootPorcess Instance;
    BearMainController m_bearMainController;

    public BootPorcess(BearMainController bearMainController)
    {
        Instance = this;
        m_bearMainController = bearMainController;
    }

    public void IniUI()
    {
        m_bearMainController.loadingUiController.InitTips();
    }

    public void EndCurProcess()
    {
        new LobbyProcess(m_bearMainController);
    }
}
