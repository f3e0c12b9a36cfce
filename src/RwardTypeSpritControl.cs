using UnityEngine;

/// <summary>
/// The icon of each reward type: 0 gold, 1 diamond, 2 power, 3..5 props.
/// </summary>
public class RwardTypeSpritControl : MonoBehaviour
{
    public static RwardTypeSpritControl s_rwardTypeSpriiteControl;
    public Sprite[] TypeSprites;

    void Awake()
    {
        s_rwardTypeSpriiteControl = this;
    }
}
