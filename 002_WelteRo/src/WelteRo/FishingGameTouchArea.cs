/*
 * Forwards pointer down, drag and up events from an EventTriggerListener to optional Vector3
 * callbacks that other code assigns, wrapping each call in a profiler sample.
 */
using UnityEngine;
using DG.Tweening;
using DRAVOLIN.UI;

namespace WelteRo
{
    public class FishingGameTouchArea : UGUIBaseFrame
    {
        public EventTriggerListener _triggerArea;

        public System.Action<Vector3> _actionOnTouchDown;
        public System.Action<Vector3> _actionOnTouchUp;
        public System.Action<Vector3> _actionOnTouchDrag;

        void Awake()
        {
        }

        void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps exactly one
            // subscription per handler across disable and enable cycles.
            _triggerArea.onDown += OnTouchDown;
            _triggerArea.onUp += OnTouchUp;
            _triggerArea.onDrag += OnTouchDrag;
        }

        void OnDisable()
        {
            _triggerArea.onDown -= OnTouchDown;
            _triggerArea.onUp -= OnTouchUp;
            _triggerArea.onDrag -= OnTouchDrag;
        }

        void OnTouchDown(GameObject go)
        {
            ProfilerSample.BeginSample("TouchDown");
            if (this._actionOnTouchDown != null)
            {
                // Passes Input.mousePosition in screen pixels rather than the event's GameObject,
                // and OnTouchDrag likewise drops the drag delta.
                _actionOnTouchDown(Input.mousePosition);
            }
            ProfilerSample.EndSample();
        }

        void OnTouchDrag(GameObject go, Vector2 delta)
        {
            ProfilerSample.BeginSample("TouchDrag");
            if (this._actionOnTouchDrag != null)
            {
                _actionOnTouchDrag(Input.mousePosition);
            }
            ProfilerSample.EndSample();
        }

        void OnTouchUp(GameObject go)
        {
            ProfilerSample.BeginSample("TouchUp");
            if (this._actionOnTouchUp != null)
            {
                _actionOnTouchUp(Input.mousePosition);
            }
            ProfilerSample.EndSample();
        }
    }
}
