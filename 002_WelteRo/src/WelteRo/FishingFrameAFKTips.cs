/*
 * Shows the AFK countdown. Init arms it with the total check time and the seconds left, and Update
 * counts down. The label is refreshed only when the whole-second value changes, and the player is
 * sent back to the hall once the countdown reaches zero. Touching the frame resets the game's AFK
 * timer and hides the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using WelteRo;

namespace WelteRo
{
    public class FishingFrameAFKTips : MonoBehaviour
    {
        public Text _lbMainTips;

        float _fLeftTime = 0f;
        int _nWaitTimeMin = 0;

        bool _bShowTips = false;

        int _nLastLeftTime = 0;

        public void Init(float fCheckTotalTime, float fLeftTime)
        {
            _bShowTips = true;
            // Whole minutes, truncated: 150 s gives 2.
            _nWaitTimeMin = (int)(fCheckTotalTime / 60f);
            _fLeftTime = fLeftTime;
        }

        /// <summary>
        /// 触碰界面
        /// </summary>
        public void OnTouchFrame()
        {
            WelteRoScene.Instance._welteRoGame.ResetAFKCheckDur();

            CloseFrame();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseFrame()
        {
            this.gameObject.SetActive(false);
        }

        void Update()
        {
            if (!_bShowTips)
            {
                return;
            }
            _fLeftTime -= Time.deltaTime;

            if (_fLeftTime <= 0f)
            {
                WelteRoScene.Instance._welteRoGame.GameBackToHall();
                // Clearing the flag makes the return to the hall happen only once; Init must be
                // called again to restart the countdown.
                _bShowTips = false;

                return;
            }

            // Going from 9.8 to 9.3 keeps the same whole second, so the text is formatted again
            // only when it drops to 8.x.
            if (_nLastLeftTime != (int)_fLeftTime)
            {
                _nLastLeftTime = (int)_fLeftTime;

                _lbMainTips.text = string.Format(BeforeLoad.Instance.Chinese.m_FishingAFKTips, _nWaitTimeMin, _nLastLeftTime);
            }
        }
    }
}
