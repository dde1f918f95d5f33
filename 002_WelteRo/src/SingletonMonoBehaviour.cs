// SingletonMonoBehaviour: one live component of type T, reachable through Instance.
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    // The component that woke first; found in the scene, or created on a new object, when none has.
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }

    public bool isSingletonObject
    {
        get { return _instance == this; }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
            _instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }
}
