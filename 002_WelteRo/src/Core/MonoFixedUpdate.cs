/*
 * Calls FixedUpdateEvent on every physics step. Once that field is null, the component destroys
 * itself immediately through DestroyWhenNullEvent.
 */
using System;
using UnityEngine;

namespace Core
{
    class MonoFixedUpdate : MonoBase
    {
        internal Action FixedUpdateEvent;

        void FixedUpdate()
        {
            if (FixedUpdateEvent != null)
            {
                FixedUpdateEvent();
            }
            else
            {
                DestroyWhenNullEvent();
            }
        }
    }
}
