// Stand-in for Unity's rendering objects: Camera (screen/world conversion for a 1080x1920 screen), Renderer/SpriteRenderer/MeshRenderer/LineRenderer, Material, Shader, Sprite, Texture/Texture2D, ParticleSystem. Nothing is drawn; they keep the state the game sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        public static Camera main =>
            AllCameras().FirstOrDefault(c => c.CompareTag("MainCamera")) ;
        public static Camera current => main;

        static IEnumerable<Camera> AllCameras() =>
            EngineHost.AllObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled);

        // half extents of the view at distance z in front of the camera
        void HalfExtents(float z, out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : MathF.Tan(fieldOfView * MathF.PI / 360f) * z;
            hw = hh * aspect;
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            HalfExtents(v.z, out float hw, out float hh);
            var local = new Vector3((v.x * 2 - 1) * hw, (v.y * 2 - 1) * hh, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            HalfExtents(local.z, out float hw, out float hh);
            if (hw == 0 || hh == 0) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / hw + 1) / 2, (local.y / hh + 1) / 2, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));

        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic)
                return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, never null. Unity returns null when no shader of that
        /// name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source._props) _props[p.Key] = p.Value;
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string prop, Color value) => _props[prop] = value;
        public Color GetColor(string prop) => _props.TryGetValue(prop, out object v) ? (Color)v : new Color(1, 1, 1, 1);
        public void SetFloat(string prop, float value) => _props[prop] = value;
        public float GetFloat(string prop) => _props.TryGetValue(prop, out object v) ? (float)v : 0f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class Renderer : Behaviour
    {
        Material _material;
        /// <summary>
        /// The getter returns the assigned material itself, or makes a blank one with no shader.
        /// Unity's getter instead clones the shared material for this renderer on first access.
        /// </summary>
        public Material material { get => _material ??= new Material((Shader)null); set => _material = value; }
        /// <summary>
        /// Only the first material is kept, so materials always has one element, unlike Unity,
        /// where a renderer keeps the whole array.
        /// </summary>
        public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _positions = new Vector3[0];
        public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, Math.Max(0, value)); }
        public Color startColor { get; set; } = new Color(1, 1, 1, 1);
        public void SetPositions(Vector3[] positions) { for (int i = 0; i < positions.Length && i < _positions.Length; i++) _positions[i] = positions[i]; }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, _positions.Length); Array.Copy(_positions, positions, n); return n; }
    }

    public class ParticleSystem : Component
    {
        bool _playing, _paused;
        float _startTime;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;

        /// <summary>
        /// With loop off, playing ends exactly duration seconds after Play, since there are no
        /// particles. In Unity a system still counts as playing while its emitted particles live.
        /// </summary>
        public bool isPlaying => _playing && !_paused && (loop || Time.time - _startTime < duration);
        public bool isPaused => _paused;

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (ParticleSystem p in Group(withChildren)) { p._playing = true; p._paused = false; p._startTime = Time.time; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Group(withChildren)) { p._playing = false; p._paused = false; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Group(withChildren)) p._paused = true; }

        IEnumerable<ParticleSystem> Group(bool withChildren) =>
            withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
