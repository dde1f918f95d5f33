/*
 * Singleton that plays sound effects and music by SoundConfig id through SoundManager. It starts
 * the AudioController playlist when the game starts and keeps volumes in step with the lobby sound
 * settings. Init applies the stored volumes and subscribes; UnInit, called from OnDestroy and from
 * WelteRoScene, removes both handlers.
 */
using UnityEngine;

namespace WelteRo
{
    public class WelteRoSoundCtrler : MonoBehaviour
    {
        private static WelteRoSoundCtrler _Instance;
        /// <summary>
        /// Playlist source; when it is unassigned, StartPlayBgmList only logs.
        /// </summary>
        public AudioController _ac;

        public static WelteRoSoundCtrler Instance
        {
            get
            {
                return _Instance;
            }
        }
        void Awake()
        {
            if (_Instance == null)
            {
                _Instance = this;
            }
            else
            {
                GameObject.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Needs WelteRoScene.Instance with _welteRoGame assigned, and
        /// LobbyResolveData.Instance.
        /// </summary>
        public void Init()
        {
            ResetVolume();
            RegisterEvent();
        }

        void OnDestroy()
        {
            UnInit();
        }

        public void UnInit()
        {
            UnRegisterEvent();
        }


        void RegisterEvent()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameStart += new WelteRoGame.WelteRoGameEvent.OnGameStart(_event__eventOnGameStart);
            // Binds to the ResetVolume overload whose parameters match the event's delegate, not
            // the parameterless one.
            LobbyResolveData.Instance.Event_RoomSoundSet += ResetVolume;
        }

        void _event__eventOnGameStart()
        {
            DRAVOLIN.Debug.Log("EVENT::::::Start Play BgmList");
            StartPlayBgmList();
        }

        void UnRegisterEvent()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameStart -= new WelteRoGame.WelteRoGameEvent.OnGameStart(_event__eventOnGameStart);
            LobbyResolveData.Instance.Event_RoomSoundSet -= ResetVolume;
        }

        /// <summary>
        /// 播放特效音
        /// </summary>
        /// <param name="strName"></param>
        private void PlaySFX(string strName)
        {
            SoundManager.Instance.PlaySound(strName);
        }

        /// <summary>
        /// Unknown ids are ignored without any message.
        /// </summary>
        public void PlaySFX(int nId)
        {
            if (SoundConfig.dic.ContainsKey(nId))
            {
                PlaySFX(SoundConfig.dic[nId].soundName);
            }
           
        }

        public void PlayMusic(int nId)
        {
            if (SoundConfig.dic.ContainsKey(nId))
            {
                SoundManager.Instance.PlayMusic(SoundConfig.dic[nId].soundName);
            }
        }

        /// <summary>
        /// 循环播放BGM
        /// </summary>
        public void StartPlayBgmList()
        {
            DRAVOLIN.Debug.Log("Start Play BgmList");
            if (_ac == null)
            {
                DRAVOLIN.Debug.Log("<color=#FFA300FF>PlayBgmList Null ~~~~~</color>");
                return;
            }
            AudioController.PlayMusicPlaylist(_ac);
        }

        public void ResetVolume()
        {
			// Copies the player's stored music and sound volumes into SoundManager.
			SoundManager.Instance.Volume_Music = Player.Instance.m_Music;
			SoundManager.Instance.Volume_Sound = Player.Instance.m_Sound;
        }
        /// <summary>
        /// Music messages set the FishingBGM category and sound messages the NorSFX category on
        /// AudioController; other message types change nothing.
        /// </summary>
        void ResetVolume(LobbyResolveData.MsgType type, float music = 0.5f, float sound = 0.5f, int mute = 0)
        {
            if (type == LobbyResolveData.MsgType.Music)
            {
                AudioController.SetCategoryVolume("FishingBGM", music);
            }
            else if (type == LobbyResolveData.MsgType.Sound)
            {
                AudioController.SetCategoryVolume("NorSFX", sound);
            }
        }
    }

}
