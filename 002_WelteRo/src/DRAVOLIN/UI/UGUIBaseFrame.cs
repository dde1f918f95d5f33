/*
 * Base for UI frames that UGUIManager handles: showing and hiding a frame switch its GameObject on
 * and off.
 */
using UnityEngine;
namespace DRAVOLIN.UI
{
    public class UGUIBaseFrame : MonoBehaviour,IFrame<UGUIFrameID>
    {
        UGUIFrameID _frameId;
        public UGUIFrameID frameId { get { return _frameId; } set { _frameId = value; } }

        public virtual void OnFrameLoad()
        {

        }

        public virtual void OnFrameShow()
        {
            this.gameObject.SetActive(true);
        }
        public virtual void OnFrameHide()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Only hides the frame; UGUIManager destroys the GameObject itself.
        /// </summary>
        public virtual void OnFrameDestroy()
        {
            OnFrameHide();
        }
    }
}
