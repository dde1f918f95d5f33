/*
 * Passes boom notifications on to listeners. OnNtfStartBoom raises _eventOnStartBoom and
 * OnNtfCloseBoom raises _eventOnCloseBoom, and each does nothing when no handler is attached.
 * FishBoomCtrler subscribes to both. Init has an empty body.
 */
using UnityEngine;

namespace WelteRo
{
    public class FishBoomManager
    {
        public class FishBoomManagerEvent
        {
            public delegate void OnStartBoom();
            public event OnStartBoom _eventOnStartBoom;

            public delegate void OnCloseBoom();
            public event OnCloseBoom _eventOnCloseBoom;

            public void OnStartBoomEvent()
            {
                if (_eventOnStartBoom != null)
                {
                    _eventOnStartBoom();
                }
            }

            public void OnCloseBoomEvent()
            {
                if (_eventOnCloseBoom != null)
                {
                    _eventOnCloseBoom();
                }
            }
        }


        /// <summary>
        /// Shared event holder. FishBoomCtrler adds its handlers here in Start and removes them in
        /// OnDestroy.
        /// </summary>
        public FishBoomManagerEvent _event = new FishBoomManagerEvent();

        public void Init()
        {

        }

        public void OnNtfStartBoom()
        {
            _event.OnStartBoomEvent();
        }

        public void OnNtfCloseBoom()
        {
            _event.OnCloseBoomEvent();
        }
    }
}
