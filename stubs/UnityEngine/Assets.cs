// Stand-in for Unity's assets: Resources, AssetBundle, TextAsset, Sprite, Texture2D, Material, Shader, Font, AudioClip. Art is a blank placeholder; TextAssets (and a blank image file's size) are read from Engine.ResourcesFolder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14, ETC_RGB4 = 34 }

    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public string text => new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true).ReadToEnd();
        public byte[] bytes => data;
        public override string ToString() => text;
    }
    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public class Texture2D : Texture
    {
        Color32[] px;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// format and mipmap are ignored here; Unity keeps the format and a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { Resize(width, height); }
        void Resize(int w, int h) { width = w; height = h; px = new Color32[w * h]; }
        public Color32[] GetPixels32() => (Color32[])px.Clone();
        void SetPixel(int x, int y, Color32 c) { if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
        /// <summary>
        /// An array of the wrong size copies as many pixels as fit, where Unity raises an error.
        /// </summary>
        public void SetPixels32(Color32[] c) => Array.Copy(c, px, Math.Min(c.Length, px.Length));
        /// <summary>
        /// Pixels outside the texture are skipped, where Unity reports an error for a block out of
        /// bounds.
        /// </summary>
        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] c) { for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, c[j * blockWidth + i]); }
        /// <summary>
        /// Nothing is uploaded here; Unity sends the pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        /// The screen is blank here: read pixels leave the texture as it is.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        /// Takes the image size from a PNG/JPEG header; the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (data is null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P') { Resize(Be(data, 16), Be(data, 20)); return true; }
            for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + (data[i + 2] << 8 | data[i + 3]))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC2) { Resize(data[i + 7] << 8 | data[i + 8], data[i + 5] << 8 | data[i + 6]); return true; }
            return false;
        }
        static int Be(byte[] b, int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];
        /// A real PNG of the pixels (RGBA, rows bottom-up as Unity stores them).
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--) { raw.WriteByte(0); for (int x = 0; x < width; x++) { var c = px[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }); } }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream(); o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13]; Put(ihdr, 0, width); Put(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static void Put(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] d)
        {
            var h = new byte[4]; Put(h, 0, d.Length); s.Write(h);
            var td = System.Text.Encoding.ASCII.GetBytes(type).Concat(d).ToArray(); s.Write(td);
            uint crc = 0xFFFFFFFF;
            foreach (var b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            Put(h, 0, (int)~crc); s.Write(h);
        }
    }
    public class RenderTexture : Texture
    {
        /// <summary>
        /// depth is ignored here.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>
        /// The bounds are centred at zero whatever the pivot; Unity offsets them by the pivot.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        /// <summary>
        /// pivot is kept as given and extrude is ignored. Unity's Sprite.pivot returns the pivot in
        /// pixels rather than the normalised value passed to Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0) => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, _name = texture?.name ?? "" };
        internal static Sprite Blank(string name) { var t = new Texture2D(2, 2) { name = name }; return new Sprite { texture = t, rect = new Rect(0, 0, 2, 2), pivot = new Vector2(1, 1), _name = name }; }
    }
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// Unity returns null for a shader it can't find. Here every name gets a shader, made on
        /// first use and reused after that.
        /// </summary>
        public static Shader Find(string name) => found.TryGetValue(name, out var s) ? s : found[name] = new Shader { _name = name };
        public int renderQueue { get; set; } = 2000;
        public bool isSupported => true;
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; _name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; _name = source._name; props = new Dictionary<string, object>(source.props); renderQueue = source.renderQueue; }
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetInt(string n, int v) => props[n] = (float)v;
        public int GetInt(string n) => (int)Get(n, 0f);
        public void SetColor(string n, Color v) => props[n] = v;
        public Color GetColor(string n) => Get(n, Color.white);
        public bool IsKeywordEnabled(string k) => props.ContainsKey("#" + k);
    }
    public class Font : Object
    {
        public Font(string name) { _name = name; }
        public Material material { get; set; }
    }
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
        static readonly string[] textExt = { ".txt", ".csv", ".bytes", ".json", ".xml" };
        static string TextFile(string path) => textExt.Select(e => Path.Combine(Engine.ResourcesFolder ?? "Resources", path + e)).FirstOrDefault(File.Exists);
        /// A blank asset of the type asked for, named after the path's last part; GameObjects are hidden inactive templates (placeholder prefabs).
        internal static Object Placeholder(string path, Type type)
        {
            if (type is null || type == typeof(Object)) type = typeof(GameObject);
            if (cache.TryGetValue((type, path), out var o) && o) return o;
            var name = path.Replace('\\', '/').Split('/').Last();
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(name) { self = false, template = true, placeholder = true };
                Engine.roots.Remove(g);
                o = type == typeof(GameObject) ? g : g.GetComponent(type);
            }
            else if (type == typeof(Sprite)) o = Sprite.Blank(name);
            else if (type == typeof(Material)) o = new Material(Shader.Find(name));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(2, 2) { name = name };
            else if (type == typeof(Font)) o = new Font(name);
            else if (type == typeof(TextAsset)) return null;
            else { o = (Object)Activator.CreateInstance(type, true); o.name = name; }
            return cache[(type, path)] = o;
        }
        internal static TextAsset Text(string path)
        {
            var f = TextFile(path);
            return f is null ? null : new TextAsset { _name = Path.GetFileNameWithoutExtension(f), data = File.ReadAllBytes(f) };
        }
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object) && TextFile(path) is not null) return Text(path);
            var image = new[] { ".png", ".jpg" }.Select(e => Path.Combine(Engine.ResourcesFolder ?? "Resources", path + e)).FirstOrDefault(File.Exists);
            if (image is not null && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(Texture2D)))
            { var t = new Texture2D(2, 2) { name = Path.GetFileName(path) }; t.LoadImage(File.ReadAllBytes(image)); return t; }
            var prefab = Path.Combine(Engine.ResourcesFolder ?? "Resources", path + ".prefab"); // a prefab's lines, as a bundle file holds them
            if (File.Exists(prefab)) return AssetBundle.LoadFromFile(prefab).LoadAsset(Path.GetFileName(path), systemTypeInstance);
            // Where no file matches, this returns a cached placeholder instead of the null Unity
            // gives for a missing path.
            return Placeholder(path, systemTypeInstance);
        }
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            // For any type but TextAsset the result is one placeholder, not everything under the
            // folder as in Unity.
            if (systemTypeInstance != typeof(TextAsset)) return new[] { Placeholder(path, systemTypeInstance) };
            var dir = Path.Combine(Engine.ResourcesFolder ?? "Resources", path);
            return Directory.Exists(dir) ? Directory.GetFiles(dir).Where(f => textExt.Contains(Path.GetExtension(f))).Select(f => Text(Path.Combine(path, Path.GetFileNameWithoutExtension(f)))).ToArray() : new Object[0];
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The asset is loaded before the call returns and the request is already done, where Unity
        /// finishes over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type), isDone = true, progress = 1 };
        /// <summary>
        /// Nothing is unloaded and the operation is already done; UnloadAsset below is empty too,
        /// where Unity frees the assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
        public static void UnloadAsset(Object assetToUnload) { }
        internal static void Clear() { foreach (var o in cache.Values) Engine.Kill(o); cache.Clear(); }
    }

    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
        public Object[] allAssets { get; internal set; }
    }
    /// A bundle file that exists. A placeholder bundle file lists its assets, one "Type name" a line (Unity type names);
    /// an empty file holds one asset named after the asset path. Assets are blank placeholders; names match case-blind.
    public class AssetBundle : Object
    {
        internal string file;
        List<(Type type, string name)> list;
        readonly Dictionary<string, string[]> scripts = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle { file = Path.GetFullPath(path), _name = Path.GetFileName(path) };
        }
        /// <summary>
        /// crc and offset are ignored; Unity checks the CRC and reads from that offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset = 0) => LoadFromFile(path);
        /// <summary>
        /// The request is complete on return, where Unity loads over later frames.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { var b = LoadFromFile(path); return new AssetBundleCreateRequest { assetBundle = b, isDone = true, progress = 1 }; }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc, ulong offset = 0) => LoadFromFileAsync(path);
        /// <summary>
        /// The bytes are never read. The bundle has no file, so it lists nothing and LoadAsset
        /// makes a placeholder for any name; only null input gives null.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) => binary is null ? null : new AssetBundle { _name = "memory" };
        public Object mainAsset => null;
        /// A line may name, after the asset, the scripts that the real prefab carries on its root: "GameObject Panel_GameWnd DA_SceneGameUI".
        /// Indented lines under it hold what the real prefab sets up inside, one object a line: "PATH [Script ...] [field=value ...]".
        /// PATH and every value that names an object are paths from the prefab's root ("." is the root); a list is comma-separated;
        /// a UnityEvent's value lists persistent calls "PATH:Method" or "PATH:Method(fixed argument)"; a plain record (an EventTrigger entry) reads "first:rest" into its
        /// first two fields; other assets are blank ones of that name; vectors read "x;y;z"; plain values are parsed. Where no field of
        /// that name exists, a settable property of a component or of the GameObject is set (localPosition, orthographic, active).
        readonly Dictionary<string, List<string[]>> inside = new Dictionary<string, List<string[]>>(StringComparer.OrdinalIgnoreCase);
        List<(Type type, string name)> Listed()
        {
            if (list is not null || file is null) return list ??= new List<(Type, string)>();
            list = new List<(Type, string)>();
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0) continue;
                if (char.IsWhiteSpace(line[0])) { if (list.Count > 0) inside[list[^1].name].Add(p); continue; }
                if (p.Length < 2) continue;
                scripts[p[1]] = p.Skip(2).ToArray(); inside[p[1]] = new List<string[]>();
                list.Add((typeof(Object).Assembly.GetType("UnityEngine." + p[0]) ?? typeof(Object), p[1]));
            }
            return list;
        }
        static readonly HashSet<GameObject> made = new HashSet<GameObject>();
        static Type Script(string n) => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(n)).FirstOrDefault(t => t != null);
        string Key(string n) => "bundle:" + file + "/" + n;
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            // Text assets come from the Resources folder, under the name without its extension,
            // not from this bundle as in Unity.
            if (type == typeof(TextAsset)) return Resources.Text(Path.ChangeExtension(name, null));
            var short_ = Path.GetFileNameWithoutExtension(name.Replace('\\', '/').Split('/').Last());
            var l = Listed();
            if (l.Count > 0)
            {
                var e = l.FirstOrDefault(a => string.Equals(a.name, short_, StringComparison.OrdinalIgnoreCase) && (type is null || type.IsAssignableFrom(a.type) || a.type == typeof(Object)));
                if (e.name is null) return null;
                return Make(e.type == typeof(Object) || type != null && e.type.IsAssignableFrom(type) ? type : e.type, e.name);
            }
            return Make(type, short_);
        }
        Object Make(Type type, string name)
        {
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest { file = file + ".manifest", _name = name };
            var o = Resources.Placeholder(Key(name), type);
            if (o is not null) o.name = name;
            var root = o as GameObject ?? (o as Component)?.gameObject;
            if (root is null || !scripts.TryGetValue(name, out var names) || !made.Add(root)) return o;
            var added = new List<Component>(); // wired once the lines have set their fields
            foreach (var n in names) if (Script(n) is Type t && root.Get(t) is null) added.Add(root.Add(t, false, true));
            Inside(root, inside[name], added);
            return o;
        }
        /// Sets up the inside of a prefab or scene root from its lines (see Listed), then wires the scripts in added and those it adds.
        internal static void Inside(GameObject root, IEnumerable<string[]> lines, List<Component> added)
        {
            foreach (var p in lines)
            {
                var g = p[0] == "." ? root : root.tr.Find(p[0]).go;
                foreach (var w in p.Skip(1))
                {
                    int eq = w.IndexOf('=');
                    if (eq < 0) { if (Script(w) is Type t && g.Get(t) is null) added.Add(g.Add(t, false, true)); continue; }
                    var key = w.Substring(0, eq);
                    var hit = g.comps.Select(c => (c, f: Field(c.GetType(), key))).FirstOrDefault(x => x.f is not null);
                    if (hit.f is not null) { hit.f.SetValue(hit.c, Value(hit.f.FieldType, w.Substring(eq + 1), root, hit.f.GetValue(hit.c))); continue; }
                    // else a settable property of a component or of the object itself (localPosition, orthographic, active)
                    var prop = g.comps.Cast<object>().Append(g).Select(c => (c, p: c.GetType().GetProperty(key))).FirstOrDefault(x => x.p?.CanWrite == true);
                    if (prop.p is null) { Debug.LogError(root.name + ": no field " + key + " on " + p[0]); continue; }
                    prop.p.SetValue(prop.c, Value(prop.p.PropertyType, w.Substring(eq + 1), root, prop.p.GetValue(prop.c)));
                }
            }
            foreach (var c in added) Engine.Wire(c);
        }
        static System.Reflection.FieldInfo Field(Type t, string n)
        {
            for (; t is not null; t = t.BaseType)
                if (t.GetField(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) is { } f) return f;
            return null;
        }
        static object Value(Type ft, string v, GameObject root, object old)
        {
            GameObject At(string path) => path == "." ? root : root.tr.Find(path).go;
            if ((old ?? (typeof(Events.UnityEventBase).IsAssignableFrom(ft) ? Activator.CreateInstance(ft) : null)) is Events.UnityEventBase e) // Unity makes a serialized event field that the code left null
            {
                foreach (var call in v.Split(','))
                {
                    var i = call.LastIndexOf(':'); var m = call.Substring(i + 1); var a = m.IndexOf('('); // "PATH:Method" or "PATH:Method(arg)"
                    e.persistent.Add(new Events.PersistentCall { target = At(call.Substring(0, i)), method = a < 0 ? m : m.Substring(0, a), arg = a < 0 ? null : m.Substring(a + 1, m.Length - a - 2) });
                }
                return e;
            }
            var et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (et is not null)
            {
                var items = v.Split(',').Select(x => Value(et, x, root, null)).ToArray();
                var a = Array.CreateInstance(et, items.Length); Array.Copy(items, a, items.Length);
                return ft.IsArray ? a : Activator.CreateInstance(ft, a);
            }
            if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)) // a plain record (an EventTrigger entry): "first:rest" to its first two fields
            {
                var r = Activator.CreateInstance(ft, true); var fs = ft.GetFields(); int i = v.IndexOf(':');
                fs[0].SetValue(r, Value(fs[0].FieldType, v.Substring(0, i), root, fs[0].GetValue(r)));
                fs[1].SetValue(r, Value(fs[1].FieldType, v.Substring(i + 1), root, fs[1].GetValue(r)));
                return r;
            }
            if (ft == typeof(GameObject)) return At(v);
            if (typeof(Component).IsAssignableFrom(ft)) return At(v).GetComponent(ft);
            if (typeof(Object).IsAssignableFrom(ft)) return Resources.Placeholder("blank:" + v, ft);
            if (ft.IsEnum) return Enum.Parse(ft, v);
            if (ft == typeof(Vector3) || ft == typeof(Vector2)) { var n = v.Split(';').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).Append(0f).ToArray(); return ft == typeof(Vector2) ? new Vector2(n[0], n[1]) : (object)new Vector3(n[0], n[1], n[2]); }
            return Convert.ChangeType(v, ft, System.Globalization.CultureInfo.InvariantCulture);
        }
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { var a = LoadAsset(name, type); return new AssetBundleRequest { asset = a, allAssets = new[] { a }, isDone = true, progress = 1 }; }
        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object => LoadAllAssets(typeof(T)).Cast<T>().ToArray();
        public Object[] LoadAllAssets(Type type)
        {
            var l = Listed();
            if (l.Count == 0) return new[] { LoadAsset(Path.GetFileNameWithoutExtension(name), type) };
            return l.Where(a => type.IsAssignableFrom(a.type)).Select(a => Make(a.type, a.name)).ToArray();
        }
        /// <summary>
        /// A bundle that lists nothing reports every name as contained.
        /// </summary>
        public bool Contains(string name) => Listed().Count == 0 || LoadAsset(name) is not null;
        /// <summary>
        /// This only marks the bundle destroyed. Objects loaded from it stay alive even when
        /// unloadAllLoadedObjects is true, unlike Unity.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
    /// Reads Unity's text manifest written beside the manifest bundle ("<bundle>.manifest": AssetBundleInfos, each Info_n
    /// with Name and Dependencies).
    public class AssetBundleManifest : Object
    {
        internal string file;
        Dictionary<string, string[]> deps;
        Dictionary<string, string[]> Deps()
        {
            if (deps != null) return deps;
            deps = new Dictionary<string, string[]>();
            if (!File.Exists(file)) return deps;
            string cur = null; var ds = new List<string>();
            foreach (var raw in File.ReadAllLines(file).Append("Info_:"))
            {
                var l = raw.Trim();
                if (l.StartsWith("Info_")) { if (cur != null) deps[cur] = ds.ToArray(); cur = null; ds = new List<string>(); }
                else if (l.StartsWith("Name:")) cur = l.Substring(5).Trim();
                else if (l.StartsWith("Dependency_")) ds.Add(l.Substring(l.IndexOf(':') + 1).Trim());
            }
            return deps;
        }
        public string[] GetAllAssetBundles() => Deps().Keys.OrderBy(k => k, StringComparer.Ordinal).ToArray();
        public string[] GetDirectDependencies(string assetBundleName) => Deps().TryGetValue(assetBundleName, out var d) ? d : new string[0];
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>(); var todo = new Queue<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0) { var d = todo.Dequeue(); if (all.Contains(d)) continue; all.Add(d); foreach (var n in GetDirectDependencies(d)) todo.Enqueue(n); }
            return all.ToArray();
        }
    }
    /// <summary>
    /// Clears nothing and always reports success.
    /// </summary>
    public static class Caching { public static bool CleanCache() => true; }
}
