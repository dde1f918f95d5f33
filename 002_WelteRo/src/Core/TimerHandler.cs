/*
 * Forwards Unity's LateUpdate to Reflash and OnDestroy to Destroyed; TimerManager sets both when
 * it creates its handler object.
 */
using System;
using UnityEngine;

namespace Core {
    public class TimerHandler : MonoBehaviour {

        public Action Reflash;
        public Action Destroyed;

        void LateUpdate() {
            if (Reflash != null) Reflash();
        }

        void OnDestroy() {
            if (Destroyed != null) Destroyed();
        }
    }
}
