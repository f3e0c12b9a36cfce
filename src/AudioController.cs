/*
 * Plays the game's audio on three AudioSources that Awake adds to this object: one for music, one
 * for UI one-shots and one for bear voices. The settings panel's two toggles mute these sources
 * and write their state to PlayerPrefs. The music toggle mutes only the music source, while the
 * sound toggle mutes both the UI and the bear sources. Instance points to the last instance to
 * wake, and callers use it to reach the clips and play methods.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music, UI sounds and the bears' voices, with the sound settings panel (music and sound
/// switches kept in PlayerPrefs "music" / "sound", 1 on).
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. BearMainController checks it for null before creating another instance.
    /// </summary>
    public static AudioController Instance;

    public AudioClip m_ui_clickClip;
    public AudioClip m_ui_lvUpClip;
    public AudioClip m_ui_gameLoseClip;
    public AudioClip m_bg_fengmian;
    public AudioClip m_bg_menuClip;
    public AudioClip m_ui_pet1Clip;
    public AudioClip m_ui_pet2Clip;
    public AudioClip m_ui_pet3Clip;
    public AudioClip m_ui_pet4Clip;
    public AudioClip m_ui_pet5Clip;
    /// <summary>Each bear's voice, by bear id.</summary>
    public AudioClip[] m_bearClips;

    public GameObject m_settingPanel;
    public Toggle m_musicToggle;
    public Toggle m_soundToggle;

    /// <summary>
    /// Holds one clip at a time, and each PlayBackSound call replaces it.
    /// </summary>
    AudioSource m_musicSource;
    AudioSource m_soundSource;
    /// <summary>
    /// Each PlayBearSound call replaces the voice playing here, while one-shots on m_soundSource
    /// overlap freely.
    /// </summary>
    AudioSource m_bearSource;

    void Awake()
    {
        Instance = this;
        m_musicSource = gameObject.AddComponent<AudioSource>();
        m_soundSource = gameObject.AddComponent<AudioSource>();
        m_bearSource = gameObject.AddComponent<AudioSource>();
        m_musicToggle.transform.SetParent(m_settingPanel.transform);
        m_soundToggle.transform.SetParent(m_settingPanel.transform);
        // The toggles are set before their listeners are added, so these assignments call nothing.
        // The SetMusic and SetSound calls below apply the mute state explicitly. A missing key
        // reads as 1, so both switches start on.
        m_musicToggle.isOn = PlayerPrefs.GetInt("music", 1) == 1;
        m_soundToggle.isOn = PlayerPrefs.GetInt("sound", 1) == 1;
        m_musicToggle.onValueChanged.AddListener(SetMusic);
        m_soundToggle.onValueChanged.AddListener(SetSound);
        SetMusic(m_musicToggle.isOn);
        SetSound(m_soundToggle.isOn);
        // Stays hidden after setup until OpenSettingPanel shows it.
        m_settingPanel.SetActive(false);
    }

    void SetMusic(bool on)
    {
        m_musicSource.mute = !on;
        PlayerPrefs.SetInt("music", on ? 1 : 0);
        PlayerPrefs.Save();
    }

    void SetSound(bool on)
    {
        m_soundSource.mute = !on;
        m_bearSource.mute = !on;
        PlayerPrefs.SetInt("sound", on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void PlayBackSound(AudioClip clip, bool loop)
    {
        m_musicSource.clip = clip;
        m_musicSource.loop = loop;
        m_musicSource.Play();
    }

    public void PlayUiClickSound(AudioClip clip)
    {
        // PlayOneShot leaves the source's clip unchanged and lets clicks overlap each other.
        m_soundSource.PlayOneShot(clip);
    }

    public void PlayUITouchSound()
    {
        m_soundSource.PlayOneShot(m_ui_clickClip);
    }

    public void PlayBearSound(int bearId)
    {
        // bearId indexes m_bearClips directly, and the voice never loops.
        PlayBearSound(m_bearClips[bearId], false);
    }

    public void PlayBearSound(AudioClip clip, bool loop)
    {
        m_bearSource.clip = clip;
        m_bearSource.loop = loop;
        m_bearSource.Play();
    }

    public void OpenSettingPanel()
    {
        PlayUiClickSound(m_ui_clickClip);
        m_settingPanel.SetActive(true);
        // Starting from zero makes every opening grow in with the bounce, whatever scale the last
        // close left.
        m_settingPanel.transform.localScale = Vector3.zero;
        m_settingPanel.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce);
    }

    public void CloseSettingPanel()
    {
        PlayUiClickSound(m_ui_clickClip);
        // The panel stays active while it shrinks. CloseSettingPanel1 deactivates it only when the
        // 0.3 s tween completes.
        m_settingPanel.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(CloseSettingPanel1);
    }

    void CloseSettingPanel1()
    {
        m_settingPanel.SetActive(false);
    }
}
