/*
 * Runs a collapsible button menu with three buttons that open the back, options and help frames.
 * Awake starts it collapsed, and OnBnClickTri flips between the states. Showing turns on the
 * background and buttons, cancels any pending hide, plays the move animation and turns the arrow.
 * Hiding turns the background off at once, plays the animation backward and deactivates the
 * buttons after the animation duration.
 */
using UnityEngine;
using System.Collections;
using DRAVOLIN.UI;

namespace WelteRo
{
    public class FishingFrameRightBottom : UGUIBaseFrame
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
        /// 返回大厅
        /// </summary>
        public void OnBnClickBack()
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFishingBackWindow_BY, null);
        }

        /// <summary>
        /// 点击设置
        /// </summary>
        public void OnBnClickSetting()
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFishingOptionWindow_BY, null);
        }

        /// <summary>
        /// 点击帮助
        /// </summary>
        public void OnBnClickHelp()
        {
            SingletonMonoBehaviour<UGUIManager>.Instance.ShowUI(UGUIFrameID.ID_UIFrameFishingHelpWindow_BY, null);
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
            // Stops a pending HideBtns, started by name, so that reopening within _fDur is not
            // followed by the buttons switching off.
            StopCoroutine("HideBtns");
            _comMove.Run();

            // The same 180° turn is used in both directions, so the arrow flips back and forth.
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
            // Waits _fDur from the move component so the buttons stay active while RunBack plays.
            yield return new WaitForSeconds(_comMove._fDur);

            _trBtnRoot.gameObject.SetActive(false);
        }
    }
}
