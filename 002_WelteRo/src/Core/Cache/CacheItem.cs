/*
 * Wraps one asynchronous asset-bundle load: the constructor starts AssetBundle.LoadFromFileAsync
 * on PersistentPath + Platform + "/" + the relative path. Base polls isDone and Progress on it and
 * then hands the item to callers, who pull assets out of the finished bundle through its load
 * methods.
 */
using UnityEngine;
using System;

namespace Core.Cache {
    public class CacheItem : IDisposable {
        internal string RelativeFilePath {
            get;
            private set;
        }

        internal string FileName {
            get;
            private set;
        }


        private bool loadedAll;

        /// <summary>
        /// Base counts a bundle as finished only through this flag of the request.
        /// </summary>
        internal bool isDone {
            get {
                return bundle.isDone;
            }
        }
        internal string ModuleName {
            get;
            private set;
        }
        internal LoadType LoadType {
            get;
            private set;
        }

        private AssetBundleCreateRequest bundle;

        /// <summary>
        /// Guards Dispose so the bundle is unloaded once.
        /// </summary>
        private bool disposabled;

        internal CacheItem(string moduleName, LoadType loadType, string relativeFilePath) {
            LoadType = loadType;
            // FileName is the last path segment, e.g. "shop/prefab/hero" gives "hero"; slash-free
            // paths leave it null, which makes LoadByName fall back to mainAsset.
            if (relativeFilePath.Contains("/")) {
                string[] stemp = relativeFilePath.Split('/');
                FileName = stemp[stemp.Length - 1];
            }
            RelativeFilePath = relativeFilePath;
            ModuleName = moduleName;
            disposabled = false;
            bundle = AssetBundle.LoadFromFileAsync(Assist.PersistentPath + Assist.Platform + "/" + RelativeFilePath);
        }

        public void Dispose() {
            if (!disposabled) {
                disposabled = true;
                // Unload(true) also destroys every object already loaded from this bundle.
                if (bundle != null) bundle.assetBundle.Unload(true);
                GC.Collect();
            }
        }

        internal float Progress {
            get {
                return bundle == null ? 0f : bundle.progress;
            }
        }

        /// <summary>
        /// Loads the asset named FileName, or mainAsset when FileName is null or empty; any
        /// exception is logged through Loger and null is returned.
        /// </summary>
        internal UnityEngine.Object LoadByName() {
            UnityEngine.Object res = null;
            try {
                res = FileName == null || FileName == string.Empty ? bundle.assetBundle.mainAsset : bundle.assetBundle.LoadAsset(FileName);
            }
            catch (Exception e) {
                Loger.Show("error   " + RelativeFilePath + "  | " + FileName + ":" + e.ToString());
            }
            return res;
        }

        /// <summary>
        /// Same lookup, typed; a mainAsset of another type yields null through the as cast.
        /// </summary>
        internal T LoadByName<T>() where T : UnityEngine.Object {
            T res = null;
            try {
                res = FileName == null || FileName == string.Empty ? bundle.assetBundle.mainAsset as T : bundle.assetBundle.LoadAsset<T>(FileName);
            }
            catch (Exception e) {
                Loger.Show("error   " + RelativeFilePath + "  | " + FileName + ":" + e.ToString());
            }
            return res;
        }


        internal UnityEngine.Object LoadAsset(string name) {
            return bundle.assetBundle.LoadAsset(name);
        }

        /// <summary>
        /// Looks up the asset named "AssetBundleManifest", the same name DependencesLoader reads
        /// from the platform bundle.
        /// </summary>
        internal AssetBundleManifest Manifest {
            get {
                return bundle.assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
            }
        }

        internal UnityEngine.Object[] LoadAllAssets() {
            if (bundle == null || bundle.assetBundle == null) {
                Debug.LogError("bundle is null path = " + RelativeFilePath);
            }
            return bundle.assetBundle.LoadAllAssets();
        }

        /// <summary>
        /// b goes to AssetBundle.Unload; unlike Dispose, this leaves the disposed flag unset.
        /// </summary>
        internal void UnLoad(bool b = false) {
            bundle.assetBundle.Unload(b);
        }
    }
}
