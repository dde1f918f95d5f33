/*
 * Fish entity driven by a finite state machine with Prepare, Normal and Dead states. OnThingCreate
 * enters Prepare, FishStart moves to Normal, and FishDie stores the coin gain in the Dead state
 * object before switching to it. FishLifeUseUp turns off the collider, clears the move motor and
 * runs OnThingDestroy, which raises the destroy event and returns the object to
 * FishCombinedContainerBase. Each frame, Update advances the state machine and then the move
 * motor.
 */
using evleren;
using UnityEngine;

namespace WelteRo
{
    public class FireThing_BaseFish : FSMBaseFireThing<FireThing_BaseFish, FireThing_BaseFish.State>
    {
        public enum State
        {
            Prepare,        //准备
            Normal,         //正常状态
            Dead,           //死亡状态
        }

        // 鱼相关的一些事件通知
        public class BaseFishEvent
        {
            public event OnFishDestroy _eventOnFishDestroy;
            public event OnFishDie _eventOnFishDie;

            /// <summary>
            /// An event with no listeners is null, so each raise checks first.
            /// </summary>
            public void OnFishDestroyEvent()
            {
                if (_eventOnFishDestroy != null)
                {
                    _eventOnFishDestroy();
                }
            }

            public void OnFishDieEvent()
            {
                if (_eventOnFishDie != null)
                {
                    _eventOnFishDie();
                }
            }

            #region delegate define

            public delegate void OnFishDestroy();

            public delegate void OnFishDie();
            #endregion
        };

        private float _nCanGainCoin;
        public float NCanGainCoin
        {
            get { return _nCanGainCoin; }
            set { _nCanGainCoin = value; }
        }

        /// <summary>
        /// 因为FSM中，fish通过 FishDie==>FSMChangeState==>StateDead.Enter==>entity.FishDie 调用-->DestoryFish
        /// 这样会导致一个问题
        /// entity.FishDie(bOtherBulletDeadWithOutBulletLost,bBeShowGainCoin); 看结束的时访问了 entity成员变量，但这时已经被destroy
        /// 因此引进 _stateDead，来临时保存相关状态，而不是直接通过entity.（StateDead再访问entity的数据会访问一个被销毁了entity的数据，lua会报错，但C#不会）
        /// </summary>
        private BaseFishState_Dead _stateDead;

        //注册鱼的状态，并创建相关的状态实例
        protected virtual void RegisterFishState()
        {
            // The dead state is kept in a field as well as registered, so FishDie can write its
            // coin count directly.
            _stateDead = new BaseFishState_Dead();

            FSM.RegisterState(new BaseFishState_Prepare());
            FSM.RegisterState(new BaseFishState_Normal());
            FSM.RegisterState(_stateDead);
        }

        /// <summary>
        /// Awake calls this first, so the states exist before any ChangeState.
        /// </summary>
        public override void FSMInit()
        {
            base.FSMInit();
            FSM = new FiniteStateMachine<FireThing_BaseFish, State>(this);
            RegisterFishState();            //注册鱼相关的状态
        }

        public BaseFishEvent _event = new BaseFishEvent();

        //因为xml中的AssetBundleMgr可能会改，因此不能通过配置文件拿名字，这里自觉加下鱼应该加载的Shader
        public ShaderType _loadShaderType = ShaderType.FishFlowlight;

        //数据层 数据之间可以打包
        [SerializeField]
        private int _nUid = 0;
        [SerializeField]
        private int _nGroupId = Define.Fishing_InvalidGroupId;
        private int _nFishTypeId = 0;

        private float _fFishBoundRadius;
        public GameObject showtext;

        public int Uid { get { return _nUid; } }
        public int GroupId { get { return _nGroupId; } }
        public int FishTypeId { get { return _nFishTypeId; } }

        /// <summary>
        /// The uid overload of FirePoint_Fish.CreateFish calls this before handing the fish on.
        /// </summary>
        public void SetConfigData(int nUid, int nGroupId, int nFishTypeID)
        {
            _nUid = nUid;
            _nGroupId = nGroupId;
            _nFishTypeId = nFishTypeID;
        }

        #region 数据操作

        private Collider _collider = null;
        //行为管理类
        private FishMoveMotorBase _moveMotor = null;
        public FishMoveMotorBase moveMotor { get { return _moveMotor; } set { _moveMotor = value; } }

        //动作系统
        FishAnimCtrl _fishAnim = null;
        public FishAnimCtrl fishAnim { get { return _fishAnim; } }

        //渲染系统
        SkinnedMeshRenderer _fishRenderer;


        #endregion

        #region init

        protected virtual void Awake()
        {
            FSMInit();

            _collider = GetComponentInChildren<Collider>();
            if (_collider == null)
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---Fish 没有 collider!!!!!!!!");
            }

