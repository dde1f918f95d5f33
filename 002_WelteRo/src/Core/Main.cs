/*
 * Startup component whose Awake marks its GameObject with DontDestroyOnLoad, so it and its fields
 * survive every later scene change.
 */
using System;
using UnityEngine;
using Core;
using Core.Cache;

namespace Core
{
    /// <summary>
    /// 应用启动入口 [Out-Most]
    /// </summary>
    public class Main : MonoBehaviour
    {
        Loader loader;
        void Awake()
        {
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
        }

        void ResoureReady()
        {
        }

        void LoadNewVersionProgress(float progress)
        {
        }
    }
}
