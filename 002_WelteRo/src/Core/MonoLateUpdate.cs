/*
 * Calls LateUpdateEvent every frame after the Update calls. Once that field is null, the component
 * destroys itself immediately through DestroyWhenNullEvent.
 */
using System;
using UnityEngine;

namespace Core
{
    class MonoLateUpdate : MonoBase
    {
        internal Action LateUpdateEvent;

        void LateUpdate()
        {
            if (LateUpdateEvent != null)
            {
                LateUpdateEvent();
            }
            else
            {
                DestroyWhenNullEvent();
            }
        }
    }
}
