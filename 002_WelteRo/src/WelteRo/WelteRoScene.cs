/*
 * Scene root singleton. In Awake it loads the fish, path, definition, skill and action configs,
 * sets physics layer rules and the frame rate, then initialises the plain C# managers it owns. It
 * exposes those managers and the Inspector-wired components through properties. In online mode it
 * hides the lobby object and restores it in OnDestroy. In local mode Start fakes the server's
 * free-scene message. Update ticks only the skill manager.
 */
using UnityEngine;
using DRAVOLIN.UI;

namespace WelteRo
{
    /// <summary>
    /// 捕鱼主脚本，所有的管理器均在此实例化进行绑定
    /// </summary>
    public class WelteRoScene : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; a second scene object destroys itself and the first keeps
        /// running.
        /// </summary>
        private static WelteRoScene _Instance;
        /// <summary>
        /// Kept so OnDestroy can reactivate this exact object, since GameObject.Find does not
        /// return inactive objects.
        /// </summary>
        private GameObject _hiddenLobby;
        /// <summary>
        /// Awake reads the serialized value; FishLocalDriverRun.Start writes it later from its own
        /// flag.
        /// </summary>
        public bool fishinglocal;
        public bool _bIsPathEditing;
        public Camera _camUI;
        public Camera _cam2DWorld;

        public Camera _camBg;
        public CameraShake _camShake;
        public Camera _uIRootCamera;

        public FishingMainUI _MainUI;

        public Elem_Cannon _elemCannon;
        public Elem_FishingBottom _elemBottom;
        public FishingGameTouchArea _TouchArea;

        public FishingTank _fishingTank;
        public WelteRoGame _welteRoGame;
        public FishingCoinGroupGenerator _coinGenerator;
        public FishEntityManager _fishEntityManager;
        public FishGroupEntityManager _fishGroupEntityManager;
        public GameObject _gAudioController;

        private FishManager _mgrFish = new FishManager();
        private FishGroupManager _mgrFishGroup = new FishGroupManager();
        private FishingCannon _cannonData = new FishingCannon();
        /// <summary>
        /// Field initialisers run before Awake, so the player's constructor has already subscribed
        /// to free-scene data by then.
        /// </summary>
        private WelteRoPlayer _playerData = new WelteRoPlayer();
        
        
        public FishPathManager _mgrFishPath;

        private FishingSkillManager _skillManager = new FishingSkillManager();

        private FishBoomManager _fishBoomMgr = new FishBoomManager();
        public FishBoomCtrler _fishBoomCtrler;

        public WelteRoSoundCtrler _soundCtrler;

        public FishProjector _projector;

        public static WelteRoScene Instance
        {
            get { return _Instance; }
        }

        public bool Fishinglocal
        {
            get { return fishinglocal; }
            set { fishinglocal = value; }
        }

        public Camera _camGame
        {
            // Resolved through Camera.main on every access, so it follows whichever camera is
            // tagged main.
            get { return Camera.main; }
        }

        #region Mgr

        public FishManager fishManager
        {
            get { return _mgrFish; }
        }

        public FishGroupManager fishGroupMgr
        {
            get { return _mgrFishGroup; }
        }

        public FishingCannon cannonData
        {
            get { return _cannonData; }
        }


        public WelteRoPlayer playerData
        {
            get { return _playerData; }
        }

        public FishingSkillManager skillManager
        {
            get { return _skillManager; }
        }

        public FishPathManager mgrFishPath
        {
            get { return _mgrFishPath; }
        }

        public FishBoomManager fishBoomMgr
        {
            get { return _fishBoomMgr; }
        }

        public FishBoomCtrler fishBoomCtrler
        {
            get { return _fishBoomCtrler; }
        }

        public WelteRoSoundCtrler FishingSoundCtrler
        {
            get { return _soundCtrler; }
        }

        public FishProjector fishProjector
        {
            get { return _projector; }
        }


        #endregion

