using UnityEngine;

/// <summary>
/// The guide's highlight on the chapter map, hidden until the guide uses it.
/// </summary>
public class GuideHightLightObjectController : MonoBehaviour
{
    public GameObject m_highLightObject;

    public void Init()
    {
        m_highLightObject.SetActive(false);
    }
}
