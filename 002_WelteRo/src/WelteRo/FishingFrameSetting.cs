/*
 * Sets the sound options. OnEnable loads both sliders from Player. Releasing a slider (onUp) logs
 * the value, saves it through LobbyResolveData unless the game is in Fishinglocal mode, and calls
 * ResetVolume. Values are handled only on release, not on every change.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using WelteRo;

namespace WelteRo
{
    public class FishingFrameSetting : UGUIBaseFrame
    {
        public Slider _sldMusic;
        public Slider _sldSFX;

        void Awake()
        {
            // Registers the handlers on pointer release, so dragging a slider saves nothing until
            // the slider is let go.
            EventTriggerListener.Get(_sldMusic.gameObject).onUp = OnDragUpMusicSlider;
            EventTriggerListener.Get(_sldSFX.gameObject).onUp = OnDragUpSFXSlider;
        }

        void OnEnable()
        {
            // Reloads the stored values each time the window opens, so the sliders match Player.
            _sldMusic.value = Player.Instance.m_Music;
            _sldSFX.value = Player.Instance.m_Sound;
        }

        private void OnDragUpMusicSlider(GameObject go)
        {
            UnityEngine.Debug.Log("<color=green>[log]</color>---Music : " + _sldMusic.value);
            if (!WelteRoScene.Instance.Fishinglocal)
            {
                // Stores the slider value as a string under the Music type.
                LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music, _sldMusic.value.ToString());//更新玩家的配置文件；
            }
            WelteRoSoundCtrler.Instance.ResetVolume();
        }

        private void OnDragUpSFXSlider(GameObject go)
        {

            UnityEngine.Debug.Log("<color=green>[log]</color>---Music : " + _sldSFX.value);
            if (!WelteRoScene.Instance.Fishinglocal)
            {
                // Stores the SFX slider value as a string under the Sound type.
                LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound, _sldSFX.value.ToString());//更新玩家的配置文件；
            }
            WelteRoSoundCtrler.Instance.ResetVolume();

        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void OnBnClickClose()
        {
            this.gameObject.SetActive(false);
        }
    }
}
