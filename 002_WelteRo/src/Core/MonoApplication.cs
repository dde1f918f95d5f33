/*
 * Forwards Unity's application focus, pause and quit callbacks to optional Action fields and does
 * nothing when a field is null. It also inherits MonoBase's Awake, Start and destroy hooks.
 */
using System;
using UnityEngine;

namespace Core
{
    class MonoApplication : MonoBase
    {
        internal Action FocusEvent;
        internal Action PauseEvent;
        internal Action QuitEvent;

        void OnApplicationFocus()
        {
            if (FocusEvent != null)
            {
                FocusEvent();
            }
        }

        void OnApplicationPause()
        {
            if (PauseEvent != null)
            {
                PauseEvent();
            }
        }

        void OnApplicationQuit()
        {
            if (QuitEvent != null)
            {
                QuitEvent();
            }
        }
    }
}
