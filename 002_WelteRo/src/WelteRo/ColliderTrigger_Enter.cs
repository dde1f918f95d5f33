using System;
using UnityEngine;

namespace WelteRo
{
    /// <summary>Passes the object that enters this trigger collider to _actionTriggerEnter.</summary>
    public class ColliderTrigger_Enter : MonoBehaviour
    {
        public Action<GameObject> _actionTriggerEnter;

        void OnTriggerEnter(Collider other)
        {
            if (_actionTriggerEnter != null) _actionTriggerEnter(other.gameObject);
        }
    }
}
