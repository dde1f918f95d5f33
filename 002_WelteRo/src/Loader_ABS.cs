// Loader_ABS: ILoader over Core.Cache, which loads bundles from the persistent platform folder.
using System;
using UnityEngine;
using Core.Cache;

public class Loader_ABS : ILoader
{
    // Reads the platform manifest so that bundles load with their dependencies.
    public void Init(Action done)
    {
        // done passes to a DependencesLoader on a new GameObject, so each Init call creates
        // another such object.
        new GameObject("DependencesLoader").AddComponent<DependencesLoader>().Load(done);
    }

    // Bundle name "module/type/path" in lower case; a module "a/b" gives "a/type/b/path".
    public static string BundlePath(string moduleName, LoadType type, string relativePath)
    {
        // Only the first slash splits. BundlePath("hall/room/a", LoadType.Prefab, "Main") gives
        // module "hall" and sub "room/a/", so the result is "hall/prefab/room/a/main".
        string module = moduleName, sub = string.Empty;
        int slash = moduleName.IndexOf('/');
        if (slash >= 0)
        {
            module = moduleName.Substring(0, slash);
            sub = moduleName.Substring(slash + 1) + "/";
        }
        // type becomes its enum name and the whole path is lowered, so the callers' casing does
        // not matter.
        return (module + "/" + type + "/" + sub + relativePath).ToLower();
    }

    private void Load(string moduleName, LoadType type, string relativePath, Action<CacheItem> back, Action<float> progress = null)
    {
        // moduleName goes to the cache both as is and reshaped into the bundle path.
        CacheManager.Instance.Load(moduleName, type, BundlePath(moduleName, type, relativePath), back, progress);
    }

    public void LoadPrefab(string moduleName, string relativePath, Action<GameObject> back, Action<float> progress = null, bool instantiate = true)
    {
        Load(moduleName, LoadType.Prefab, relativePath, (CacheItem item) =>
        {
            GameObject prefab = item.LoadByName<GameObject>();
            // A null prefab reaches back as null even when instantiate is true. Otherwise back
            // gets either a new clone or the prefab asset itself.
            if (back != null) back(prefab != null && instantiate ? UnityEngine.Object.Instantiate(prefab) : prefab);
        }, progress);
    }

    public void LoadPrefab(string moduleName, string relativePath, Action<GameObject, object> back, bool instantiate, object param)
    {
        // Wraps the first overload, so param reaches back unchanged and no progress is reported.
        LoadPrefab(moduleName, relativePath, (GameObject go) => { if (back != null) back(go, param); }, null, instantiate);
    }

    // Loads the scene's bundle (when there is one), then the scene itself.
    public void LoadSceneAsync(string moduleName, string relativePath, string sceneName, Action<AsyncOperation> back)
    {
        string path = string.IsNullOrEmpty(relativePath) ? sceneName : relativePath;
        Load(moduleName, LoadType.Scene, path, (CacheItem item) =>
        {
            // The loaded item is not used. SceneManager then loads the scene by sceneName, which
            // must be available from the loaded bundle or the build settings.
            AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            if (back != null) back(ao);
        });
    }

    // A sprite made from a texture bundle.
    public void LoadSprite(string moduleName, string relativePath, Action<Sprite> back)
    {
        Load(moduleName, LoadType.Texture, relativePath, (CacheItem item) =>
        {
            Texture2D tex = item.LoadByName<Texture2D>();
            // The sprite covers the whole texture with a centred pivot, and it takes the texture's
            // name on the next line.
            Sprite sprite = tex == null ? null : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            if (sprite != null) sprite.name = tex.name;
            if (back != null) back(sprite);
        });
    }

    // A sprite asset from a sprite bundle.
    public void LoadRealSprite(string moduleName, string relativePath, Action<Sprite> back)
    {
        Load(moduleName, LoadType.Sprite, relativePath, (CacheItem item) =>
        {
            if (back != null) back(item.LoadByName<Sprite>());
        });
    }

    // Every asset of a texture bundle (the texture and its sprites).
    public void LoadMultipleTexture(string moduleName, string relativePath, Action<UnityEngine.Object[]> back)
    {
        Load(moduleName, LoadType.Texture, relativePath, (CacheItem item) =>
        {
            UnityEngine.Object[] objects = null;
            // If LoadAllAssets throws, the error is logged and back receives null instead of an
            // array, so callers must check for null.
            try { objects = item.LoadAllAssets(); }
            catch (Exception e) { Core.Loger.Show("LoadAllAssets " + relativePath + ": " + e.Message); }
            if (back != null) back(objects);
        });
    }

    public void LoadMaterial(string moduleName, string relativePath, Action<Material> back)
    {
        Load(moduleName, LoadType.Material, relativePath, (CacheItem item) =>
        {
            if (back != null) back(item.LoadByName<Material>());
        });
    }
}
