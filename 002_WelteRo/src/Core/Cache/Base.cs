/*
 * Tracks asset-bundle loads keyed by relative path and tells each caller when its bundle and every
 * dependency have finished. Load needs DependenciesDic filled first. It then creates a CacheItem,
 * which starts loading at once, for the path and for each dependency not yet cached, queues a Task
 * and hooks Update onto a MonoUpdate. Each frame Update asks CheckDone for combined progress,
 * calls the task's callbacks and drops finished tasks, unhooking itself when none remain. RemoveAt
 * refuses to evict a path that any queued task still names.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

namespace Core.Cache {
    public abstract class Base {

        private GameObject loader;

        /// <summary>
        /// Maps a bundle name to the names of the bundles it depends on; a task counts as loaded
        /// only when all of them are done.
        /// </summary>
        public Dictionary<string, string[]> DependenciesDic = new Dictionary<string, string[]>();

        /// <summary>
        /// relativePath as key 
        /// </summary>
        private CacheDictionary<string, CacheItem> CacheDictionary = new CacheDictionary<string, CacheItem>();

        /// <summary>
        /// Pending loads; a task stays here until CheckDone reports it loaded.
        /// </summary>
        private List<Task> taskList = new List<Task>();

        /// <summary>
        /// Scratch values reset for each task in Update and filled in by CheckDone.
        /// </summary>
        private float taskProgress;
        private bool taskLoaded;

        protected abstract void OnRemove(string relativePath);

        protected Base() {

        }

        /// <summary>
        /// 目前只支持从 Persistent 路径加载东西
        /// </summary>
        public void Load(string moduleName, LoadType loadType, string relativePath, System.Action<CacheItem> back, System.Action<float> progress) {
            // An empty table means the manifest has not been read yet (DependencesLoader fills it
            // through CacheManager.SetDependences), so nothing is queued.
            if (DependenciesDic.Count < 1) {
                Debug.LogError("Load Dependences first !\n");
                return;
            }
            if (loadType == LoadType.None) {
                Debug.LogError("Can not Load Dependencies, and need not to.\n");
                return;
            }

            // Paths absent from the table get a task with no dependencies, so CheckDone measures
            // that bundle alone.
            Task ct = DependenciesDic.ContainsKey(relativePath) ? new Task(loadType, moduleName, relativePath, DependenciesDic[relativePath], back, progress) : new Task(loadType, moduleName, relativePath, null, back, progress);

            // An existing entry is reused, so loading the same path twice shares one bundle
            // request.
            if (!CacheDictionary.ContainKey(relativePath)) CacheDictionary.Add(relativePath, new CacheItem(moduleName, loadType, relativePath));

            if (DependenciesDic.ContainsKey(relativePath)) {
                string name = string.Empty;
                LoadType type = LoadType.None;
                string[] dps = DependenciesDic[relativePath];
                for (int i = 0; i < dps.Length; i++) {
                    if (!CacheDictionary.ContainKey(dps[i])) {
                        // Dependencies are known only by path, so their module name and load type
                        // are derived from it before their CacheItem is created.
                        AnalysisRelativePath(dps[i], ref name, ref type);
                        CacheDictionary.Add(dps[i], new CacheItem(name, type, dps[i]));
                    }
                }
            }

            taskList.Add(ct);

            AddUpdateEvent();
        }



        public void Remove(string relativePath) {
            OnRemove(relativePath);
            CacheDictionary.Remove(relativePath);
        }

        private void Update() {
            // Walks backwards so removing the finished task at i does not shift the tasks still to
            // visit.
            for (int i = taskList.Count - 1; i > -1; i--) {
                taskProgress = 0;
                taskLoaded = false;

                CheckDone(taskList[i], ref taskLoaded, ref taskProgress);
                if (taskList[i].Progress != null) taskList[i].Progress(taskProgress);
                if (taskLoaded) {
                    taskList[i].Back(CacheDictionary[taskList[i].RelativePath]);
                    taskList.Remove(taskList[i]);
                }
            }
            // Unhooking stops per-frame polling until the next Load hooks it again.
            if (taskList.Count < 1)
                RemoveUpdateEvent();
        }

        /// <summary>
        /// Adds one term per bundle, 1 if it is done or its current progress otherwise, and
        /// compares the sum with the bundle count. Example: main done and two dependencies at 0.5
        /// and 1 give 2.5, not 3, so loaded stays false and progress becomes 2.5 / 3 ≈ 0.83. If a
        /// path has left the cache it logs and returns early, with loaded false.
        /// </summary>
        private void CheckDone(Task ct, ref bool loaded, ref float progress) {
            if (!CacheDictionary.ContainKey(ct.RelativePath)) {
                Debug.LogError(ct.RelativePath + " is Cleared, but still in CacheManager.taskList !!! \n");
                return;
            }
            if (ct.Dependences != null && ct.Dependences.Length > 0) {

                progress += CacheDictionary[ct.RelativePath].isDone ? 1f : CacheDictionary[ct.RelativePath].Progress;
                for (int i = 0; i < ct.Dependences.Length; i++) {

                    if (!CacheDictionary.ContainKey(ct.Dependences[i])) {
                        Debug.LogError(ct.Dependences[i] + " is Cleared, but still in CacheManager.taskList !!! \n");
                        return;
                    }

                    progress += CacheDictionary[ct.Dependences[i]].isDone ? 1f : CacheDictionary[ct.Dependences[i]].Progress;
                }
            }
            else {
                progress += CacheDictionary[ct.RelativePath].isDone ? 1f : CacheDictionary[ct.RelativePath].Progress;
            }

            // Each term is at most 1, so the sum reaches the bundle count only when every term
            // equals 1.
            loaded = progress == (ct.Dependences != null ? ct.Dependences.Length : 0) + 1;

            progress = ct.Dependences != null ? progress / (ct.Dependences.Length + 1) : progress;
        }

        /// <summary>
        /// Creates the "Loaders" GameObject lazily and leaves Update as the single handler, so
        /// repeated Load calls do not stack handlers.
        /// </summary>
        private void AddUpdateEvent() {
            if (loader == null)
                loader = new GameObject("Loaders");
            Assist.GetComponentForce<MonoUpdate>(loader).UpdateEvent = null;
            Assist.GetComponentForce<MonoUpdate>(loader).UpdateEvent = Update;
        }

        private void RemoveUpdateEvent() {
            if (loader.GetComponent<MonoUpdate>())
                loader.GetComponent<MonoUpdate>().UpdateEvent = null;
        }

        /// <summary>
        /// A slash-free path must be the platform manifest bundle and gets LoadType.Dependencies
        /// with an empty module name. Otherwise the first segment is the module name and the second
        /// is parsed case-insensitively as a LoadType name, e.g. "shop/dependencies/x" gives module
        /// "shop" and LoadType.Dependencies.
        /// </summary>
        private void AnalysisRelativePath(string relativePath, ref string moduleName, ref LoadType loadType) {
            if (!relativePath.Contains("/")) {
                moduleName = string.Empty;
                if (relativePath == Assist.Platform) {
                    loadType = LoadType.Dependencies;
                }
                else {
                    Debug.LogError("Error: " + relativePath + " package is not exist ! \n");
                }
            }
            else {
                string[] stemp = relativePath.Split('/');
                loadType = (LoadType)System.Enum.Parse(typeof(LoadType), stemp[1], true);
                moduleName = stemp[0];
            }
        }

        /// <summary>
        /// b goes to AssetBundle.Unload, where true also destroys objects already loaded from the
        /// bundle.
        /// </summary>
        public void RemoveAt(string relativePath, bool b = false) {
            if (CacheDictionary.ContainKey(relativePath)) {
                if (IsTaskLoading(relativePath)) return;
                CacheDictionary[relativePath].UnLoad(b);
                CacheDictionary.RemoveAt(relativePath);
            }
        }

        public CacheItem FindCacheItem(string relativePath) {
            // Returns null both for unknown paths and for bundles still loading.
            return CacheDictionary.ContainKey(relativePath) && CacheDictionary[relativePath].isDone ? CacheDictionary[relativePath] : null;
        }

        private bool IsTaskLoading(string relativePath) {
            for (int i = taskList.Count - 1; i > -1; i--) {
                Task t = taskList[i];
                if (t.RelativePath.Equals(relativePath)) return true;
                if (t.Dependences != null && t.Dependences.Length > 0) {
                    for (int j = 0; j < t.Dependences.Length; j++) {
                        if (t.Dependences[j].Equals(relativePath)) return true;
                    }
                }
            }
            return false;
        }
    }
}
