using Spine.Unity;
using UnityEngine;

/// <summary>
/// The story CG: an animation over the whole screen; a tap anywhere ends it.
/// </summary>
public class CGController : MonoBehaviour
{
    public enum CGName { Begin }

    public SkeletonAnimation m_cgAnimation;
    public GameObject m_clickAnywhere;
    BearMainController m_bearMainController;

    public void Initlization(BearMainController bearMainController)
    {
        m_bearMainController = bearMainController;
    }

    public void PlayCG(CGName name)
    {
        gameObject.SetActive(true);
        m_cgAnimation.gameObject.SetActive(true);
        switch (name)
        {
            case CGName.Begin:
                m_cgAnimation.AnimationName = "begin";
                break;
        }
        m_cgAnimation.loop = false;
        m_cgAnimation.Reset();
        m_clickAnywhere.SetActive(true);
    }

    /// <summary>The tap on m_clickAnywhere: ends the CG.</summary>
    public void ClickAnywhere()
    {
        m_clickAnywhere.SetActive(false);
        m_cgAnimation.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
