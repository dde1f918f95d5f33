/*
 * Relays Unity's per-frame LateUpdate and its OnDestroy to whichever delegates are assigned,
 * skipping either when unset.
 */
using System;
using UnityEngine;

public class TimerHandler : MonoBehaviour
{
    public Action Reflash;
    public Action Destroyed;
    void LateUpdate()
    {
        if (Reflash != null)
        {
            Reflash.Invoke();
        }
    }
    void OnDestroy()
    {
        if (Destroyed != null)
        {
            Destroyed.Invoke();
        }
    }
}
