// Stands in for the Unity engine, which is not rebuilt: time, input, the application, 2D physics
// and the renderer's parts. Nothing is drawn: materials, renderers and sprites keep what they are
// given, so the scripts run and what they set can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<int> buttons = new HashSet<int>();

        /// <summary>
        /// In screen pixels; the host sets it.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);

        /// <summary>
        /// The host's own: a key pressed in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        /// <summary>
        /// The host's own: a mouse button pressed in the next frame.
        /// </summary>
        public static void PressMouseButton(int button) => buttons.Add(button);

        internal static void Clear()
        {
            keys.Clear();
            buttons.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");

        /// <summary>
        /// A folder on this machine, which the host or a test may set.
        /// </summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Collider2D : Component
    {
    }

    /// <summary>
    /// Forces add up over the frame; the physics step turns them into velocity (over the mass) and
    /// velocity into position, with drag slowing it.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        Vector2 _force;

        public void AddForce(Vector2 force) => _force += force;

        internal void Step(float deltaTime)
        {
            velocity = (velocity + _force / mass * deltaTime) / (1 + drag * deltaTime);
            _force = Vector2.zero;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    /// <summary>
    /// Layers are named as the project's settings name them, each new name on its first use.
    /// </summary>
    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
                names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        /// <summary>
        /// Each collider on the masked layers is a box at its transform's position and scale; the
        /// nearest hit wins, and a ray that starts inside a box hits it at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            var dir = direction.normalized;
            var colliders = GameObject.all.Where(g => g.live && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>());
            foreach (var collider in colliders)
            {
                Vector2 centre = collider.transform.position;
                Vector2 half = collider.transform.localScale / 2;
                float near = 0, far = distance;
                for (var axis = 0; axis < 2; axis++)
                {
                    float low = centre[axis] - half[axis], high = centre[axis] + half[axis];
                    if (Mathf.Abs(dir[axis]) < 1e-6f)
                    {
                        if (origin[axis] < low || origin[axis] > high)
                            far = -1;
                        continue;
                    }
                    float t1 = (low - origin[axis]) / dir[axis], t2 = (high - origin[axis]) / dir[axis];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near <= far && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit2D { collider = collider, distance = near };
            }
            return hit;
        }
    }

    /// <summary>
    /// Orthographic, over a screen of Screen.width by Screen.height pixels.
    /// </summary>
    public class Camera : Component
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var unitsPerPixel = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unitsPerPixel,
                (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }

    /// <summary>
    /// A named shader; shader assets are not written.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        public void SetColor(string name, Color value) => _values[name] = value;
        public void SetInt(string name, int value) => _values[name] = value;
        public void SetFloat(string name, float value) => _values[name] = value;
        public Color GetColor(string name) => Get<Color>(name);
        public int GetInt(string name) => Get<int>(name);
        public float GetFloat(string name) => Get<float>(name);

        T Get<T>(string name) => _values.TryGetValue(name, out var value) ? (T)value : default;
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear,
    }

    public class RenderTexture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public static class Graphics
    {
        /// <summary>
        /// The host's own: the material of the last blit, since nothing is drawn.
        /// </summary>
        public static Material lastBlitMaterial { get; private set; }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => lastBlitMaterial = mat;
    }

    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
        public List<Material> materials = new List<Material>();

        public void SetMaterials(List<Material> materials) => this.materials = new List<Material>(materials);
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
