// Stand-in for the Unity engine: Renderer, SpriteRenderer, Sprite, Texture, Material, Shader (values kept, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with the given name. Unity's Shader.Find returns null for a
        /// name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            foreach (var kv in source.values) values[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        T Get<T>(string n, T fallback) => values.TryGetValue(n, out var v) && v is T t ? t : fallback;

        /// <summary>
        /// True only for names set on this material or copied from another. Unity's HasProperty
        /// asks the shader, whatever has been set.
        /// </summary>
        public bool HasProperty(string n) => values.ContainsKey(n);
        public void SetVector(string n, Vector4 v) => values[n] = v;
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public void SetFloat(string n, float v) => values[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetColor(string n, Color c) => values[n] = c;
        public Color GetColor(string n) => Get(n, Color.white);
    }

    public class Sprite : Object
    {
        // A blank sprite is a 100x100-pixel texture at 100 pixels per unit: a unit quad around its centre.
        public Texture2D texture { get; set; } = new Texture2D(100, 100);
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
        public Vector2 pivot { get; set; } = new Vector2(50, 50);
        public float pixelsPerUnit { get; set; } = 100f;
        public Vector2[] vertices { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) };
        public Vector2[] uv { get; set; } = { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
        public ushort[] triangles { get; set; } = { 0, 1, 2, 2, 3, 0 };

        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit, centre = (rect.size / 2f - pivot) / pixelsPerUnit;
                return new Bounds(centre, size);
            }
        }
    }

    public class Renderer : Component
    {
        Material material_;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get; set; }
        // Like Unity, the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get => material_ ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material();
            set => material_ = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }
}
