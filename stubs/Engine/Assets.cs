// Stand-in for the Unity engine's assets and media components (UnityEngine): TextAsset, Sprite,
// AudioClip, Material, MeshRenderer and AudioSource. Nothing is drawn or heard; the
// components only hold their state.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset(string text) { m_text = text ?? string.Empty; }
        public string text { get { return m_text; } }
    }

    public sealed class Sprite : Object { internal Sprite() { } }

    public sealed class AudioClip : Object { internal AudioClip() { } }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        internal Material() { }
    }

    public sealed class MeshRenderer : Component
    {
        Material m_material;
        public Material material
        {
            get { if (m_material == null) m_material = new Material { name = name + " (Instance)" }; return m_material; }
            set { m_material = value; }
        }
        internal override void OnCloned() { if (m_material != null) m_material = Object.Instantiate(m_material); }
    }

    public sealed class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
