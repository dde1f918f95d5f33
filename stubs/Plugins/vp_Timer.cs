// Stand-in for UFPS's vp_Timer: delayed calls, run by a hidden component on the frame loop.
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();
    static vp_Timer driver;
    static readonly List<KeyValuePair<float, Callback>> timers = new List<KeyValuePair<float, Callback>>();

    public static void In(float delay, Callback callback)
    {
        if (driver == null)
        {
            // The driver is gone only after an engine reset: its timers go with it.
            timers.Clear();
            var go = new GameObject("Timers") { hideFlags = HideFlags.HideAndDontSave };
            DontDestroyOnLoad(go);
            driver = go.AddComponent<vp_Timer>();
        }
        timers.Add(new KeyValuePair<float, Callback>(Time.time + delay, callback));
    }

    void Update()
    {
        var due = timers.FindAll(t => t.Key <= Time.time);
        timers.RemoveAll(t => t.Key <= Time.time);
        foreach (var t in due) t.Value?.Invoke();
    }
}
