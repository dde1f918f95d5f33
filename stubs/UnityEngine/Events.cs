// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        // Calls set up in the prefab (a method by name on a target object), copied with it; they run before the runtime listeners.
        [SerializeField] internal List<PersistentCall> persistent = new List<PersistentCall>();
        protected void Persistent(object[] args)
        {
            foreach (var p in persistent.ToArray())
            {
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                var use = p.arg is not null ? new object[] { p.arg } : args;
                var hit = (p.target is GameObject g ? g.GetComponents<Component>() : new[] { p.target }).Select(c => (c, m: c?.GetType().GetMethods(flags).FirstOrDefault(m => m.Name == p.method && m.GetParameters().Length <= use.Length)))
                    .FirstOrDefault(x => x.m is not null);
                if (hit.m is null) { Debug.LogError("Persistent call: no method " + p.method + " on " + p.target); continue; }
                var ps = hit.m.GetParameters();
                try { hit.m.Invoke(hit.c, use.Take(ps.Length).Select((a, i) => a is string t && ps[i].ParameterType != typeof(string) ? Convert.ChangeType(t, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : a).ToArray()); }
                catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
        protected void Add(Delegate d) { if (d != null) calls.Add(d); }
        protected void Remove(Delegate d) { int i = calls.LastIndexOf(d); if (i >= 0) calls.RemoveAt(i); }
        // Listeners run on a copy, so one may add or remove listeners while the event runs.
        protected Delegate[] Snapshot() => calls.ToArray();
        public void RemoveAllListeners() => calls.Clear();
        public int GetPersistentEventCount() => persistent.Count;
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }
    [Serializable]
    public class PersistentCall { public Object target; public string method; public string arg; } // arg: the call's fixed argument, if it has one
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { Persistent(new object[0]); foreach (UnityAction a in Snapshot()) a(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { Persistent(new object[] { arg0 }); foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) { Persistent(new object[] { arg0, arg1 }); foreach (UnityAction<T0, T1> a in Snapshot()) a(arg0, arg1); }
    }
    /// <summary>
    /// Unity also has a four-argument UnityEvent&lt;T0, T1, T2, T3&gt;, while this stub stops at
    /// three arguments even though it declares the four-argument UnityAction.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Persistent(new object[] { arg0, arg1, arg2 }); foreach (UnityAction<T0, T1, T2> a in Snapshot()) a(arg0, arg1, arg2); }
    }
}
