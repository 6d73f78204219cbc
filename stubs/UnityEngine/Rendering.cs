// Part of the stand-in for the Unity engine: Camera, Screen, renderers, materials, textures, immediate-mode GUI record.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    // Orthographic, top-down: screen x,y (pixels, origin bottom-left) <-> world x,z around the camera's x,z;
    // orthographicSize is half the world height seen. The camera's rotation is not used.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        static Camera cached;
        static int cachedFrame = -1;

        internal static void Reset() { cached = null; cachedFrame = -1; }

        // The first enabled camera on an active object tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                if (cachedFrame == Time.frameCount && cached != null && cached.enabled && cached.gameObject.activeInHierarchy) return cached;
                Camera first = null, tagged = null;
                foreach (GameObject g in Engine.SceneList)
                {
                    if (g.destroyed || !g.activeInHierarchy) continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c == null || !c.enabled) continue;
                    if (first == null) first = c;
                    if (g.tag == "MainCamera") { tagged = c; break; }
                }
                cached = tagged ?? first;
                cachedFrame = Time.frameCount;
                return cached;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float k = PixelsPerUnit;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.z - c.z) * k, c.y - p.y);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float k = PixelsPerUnit;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / k, c.y - s.z, c.z + (s.y - Screen.height / 2f) / k);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Color color = Color.white;
        public Shader shader;
        [SerializeField] List<string> floatNames = new List<string>();
        [SerializeField] List<float> floatValues = new List<float>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name; shader = source.shader; mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; color = source.color;
            floatNames.AddRange(source.floatNames); floatValues.AddRange(source.floatValues);
        }
        public void SetFloat(string property, float value)
        {
            int i = floatNames.IndexOf(property);
            if (i < 0) { floatNames.Add(property); floatValues.Add(value); } else floatValues[i] = value;
        }
        public float GetFloat(string property) { int i = floatNames.IndexOf(property); return i < 0 ? 0f : floatValues[i]; }
        public bool HasProperty(string property) { return floatNames.Contains(property); }
        public void SetColor(string property, Color c) { color = c; }
        public void SetTexture(string property, Texture t) { mainTexture = t; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        Material instance;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instance = null; } }
        // Like Unity: the first use makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = m_Material == null ? new Material() : new Material(m_Material);
                    m_Material = instance;
                }
                return instance;
            }
            set { m_Material = value; instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX, flipY;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
        public float startWidth = 1f, endWidth = 1f;
        public bool useWorldSpace = true;
        public int positionCount
        {
            get { return points.Count; }
            set { while (points.Count < value) points.Add(Vector3.zero); if (points.Count > value) points.RemoveRange(value, points.Count - value); }
        }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetPositions(Vector3[] positions) { points = new List<Vector3>(positions); }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = new Color[Math.Max(1, width * height)];
        }
        static int Wrap(int v, int n) { return ((v % n) + n) % n; }
        public void SetPixel(int x, int y, Color c) { pixels[Wrap(y, Math.Max(1, height)) * width + Wrap(x, Math.Max(1, width))] = c; }
        public Color GetPixel(int x, int y) { return pixels[Wrap(y, Math.Max(1, height)) * width + Wrap(x, Math.Max(1, width))]; }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name }; }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; font = other.font; } }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public Font font;
    }

    // Immediate-mode GUI, recorded: Drawn holds what the last OnGUI pass drew, one line per call:
    //   "label x,y,w,h: text"   (GUI.Label)
    //   "bar x,y,w,h color"     (GUI.DrawTexture; color is GUI.color: white, red, green or RGBA(r, g, b, a))
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();
        public static Color color = Color.white;
        public static GUISkin skin;

        internal static void BeginPass() { Drawn.Clear(); color = Color.white; }
        internal static void Reset() { BeginPass(); }

        public static void Label(Rect position, string text) { Drawn.Add("label " + position + ": " + text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        public static void DrawTexture(Rect position, Texture image) { Drawn.Add("bar " + position + " " + color); }
    }
}

namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable, Destroy }

    // A particle effect: plays for `duration` seconds each time its object is enabled, then stops,
    // turning its object off or destroying it as `stopAction` says (as explosion prefabs are set up).
    public sealed class ParticleSystem : MonoBehaviour
    {
        public float duration = 1f;
        public ParticleSystemStopAction stopAction = ParticleSystemStopAction.Disable;
        float playing;

        void OnEnable() { playing = 0f; }

        void Update()
        {
            playing += Time.deltaTime;
            if (playing < duration) return;
            if (stopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
            else if (stopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
        }
    }
}
