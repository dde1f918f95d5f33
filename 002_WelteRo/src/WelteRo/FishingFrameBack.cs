/*
 * Provides the back dialog: close hides it, and back-to-hall hands control to the game.
 */
using UnityEngine;
using DRAVOLIN.UI;
using WelteRo;

namespace WelteRo
{
    public class FishingFrameBack : UGUIBaseFrame
    {
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnBnClickClose()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// 返回大厅
        /// </summary>
        public void OnBnClickBackToHall()
        {
            WelteRoScene.Instance._welteRoGame.GameBackToHall();
        }
    }
}
