// OneShotEffectMgr: places a particle effect prefab once, then removes it when it has played.
// Table keys: name, folder (bundle module), bindPoint (parent), position, scale, destroyAuto (default true).
using System;
using System.Collections;
using UnityEngine;
using evleren;

public class OneShotEffectMgr : MonoBehaviour
{
    /// <summary>
    /// Set only by Instance(); the object it lives on is kept across scene loads, so removal
    /// coroutines keep running after a scene change.
    /// </summary>
    private static OneShotEffectMgr _instance;

    public static OneShotEffectMgr Instance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("OneShotEffectMgr");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<OneShotEffectMgr>();
        }
        return _instance;
    }

    // actionEnd runs when the effect is removed; actionCreated gets the new effect object.
    public void OneShotParticleEffect(Hashtable ht, Action actionEnd = null, Action<GameObject> actionCreated = null)
    {
        string name = null, folder = null;
        ToolsUseful.GetTableParam<string>(ht, "name", ref name);
        ToolsUseful.GetTableParam<string>(ht, "folder", ref folder);
        // With no name nothing is loaded, and neither callback runs.
        if (string.IsNullOrEmpty(name)) return;
        // The table's other keys are read only inside this callback, so they are read when the
        // load finishes, not when this method is called.
        Loader.Instance.LoadPrefab(folder ?? Define.PathName_Common, name, (GameObject go) =>
        {
            // A failed load ends quietly, and actionEnd never runs.
            if (go == null) return;
            Transform bindPoint = null;
            Vector3 position = Vector3.zero, scale = Vector3.one;
            bool destroyAuto = true;
            ToolsUseful.GetTableParam<Transform>(ht, "bindPoint", ref bindPoint);
            bool hasPos = ToolsUseful.GetTableParam<Vector3>(ht, "position", ref position);
            bool hasScale = ToolsUseful.GetTableParam<Vector3>(ht, "scale", ref scale);
            ToolsUseful.GetTableParam<bool>(ht, "destroyAuto", ref destroyAuto);

            go.SetActive(true);
            // With a bind point the position is local to it; without one it is a world position,
            // and with neither the prefab keeps its own placement.
            if (bindPoint != null)
            {
                go.transform.SetParent(bindPoint, false);
                if (hasPos) go.transform.localPosition = position;
            }
            else if (hasPos)
            {
                go.transform.position = position;
            }
            if (hasScale) go.transform.localScale = scale;
            if (actionCreated != null) actionCreated(go);
            // With destroyAuto false the caller owns the effect, and actionEnd is never called.
            if (destroyAuto) StartCoroutine(DestroyAfterPlay(go, actionEnd));
        }, null, true);
    }

    // The longest duration plus start lifetime of the effect's particle systems.
    private static float PlayTime(GameObject go)
    {
        // Example: systems with duration 1 and lifetime 0.5 and with duration 2 and lifetime 0.3
        // give max(1.5, 2.3) = 2.3 seconds; with no particle systems the wait is 0.
        float t = 0;
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
            t = Mathf.Max(t, ps.duration + ps.startLifetime);
        return t;
    }

    private IEnumerator DestroyAfterPlay(GameObject go, Action actionEnd)
    {
        yield return new WaitForSeconds(PlayTime(go));
        // The effect may already have been destroyed elsewhere; actionEnd still runs either way.
        if (go != null) Destroy(go);
        if (actionEnd != null) actionEnd();
    }
}
