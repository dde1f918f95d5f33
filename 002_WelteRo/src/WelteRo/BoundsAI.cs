/*
 * Holds four side objects and switches one off or on by casting a BoundSide to its index. Start
 * only logs an error when the count isn't four.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class BoundsAI : MonoBehaviour
    {
        public Transform[] _Sides;

        protected virtual void Start()
        {
            if (_Sides == null || _Sides.Length != 4)
            {
                Debug.LogError("Bound Sides count is not 4 !!!!");
                return;
            }
        }

        public void CloseSide(BoundSide side, bool bClose = true)
        {
            _Sides[(int)side].gameObject.SetActive(!bClose);
        }
    }
}
