using UnityEngine;

/// <summary>
/// Game-wide settings: the game's id on the game server.
/// </summary>
public class GameSystemController : MonoBehaviour
{
    public static GameSystemController Instance;
    public string gameUid = "10001";

    void Awake()
    {
        Instance = this;
    }
}
