/*
 * Holds the shared CacheManager that owns the dependency table, and DependencesLoader, which fills
 * that table from the platform's AssetBundleManifest. DependencesLoader must finish before any
 * CacheManager Load, since Load rejects requests while the table is empty.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


namespace Core.Cache {



    internal class CacheManager : Base {
        private static CacheManager instance;
        /// <summary>
        /// Created on first access.
        /// </summary>
        public static CacheManager Instance {
            get {
                if (instance == null)
                    instance = new CacheManager();
                return instance;
            }
        }

        Dictionary<string, List<string>> moduleCachesDictionary = new Dictionary<string, List<string>>();

        public CacheManager() {

        }

        public void SetDependences(string path, string[] dependences) {
            // Keeps the first array stored for a path and ignores null or empty ones, so each
            // stored entry has at least one dependency.
            if (!DependenciesDic.ContainsKey(path) && dependences != null && dependences.Length > 0) {
                DependenciesDic.Add(path, dependences);
            }
        }

        internal void RemoveByModuleName(string moduleName) {

        }

        protected override void OnRemove(string relativePath) {

        }
    }


    public class DependencesLoader : MonoBehaviour {

        public void Load(Action done) {
            StartCoroutine(LoadDependence(done));
        }

        /// <summary>
        /// Loads the manifest bundle synchronously from PersistentPath/Platform/Platform and
        /// registers every listed bundle's dependencies. It calls done one frame later and destroys
        /// its own GameObject after one more.
        /// </summary>
        System.Collections.IEnumerator LoadDependence(Action done) {
            AssetBundle bundle = AssetBundle.LoadFromFile(Assist.PersistentPath + Assist.Platform + "/" + Assist.Platform);
            yield return bundle;

            AssetBundleManifest m = (AssetBundleManifest)bundle.LoadAsset("AssetBundleManifest");
            string[] dps = m.GetAllAssetBundles();
            for (int i = 0; i < dps.Length; i++) {
                CacheManager.Instance.SetDependences(dps[i], m.GetAllDependencies(dps[i]));
            }
            yield return null;
            if (done != null) {
                done();
            }
            yield return null;
            Destroy(gameObject);
        }
    }
}
