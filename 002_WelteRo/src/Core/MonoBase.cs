using System;
using UnityEngine;

namespace Core
{
    public class MonoBase : MonoBehaviour
    {
        internal Action AwakeEvent;
        internal Action StartEvent;
        internal Action DestroyEvent;

        /// <summary>
        /// Awake runs inside AddComponent, so an AwakeEvent assigned afterwards is not raised for
        /// this instance.
        /// </summary>
        void Awake()
        {
            if (AwakeEvent != null)
            {
                AwakeEvent();
            }
        }

        void Start()
        {
            if (StartEvent != null)
            {
                StartEvent();
            }
        }

        void OnDestroy()
        {
            if (DestroyEvent != null)
            {
                DestroyEvent();
            }
        }

        /// <summary>
        /// Destroys only this component, not its GameObject, at once: a deferred destroy would also take a handler
        /// that is attached again later in the same frame (Cache's loader reuses this component).
        /// </summary>
        protected void DestroyWhenNullEvent()
        {
            DestroyImmediate(this);
        }
    }
}
