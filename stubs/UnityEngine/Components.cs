// Stand-in for Unity's engine (UnityEngine.dll): cameras, colliders and physics queries, renderers,
// materials and textures. Nothing is drawn; every value the game reads back is kept as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");
        public static Camera[] allCameras => Engine.components.OfType<Camera>().Where(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();

        /// <summary>
        /// Only a perspective camera covering the whole screen is modelled: Unity's orthographic
        /// mode and viewport rect, which also shape these conversions, are not here.
        /// </summary>
        float HalfHeight => Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
        float Aspect => Screen.width / (float)Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var local = new Vector3((2 * v.x - 1) * HalfHeight * Aspect * v.z, (2 * v.y - 1) * HalfHeight * v.z, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / (local.z * HalfHeight * Aspect) + 1) / 2, (local.y / (local.z * HalfHeight) + 1) / 2, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            var near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>A disabled collider has empty bounds, as in Unity.</summary>
        public Bounds bounds
        {
            get
            {
                if (!enabled) return new Bounds(Vector3.zero, Vector3.zero);
                var b = LocalBox;
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    var corner = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    var w = transform.TransformPoint(corner);
                    min = Vector3.Min(min, w); max = Vector3.Max(max, w);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

        /// <summary>A ray that starts inside the collider, or meets a disabled one, does not hit it, as in Unity.</summary>
        public bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            if (!enabled) return false;
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (!Enter(o, d, out float t) || t > distance) return false;
            hit = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this };
            return true;
        }

        internal virtual bool Enter(Vector3 o, Vector3 d, out float t)
        {
            var b = LocalBox;
            float near = float.MinValue, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < b.min[i] || o[i] > b.max[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far && near >= 0;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// This box has no center offset; Unity's BoxCollider has a center field that shifts the
        /// box.
        /// </summary>
        internal override Bounds LocalBox => new Bounds(Vector3.zero, size);
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one * radius * 2);

        /// <summary>
        /// The sphere is tested in the transform's local space with no center offset, so
        /// non-uniform scale stretches it into an ellipsoid; Unity's SphereCollider has a center
        /// field and scales its radius by the largest scale axis, keeping it a sphere.
        /// </summary>
        internal override bool Enter(Vector3 o, Vector3 d, out float t)
        {
            float a = Vector3.Dot(d, d), b = Vector3.Dot(o, d), c = Vector3.Dot(o, o) - radius * radius;
            float disc = b * b - a * c;
            t = (-b - Mathf.Sqrt(Math.Max(disc, 0))) / a;
            return disc >= 0 && c > 0 && t >= 0;
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider of an active object on the given layers; by default
        /// every layer but 2 (Ignore Raycast).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = ~(1 << 2))
        {
            hitInfo = default;
            bool any = false;
            foreach (var c in Engine.components.OfType<Collider>())
            {
                if (c.destroyed || (layerMask & 1 << c.gameObject.layer) == 0 || !c.gameObject.activeInHierarchy) continue;
                if (c.Raycast(ray, out var h, distance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            }
            return any;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);
    }

    public class Renderer : Component
    {
        Material shared;
        bool instanced;
        public bool enabled = true;
        public int lightmapIndex = 255;
        public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
        public bool isVisible { get; internal set; }

        public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }

        /// <summary>The renderer's own copy of its material, made on first use, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) { shared = new Material(shared); instanced = true; }
                return shared;
            }
        }

        public Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                var local = filter && filter.mesh ? filter.mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                var c = transform.TransformPoint(local.center);
                var s = transform.lossyScale;
                var r = transform.rotation;
                var e = Vector3.zero;
                foreach (var axis in new[] { Vector3.right * local.extents.x * s.x, Vector3.up * local.extents.y * s.y, Vector3.forward * local.extents.z * s.z })
                {
                    var w = r * axis;
                    e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
                }
                return new Bounds(c, e * 2);
            }
        }

        internal override Component CloneFor(GameObject target)
        {
            var copy = (Renderer)MemberwiseClone();
            copy.instanced = false;
            copy.isVisible = false;
            return copy;
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped; a Unity Texture2D keeps them as its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    /// <summary>A texture that a camera renders into; nothing is rendered here.</summary>
    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }
        public void Release() { }
    }

    public sealed class Shader : Object
    {
        public int maximumLOD = -1;
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader) { this.shader = shader ?? new Shader { name = "Diffuse" }; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Texture mainTexture { get => textures.TryGetValue("_MainTex", out var t) ? t : null; set => textures["_MainTex"] = value; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => scales.TryGetValue("_MainTex", out var s) ? s : new Vector2(1, 1); set => scales["_MainTex"] = value; }
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out var o) ? o : Vector2.zero;
        public void SetVector(string property, Vector4 vector) => vectors[property] = vector;
        public Vector4 GetVector(string property) => vectors.TryGetValue(property, out var v) ? v : default;
    }

    public sealed class Terrain : Behaviour
    {
        public float detailObjectDensity = 1;
        public static Terrain activeTerrain => (Terrain)Object.FindObjectOfType(typeof(Terrain));
    }

    public sealed class LightmapData { }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    /// <summary>Immediate-mode GUI: its draw calls draw nothing.</summary>
    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
    }

    /// <summary>Editor gizmos: their draw calls draw nothing.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public sealed class Event { }

    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
