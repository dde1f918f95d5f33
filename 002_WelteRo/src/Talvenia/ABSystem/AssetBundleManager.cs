// AssetBundleManager / AssetBundleInfo: loads single named bundles from the platform folder.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Talvenia.ABSystem
{
    /// <summary>
    /// Pairs a loaded bundle with the lowercased name it is cached under.
    /// </summary>
    public class AssetBundleInfo
    {
        public string bundleName;
        public AssetBundle bundle;

        public AssetBundleInfo(string name, AssetBundle ab)
        {
            bundleName = name;
            bundle = ab;
        }

        // The bundle's main asset as T (else its first asset of type T), for the object user.
        public T Require<T>(UnityEngine.Object user) where T : UnityEngine.Object
        {
            T asset = bundle.mainAsset as T;
            if (asset != null) return asset;
            T[] all = bundle.LoadAllAssets<T>();
            return all != null && all.Length > 0 ? all[0] : null;
        }
    }

    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager _instance;
        /// <summary>
        /// Made on first access as a new object kept across scene loads; a destroyed instance
        /// compares equal to null in Unity, so it is made again.
        /// </summary>
        public static AssetBundleManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("AssetBundleManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AssetBundleManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Loaded bundles by lowercased name; nothing here removes an entry.
        /// </summary>
        private Dictionary<string, AssetBundleInfo> _dictLoaded = new Dictionary<string, AssetBundleInfo>();

        // back gets the bundle's info, or null when the file is missing or unreadable.
        public void Load(string bundleName, Action<AssetBundleInfo> back)
        {
            // Lowercasing lets names that differ only in case share one entry and one file path.
            string key = bundleName.ToLower();
            AssetBundleInfo info;
            if (_dictLoaded.TryGetValue(key, out info))
            {
                // A cached bundle is handed to back before Load returns; otherwise back runs later
                // from the coroutine.
                back(info);
                return;
            }
            StartCoroutine(LoadBundle(key, back));
        }

        private IEnumerator LoadBundle(string key, Action<AssetBundleInfo> back)
        {
            // The path joins Assist's persistent path, the platform folder and the lowercased
            // name; a missing file hands back null before Load returns, because the coroutine runs
            // to its first yield at once.
            string path = Assist.PersistentPath + Assist.Platform + "/" + key;
            AssetBundleInfo info = null;
            if (System.IO.File.Exists(path))
            {
                AssetBundleCreateRequest req = AssetBundle.LoadFromFileAsync(path);
                yield return req;
                if (req.assetBundle != null)
                {
                    // Another load of the same name may have finished during the wait; the entry
                    // already cached is kept and handed back.
                    if (!_dictLoaded.TryGetValue(key, out info))
                    {
                        info = new AssetBundleInfo(key, req.assetBundle);
                        _dictLoaded[key] = info;
                    }
                }
            }
            back(info);
        }
    }
}
