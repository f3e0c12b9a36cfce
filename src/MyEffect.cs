using UnityEngine;

/// <summary>
/// Effect templates that the lobby instantiates.
/// </summary>
public class MyEffect : MonoBehaviour
{
    public static MyEffect myEffect;
    public GameObject eff_levelUp;

    void Awake()
    {
        myEffect = this;
    }
}