        #region Phycis
        private void InitPhysicsLayer()
        {
            // Same-layer pairs stop colliding, so bullets pass through bullets and fish through
            // fish.
            Physics.IgnoreLayerCollision(evleren.ToolsUseful.GetLayerIndex(Define.LayerName_Bullet),
                evleren.ToolsUseful.GetLayerIndex(Define.LayerName_Bullet));
            Physics.IgnoreLayerCollision(evleren.ToolsUseful.GetLayerIndex(Define.LayerName_Fish),
                evleren.ToolsUseful.GetLayerIndex(Define.LayerName_Fish));
            Physics.IgnoreLayerCollision(evleren.ToolsUseful.GetLayerIndex(Define.LayerName_FishSprite),
                evleren.ToolsUseful.GetLayerIndex(Define.LayerName_FishSprite));

            Application.targetFrameRate = 55;
        }
        #endregion

        #region Life
        private void Awake()
        {
            if (_Instance == null)
            {
                _Instance = this;

                // Configs load before the managers initialise, which may read them.
                InitConfigLoad();

                InitPhysicsLayer();

                InitMgr();

                // Requires UGUIManager to exist already.
                _uIRootCamera = UGUIManager.Instance.cameraUI;

                //在这里，把大厅中的相关捕鱼类请全部禁止，当前捕鱼结束后再恢复
                if (!Instance.Fishinglocal)
                {
                    // Only online mode hides the lobby object, which is found by its clone name.
                    var fishinglocalInit = GameObject.Find("bisaichang(Clone)");
                    if (fishinglocalInit != null)
                    {
                        fishinglocalInit.SetActive(false);
                        _hiddenLobby = fishinglocalInit;
                    }
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            if (Instance.Fishinglocal)
            {
                Debug.LogWarning(
                    "<color=red>[当前定义了FishingLocal!!!!!!!!!!!!!!!!!!!!!!!!!!]</color>---");
                // In offline mode this fakes the server's free-scene status. 1000 ms gives a 1 s
                // shoot interval, with rate 1 and six cost levels. It goes through
                // FishingResolveData, so every listener, WelteRoPlayer included, receives it.
                var dataFree = new CMD_S_StatusFree_Fishing(null);
                dataFree.nShootSpeed = 1000;
                dataFree.nCellScore = 1;
                dataFree.nBulletCostBase = new[] {1, 2, 3, 5, 8, 10};
                // Goes through FishingResolveData, so every subscriber reacts as if the server had
                // sent it.
                Singleton< FishingResolveData >.Instance._event.OnGameSceneFreeEvent(
                    ref dataFree);
            }
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        void InitConfigLoad()
        {
            FishConfig.load();
            FishingPathConfig.load();
            FishDefineConfig.load();
            FishingSkillConfig.load();
            TLASActConfig.load();
            

            // Motor speed and pause are static and outlive the scene, so they are reset on every
            // load.
            FishMoveMotorBase.SetScaleAllSpeed(1.0f);
            FishMoveMotorBase.AllPaused = false;
        }

        /// <summary>
        /// 初始化Mgr类
        /// </summary>
        void InitMgr()
        {
            // The player initialises first; it reads Player and GameDefine values.
            _playerData.Init();
            _mgrFish.Init();
            _cannonData.Init();
            _mgrFishGroup.Init();
            _skillManager.Init();
            _fishBoomMgr.Init();
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        void UnInit()
        {
            // The sound controller also unsubscribes in its own OnDestroy. Removing a handler that
            // is already gone has no effect.
            _soundCtrler.UnInit();
        }

        void OnDestroy()
        {
            UnInit();
            // If Awake hid nothing, this falls back to a search, which finds only an active
            // object.
            var fishinglocalUnInit = _hiddenLobby != null ? _hiddenLobby : GameObject.Find("bisaichang(Clone)");
            if (fishinglocalUnInit != null)
            {
                fishinglocalUnInit.SetActive(true);
            }
            WelteRoLoadedPrefabContainer.Instance.Clear();
        }

        void Update()
        {
            // The skill manager is a plain class, so it is ticked from here.
            _skillManager.Update();
        }

        #endregion
    }
}
