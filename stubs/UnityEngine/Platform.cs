// Stand-in for Unity's platform layer: Application, PlayerPrefs, Debug, Input, Screen, SystemInfo, Time, WWW, Handheld, Android bridge, yield instructions, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's platform services on a headless host. Time advances when the host calls
    /// Advance, and input and touches are fed in by the host and cleared by EndFrame. Preferences
    /// live in a JSON file under the data folder, and WWW does real HTTP on a background task.
    /// </summary>
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, BackQuote = 96, Delete = 127,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, RightControl = 305, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal const float maximumDeltaTime = 1f / 3;
        public static float realtimeSinceStartup => (float)Engine.clock.Elapsed.TotalSeconds;
        internal static void Advance(float dt)
        {
            frameCount++; unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
            smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
        }
        internal static void Clear() { time = deltaTime = unscaledTime = unscaledDeltaTime = smoothDeltaTime = fixedTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Application
    {
        /// <summary>
        /// Each path is a subfolder of Engine.DataFolder, or of data under the working folder,
        /// created when read and returned with forward slashes, unlike Unity's platform-specific
        /// locations.
        /// </summary>
        static string Dir(string sub) { var d = Path.GetFullPath(Path.Combine(Engine.DataFolder ?? "data", sub)); Directory.CreateDirectory(d); return d.Replace('\\', '/'); }
        public static string persistentDataPath => Dir("persistent");
        public static string streamingAssetsPath => Dir("StreamingAssets");
        public static string temporaryCachePath => Dir("cache");
        public static string dataPath => Dir(".");
        /// UNITY_PLATFORM picks the platform; Android (the game's shipped build) when unset.
        public static RuntimePlatform platform => Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        /// <summary>
        /// Reachability is always LAN and version is always 1.0, whereas Unity reports the actual
        /// network state and the build's version.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void Quit() { Engine.SendAll("OnApplicationQuit", null); Engine.QuitRequested = true; Console.WriteLine("[Application.Quit]"); }
        /// <summary>
        /// OpenURL only prints the URL, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[Application.OpenURL] " + url);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> d; static string file;
        static Dictionary<string, JsonElement> D
        {
            get
            {
                var f = Path.Combine(Engine.DataFolder ?? "data", "PlayerPrefs.json");
                if (d is null || f != file) { file = f; d = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>(); }
                return d;
            }
        }
        /// <summary>
        /// Every Set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string k, object v) { D[k] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) { D.Remove(key); Save(); }
        public static void DeleteAll() { D.Clear(); Save(); }
        public static void Save() { Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file ?? "x"))); if (d is not null) File.WriteAllText(file, JsonSerializer.Serialize(d)); }
        internal static void Clear() { d = null; file = null; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
        public static void LogException(Exception e, Object context) => LogException(e);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        /// <summary>
        /// DrawLine and DrawRay draw nothing, while Unity shows them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// Input as the host feeds it: edges (Down/Up) last one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => up.Contains(KeyCode.Mouse0 + button);
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        /// <summary>
        /// An axis returns exactly the value last set, with no smoothing, unlike Unity's input
        /// manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        // Feeding API for the host.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed && held.Remove(key)) up.Add(key);
        }
        /// Press for this frame; released at the next frame.
        public static void SetKeyDown(KeyCode key) { SetKey(key, true); taps.Add(key); }
        public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);
        public static void SetTouches(params Touch[] t) => touchList = t ?? new Touch[0];
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in taps) { held.Remove(k); up.Add(k); }
            taps.Clear();
        }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); taps.Clear(); axes.Clear(); touchList = new Touch[0]; mousePosition = default; }
    }

    /// No on-screen keyboard here: it holds the text it was opened with.
    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }
        public static TouchScreenKeyboard Open(string text) => new TouchScreenKeyboard { text = text, active = true };
    }
    public static class Screen
    {
        /// <summary>
        /// Width and height default to 1280 by 720 and can be set, whereas Unity's are read-only
        /// and give the real display; dpi is always 160.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi => 160f;
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The identifier is the lower-case hex MD5 of the machine name, so it changes with the
        /// host name and hosts sharing a name share it; the graphics values below are fixed.
        /// </summary>
        public static string deviceUniqueIdentifier => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => "Headless";
        public static DeviceType deviceType => Application.isMobilePlatform ? DeviceType.Handheld : DeviceType.Desktop;
        public static string graphicsDeviceName => "Null Device";
        public static int graphicsDeviceID => 0;
        public static bool supportsImageEffects => false;
    }

    public static class Handheld
    {
        /// <summary>
        /// Vibrate does nothing, and PlayFullScreenMovie reports success without playing anything.
        /// </summary>
        public static void Vibrate() { }
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => true;
        public static bool PlayFullScreenMovie(string path) => true;
    }

    /// No phone here: Java calls do nothing and return defaults.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        // The activity's calls reach the plug-in stand-ins: "pay" the billing's, "OnWxLogin" WeChat sign-in.
        public void Call(string methodName, params object[] args) { if (methodName == "pay") Billing.Pay(args); if (methodName == "OnWxLogin") WeChat.Login(); }
        public T Call<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public void Set<T>(string fieldName, T val) { }
        /// <summary>
        /// Asking for an AndroidJavaObject field gives a new object named after the field, so
        /// chained calls that fetch an object and then call it keep going; any other type gives its
        /// default.
        /// </summary>
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default;
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> f; public WaitUntil(Func<bool> predicate) { f = predicate; } public override bool keepWaiting => !f(); }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> f; public WaitWhile(Func<bool> predicate) { f = predicate; } public override bool keepWaiting => f(); }

    public class WWWForm
    {
        readonly List<(string name, string value)> fields = new List<(string, string)>();
        readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
        public void AddField(string fieldName, string value) => fields.Add((fieldName, value));
        public void AddField(string fieldName, int i) => fields.Add((fieldName, i.ToString()));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) => files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType));
        internal HttpContent Content()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.name, f.value)));
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.value), f.name);
            foreach (var f in files) { var b = new ByteArrayContent(f.data); if (f.mime != null) b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime); m.Add(b, f.name, f.file); }
            return m;
        }
        public byte[] data => Content().ReadAsByteArrayAsync().Result;
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = Content().Headers.ContentType.ToString() };
    }

    /// Real HTTP through HttpClient; GAME_SERVER (host or host:port) replaces the host of every http(s) URL; file:// reads local files.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data;
        public string url { get; }
        public string error { get; private set; }
        public bool isDone => done;
        /// <summary>
        /// Progress is only 0 or 1, while Unity reports partial progress during a download.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public byte[] bytes => data ?? new byte[0];
        public string text => data is null ? "" : new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
        public Texture2D texture { get { var t = new Texture2D(2, 2); if (data != null) t.LoadImage(data); return t; } }
        public AssetBundle assetBundle => data is null ? null : AssetBundle.LoadFromMemory(data);
        public override bool keepWaiting => !done;
        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, form.Content()) { }
        public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData ?? new byte[0])) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Headed(postData, headers)) { }
        static HttpContent Headed(byte[] b, Dictionary<string, string> h)
        {
            var c = new ByteArrayContent(b ?? new byte[0]);
            foreach (var kv in h ?? new Dictionary<string, string>()) if (!c.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) c.Headers.Add(kv.Key, kv.Value);
            return c;
        }
        WWW(string url, HttpContent post) { this.url = url; Task.Run(() => Fetch(post)); }
        internal static string Route(string url)
        {
            var gs = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(gs) || !Uri.TryCreate(url, UriKind.Absolute, out var u) || !u.Scheme.StartsWith("http")) return url;
            var b = new UriBuilder(u) { Scheme = "http", Port = u.Scheme == "https" ? -1 : u.Port }; var p = gs.Split(':'); // the stand-in server speaks plain HTTP
            b.Host = p[0]; if (p.Length > 1 && int.TryParse(p[1], out var port)) b.Port = port;
            return b.Uri.AbsoluteUri;
        }
        async Task Fetch(HttpContent post)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    var path = new Uri(url).LocalPath;
                    if (File.Exists(path)) data = File.ReadAllBytes(path); else error = "Couldn't open file " + path;
                    return;
                }
                var target = Route(url);
                using var resp = post is null ? await http.GetAsync(target) : await http.PostAsync(target, post);
                data = await resp.Content.ReadAsByteArrayAsync();
                if (!resp.IsSuccessStatusCode) error = $"{(int)resp.StatusCode} {resp.ReasonPhrase}";
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
            finally { done = true; }
        }
        /// <summary>
        /// Dispose does nothing here, so a running request still completes, whereas Unity aborts
        /// it.
        /// </summary>
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public class MultilineAttribute : PropertyAttribute { public readonly int lines; public MultilineAttribute(int lines = 3) { this.lines = lines; } }
    public class TextAreaAttribute : PropertyAttribute { public readonly int minLines, maxLines; public TextAreaAttribute(int minLines = 3, int maxLines = 3) { this.minLines = minLines; this.maxLines = maxLines; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }
    public class ExecuteInEditMode : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class AddComponentMenu : Attribute { public readonly string componentMenu; public AddComponentMenu(string menuName) { componentMenu = menuName; } public AddComponentMenu(string menuName, int order) : this(menuName) { } }
}