            _fishAnim = ToolsUseful.DefaultGetComponent<FishAnimCtrl>(this.gameObject);

            #region diamond缩放
            _fishRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
            if (_fishRenderer != null)
            {
                var bounds = _fishRenderer.bounds;
                // The radius is the largest half-size of the renderer's world-space bounds at
                // Awake: extents of (1.2, 0.5, 0.8) give 1.2; without a SkinnedMeshRenderer it
                // stays 0.
                _fFishBoundRadius = Mathf.Max(bounds.extents.x, bounds.extents.y, bounds.extents.z);
            }
            else
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---此鱼没有SkinnedMeshRenderer", gameObject);//美术配置表，没有加，手动加
            }
            #endregion
            // FishBody is put on layer 10 here and again in OnThingDestroy, so a pooled fish is on
            // that layer whenever it is reused.
            Transform temp = transform.Find("FishBody");
            temp.gameObject.layer = 10;
        }

        protected virtual void Update()
        {
            // The sample wraps the state-machine update and then the move-motor update, so both
            // show together under FishUpdate in the profiler.
            ProfilerSample.BeginSample("FishUpdate");
            //统一FISH的FSM更新 便于监控分析性能和卡顿

            FSMUpdate();

            //FishMoveMotor只管移动 附属在池里的FISH
            if (_moveMotor != null) _moveMotor.Update();

            ProfilerSample.EndSample();
        }

        #endregion

        #region External call 外部调用

        /*
      被创建    准备==>=>正常==》=》死亡==》被销毁回收
      //创建鱼之后，都向鱼的行为系统塞入了 鱼死亡，摄像机出界，鱼的特殊事件系统发生怎么处理鱼自己 以及对应的游戏层对象（比如池子）== 层层抽离
       */
        public override void OnThingCreate(BaseFirePoint pt)
        {
            if (showtext != null)
                showtext.SetActive(true);
            // Base creation runs before the animation controller is initialised and the Prepare
            // state is entered.
            base.OnThingCreate(pt);
            _fishAnim.Init();
            ChangeState(State.Prepare);
            // This replaces the shader on the first material of the first Renderer found in the
            // children; Renderer.materials returns this renderer's own material instances, so
            // other fish sharing the asset keep their shader.
            GetComponentInChildren<Renderer>().materials[0].shader =
                Global.Instance.FindShader(_loadShaderType);
        }

        public override void OnThingDestroy()
        {
            Transform temp = transform.Find("FishBody");
            temp.gameObject.layer = 10;

            base.OnThingDestroy();

            // 鱼的 销毁事件通知
            _event.OnFishDestroyEvent();
            if (showtext != null)
                showtext.SetActive(false);
            // The container takes the GameObject back only after listeners have been told of the
            // destroy, and the group id is cleared after that.
            FishCombinedContainerBase.Instance.DestroyFish(this.gameObject);

            _nGroupId = Define.Fishing_InvalidGroupId;
        }

        public Vector3 GetPosInCam2D()
        {
            // This maps the fish from the 3D game camera into the 2D camera's world: a fish at
            // viewport (0.5, 0.5) lands at the center of the 2D camera's view, with z forced to 0.
            Vector3 v3ScreenPos = WelteRoScene.Instance._camGame.WorldToViewportPoint(transform.position);
            v3ScreenPos = WelteRoScene.Instance._cam2DWorld.ViewportToWorldPoint(v3ScreenPos);
            v3ScreenPos.z = 0;
            return v3ScreenPos;
        }

        /// <summary>
        /// 返回显示的半径
        /// </summary>
        /// <returns></returns>
        public float GetBoundRadius()
        {
            return _fFishBoundRadius;
        }

        public virtual void FishStart()
        {
            ChangeState(State.Normal);
        }

        public virtual void FishDie(int nCoinGainCount)
        {
            // The coin count goes into the dead state before the switch, so the Dead state's Enter
            // can read it from there.
            _stateDead._nGainCoin = nCoinGainCount;
            ChangeState(State.Dead);

        }

        // 销毁鱼
        public virtual void FishLifeUseUp()
        {
            // Both the collider and the move motor must be set here; the motor is cleared before
            // the destroy steps run.
            _collider.enabled = false;
            _moveMotor.Clear();
            OnThingDestroy();
        }

        /// <summary>
        /// 激活或关闭碰撞(比如死鱼就关碰撞)
        /// </summary>
        /// <param name="isEnable"></param>
        public virtual void EnableCollider(bool bEnable)
        {
            _collider.enabled = bEnable;
        }

        /// <summary>
        /// 激活或隐藏鱼(比如切场景)
        /// </summary>
        /// <param name="isEnable"></param>
        public virtual void HideOrShowBody(bool bHide)
        {
            // Only the collider changes: bHide true disables it and false enables it, while
            // nothing here hides the renderer.
            EnableCollider(!bHide);
        }


        #endregion
    }
}
