// Stand-in for Unity's player loop: object lifecycle (Awake/OnEnable/Start/Update/...), coroutines, invokes, cloning, placeholders, and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;
namespace UnityEngine
{
    public class SceneRoot
    {
        public string Name; public Type[] Components;
        /// What the scene sets up inside the root, in a prefab bundle's indented-line form ("PATH [Script ...] [field=value ...]").
        public string[] Inside = new string[0];
        public SceneRoot(string name, params Type[] components) { Name = name; Components = components; }
    }

    public static class Engine
    {
        public static string ResourcesFolder = "Resources";
        public static string DataFolder = "data";
        public static bool QuitRequested;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> cos = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<(Object o, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<(string name, SceneRoot[] roots)> scenes = new List<(string, SceneRoot[])>();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static int hold;
        static double last = -1;
        internal class Inv { public MonoBehaviour mb; public string method; public float at, rate; }

        public static IEnumerable<GameObject> Roots => roots.Where(g => !g.destroyed).ToArray();
        public static void RegisterScene(string name, params SceneRoot[] roots) => scenes.Add((name, roots));

        public static void Step()
        {
            double now = clock.Elapsed.TotalSeconds;
            Time.Advance(last < 0 ? 1f / 30 : (float)Math.Min(now - last, Time.maximumDeltaTime)); last = now;
            Starts();
            for (int n = 0; Time.fixedTime + Time.fixedDeltaTime <= Time.time; n++)
            {
                // At most five FixedUpdate passes run in one frame. After that, fixed time jumps
                // to the frame time and the leftover steps are dropped, whereas Unity runs as many
                // steps as the clamped frame delta needs.
                if (n == 5) { Time.fixedTime = Time.time; break; }
                Time.fixedTime += Time.fixedDeltaTime; Each("FixedUpdate"); RunCos(0);
            }
            Each("Update");
            RunInvokes(); RunCos(1);
            Each("LateUpdate");
            RunCos(2);
            var due = destroyQueue.Where(d => d.at <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) Kill(d.o);
            SceneManager.ProcessLoads();
            Input.EndFrame();
        }
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) // Application.Quit ends the run after its frame
            {
                double t0 = clock.Elapsed.TotalSeconds; Step();
                double rest = 1.0 / 30 - (clock.Elapsed.TotalSeconds - t0);
                if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest));
            }
        }
        public static void RunSeconds(float s) { double end = clock.Elapsed.TotalSeconds + s; while (clock.Elapsed.TotalSeconds < end && !QuitRequested) RunFrames(1); }
        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Kill(g);
            Resources.Clear();
            roots.Clear(); cos.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear();
            SceneManager.Clear(); Input.Clear(); Time.Clear(); PlayerPrefs.Clear();
            last = -1; QuitRequested = false; hold = 0;
        }
        /// The phone went to background (true: OnApplicationFocus then OnApplicationPause) or came back (false: the reverse) on live scripts.
        public static void ApplicationPause(bool paused) { if (paused) SendAll("OnApplicationFocus", false); SendAll("OnApplicationPause", paused); if (!paused) SendAll("OnApplicationFocus", true); }

        internal static IEnumerable<GameObject> Objects(bool inactive) { foreach (var r in roots.ToArray()) foreach (var g in Walk(r, inactive)) yield return g; }
        static IEnumerable<GameObject> Walk(GameObject g, bool inactive)
        {
            if (g.destroyed || !inactive && !g.self) yield break;
            yield return g;
            foreach (var k in g.tr.kids.ToArray()) foreach (var x in Walk(k.go, inactive)) yield return x;
        }
        static IEnumerable<Component> Live() => Objects(false).ToArray().SelectMany(g => g.comps.ToArray());
        internal static void SendAll(string n, object arg) { foreach (var c in Live()) if (c.live && !c.destroyed) Call(c, n, arg); }
        /// Start before the first Update, also for what an earlier Start made this frame (as Unity does), until none is left.
        static void Starts() { for (bool more = true; more;) { more = false; foreach (var c in Live()) if (c.live && !c.started && !c.destroyed) { more = c.started = true; Call(c, "Start", null, 0); } } }
        static void Each(string n) { foreach (var c in Live()) if (c.live && c.started && !c.destroyed && Method(c.GetType(), n, 0) is MethodInfo m) Invoke(c, m, null); }

        static readonly Dictionary<(Type, string, int), MethodInfo> mcache = new Dictionary<(Type, string, int), MethodInfo>();
        static bool Core(Type k) => k is null || k == typeof(MonoBehaviour) || k == typeof(Behaviour) || k == typeof(Component) || k == typeof(Object) || k == typeof(object) || k == typeof(ScriptableObject) || k == typeof(Transform) || k == typeof(RectTransform);
        /// A magic/messaged method by name, private ones included; argc -1 takes 0 or 1 parameter.
        internal static MethodInfo Method(Type t, string n, int argc = -1)
        {
            if (mcache.TryGetValue((t, n, argc), out var m)) return m;
            for (var k = t; m is null && !Core(k); k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == n && !x.IsGenericMethodDefinition && (argc < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == argc))
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return mcache[(t, n, argc)] = m;
        }
        internal static void Call(object c, string n, object arg = null, int argc = -1) { var m = Method(c.GetType(), n, argc); if (m is not null) Invoke(c, m, arg); }
        internal static object Invoke(object c, MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            try
            {
                var r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                // Any messaged method that returns IEnumerator is run as a coroutine here, Update
                // and LateUpdate included. Unity does this for Start and event messages but not
                // for Update.
                if (r is IEnumerator e && c is MonoBehaviour mb && m.ReturnType == typeof(IEnumerator)) StartCo(mb, e, m.Name);
                return r;
            }
            catch (TargetInvocationException e) { Report(e.InnerException, c, m.Name); }
            catch (ArgumentException e) { Report(e, c, m.Name); }
            return null;
        }
        internal static void Report(Exception e, object c, string where) => Console.Error.WriteLine($"{e.GetType().FullName} in {c?.GetType().FullName}.{where}: {e.Message}\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_"))));

        internal static void Refresh(Component c)
        {
            if (hold > 0 || c is Transform || c.destroyed || c.dying || c.go is null) return;
            bool act = c.go.activeInHierarchy;
            if (act && !c.awoken) { c.awoken = true; Call(c, "Awake", null, 0); if (c.destroyed || c.dying) return; act = c.go.activeInHierarchy; }
            bool want = act && (c is not Behaviour b || b.en);
            if (want != c.live) { c.live = want; Call(c, want ? "OnEnable" : "OnDisable", null, 0); }
            if (!act) foreach (var co in cos) if (co.owner == (object)c) co.done = true;
        }
        internal static void RefreshTree(GameObject g) { if (hold > 0) return; foreach (var c in g.comps.ToArray()) Refresh(c); foreach (var k in g.tr.kids.ToArray()) RefreshTree(k.go); }

        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) { KillTree(g); g.tr.par?.kids.RemoveAll(k => ReferenceEquals(k, g.tr)); roots.RemoveAll(r => ReferenceEquals(r, g)); }
            else if (o is Transform) Debug.LogError($"Destroying the Transform of '{o.name}' is not allowed; destroy the GameObject instead.");
            else if (o is Component c) { Off(c); c.go?.comps.RemoveAll(x => ReferenceEquals(x, c)); }
            else o.destroyed = true;
        }
        static void KillTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) Off(c);
            foreach (var k in g.tr.kids.ToArray()) KillTree(k.go);
            g.destroyed = g.tr.destroyed = true;
        }
        static void Off(Component c)
        {
            if (c.destroyed || c.dying || c is Transform) return;
            c.dying = true;
            if (c.live) { c.live = false; Call(c, "OnDisable", null, 0); }
            if (c.awoken) Call(c, "OnDestroy", null, 0);
            c.destroyed = true;
            foreach (var co in cos) if (co.owner == (object)c) co.done = true;
            invokes.RemoveAll(i => i.mb == (object)c);
        }

        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator e, string method)
        {
            if (e is null) return null;
            if (mb.go is null || !mb.go.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!"); return null; }
            var co = new Coroutine { owner = mb, root = e, method = method };
            co.stack.Push(e); cos.Add(co); Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek(); bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, co.owner, co.method ?? top.GetType().Name); co.done = true; return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
                var y = top.Current;
                if (y is IEnumerator ie) { co.stack.Push(ie); continue; }
                co.wait = y; co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.time + w.m_Seconds;
                return;
            }
        }
        static bool Ready(Coroutine co, int phase)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (co.frame >= Time.frameCount) return false;
            if (w is WaitForFixedUpdate) return phase == 0;
            return phase == 1 && w switch { WaitForSeconds _ => Time.time >= co.until, Coroutine c => c.done, AsyncOperation a => a.isDone, _ => true };
        }
        static void RunCos(int phase)
        {
            foreach (var co in cos.ToArray())
            {
                if (co.owner.destroyed) co.done = true;
                if (!co.done && Ready(co, phase)) Advance(co);
            }
            cos.RemoveAll(c => c.done);
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                Call(i.mb, i.method, null, 0);
            }
        }

        // Placeholders: what the real prefab or scene would have held. A game-script field whose type sits on the object or above it points there (a back-reference).
        internal static Transform NewChild(Transform t, string name)
        {
            var g = new GameObject(name, t is RectTransform) { layer = t.go.layer, wireDepth = t.go.wireDepth };
            g.tr.SetParent(t, false);
            return g.tr;
        }
        static IEnumerable<GameObject> Up(GameObject g) { for (var t = g.tr; t is not null; t = t.par) yield return t.go; }
        static bool Concrete(Type t) => !t.IsAbstract && !t.IsInterface && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        /// <summary>
        /// Unlike Unity, where an unassigned reference field stays null, a null GameObject or
        /// concrete Component field gets a value here. A game-side field type is first looked for
        /// on this object and its parents. Otherwise the field gets a child object named after the
        /// field, creating that child if needed. The chain of such children stops three levels
        /// deep. Null arrays and lists become empty.
        /// </summary>
        internal static void Wire(Component c)
        {
            var g = c.go; if (g.wireDepth >= 3) return;
            foreach (var f in Fields(c.GetType(), false))
            {
                if (f.GetValue(c) is not null) continue;
                var ft = f.FieldType;
                if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (IsList(ft)) f.SetValue(c, Activator.CreateInstance(ft));
                else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && Concrete(ft)) && !SetInCode(f))
                {
                    if (ft.Assembly != stubs && Up(g).Select(x => x.Get(ft)).FirstOrDefault(x => x is not null) is Component up) { f.SetValue(c, up); continue; }
                    var ch = g.tr.kids.FirstOrDefault(k => k.go._name == f.Name) ?? NewChild(g.tr, f.Name);
                    ch.go.wireDepth = Math.Max(ch.go.wireDepth, g.wireDepth + 1);
                    f.SetValue(c, ft == typeof(GameObject) ? ch.go : ch.go.GetComponent(ft));
                }
            }
        }

        // A field that the game's code assigns (stfld/ldflda outside constructors) is set at run time, not wired in the prefab.
        static readonly Dictionary<Module, HashSet<int>> assigned = new Dictionary<Module, HashSet<int>>();
        static bool SetInCode(FieldInfo f)
        {
            if (!assigned.TryGetValue(f.Module, out var set))
            {
                assigned[f.Module] = set = new HashSet<int>();
                Type[] types; try { types = f.Module.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t is not null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        byte[] il; try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { continue; }
                        var saved = new Dictionary<int, int>(); // local slot -> field read into it
                        for (int i = 0; il is not null && i + 4 < il.Length; i++)
                        {
                            if (il[i] == 0x7B && i + 5 < il.Length && il[i + 5] >= 0x0A && il[i + 5] <= 0x0D) saved[il[i + 5] - 0x0A] = BitConverter.ToInt32(il, i + 1);
                            if (il[i] != 0x7D && il[i] != 0x7C) continue;
                            int tok = BitConverter.ToInt32(il, i + 1);
                            // A swap of two wired references (ldfld A, stloc; ldfld B, stfld A; ldloc, stfld B) leaves both wired.
                            if (il[i] == 0x7D && (i >= 5 && il[i - 5] == 0x7B && saved.ContainsValue(tok) || i >= 1 && il[i - 1] >= 0x06 && il[i - 1] <= 0x09 && saved.TryGetValue(il[i - 1] - 0x06, out var from) && from != tok)) continue;
                            set.Add(tok);
                        }
                    }
            }
            return set.Contains(f.MetadataToken);
        }
        // Serialized fields: public or [SerializeField] in the game's types; all plain-data fields in the stand-in's own types.
        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly Dictionary<(Type, bool), FieldInfo[]> fcache = new Dictionary<(Type, bool), FieldInfo[]>();
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool Ser(Type t, bool elem = false)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return !elem && t.GetArrayRank() == 1 && Ser(t.GetElementType(), true);
            if (IsList(t)) return !elem && Ser(t.GetGenericArguments()[0], true);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.Assembly == stubs || t.IsDefined(typeof(SerializableAttribute), false) && t.Namespace?.StartsWith("System") != true;
        }
        internal static FieldInfo[] Fields(Type t, bool copy)
        {
            if (fcache.TryGetValue((t, copy), out var r)) return r;
            var l = new List<FieldInfo>();
            for (var k = t; !Core(k); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (k.Assembly == stubs ? copy : f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Ser(f.FieldType)) l.Add(f);
            return fcache[(t, copy)] = l.ToArray();
        }
        static object CopyVal(object v, Type ft, Dictionary<object, object> map, int depth)
        {
            if (v is null) return ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : IsList(ft) ? Activator.CreateInstance(ft) : null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var et = t.GetElementType(); var n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyVal(a.GetValue(i), et, map, depth + 1), i);
                return n;
            }
            if (IsList(t)) { var et = t.GetGenericArguments()[0]; var n = (IList)Activator.CreateInstance(t); foreach (var x in (IList)v) n.Add(CopyVal(x, et, map, depth + 1)); return n; }
            // Plain class values nested past this depth come back null in the copy, a lower limit
            // than Unity's serializer uses.
            if (depth > 7) return null;
            object c;
            try { c = Activator.CreateInstance(t, true); } catch (MissingMethodException) { c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, c, map, depth + 1);
            return c;
        }
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth) { foreach (var f in Fields(src.GetType(), true)) f.SetValue(dst, CopyVal(f.GetValue(src), f.FieldType, map, depth)); }

        internal static Object Clone(Object orig, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (orig is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = orig as GameObject ?? (orig as Component)?.go;
            if (src is null) { var o = orig.Dup(); o._name = orig._name + "(Clone)"; return o; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            hold++;
            try
            {
                root = Build(src, null, map);
                root.self = src.self || src.template; root.placeholder = src.IsPlaceholder; root._name = src._name + "(Clone)";
                foreach (var kv in map.ToArray()) if (kv.Key is Component sc && sc is not Transform) CopyFields(sc, kv.Value, map, 0);
                if (parent is not null) root.tr.SetParent(parent, false);
                if (worldStays && parent is not null) { root.tr.position = src.tr.position; root.tr.rotation = src.tr.rotation; }
                if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
            }
            finally { hold--; }
            RefreshTree(root);
            return orig is Component oc ? (Object)map[oc] : root;
        }
        static GameObject Build(GameObject s, Transform p, Dictionary<object, object> map)
        {
            var n = new GameObject(s._name, s.tr is RectTransform) { self = s.self, tag = s.tag, layer = s.layer, placeholder = s.placeholder, wireDepth = s.wireDepth };
            map[s] = n; map[s.tr] = n.tr;
            n.tr.lp = s.tr.lp; n.tr.lr = s.tr.lr; n.tr.ls = s.tr.ls;
            if (s.tr is RectTransform sr && n.tr is RectTransform nr) { nr.anchorMin = sr.anchorMin; nr.anchorMax = sr.anchorMax; nr.pivot = sr.pivot; nr.sizeDelta = sr.sizeDelta; }
            if (p is not null) n.tr.SetParent(p, false);
            foreach (var c in s.comps.ToArray())
                if (c is not Transform && !c.destroyed) { var d = n.comps.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? n.Add(c.GetType(), false); map[c] = d; if (d is Behaviour b) b.en = ((Behaviour)c).en; }
            foreach (var k in s.tr.kids.ToArray()) Build(k.go, n.tr, map);
            return n;
        }
    }
}
