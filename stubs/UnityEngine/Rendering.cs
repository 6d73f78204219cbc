// Part of the stand-in for the Unity engine: Camera, Screen, renderers, materials, textures, immediate-mode GUI record.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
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
        [SerializeField] List<string> floatNames = new List<string>();
        [SerializeField] List<float> floatValues = new List<float>();

        public Material() { }
        public Material(Shader shader) { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
            floatNames.AddRange(source.floatNames); floatValues.AddRange(source.floatValues);
        }
        public void SetFloat(string property, float value)
        {
            int i = floatNames.IndexOf(property);
            if (i < 0) { floatNames.Add(property); floatValues.Add(value); } else floatValues[i] = value;
        }
        public float GetFloat(string property) { int i = floatNames.IndexOf(property); return i < 0 ? 0f : floatValues[i]; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        Material instance;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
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
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public class Texture : Object { }

    // Pixels are not kept: nothing reads them back.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color c) { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture == null ? "" : texture.name }; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public class GUIStyle { }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle label = new GUIStyle();
    }

    // Immediate-mode GUI, recorded: Drawn holds what the last OnGUI pass drew, one line per call:
    //   "label x,y,w,h: text"   (GUI.Label)
    //   "bar x,y,w,h color"     (GUI.DrawTexture; color is GUI.color: white, red, green or RGBA(r, g, b, a))
    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();
        public static Color color = Color.white;

        internal static void BeginPass() { Drawn.Clear(); color = Color.white; }
        internal static void Reset() { BeginPass(); }

        public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add("label " + position + ": " + text); }
        public static void DrawTexture(Rect position, Texture image) { Drawn.Add("bar " + position + " " + color); }
    }
}

namespace UnityEngine
{
    // A particle effect: plays for `duration` seconds each time its object is enabled, then stops,
    // turning its object off (as explosion prefabs are set up).
    public sealed class ParticleSystem : MonoBehaviour
    {
        public float duration = 1f;
        float playing;

        void OnEnable() { playing = 0f; }

        void Update()
        {
            playing += Time.deltaTime;
            if (playing < duration) return;
            gameObject.SetActive(false);
        }
    }
}
