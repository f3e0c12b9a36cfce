// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): widgets hold
// their state; Toggle.isOn fires onValueChanged when it changes and toggles in one ToggleGroup
// switch each other off.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
        /// <summary>
        /// Has an empty body here, unlike Unity, which resizes the rect to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        string m_text = string.Empty;
        public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
        public int fontSize { get; set; } = 14;
        public float lineSpacing { get; set; } = 1f;
    }

    public class Slider : Component
    {
        float m_value;
        public bool interactable { get; set; } = true;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        /// <summary>
        /// Only clamps, with no onValueChanged event and no whole-number rounding, unlike Unity's
        /// Slider.
        /// </summary>
        public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Toggle : Component
    {
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        bool m_isOn;
        ToggleGroup m_group;

        public ToggleGroup group
        {
            get { return m_group; }
            set
            {
                if (m_group != null) m_group.toggles.Remove(this);
                m_group = value;
                if (value != null && !value.toggles.Contains(this)) value.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value) return;
                m_isOn = value;
                if (value && m_group != null)
                    foreach (Toggle other in m_group.toggles.ToArray())
                        if (other != this && other.m_isOn) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }

        internal override void OnCloned()
        {
            onValueChanged = new UnityEvent<bool>();
            if (m_group != null && !m_group.toggles.Contains(this)) m_group.toggles.Add(this);
        }
    }

    public class ToggleGroup : Component
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class InputField : Component
    {
        string m_text = string.Empty;
        public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
    }

    public class ScrollRect : Component
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
        public Vector2 normalizedPosition
        {
            // Sets only the vertical position here, unlike Unity, which also sets the horizontal
            // one from value.x.
            set { verticalNormalizedPosition = value.y; }
        }
    }
}
