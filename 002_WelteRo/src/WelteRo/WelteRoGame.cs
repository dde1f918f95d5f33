/*
 * Runs the fishing game's top-level flow as a finite state machine hosted on a MonoBehaviour.
 * Awake builds the machine and registers the five state objects, Start enters Init and sets Global
 * as the global state, and Update hands each frame to FSMUpdate. The nested event hub is the
 * shared channel: the state classes raise its init, start, freeze and AFK events from their Enter,
 * Exit and Execute methods, and other code subscribes. GameInFreeze switches between Freeze and
 * Gaming. GameBackToHall moves to Pause and then leaves the room and the connection.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class WelteRoGame : FSMMono<WelteRoGame, WelteRoGame.State>
    {
        /// <summary>
        /// Each state object is created once per game instance and registered in FSMInit, so the
        /// same instance and its fields are reused on every transition into that state.
        /// </summary>
        private WelteRoState_Init _stateInit = new WelteRoState_Init();
        private WelteRoState_Gaming _stateGaming = new WelteRoState_Gaming();
        private WelteRoState_Freeze _stateFreeze = new WelteRoState_Freeze();
        private WelteRoState_Pause _statePause = new WelteRoState_Pause();

        /// <summary>
        /// Kept in its own field, not only registered, so ResetAFKCheckDur can reach its idle timer
        /// directly.
        /// </summary>
        private WelteRoState_Global _gstate = new WelteRoState_Global();


        /// <summary>
        /// Public so states and outside code can subscribe to the game events and raise them.
        /// </summary>
        public WelteRoGameEvent _event = new WelteRoGameEvent();

        public class WelteRoGameEvent
        {
            public delegate void OnGameInit();
            public event OnGameInit _eventOnGameInit;
            public void OnGameInitEvent()
            {
                if (_eventOnGameInit != null)
                {
                    _eventOnGameInit.Invoke();
                }
            }

            public delegate void OnGameStart();
            public event OnGameStart _eventOnGameStart;
            /// <summary>
            /// Before raising the start event, makes sure an audio controller object sits under the
            /// global object. A child named FishingAudio is reused if present; otherwise the prefab
            /// is loaded and named FishingAudio so the next call finds it. In both paths the
            /// scene's audio reference and the sound controller are set up before listeners run.
            /// </summary>
            public void OnGameStartEvent()
            {
                if (Global.Instance.gameObject.transform.Find("FishingAudio") != null)
                {
                    GameObject go = Global.Instance.gameObject.transform.Find("FishingAudio").gameObject;
                    if (go == null)
                        return;

                    WelteRoScene.Instance._gAudioController = go;
                    AudioController ac = go.GetComponent<AudioController>();
                    WelteRoSoundCtrler.Instance._ac = ac;
                    WelteRoScene.Instance._soundCtrler.Init();

                    if (_eventOnGameStart != null)
                    {
                        _eventOnGameStart.Invoke();
                    }
                }
                else
                {
                    DRAVOLIN.Debug.Log("Fishing Sound Is Be Null,I Will Register It");

                    // In this path the start event is raised only inside the load callback, so
                    // listeners run after loading finishes rather than during this call, and a
                    // null load result raises nothing.
                    Loader.Instance.LoadPrefab("Fishing", "FishingAudioController", (GameObject item) =>
                    {
                        if (item == null)
                            return;
                        WelteRoScene.Instance._gAudioController = item;
                        item.transform.SetParent(Global.Instance.gameObject.transform, false);
                        item.gameObject.name = "FishingAudio";
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;

                        AudioController ac = item.GetComponent<AudioController>();
                        WelteRoSoundCtrler.Instance._ac = ac;
                        WelteRoScene.Instance._soundCtrler.Init();

                        if (_eventOnGameStart != null)
                        {
                            _eventOnGameStart.Invoke();
                        }
                        else
                        {
                            DRAVOLIN.Debug.Log("Fishing Sound Is Always Be Null");
                        }
                    }, null, true);
                }
            }

            public delegate void OnGameFreeze(bool bEnter);
            public event OnGameFreeze _eventOnGameFreeze;
            public void OnGameFreezeEvent(bool bEnter)
            {
                if (_eventOnGameFreeze != null)
                {
                    _eventOnGameFreeze.Invoke(bEnter);
                }
            }

            public delegate void OnPlayerAFK();
            public event OnPlayerAFK _eventOnPlayerAFK;
            public void OnPlayerAFKEvent()
            {
                if (_eventOnPlayerAFK != null)
                {
                    _eventOnPlayerAFK.Invoke();
                }
            }
        }

        public enum State
        {
            Init,
            Gaming,
            Freeze,
            Pause,
            Global,
        };

        /// <summary>
        /// Must run before any ChangeState call; Awake calls it so that Start can enter Init.
        /// </summary>
        public override void FSMInit()
        {
            base.FSMInit();

            FSM = new FiniteStateMachine<WelteRoGame, State>(this);
            FSM.RegisterState(_stateInit);
            FSM.RegisterState(_stateGaming);
            FSM.RegisterState(_stateFreeze);
            FSM.RegisterState(_statePause);
            FSM.RegisterState(_gstate);
        }

        private void Awake()
        {
            FSMInit();
        }

        private void Start()
        {
			ChangeState (State.Init);
			ChangeGlobalState (State.Global);
        }

        void Update()
        {
            FSMUpdate();
        }

        /// <summary>
        /// Matches the freeze handler shape: true enters Freeze, false enters Gaming, whose Enter
        /// raises the start event again and reruns the audio setup.
        /// </summary>
        public void GameInFreeze(bool bEnter)
        {
            if (bEnter == true)
            {
                ChangeState(State.Freeze);
            }
            else
            {
                ChangeState(State.Gaming);
            }
        }

        /// <summary>
        /// Pause is entered first so the active state exits before the exit request is sent. The
        /// exit request goes out while the network connection is still open, and Close runs last.
        /// </summary>
        public void GameBackToHall()
        {
            if (WelteRoScene.Instance.Fishinglocal == true) {   
                DRAVOLIN.Debug.Log( "<color=green>[log]</color>---返回大厅！！！！！！！");    
            }
                
            ChangeState(State.Pause);
            RoomResolveData.Instance.Send_ExitGame();
            Global.Instance.SceneManager.ToHallScene();
            Global.Instance.NetworkManager.Close();
        }

        /// <summary>
        /// Lets outside code count player activity by zeroing the global state's idle timer.
        /// </summary>
        public void ResetAFKCheckDur()
        {
            _gstate.ResetCheckAFKDur();
        }
    }
}
