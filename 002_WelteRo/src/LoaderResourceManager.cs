/*
 * Adapts Loader to the IResourceManager interface that UGUIManager uses. One lazily created
 * instance serves all callers.
 */
using System;
using UnityEngine;

public class LoaderResourceManager : IResourceManager
{
    static private LoaderResourceManager _Instance;
    static public LoaderResourceManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LoaderResourceManager();
            }
            return _Instance;
        }
    }

    public void AddRequest(string strName, string strFolder, System.Action<UnityEngine.Object, object> actionLoaded, object arg)
    {
        Loader.Instance.LoadPrefab(strFolder, strName, (UnityEngine.GameObject prefab) =>
        {
            // A missing prefab is logged and actionLoaded is not called, so that request's loaded
            // callback never fires.
            if (prefab == null)
            {
                UnityEngine.Debug.LogError("<color=red>[Error]</color>---" + strFolder + "/" + strName + " 没找到!");
                return;
            }

            actionLoaded(prefab, arg);
        }, null, false);
    }
}
