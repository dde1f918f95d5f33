/*
 * Keeps a name-keyed registry of scene objects listed in the inspector and reparents them on
 * request. Init copies the list into the dictionary by object name and subscribes OnDestroyUI to
 * the before-scene-change event. Move clears the target parent, attaches each non-null registered
 * object to it and records it. OnDestroyUI destroys the recorded objects, empties all three
 * collections and unsubscribes, so Move has to follow Init for anything to be recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public class DA_SceneObjectBase : MonoBehaviour
{
    public Dictionary<string, UnityEngine.Object> _sceneObjectDic = new Dictionary<string, UnityEngine.Object>();
    public List<UnityEngine.Object> _sceneObjectList = new List<UnityEngine.Object>();
    private List<UnityEngine.Object> _sceneObjecttempList = new List<UnityEngine.Object>();

    /// <summary>
    /// An existing key is overwritten, so two list entries with the same name leave only the later
    /// one in the dictionary.
    /// </summary>
    protected void Add(string _key, UnityEngine.Object _object)
    {
        if (null == _sceneObjectDic)
        {
            Debug.LogError("_sceneObjectDic is null");
        }
        if (!_sceneObjectDic.ContainsKey(_key))
        {
            _sceneObjectDic.Add(_key, _object);
        }
        else
        {
            _sceneObjectDic[_key] = _object;
        }
    }

    /// <summary>
    /// An unknown key logs an error and returns null.
    /// </summary>
    protected UnityEngine.Object Find(string _key)
    {
        if (null == _sceneObjectDic)
        {
            Debug.LogError("_sceneObjectDic is null");
            return null;
        }
        if (_sceneObjectDic.ContainsKey(_key))
        {
            return _sceneObjectDic[_key];
        }
        else
            Debug.LogError("场景中没有该物体 ->  " + _key);
        return null;
    }

    public void Init()
    {
        if (null != _sceneObjectList)
        {
            // The count is read once, fixing the loop length at the list size when Init starts.
            for (int i = 0, length = _sceneObjectList.Count; i < length; i++)
            {
                this.Add(_sceneObjectList[i].name, _sceneObjectList[i]);
            }
        }
        Global.Instance.SceneManager._event._eventOnBeforeChangeScene += OnDestroyUI;
    }

    public void Move(Transform parent)
    {
        if (_sceneObjectDic.Count <= 0)
        {
            return;
        }
        if (null == parent)
        {
            return;
        }
        Debug.Log("start Time = " + Time.time);
        // Existing children of the parent are removed before the registered objects are attached.
        if (parent.childCount > 0)
            Define.DeleteChild(parent);
        _sceneObjecttempList.Clear();
        foreach (string key in _sceneObjectDic.Keys)
        {
            if (null == _sceneObjectDic[key])
            {
                continue;
            }
            // The cast requires each registered entry to be a GameObject; any other Object type
            // throws InvalidCastException here.
            GameObject go = (GameObject)_sceneObjectDic[key];
            // Passing false keeps the object's local position, rotation and scale rather than its
            // world ones.
            go.transform.SetParent(parent, false);
            go.name = key;

            _sceneObjecttempList.Add(go);

        }
        Debug.Log("end Time = " + Time.time);
    }

    private void OnDestroyUI()
    {
        // The collections are cleared only if Move recorded something, but the unsubscribe below
        // runs either way.
        if (_sceneObjecttempList.Count > 0)
        {
            for (int i = 0, length = _sceneObjecttempList.Count; i < length; i++)
            {
                UnityEngine.Object.Destroy(_sceneObjecttempList[i]);
            }
            _sceneObjecttempList.Clear();
            _sceneObjectList.Clear();
            _sceneObjectDic.Clear();
        }
        Global.Instance.SceneManager._event._eventOnBeforeChangeScene -= OnDestroyUI;
    }
}
