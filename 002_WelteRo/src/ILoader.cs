// ILoader: loads assets of a module from its asset bundles; results arrive through callbacks.
using System;
using UnityEngine;

public interface ILoader
{
    /// <summary>
    /// Gets a callback for when setup finishes; Loader_ABS reads the manifest here that dependency
    /// loading needs.
    /// </summary>
    void Init(Action done);
    /// <summary>
    /// instantiate chooses between a fresh clone and the loaded prefab itself; progress is
    /// optional.
    /// </summary>
    void LoadPrefab(string moduleName, string relativePath, Action<GameObject> back, Action<float> progress = null, bool instantiate = true);
    /// <summary>
    /// param comes back unchanged with the object, so one callback can tell its requests apart.
    /// </summary>
    void LoadPrefab(string moduleName, string relativePath, Action<GameObject, object> back, bool instantiate, object param);
    /// <summary>
    /// In Loader_ABS an empty relativePath falls back to sceneName as the bundle path.
    /// </summary>
    void LoadSceneAsync(string moduleName, string relativePath, string sceneName, Action<AsyncOperation> back);
    void LoadSprite(string moduleName, string relativePath, Action<Sprite> back);
    void LoadRealSprite(string moduleName, string relativePath, Action<Sprite> back);
    void LoadMultipleTexture(string moduleName, string relativePath, Action<UnityEngine.Object[]> back);
    void LoadMaterial(string moduleName, string relativePath, Action<Material> back);
}
