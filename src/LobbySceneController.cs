using UnityEngine;

public class LobbySceneController : MonoBehaviour {

    public static LobbySceneController Instance;

    public LobbyUIController LobbyUiController;

    public menuMapController MenuMapController;

    /// <summary>
    /// Instance is set from the constructor, not from Awake, so it points to the most recently
    /// constructed component.
    /// </summary>
    LobbySceneController()
    {
        Instance = this;
    }
    
    private void Awake()
    {
    }

    public void Init()
    {
        Debug.Log("LobbySceneController Init");
    }

    
}
