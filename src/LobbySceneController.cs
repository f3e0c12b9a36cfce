/*
 * Stores the last-awoken instance in the static Instance, holds the lobby UI and menu map
 * references, and only logs on Init.
 */
using UnityEngine;

public class LobbySceneController : MonoBehaviour {

    public static LobbySceneController Instance;

    public LobbyUIController LobbyUiController;

    public menuMapController MenuMapController;

    LobbySceneController()
    {
    }
    
    private void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        Debug.Log("LobbySceneController Init");
    }

    
}
