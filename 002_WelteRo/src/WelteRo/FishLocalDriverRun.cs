/*
 * Drives offline fish spawning. Each frame, unless the game is frozen, it does one of two things.
 * In manual mode it spawns one fish per release of the Insert key. Otherwise it tops the live fish
 * count up toward _nMaxFishCreate at a fixed interval, and stops doing so while a fish tide runs.
 * Tides are timed here and started through LocalBoomCtrl, which calls back into CreateFish. The
 * start and close events of the scene's FishBoomManager toggle _bIsBooming. Start fills the
 * random-spawn list with definitions whose isBoom is 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelteRo
{
    /// <summary>
    /// 驱动鱼轨迹
    /// </summary>
    public class FishLocalDriverRun : MonoBehaviour
    {
        /// <summary>
        /// Set by the first driver to wake; any later driver destroys its own GameObject.
        /// </summary>
        private static FishLocalDriverRun _Instance;

        [Header("是否单机模式")] public bool fishLocal;
        [Header("鱼是否循环路径")] public bool fishLoop;
        [Header("鱼是否沿当前选择路径运动")] public bool fishPath;

        [Header("是否手动创建鱼，按Insert键")] public bool _bCreateManual;

        /// <summary>
        /// Compared against single fish in FishManager plus fish inside all groups. The check runs
        /// before a spawn, so one group can overshoot it: 150 + 45 = 195 &lt; 200, and a 12-fish
        /// group then brings the total to 207.
        /// </summary>
        [Header("鱼最多创建条数")] public int _nMaxFishCreate = 200;
        /// <summary>
        /// Seconds between automatic spawns.
        /// </summary>
        [Header("创建间隔")] public float _fCreateFishInterval = 2f;

        /// <summary>
        /// Accumulates Time.deltaTime and resets to 0 after each automatic spawn. It stops
        /// advancing while the fish count is at the cap.
        /// </summary>
        private float _fCurInterval;

        [Header("根据defID创建鱼，-1表示随机")] public int _nManualDefId = -1;
        [Header("鱼击中概率,百分比")] public float _fRatio = 99f;

        /// <summary>
        /// Static counters, so they keep counting across driver instances. A single fish takes one
        /// uid; a group takes one group id plus one uid per member.
        /// </summary>
        public static int _nUid;
        public static int _nGroupId = 1;

        /// <summary>
        /// When false, Update_Boom returns at once and no tide ever starts from here.
        /// </summary>
        [Header("是否开启鱼潮")] public bool _bOpenBoom;

        /// <summary>
        /// Set by the game freeze event. While true, Update does nothing at all, including the tide
        /// countdown.
        /// </summary>
        private bool _bPaused;

        public static FishLocalDriverRun Instance
        {
            get { return _Instance; }
        }

        [Header("多长时间进入鱼潮")] public float _EnterBoomDelay = 10f;
        [Header("鱼潮ID，-1为随机")] public int _nBoomId = -1;

        public LocalBoomCtrl _boomCtrl;
        /// <summary>
        /// Seconds left before the next tide. It is reset to _EnterBoomDelay in Start and whenever
        /// a tide starts.
        /// </summary>
        private float _fCurStartBoomLeftDur;
        /// <summary>
        /// True between FishBoomManager's start and close events. It blocks automatic spawns and
        /// the tide countdown.
        /// </summary>
        private bool _bIsBooming;

        /// <summary>
        /// Definition ids eligible for random spawning. Random spawning needs at least one entry
        /// here.
        /// </summary>
        List<int> _lstDef = new List<int>();

        /// <summary>
        /// Besides claiming the singleton, loads GameDefine and hands this driver to _boomCtrl, so
        /// the tide states can reach CreateFish. _boomCtrl must be assigned in the Inspector.
        /// </summary>
        private void Awake()
        {
            if (_Instance == null)
            {
                _Instance = this;
            }
            else
            {
                Destroy(gameObject);
                // Returns so a duplicate neither reloads config nor rebinds _boomCtrl to itself.
                return;
            }

            GameDefine.load();
            _boomCtrl.SetLocalRun(this);
        }



        private void Start()
        {
            // Pushes the Inspector flags into the scene. This runs in Start so that
            // WelteRoScene.Awake has already set Instance.
            WelteRoScene.Instance.Fishinglocal = fishLocal;
            WelteRoScene.Instance._bIsPathEditing = fishPath;

            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze += new WelteRoGame.WelteRoGameEvent.OnGameFreeze(_event__eventOnGameFreeze);

            WelteRoScene.Instance.fishBoomMgr._event._eventOnStartBoom += new FishBoomManager.FishBoomManagerEvent.OnStartBoom(_event__eventOnStartBoom);
            WelteRoScene.Instance.fishBoomMgr._event._eventOnCloseBoom += new FishBoomManager.FishBoomManagerEvent.OnCloseBoom(_event__eventOnCloseBoom);

            // The first tide comes one full delay after Start.
            _fCurStartBoomLeftDur = _EnterBoomDelay;

            foreach (var item in FishDefineConfig.dic)
            {
                if (item.Value.isBoom == 0)
                {
                    _lstDef.Add(item.Key);
                }
            }
        }


        void _event__eventOnCloseBoom()
        {
            _bIsBooming = false;
        }

        void _event__eventOnStartBoom()
        {
            _bIsBooming = true;
        }



        private void Init()
        {
            WelteRoScene.Instance.playerData._event.OnGainBaseDataEvent();
        }

        void _event__eventOnGameFreeze(bool bEnter)
        {
            _bPaused = bEnter;
        }

        /// <summary>
        /// Removing freshly created delegates works because event removal matches on target and
        /// method, not on the delegate instance.
        /// </summary>
        void OnDestroy()
        {
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze -= new WelteRoGame.WelteRoGameEvent.OnGameFreeze(_event__eventOnGameFreeze);
            WelteRoScene.Instance.fishBoomMgr._event._eventOnStartBoom -= new FishBoomManager.FishBoomManagerEvent.OnStartBoom(_event__eventOnStartBoom);
            WelteRoScene.Instance.fishBoomMgr._event._eventOnCloseBoom -= new FishBoomManager.FishBoomManagerEvent.OnCloseBoom(_event__eventOnCloseBoom);
        }

        void Update()
        {
            if (_bPaused)
            {
                return;
            }

            // Manual mode returns before Update_Boom, so neither timed spawns nor tides run while
            // it is on.
            if (_bCreateManual)
            {
                if (Input.GetKeyUp(KeyCode.Insert))
                {
                    AddFish();
               }
               return;
            }

            if (!_bIsBooming)
            {
                if (WelteRoScene.Instance.fishManager.GetFishCount() +
                    WelteRoScene.Instance.fishGroupMgr.GetFishCountInAllGroup() <
                    _nMaxFishCreate)
                {
                    // The frame that spawns adds no deltaTime, so spawns come roughly one frame
                    // more than the interval apart.
                    if (_fCurInterval >= _fCreateFishInterval)
                    {
                        AddFish();
                        _fCurInterval = 0;
                    }
                    else
                    {
                        _fCurInterval += Time.deltaTime;
                    }
                }
            }
            

            // Runs even at the fish cap, so tides still start when the tank is full.
            Update_Boom();
        }

        private void AddFish()
        {
            int nDefId = _nManualDefId < 0 ? GetRandomDefId() : _nManualDefId;
            CreateFish(nDefId);
        }

        int GetRandomDefId()
        {
            // The integer Random.Range excludes its upper bound, so the index is always 0 to
            // Count-1.
            return _lstDef[Random.Range(0, _lstDef.Count)];
        }

        /// <summary>
        /// Public so LocalBoomCtrl's Booming state can spawn tide definitions through the same uid
        /// and group counters.
        /// </summary>
        public void CreateFish(int nDefId)
        {
            if (FishDefineConfig.dic[nDefId].isGroup == 0)
            {
                WelteRoScene.Instance.fishManager.AddFish(_nUid, nDefId, 0);
                _nUid++;
            }
            else
            {
                // For example, fishCountInGroup {3, 2} with _nUid at 10 gives members 10 to 14 and
                // leaves _nUid at 15.
                List<int> lst = new List<int>();
                for (int i = 0; i < FishDefineConfig.dic[nDefId].fishCountInGroup.Length; i++)
                {
                    for (int j = 0; j < FishDefineConfig.dic[nDefId].fishCountInGroup[i]; j++)
                    {
                        lst.Add(_nUid);
                        _nUid++;
                    }
                }
                WelteRoScene.Instance.fishGroupMgr.AddFishGroup(_nGroupId, nDefId,
                   lst.ToArray());
                _nGroupId++;
            }
        }


        /// <summary>
        /// 周期性创建鱼潮
        /// </summary>
        void Update_Boom()
        {
            if (!_bOpenBoom)
            {
                return;
            }

            // Nothing happens while a tide runs; the countdown resumes after the close event.
            if (_bIsBooming)
            {
                
            }
            else
            {
                if (_fCurStartBoomLeftDur <= 0)
                {
                    // StartBoom resets the countdown at once. _bIsBooming only turns true when
                    // FishBoomManager later raises its start event.
                    StartBoom();
                }
                else
                {
                    _fCurStartBoomLeftDur -= Time.deltaTime;
                }
            }
        }

        void StartBoom()
        {
            Debug.Log("<color=green>[log]</color>---StartbOOM");
            _fCurStartBoomLeftDur = _EnterBoomDelay;
            _boomCtrl.StartBoom(_nBoomId);
        }
    }
}
