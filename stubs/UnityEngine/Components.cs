// Stand-in for Unity's renderer-side and audio components and 2D colliders: they hold their values and draw nothing.
// A played AudioSource or ParticleSystem is counted in EngineHost for the start; BoxCollider2D boxes are tested for
// overlap by EngineHost each fixed step.
using System;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        [SerializeField] Material _material;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material material
        {
            get
            {
                if (_material == null)
                    _material = new Material();
                return _material;
            }
            set { _material = value; }
        }
    }

    public partial class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite _sprite;
        [SerializeField] Color _color = Color.white;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class Material : Object
    {
        public Color color = Color.white;
        Vector2 _textureScale = Vector2.one;
        Vector2 _textureOffset;

        /// <summary>
        /// propertyName is ignored: one scale and one offset serve the whole material, while Unity
        /// keeps them per texture property.
        /// </summary>
        public void SetTextureScale(string propertyName, Vector2 scale) { _textureScale = scale; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _textureOffset = offset; }
    }

    /// <summary>
    /// Art is a blank placeholder: a sprite is only its name.
    /// </summary>
    public partial class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public partial class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum TextureFormat { RGB24 = 3 }

    public partial class Texture2D : Texture
    {
        /// <summary>
        /// format and mipChain are ignored, unlike Unity, which allocates the texture in that
        /// format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// ReadPixels and Apply do nothing here; Unity copies pixels from the active render target
        /// and uploads them to the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public partial class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public partial class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;
    }

    public partial class TextMesh : Component
    {
        public string text = "";
    }

    public partial class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public void Play() { EngineHost.SoundPlayed(this, clip); }

        public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }

        /// <summary>
        /// volumeScale is ignored here; Unity scales the clip's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { EngineHost.SoundPlayed(this, oneShot); }
    }

    public partial class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient _startColor = new MinMaxGradient(Color.white);
        [SerializeField] Vector3 _shapeBox = Vector3.one;
        public void Play() { EngineHost.ParticlesPlayed++; }

        /// <summary>
        /// Stop and Clear do nothing here; in Unity, Stop ends emission and Clear removes the live
        /// particles.
        /// </summary>
        public void Stop() { }



        public void Clear() { }

        public MainModule main { get { return new MainModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public partial struct MainModule
        {
            readonly ParticleSystem _system;
            internal MainModule(ParticleSystem system) { _system = system; }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        public partial struct ShapeModule
        {
            readonly ParticleSystem _system;
            internal ShapeModule(ParticleSystem system) { _system = system; }

            public Vector3 box
            {
                get { return _system._shapeBox; }
                set { _system._shapeBox = value; }
            }
        }

        [Serializable]
        public partial struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color) { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public partial class Collider2D : Behaviour
    {
        [SerializeField] Vector2 _offset;
        /// <summary>
        /// True by default here; Unity's Collider2D.isTrigger defaults to false.
        /// </summary>
        public bool isTrigger = true;

        public Vector2 offset { get { return _offset; } set { _offset = value; } }

        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }

        /// <summary>
        /// The world box: centre from position and offset, size from lossy scale, turned by multiples of 90°.
        /// </summary>
        internal void WorldBox(out Vector2 min, out Vector2 max)
        {
            Transform t = transform;
            Vector3 centre = t.TransformPoint(_offset);
            Vector3 scale = t.lossyScale;
            float w = Math.Abs(LocalSize.x * scale.x), h = Math.Abs(LocalSize.y * scale.y);
            if (Mathf.RoundToInt(t.rotation.eulerAngles.z / 90f) % 2 == 1)
            {
                float swap = w;
                w = h;
                h = swap;
            }
            min = new Vector2(centre.x - w * 0.5f, centre.y - h * 0.5f);
            max = new Vector2(centre.x + w * 0.5f, centre.y + h * 0.5f);
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 _size = Vector2.one;

        public Vector2 size { get { return _size; } set { _size = value; } }

        internal override Vector2 LocalSize { get { return _size; } }
    }
}
