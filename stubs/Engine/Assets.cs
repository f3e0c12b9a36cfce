// Stand-in for the Unity engine's assets and media components (UnityEngine): TextAsset, Sprite,
// AudioClip, Material, Renderer/MeshRenderer and AudioSource. Nothing is drawn or heard; the
// components only hold their state.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { m_text = text ?? string.Empty; }
        public string text { get { return m_text; } }
        public override string ToString() { return m_text; }
    }

    public sealed class Sprite : Object { internal Sprite() { } }

    public sealed class AudioClip : Object { internal AudioClip() { } }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        internal Material() { }
    }

    public abstract class Renderer : Component
    {
        Material m_material;
        public bool enabled { get; set; } = true;
        public Material material
        {
            get { if (m_material == null) m_material = new Material { name = name + " (Instance)" }; return m_material; }
            set { m_material = value; }
        }
        internal override void OnCloned() { if (m_material != null) m_material = Object.Instantiate(m_material); }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        /// <summary>True from Play until Stop (clips have no length here).</summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
