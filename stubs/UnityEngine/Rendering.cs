// Stand-in for UnityEngine rendering: cameras with real screen/world mapping, renderers and effects as data, Canvas, immediate-mode GUI and Gizmos that draw nothing.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    /// <summary>
    /// Every Camera adds itself to a static list when it is constructed, and main and allCameras
    /// first drop destroyed entries, then keep enabled, active cameras and sort them by depth.
    /// Screen, viewport and world points convert through pixelRect, the view matrix and the
    /// projection matrix in both directions. A renderer's materials getter copies its shared
    /// materials once and marks them instanced. Particle systems keep only a play clock and
    /// settings, which their module structs read and write on the owning system.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();
        public Camera() { s_All.Add(this); }
        static List<Camera> Live() { s_All.RemoveAll(c => c == null); var l = s_All.FindAll(c => c.enabled && c.gameObject.activeInHierarchy); l.Sort((a, b) => a.depth.CompareTo(b.depth)); return l; }
        public static Camera main => Live().Find(c => c.gameObject.CompareTag("MainCamera"));
        public static Camera[] allCameras => Live().ToArray();
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get { var r = rect; float w = Screen.width, h = Screen.height; return new Rect(r.x * w, r.y * h, r.width * w, r.height * h); }
            set { float w = Screen.width, h = Screen.height; rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h); }
        }
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        float m_Aspect = -1;
        public float aspect { get => m_Aspect > 0 ? m_Aspect : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1; set => m_Aspect = value; }
        Matrix4x4? m_Projection;
        public Matrix4x4 projectionMatrix
        {
            get => m_Projection ?? (orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane));
            set => m_Projection = value;
        }
        public void ResetProjectionMatrix() => m_Projection = null;
        // View space looks down -z, as in Unity.
        public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;

        // Viewport (0..1 over the camera's rect, z = distance along the view) <-> world, through the view and projection matrices.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var v = worldToCameraMatrix.MultiplyPoint3x4(position); var c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1);
            return c.w == 0 ? new Vector3(0.5f, 0.5f, -v.z) : new Vector3(c.x / c.w * 0.5f + 0.5f, c.y / c.w * 0.5f + 0.5f, -v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var inv = projectionMatrix.inverse; float x = position.x * 2 - 1, y = position.y * 2 - 1;
            var a = inv.MultiplyPoint(new Vector3(x, y, -1)); var b = inv.MultiplyPoint(new Vector3(x, y, 1));
            float t = b.z == a.z ? 0 : (-position.z - a.z) / (b.z - a.z);
            return cameraToWorldMatrix.MultiplyPoint3x4(a + (b - a) * t);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position) { var r = pixelRect; return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { var r = pixelRect; return new Vector3(r.width == 0 ? 0 : (position.x - r.x) / r.width, r.height == 0 ? 0 : (position.y - r.y) / r.height, position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
        public Ray ViewportPointToRay(Vector3 position)
        {
            var o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(o, ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1)) - o);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }

    public class Renderer : Component
    {
        Material[] m_Shared;
        [NonSerialized] bool m_Instanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// isVisible here only checks enabled and active state, unlike Unity, which reports whether
        /// some camera actually renders the object.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool receiveShadows { get; set; } = true;
        // A renderer from a prefab always has its material: a missing one is a blank placeholder.
        public Material[] sharedMaterials { get => m_Shared ??= new[] { new Material(Shader.Find("Standard")) }; set { m_Shared = value; m_Instanced = false; } }
        public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
        // Reading material(s) gives this renderer its own copies, as Unity does.
        public Material[] materials
        {
            get { if (!m_Instanced) { var s = sharedMaterials; m_Shared = Array.ConvertAll(s, m => m != null ? new Material(m) : null); m_Instanced = true; } return (Material[])m_Shared.Clone(); }
            set { m_Shared = value; m_Instanced = true; }
        }
        public Material material { get { var m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
        /// <summary>
        /// Bounds here is a box centred on the transform position and sized by lossyScale, unlike
        /// Unity, which derives a renderer's bounds from its mesh.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public bool updateWhenOffscreen { get; set; }
        public override Bounds bounds { get { var b = new Bounds(transform.TransformPoint(localBounds.min), Vector3.zero); b.Encapsulate(transform.TransformPoint(localBounds.max)); return b; } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        /// <summary>
        /// Sprite size is its pixel rect divided by a fixed 100, unlike Unity, which uses the
        /// sprite's own pixels per unit; a 200 by 100 rect at scale 1 gives a 2 by 1 box.
        /// </summary>
        public override Bounds bounds => sprite == null ? new Bounds(transform.position, Vector3.zero) : new Bounds(transform.position, Vector3.Scale(transform.lossyScale, new Vector3(sprite.rect.width, sprite.rect.height, 0) / 100f));
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax, curveMultiplier;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; curveMultiplier = 0; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 0; }
            public float constant { get => constantMax; set => constantMax = value; }
            public float Evaluate(float time) => mode == ParticleSystemCurveMode.TwoConstants ? Mathf.Lerp(constantMin, constantMax, time) : constantMax;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        // Modules are views on their system, so changing a copy changes the system, as in Unity.
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get => ps.m_Emit; set => ps.m_Emit = value; }
            public MinMaxCurve rate { get => ps.m_Rate; set => ps.m_Rate = value; }
            public MinMaxCurve rateOverTime { get => ps.m_Rate; set => ps.m_Rate = value; }
        }
        public struct ShapeModule
        {
            internal ParticleSystem ps;
            public bool enabled { get => ps.m_Shape; set => ps.m_Shape = value; }
            public float length { get => ps.m_Length; set => ps.m_Length = value; }
            public float radius { get => ps.m_Radius; set => ps.m_Radius = value; }
            public float angle { get => ps.m_Angle; set => ps.m_Angle = value; }
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            /// <summary>
            /// These setters keep only the curve's constant, which is its max, so a two-constant
            /// range reads back as one constant, unlike Unity, which stores the whole curve.
            /// </summary>
            public MinMaxCurve startDelay { get => ps.startDelay; set => ps.startDelay = value.constant; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value.constant; }
            public MinMaxCurve startSpeed { get => ps.startSpeed; set => ps.startSpeed = value.constant; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value.constant; }
            public float simulationSpeed { get => ps.playbackSpeed; set => ps.playbackSpeed = value; }
            public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
            public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
        }
        bool m_Emit = true, m_Shape = true;
        MinMaxCurve m_Rate = new MinMaxCurve(10);
        float m_Length = 5, m_Radius = 1, m_Angle = 25;
        float m_Time; bool m_Playing, m_Paused; float m_Started;
        public EmissionModule emission => new EmissionModule { ps = this };
        public ShapeModule shape => new ShapeModule { ps = this };
        public MainModule main => new MainModule { ps = this };
        public float duration { get; set; } = 5;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5;
        public float startSpeed { get; set; } = 5;
        public float startSize { get; set; } = 1;
        public Color startColor { get; set; } = Color.white;
        public float startRotation { get; set; }
        public float playbackSpeed { get; set; } = 1;
        public bool playOnAwake { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public bool enableEmission { get => m_Emit; set => m_Emit = value; }
        public float emissionRate { get => m_Rate.constant; set => m_Rate = value; }
        // Running time: a system that does not loop ends when its last particles would have died.
        public float time { get => m_Playing && !m_Paused ? m_Time + (Time.time - m_Started) * playbackSpeed : m_Time; set { m_Time = value; m_Started = Time.time; } }
        public bool isPlaying => m_Playing && !m_Paused && (loop || time < startDelay + duration + startLifetime);
        public bool isEmitting => isPlaying && m_Emit && (loop || time < startDelay + duration);
        public bool isStopped => !m_Playing || (!m_Paused && !isPlaying);
        public bool isPaused => m_Playing && m_Paused;
        /// <summary>
        /// The count is estimated as rate times running time, capped by startLifetime and
        /// maxParticles, unlike Unity, which counts live particles; rate 10 at time 2 gives 20.
        /// </summary>
        public int particleCount => isEmitting ? Math.Min(maxParticles, (int)(m_Rate.constantMax * Math.Min(time, startLifetime))) : 0;
        void Awake() { if (playOnAwake) Play(false); }
        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var p in Systems(withChildren))
                if (p.isPaused) { p.m_Started = Time.time; p.m_Paused = false; }
                else if (!p.isPlaying) { p.m_Time = 0; p.m_Started = Time.time; p.m_Playing = true; }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) { p.m_Playing = p.m_Paused = false; p.m_Time = 0; } }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) if (p.m_Playing && !p.m_Paused) { p.m_Time = p.time; p.m_Paused = true; } }
        public void Clear() => Clear(true);
        /// <summary>
        /// Clear and Emit do nothing in this stub, unlike Unity, which removes or spawns particles.
        /// </summary>
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) { foreach (var p in Systems(withChildren)) if (p.isPlaying) return true; return false; }
        // Simulate advances to time t (from the start when restart) and leaves the system paused.
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) { foreach (var p in Systems(withChildren)) { var b = restart ? 0 : p.time; p.m_Playing = p.m_Paused = true; p.m_Time = b + t; } }
    }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1;
        public float lineSpacing { get; set; } = 1;
        public TextAnchor anchor { get; set; }
        public Color color { get; set; } = Color.white;
        public bool richText { get; set; } = true;
    }
    public class Projector : Behaviour
    {
        Material m_Material;
        public Material material { get => m_Material ??= new Material(Shader.Find("Projector")); set => m_Material = value; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100;
        public float aspectRatio { get; set; } = 1;
        public int ignoreLayers { get; set; }
    }

    [RequireComponent(typeof(RectTransform))] public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool pixelPerfect { get; set; }
        public float scaleFactor { get; set; } = 1;
        public float referencePixelsPerUnit { get; set; } = 100;
        public int targetDisplay { get; set; }
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
        /// <summary>
        /// This does nothing here, unlike Unity, which rebuilds pending canvas layouts.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
    public class CanvasRenderer : Component
    {
        Color m_Color = Color.white;
        public bool cull { get; set; }
        public int absoluteDepth { get; set; }
        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;
        public void SetAlpha(float alpha) => m_Color.a = alpha;
        public float GetAlpha() => m_Color.a;
        /// <summary>
        /// Clear does nothing here, unlike Unity, which drops the renderer's cached vertices.
        /// </summary>
        public void Clear() { }
    }
    // Screen and rect mapping for UI: a null camera means a screen-space overlay canvas (world units are pixels).
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            var ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
            var n = rect.rotation * Vector3.back; float den = Vector3.Dot(n, ray.direction);
            if (Mathf.Abs(den) < 1e-6f) return false;
            float d = Vector3.Dot(rect.position - ray.origin, n) / den;
            if (d < 0) return false;
            worldPoint = ray.GetPoint(d); return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w)) return false;
            localPoint = rect.InverseTransformPoint(w); return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) => rect != null && ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p) && rect.rect.Contains(p);
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class GUIStyleState { public Color textColor { get; set; } = Color.black; public Texture2D background { get; set; } }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other == null) return; normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background }; font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText; }
        public static GUIStyle none => new GUIStyle();
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public Font font { get; set; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public bool richText { get; set; } = true;
    }
    public class GUISkin
    {
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle textField { get; set; } = new GUIStyle();
        public GUIStyle textArea { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
        public GUIStyle window { get; set; } = new GUIStyle();
        public Font font { get; set; }
    }
    // Immediate-mode GUI draws nothing and is never clicked: buttons answer false, fields return their text.
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) => false;
        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static string TextField(Rect position, string text) => text;
        public static string TextField(Rect position, string text, int maxLength) => text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        public static string TextField(Rect position, string text, GUIStyle style) => text;
        public static string TextArea(Rect position, string text) => text;
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void SetNextControlName(string name) { }
        /// <summary>
        /// FocusControl ignores its name, so GetNameOfFocusedControl always returns an empty
        /// string, unlike Unity, which returns the focused control's name.
        /// </summary>
        public static void FocusControl(string name) { }
        public static string GetNameOfFocusedControl() => "";
    }
    public sealed class GUILayoutOption { internal GUILayoutOption() { } }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) => false;
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        /// <summary>
        /// Window never calls func and only returns screenRect, unlike Unity, which runs the window
        /// function to build its contents.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) => screenRect;
    }
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawRay(Ray r) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
