/*
 * Wipes from one background to the next: the front image's fill follows a reference point across
 * the background camera's view, and the two images swap roles when a wipe ends.
 * StartListenSweeperRef loads the next sprite into the front image and starts tracking.
 * EndListenSweeperRef stops tracking, empties the back image, stacks it on top and makes it the
 * next front image.
 */
using UnityEngine;
using evleren;
using UnityEngine.UI;

namespace WelteRo
{
    public class ChangeBGCtrler : MonoBehaviour
    {
        private int _nNextIndex;

        public Transform _refPoint;

        public Image _imgFront;
        public Image _imgBack;

        public int _nMaxBGIndex = 1;

        private bool _bListening;
        private Vector3 _posSweeper = Vector3.zero;

        private void Awake()
        {
            _imgFront.fillAmount = 0f;
            _imgBack.fillAmount = 1f;
            _nNextIndex = 1;
        }

        public void StartListenSweeperRef()
        {
            // Indices cycle from 0 to _nMaxBGIndex; with the default of 1 and Awake starting at 1,
            // sprites load in the order 1, 0, 1, 0.
            if (_nNextIndex > _nMaxBGIndex)
            {
                _nNextIndex = 0;
            }
            Loader.Instance.LoadRealSprite(Define.PathName_Fishing, Define.PathName_FishingBG + "/" + Define.Prefix_FishingBG + _nNextIndex, (s) =>
            {
                if (s != null)
                {
                    _imgFront.sprite = s;
                }
            });

            _nNextIndex++;

            _bListening = true;
        }

        public void EndListenSweeperRef()
        {
            _bListening = false;
            _imgBack.fillAmount = 0f;

            // The front image sits above the back one while it fills, so moving the emptied back
            // image into the front image's sibling slot puts it on top for the next wipe.
            _imgBack.transform.SetSiblingIndex(_imgFront.transform.GetSiblingIndex());

            Image tempImg = _imgBack;
            _imgBack = _imgFront;
            _imgFront = tempImg;
        }

        private void Update()
        {
            if (_bListening == false)
            {
                return;
            }

            _posSweeper = ToolsUseful.GetViewportPointFromWorldPos(_refPoint.position, WelteRoScene.Instance._camBg);
            // Fill grows as the point moves left: viewport x 0.75 gives 0.25, and any x at or
            // below 0 gives a full fill.
            _imgFront.fillAmount = 1f - Mathf.Clamp01(_posSweeper.x);
        }
    }
}
