// Stand-in for UnityEngine.SceneManagement: scenes built from the table the host registers (Engine.RegisterScene); AsyncOperation.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this AsyncOperation has no completed event and no priority, so callers can
    /// only poll isDone and progress.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string n; internal int index;
        public string name => n;
        public int buildIndex => index;
    }

    public static class SceneManager
    {
        static Scene active;
        static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(int, LoadSceneMode, AsyncOperation)>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        static int Index(string name) => Engine.scenes.FindIndex(s => s.name == name || name.EndsWith("/" + s.name));
        static AsyncOperation Queue(int index, string what, LoadSceneMode mode, bool async)
        {
            if (index < 0 || index >= Engine.scenes.Count) { Debug.LogError($"Scene '{what}' couldn't be loaded because it has not been added to the build settings"); return null; }
            var op = async ? new AsyncOperation() : null;
            pending.Add((index, mode, op));
            return op;
        }
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(Index(sceneName), sceneName, mode, false);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex, sceneBuildIndex.ToString(), mode, false);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(Index(sceneName), sceneName, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex, sceneBuildIndex.ToString(), mode, true);

        /// End of frame: loads queued earlier run now (an async one waits for allowSceneActivation).
        internal static void ProcessLoads()
        {
            foreach (var p in pending.ToArray())
            {
                if (p.op is not null && !p.op.allowSceneActivation) { p.op.progress = 0.9f; continue; }
                pending.Remove(p);
                Load(p.index, p.mode);
                if (p.op is not null) { p.op.progress = 1f; p.op.isDone = true; }
            }
        }
        static void Load(int index, LoadSceneMode mode)
        {
            var (name, roots) = Engine.scenes[index];
            if (mode == LoadSceneMode.Single) foreach (var g in Engine.roots.ToArray()) if (!g.keep) Engine.Kill(g);
            // Every load, Additive included, makes the new scene the active one here; in Unity an
            // additively loaded scene does not become active until SceneManager.SetActiveScene is
            // called.
            active = new Scene { n = name, index = index };
            var made = new List<GameObject>();
            Engine.hold++;
            try { foreach (var r in roots) { var g = new GameObject(r.Name) { placeholder = true }; made.Add(g); foreach (var t in r.Components) g.AddComponent(t);
                    AssetBundle.Inside(g, r.Inside.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)), new List<Component>()); } }
            finally { Engine.hold--; }
            foreach (var g in made) Engine.RefreshTree(g);
            Engine.SendAll("OnLevelWasLoaded", index);
            try { sceneLoaded?.Invoke(active, mode); } catch (Exception e) { Engine.Report(e, null, "sceneLoaded"); }
        }
        internal static void Clear() { active = default; pending.Clear(); sceneLoaded = null; }
    }
}
