/*
 * Runs UpdateEvent every frame and calls DestroyWhenNullEvent whenever no handler is set.
 */
using System;

namespace Core {
    public class MonoUpdate : MonoBase {
        internal Action UpdateEvent;

        private void Update() {
            if (UpdateEvent != null) UpdateEvent();
            else DestroyWhenNullEvent();
        }
    }
}
