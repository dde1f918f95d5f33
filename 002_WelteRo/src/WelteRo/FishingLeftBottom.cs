/*
 * Runs a collapsible button menu that works like the right-bottom one but has no frame buttons.
 * OnBnClickTri flips the state. Showing activates the background and buttons, cancels any pending
 * hide and plays the move animation. Hiding plays the animation backward and deactivates the
 * buttons after _fDur.
 */
using UnityEngine;
using System.Collections;
using DRAVOLIN.UI;

namespace WelteRo
{
    public class FishingLeftBottom : UGUIBaseFrame
    {
        public Transform _trBlackBg;

        public Transform _trBtnRoot;

        private evleren.ObjectAnim_Move _comMove;
        public Transform _btn;

        bool _bIsShow;

        void Awake()
        {
            _bIsShow = false;
            _trBlackBg.gameObject.SetActive(false);
            _trBtnRoot.gameObject.SetActive(false);
            _comMove = GetComponent<evleren.ObjectAnim_Move>();
        }
        /// <summary>
        /// 点击展开/收起
        /// </summary>
        public void OnBnClickTri()
        {
            if (_bIsShow)
            {
                PlayHideWnd();
            }
            else
            {
                PlayShowWnd();
            }
        }

        private void PlayShowWnd()
        {
            _trBlackBg.gameObject.SetActive(true);
            _trBtnRoot.gameObject.SetActive(true);
            // Cancels a delayed hide so that reopening quickly leaves the buttons visible.
            StopCoroutine("HideBtns");
            _comMove.Run();

            _btn.Rotate(0, 0, 180);

            _bIsShow = true;
        }

        private void PlayHideWnd()
        {
            _trBlackBg.gameObject.SetActive(false);
            _comMove.RunBack();
            StartCoroutine("HideBtns");

            _btn.Rotate(0, 0, 180);
            _bIsShow = false;
        }

        private IEnumerator HideBtns()
        {
            // The buttons stay active for the length of the move animation before they are turned
            // off.
            yield return new WaitForSeconds(_comMove._fDur);

            _trBtnRoot.gameObject.SetActive(false);
        }
    }
}
