/// <summary>
/// Which screen the player is on.
/// </summary>
public static class ProcessController
{
    public enum UiState { Lobby, LevelMap, LevelInfo, Pause, Failed }

    public static UiState curUiState = UiState.Lobby;
}
