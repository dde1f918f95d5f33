// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform, ScriptableObject, Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public class UnityException : Exception { public UnityException() { } public UnityException(string m) : base(m) { } }

    public class Object
    {
        static int nextId;
        internal int id = System.Threading.Interlocked.Increment(ref nextId);
        internal bool destroyed;
        internal string _name = "";
        public string name
        {
            get => this is Component c ? c.go?._name : _name;
            set { if (this is Component c) { if (c.go is not null) c.go._name = value; } else _name = value; }
        }
        public HideFlags hideFlags { get; set; }
        internal Object Dup() { var o = (Object)MemberwiseClone(); o.id = System.Threading.Interlocked.Increment(ref nextId); o.destroyed = false; return o; }
        public override string ToString() => $"{name} ({GetType().FullName})";
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => id;

        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, false, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Engine.Clone(original, parent, false, position, rotation);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Engine.Clone(original, parent, instantiateInWorldSpace, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, null, null);
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.destroyQueue.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => Engine.Kill(obj);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.Kill(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g is not null) g.tr.root.go.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => Engine.Objects(false).SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.comps.Where(type.IsInstanceOfType).ToArray<Object>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, placeholder, template, keep;
        internal int wireDepth;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            _name = name; tr = rect ? new RectTransform() : new Transform(); tr.go = this; comps.Add(tr);
            Engine.roots.Add(this);
        }
        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (tr.par is null || tr.par.go.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        internal bool IsPlaceholder => placeholder || tr.par is not null && tr.par.go.IsPlaceholder;
        public void SetActive(bool value) { if (self == value) return; self = value; Engine.RefreshTree(this); }
        /// <summary>
        /// Unlike Unity, which reports an error when the tag is not defined, this stub only
        /// compares the strings, so an unknown tag just gives false.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t) => Add(t, true);
        internal Component Add(Type t, bool wire, bool prefab = false)
        {
            if (t is null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) { Debug.LogError("AddComponent: invalid type " + t); return null; }
            if (typeof(Transform).IsAssignableFrom(t)) return t == typeof(RectTransform) && tr is not RectTransform ? MakeRect() : tr;
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt is not null && Get(rt) is null) Add(rt, wire, prefab);
            var c = (Component)Activator.CreateInstance(t, true);
            int at = prefab && t.Assembly == typeof(Object).Assembly ? comps.FindIndex(x => x.GetType().Assembly != t.Assembly) : -1; // a prefab lists the engine's components before the game's scripts
            c.go = this; comps.Insert(at < 0 ? comps.Count : at, c);
            if (wire && IsPlaceholder) Engine.Wire(c);
            Engine.Refresh(c);
            return c;
        }
        RectTransform MakeRect()
        {
            var r = new RectTransform { go = this, par = tr.par, kids = tr.kids, lp = tr.lp, lr = tr.lr, ls = tr.ls };
            if (tr.par is not null) tr.par.kids[tr.par.kids.IndexOf(tr)] = r;
            foreach (var k in r.kids) k.par = r;
            tr.destroyed = true; comps[comps.IndexOf(tr)] = r; tr = r;
            return r;
        }
        internal Component Get(Type t) => comps.FirstOrDefault(c => t.IsInstanceOfType(c));
        public Component GetComponent(Type type)
        {
            var c = Get(type);
            // On a placeholder object a missing component is created and returned here. Unity's
            // GetComponent never adds a component and returns null when none is found.
            if (c is null && IsPlaceholder && typeof(Component).IsAssignableFrom(type) && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
                if ((Named(type, _name.Replace("(Clone)", "")) ?? type) is var t && !t.IsAbstract && !t.IsInterface) c = Add(t, true, true);
            return c;
        }
        // The real prefab holds the subclass of the asked type that it is named after (prefab Hall_DA: Hall_DA for Hall_Base).
        static readonly Dictionary<(Type, string), Type> named = new Dictionary<(Type, string), Type>();
        static Type Named(Type type, string name)
        {
            if (type.IsSealed) return null;
            if (!named.TryGetValue((type, name), out var t)) named[(type, name)] = t = type.Assembly.GetTypes().FirstOrDefault(x => x.Name == name && x != type && type.IsAssignableFrom(x) && !x.IsAbstract);
            return t;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
        public Component[] GetComponents(Type type) => comps.Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        IEnumerable<GameObject> Down(bool inactive) => activeInHierarchy || inactive ? new[] { this }.Concat(tr.kids.ToArray().SelectMany(k => k.go.Down(inactive))) : Enumerable.Empty<GameObject>();
        IEnumerable<GameObject> Up() { for (var t = tr; t is not null; t = t.par) yield return t.go; }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var c = Down(includeInactive).SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
            // On a placeholder, a search of the children that finds nothing falls back to
            // GetComponent, which creates the component. Unity returns null instead.
            return c is null && IsPlaceholder ? GetComponent(type) : c;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Down(includeInactive).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Down(includeInactive).SelectMany(g => g.comps).OfType<T>().ToArray();
        public Component GetComponentInParent(Type type) => Up().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool any = false;
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour && Engine.Method(c.GetType(), methodName) is not null) { any = true; Engine.Call(c, methodName, value); }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        /// <summary>
        /// The options argument is ignored. Every object is sent DontRequireReceiver, so a missing
        /// receiver is never reported. Unity reports one when RequireReceiver is given.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { foreach (var g in Down(false).ToArray()) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver); }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var p = name.TrimStart('/').Split(new[] { '/' }, 2);
                return Engine.roots.Where(r => r.activeInHierarchy && r._name == p[0]).Select(r => r.tr.Find(p[1])).FirstOrDefault(t => t is not null && t.go.activeInHierarchy)?.go;
            }
            return Engine.Objects(false).FirstOrDefault(g => g._name == name);
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects(false).FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started, dying;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component GetComponentInChildren(Type t, bool includeInactive = false) => go.GetComponentInChildren(t, includeInactive);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => go.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type t) => go.GetComponentInParent(t);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => go.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => go.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled { get => en; set { if (en == value) return; en = value; Engine.Refresh(this); } }
        public bool isActiveAndEnabled => en && go is not null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName);
            if (m is null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return Engine.StartCo(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.cos) if (c.owner == (object)this && c.root == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine is not null) routine.done = true; }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.cos) if (c.owner == (object)this && c.method == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.cos) if (c.owner == (object)this) c.done = true; }
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Inv { mb = this, method = methodName, at = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Inv { mb = this, method = methodName, at = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.mb == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.mb == (object)this && i.method == methodName);
        public bool IsInvoking() => Engine.invokes.Any(i => i.mb == (object)this);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.mb == (object)this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator root; internal string method;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait; internal int frame; internal float until; internal bool done;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This overload is private here, while Unity's CreateInstance(Type) is public. Only the
        /// generic form can be called from outside.
        /// </summary>
        static ScriptableObject CreateInstance(Type t) { var o = (ScriptableObject)Activator.CreateInstance(t, true); o._name = ""; Engine.Call(o, "Awake"); Engine.Call(o, "OnEnable"); return o; }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        internal Vector3 lp = Vector3.zero, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root => par is null ? this : par.root;
        public int childCount => kids.Count;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par)) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            if (par is not null) par.kids.Remove(this); else Engine.roots.Remove(go);
            par = p;
            if (p is not null) p.kids.Add(this); else if (!go.template) Engine.roots.Add(go);
            if (worldPositionStays) { position = wp; rotation = wr; localScale = p is null ? ws : Div(ws, p.lossyScale); }
            Engine.RefreshTree(go);
        }
        static float D(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position { get => par is null ? lp : par.TransformPoint(lp); set => lp = par is null ? value : par.InverseTransformPoint(value); }
        public Quaternion rotation { get => par is null ? lr : par.rotation * lr; set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value; }
        public Vector3 lossyScale => par is null ? ls : Vector3.Scale(par.lossyScale, ls);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 TransformPoint(Vector3 p) { var v = lr * Vector3.Scale(ls, p) + lp; return par is null ? v : par.TransformPoint(v); }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(lr) * ((par is null ? p : par.InverseTransformPoint(p)) - lp), ls);
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { var q = Quaternion.Euler(eulers); if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation; }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) { var q = Quaternion.AngleAxis(angle, axis); if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation; }
        public void Translate(Vector3 t, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? TransformDirection(t) : t;
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo is null ? t : relativeTo.TransformDirection(t);

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                var c = t.kids.FirstOrDefault(k => k.go._name == part);
                // Under a placeholder, a missing path segment gets a new child with that name.
                // Unity's Find returns null instead.
                if (c is null) { if (!t.go.IsPlaceholder) return null; c = Engine.NewChild(t, part); }
                t = c;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
        public Transform GetChild(int index)
        {
            // On a placeholder, an index past the end first fills the gap with children named
            // "Child" plus their index. For example, GetChild(2) with no children creates Child0,
            // Child1 and Child2. Unity throws for any out-of-range index.
            if (index >= 0 && index >= kids.Count && go.IsPlaceholder) while (kids.Count <= index) Engine.NewChild(this, "Child" + kids.Count);
            if (index < 0 || index >= kids.Count) throw new UnityException("Transform child out of bounds");
            return kids[index];
        }
        public int GetSiblingIndex() => par is null ? Engine.roots.IndexOf(go) : par.kids.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (par is null) { Engine.roots.Remove(go); Engine.roots.Insert(Math.Clamp(index, 0, Engine.roots.Count), go); return; }
            par.kids.Remove(this); par.kids.Insert(Math.Clamp(index, 0, par.kids.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        Vector2 ParentSize => par is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 AnchorRef { get { var p = par as RectTransform; if (p is null) return Vector2.zero; var r = p.rect; var a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot); return r.min + Vector2.Scale(a, r.size); } }
        public Vector2 anchoredPosition { get => (Vector2)lp - AnchorRef; set { var v = value + AnchorRef; lp = new Vector3(v.x, v.y, lp.z); } }
        public Vector3 anchoredPosition3D { get { var a = anchoredPosition; return new Vector3(a.x, a.y, lp.z); } set { anchoredPosition = value; lp = new Vector3(lp.x, lp.y, value.z); } }
        public void GetWorldCorners(Vector3[] corners) { var r = rect; corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax); corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin); for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]); }
        public Rect rect { get { var s = Vector2.Scale(ParentSize, anchorMax - anchorMin) + sizeDelta; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }
        public Vector2 offsetMin { get => anchoredPosition - Vector2.Scale(sizeDelta, pivot); set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); } }
        public Vector2 offsetMax { get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); } }
    }
}
