// Stand-in for Unity's built-in components and assets (UnityEngine): camera, renderers, meshes, materials,
// textures (real pixels), animation, animator, audio and the immediate-mode GUI. Nothing is drawn or
// played: each keeps the state that the game's code sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{

    public partial class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllActiveObjects())
                    if (go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }
        /// <summary>
        /// Unity's Camera.current is the camera rendering at that moment and is null otherwise; in
        /// this stub it is always the main camera.
        /// </summary>
        public static Camera current { get { return main; } }

        // orthographic projection about the camera's position (the cameras of the game are not rotated)
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (orthographicSize * aspect) + 1) / 2, ((w.y - p.y) / orthographicSize + 1) / 2, w.z - p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public partial class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, unlike Unity, which gives null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public partial class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
    }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>A texture with real pixels (row 0 at the bottom, as in Unity).</summary>
    public partial class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mipmap arguments are ignored, so every pixel keeps a full Color, while
        /// Unity keeps only the format's channels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width; base.height = height;
            m_Pixels = new Color[width * height];
        }
        public Color GetPixel(int x, int y)
        {
            // Out-of-range coordinates are always clamped here; Unity clamps or repeats them by
            // the texture's wrap mode, which repeats by default.
            x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
            return m_Pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color c)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            m_Pixels[y * width + x] = c;
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }
    public partial class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { base.width = width; base.height = height; this.depth = depth; }
    }
    public partial class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material((Shader)null)); } set { m_Material = value; } }
    }
    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public partial class MeshRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }
    public partial class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
    }
    /// <summary>A mesh with four vertices (a quad) unless the code sets others; colours follow the vertex count.</summary>
    public partial class Mesh : Object
    {
        /// <summary>
        /// A new mesh starts as a unit quad, unlike Unity, where a new mesh has no vertices.
        /// </summary>
        Vector3[] m_Vertices = { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) };
        Color[] m_Colors;
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Color[] colors
        {
            get
            {
                // A mesh without colours gives all white here; Unity gives an empty array.
                if (m_Colors == null || m_Colors.Length != m_Vertices.Length)
                {
                    m_Colors = new Color[m_Vertices.Length];
                    for (int i = 0; i < m_Colors.Length; i++) m_Colors[i] = Color.white;
                }
                return (Color[])m_Colors.Clone();
            }
            set { m_Colors = (Color[])value.Clone(); }
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public partial class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }
    public partial class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public WrapMode wrapMode;
    }
    /// <summary>Legacy animation: remembers the clip that plays; a clip that does not loop stops after its length.</summary>
    public partial class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        string m_Playing;
        float m_Start;
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        /// <summary>The clip that plays now (null when none does).</summary>
        public string playing
        {
            get
            {
                if (m_Playing == null) return null;
                AnimationState s = this[m_Playing];
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                bool once = w == WrapMode.Default || w == WrapMode.Once;
                if (once && s.speed > 0 && (Time.time - m_Start) * s.speed >= s.length) return null;
                return m_Playing;
            }
        }
        public bool Play() { return Play(clip == null ? "" : clip.name); }
        public bool Play(string name)
        {
            if (playing != name) m_Start = Time.time;
            m_Playing = name;
            // Any name plays and true is returned; Unity returns false when no clip has that name.
            return true;
        }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) Stop(); }
        public bool isPlaying { get { return playing != null; } }
        public bool IsPlaying(string name) { return playing == name; }
    }
    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { object v; return m_Parameters.TryGetValue(name, out v) ? (float)v : 0; }
    }

    public partial class AudioClip : Object
    {
        public float length = 1f;
    }
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        bool m_Playing;
        float m_Start;
        /// <summary>
        /// The clip's end ignores pitch here; in Unity a higher pitch ends the clip sooner.
        /// </summary>
        public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time - m_Start < clip.length); } }
        public void Play() { m_Playing = true; m_Start = Time.time; }
        public void Stop() { m_Playing = false; }
    }

    public partial class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }
    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// Always false here; Unity returns true when the button is clicked.
        /// </summary>
        public static bool Button(Rect r, string text) { return false; }
        public static void Label(Rect r, string text) { }
    }
    public static class GUILayout
    {
        public static bool Button(string text) { return false; }
        public static void Label(string text) { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
    }
}
