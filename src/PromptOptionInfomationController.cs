using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The toast: a short text shown over everything and hidden after a moment.
/// </summary>
public class PromptOptionInfomationController : MonoBehaviour
{
    public Text m_promptText;
    public float showTime = 1.5f;

    void Awake()
    {
        m_promptText.gameObject.SetActive(false);
    }

    public void ShowPromptText(string text)
    {
        m_promptText.text = text;
        m_promptText.gameObject.SetActive(true);
        CancelInvoke("HidePrompt");
        Invoke("HidePrompt", showTime);
    }

    void HidePrompt()
    {
        m_promptText.gameObject.SetActive(false);
    }
}
