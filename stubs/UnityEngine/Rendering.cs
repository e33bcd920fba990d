// Stand-in for the Unity engine's rendering types (Renderer, Material, Shader, Light, Camera,
// RenderSettings, ParticleSystem, TrailRenderer, TextMesh, Font, Sprite), written from what the
// game's scripts call. Nothing is drawn: each type holds its state. Camera projects points by a
// plain perspective projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum DefaultReflectionMode
    {
        Skybox = 0,
        Custom = 1
    }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new shader, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            keywords = new HashSet<string>(source.keywords);
        }

        Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : Color.white; }

        public void SetColor(string name, Color value) { colors[name] = value; }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }
    }

    public class Renderer : Component
    {
        Material m_Material;
        [NonSerialized] bool m_Own;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                m_Own = false;
            }
        }

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!m_Own)
                {
                    m_Material = m_Material == null ? new Material((Shader)null) : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Own = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_Own = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// These sizes are fixed and settable here, where in Unity pixelWidth and pixelHeight are
        /// read-only and follow the screen and the camera's viewport rect.
        /// </summary>
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return Loop.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>x and y run from 0 to 1 across the view; z is the depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(p.x / (z * tan * aspect) * 0.5f + 0.5f, p.y / (z * tan) * 0.5f + 0.5f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Rendering.DefaultReflectionMode defaultReflectionMode { get; set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class TrailRenderer : Renderer
    {
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public int fontSize;
        public TextAnchor anchor;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
    }
}
