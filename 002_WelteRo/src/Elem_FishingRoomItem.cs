/*
 * Drives one room entry in a room list through a two-state machine, centered or not, and rescales
 * it every frame by its distance to a reference point. InitData writes the player count and stores
 * the server's port and URI on a BaseValue component on the same object. Each state's Enter
 * replaces _actionOnClick, so OnBnClick either asks the parent Elem_RoomItemList to center this
 * entry or, when already centered, checks the player's gold against the room's limit and connects.
 * Awake builds the machine before Start runs Init and enters NotOnCenter.
 */
using UnityEngine;
using UnityEngine.UI;
using evleren;
using System;


    public class Elem_FishingRoomItem : FSMMono<Elem_FishingRoomItem, Elem_FishingRoomItem.State>
    {

        #region FSM的相关
        public enum State
        {
            NotOnCenter,
            OnCenter
        }

        /// <summary>
        /// One instance of each state is created with the item and registered in FSMInit, and the
        /// same instances are reused on every transition.
        /// </summary>
        FishingRoomItemState_NotOnCenter _stateNotOnCenter = new FishingRoomItemState_NotOnCenter();
        FishingRoomItemState_OnCenter _stateOnCenter = new FishingRoomItemState_OnCenter();

        public override void FSMInit()
        {
            base.FSMInit();
            FSM = new FiniteStateMachine<Elem_FishingRoomItem, State>(this);
            FSM.RegisterState(_stateNotOnCenter);
            FSM.RegisterState(_stateOnCenter);
        }

        #endregion
        public Text _lbPlayerCount;
        public Image _imgMultiText;
        public Image _Circle;
        public Animator _animScale;
        public GameObject _animWave;
        public Animator _animLight;
        public FishingRoomType _eType = FishingRoomType.Multi1;
        public Transform[] _trCenterHide;//不在中间时需要隐藏的节点
        Spine.Unity.SkeletonGraphic _skeleton;
        public Transform _trScaleRefPos;
        /// <summary>
        /// Scale is _fScaleCheckDistMax at the reference point and falls to _fScaleCheckDistMin at
        /// _fDistCheck units away or farther.
        /// </summary>
        public float _fScaleCheckDistMin = 0.7f;
        public float _fScaleCheckDistMax = 1f;
        public float _fDistCheck = 320f;

        public Spine.Unity.SkeletonGraphic skeleton
        {
            get
            {
                // Looked up among the children on first use and cached; Init needs it to swap the
                // shader and CenterProcess to drive the animation.
                if (_skeleton == null)
                {
                    _skeleton = GetComponentInChildren<Spine.Unity.SkeletonGraphic>();
                }
                return _skeleton;
            }
        }

        Elem_RoomItemList _roomList;
        public Elem_RoomItemList RoomItemList
        {
            get
            {
                return _roomList;
            }
        }

        /// <summary>
        /// FSMInit runs in Awake so the machine exists before Start calls ChangeState.
        /// </summary>
        void Awake()
        {
            FSMInit();
        }
        // Use this for initialization
        void Start()
        {
            Init();
            ChangeState(State.NotOnCenter);
        }

        // Update is called once per frame
        void Update()
        {
            FSMUpdate();
            UpdateScale();
        }
        //距离Scale基准点越近 放大倍数越大
        void UpdateScale()
        {
            float fDist = Vector3.Distance(transform.position, _trScaleRefPos.position);
            // Mathf.Lerp clamps t to 0..1: with the defaults 1, 0.7 and 320, an item 160 units
            // away gets scale 0.85, and any item 320 or more units away stays at 0.7.
            transform.localScale = Vector3.one * (Mathf.Lerp(_fScaleCheckDistMax, _fScaleCheckDistMin, fDist / _fDistCheck));
        }

        int _nIndexInParent;
        public int IndexInParent
        {
            get
            {
                return _nIndexInParent;
            }
        }
        /// <summary>
        /// nIndexInParent is the index the off-center click later passes to CenterChild.
        /// </summary>
        public void InitData(int nCount, int nIndexInParent, tagGameServer gs)
        {
            _lbPlayerCount.text = nCount.ToString();
            _nIndexInParent = nIndexInParent;
            //把主服务数据存在子Item中
            BaseValue baseValue = transform.GetComponentForce<BaseValue>();
            // The cast to short keeps 16 bits, so a port above 32767 is stored as a negative
            // short.
            short port = (short)gs.wServerPort;

            baseValue.BaseShort = port;
            baseValue.BaseString = gs.szUri;
        }

        void Init()
        {
            // Starts in the off-center look: spine frozen, hide nodes off, scale animator, circle
            // and wave disabled.
            CenterProcess(false);
            _animScale.enabled = false;
            _Circle.enabled = false;
            _animWave.gameObject.SetActive(false);
            // The parent list is needed by the off-center click; a missing one is only logged,
            // leaving RoomItemList null.
            _roomList = GetComponentInParent<Elem_RoomItemList>();
            if (_roomList == null)
            {
                Debug.LogError("<color=red>[Error]</color>---parent没有Elem_RoomItemList");
            }
            // A zero _fDistCheck would divide by zero in UpdateScale, so it is logged and replaced
            // with 1.
            if (_fDistCheck == 0)
            {
                Debug.LogError("<color=red>[Error]</color>---_fDistCheck不能为0");
                _fDistCheck = 1;
            }
            // 改shader
            skeleton.material.shader = Global.Instance.FindShader(ShaderType.SkeletonGraphic);
        }

        public void ChangeToOnCenter()
        {
            ChangeState(State.OnCenter);
        }

        public void ChangeToNotOnCenter()
        {
            ChangeState(State.NotOnCenter);
        }


        public Action _actionOnClick;

        public void OnBnClick()
        {
            if (_actionOnClick != null)
            {
                _actionOnClick();
            }
        }


        public void PlayCenterAnim()
        {
            _animScale.enabled = true;
            _Circle.enabled = true;
            _animWave.gameObject.SetActive(true);
        }

        public void LoseCenterPos()
        {
            // Rebind resets the scale animator to its default pose before it is disabled, so the
            // item does not stay at a mid-animation scale.
            _animScale.Rebind();
            _animScale.enabled = false;
            _Circle.enabled = false;
            _animWave.gameObject.SetActive(false);
        }

        public void CenterProcess(bool bCenter)
        {
            // The animation part is skipped when the skeleton has no AnimationState; centering
            // runs it at time scale 1 and restarts the looping "stand" on track 0, leaving freezes
            // it at 0.
            if (skeleton.AnimationState != null)
            {
                skeleton.AnimationState.TimeScale = bCenter ? 1 : 0;
                if (bCenter)
                {
                    skeleton.AnimationState.SetAnimation(0, "stand", true);
                }
            }


            // The _trCenterHide nodes and the optional light animator simply follow bCenter.
            for (int i = 0; i < _trCenterHide.Length; i++)
            {
                _trCenterHide[i].gameObject.SetActive(bCenter);
            }

            if (_animLight != null)
            {
                _animLight.enabled = bCenter;
            }


        }

    }

    public class FishingRoomItemState_NotOnCenter : FSMState<Elem_FishingRoomItem, Elem_FishingRoomItem.State>
    {

        #region FSM的相关
        public override Elem_FishingRoomItem.State StateID
        {
            get { return Elem_FishingRoomItem.State.NotOnCenter; }
        }
        #endregion

        /// <summary>
        /// Clears the centered visuals and makes a click ask the list to center this item by its
        /// index.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            entity.LoseCenterPos();
            entity._actionOnClick = OnBnClick;
            entity.CenterProcess(false);
        }

        void OnBnClick()
        {
            entity.RoomItemList.CenterChild(entity.IndexInParent);
        }
    }

    public class FishingRoomItemState_OnCenter : FSMState<Elem_FishingRoomItem, Elem_FishingRoomItem.State>
    {

        #region FSM的相关
        public override Elem_FishingRoomItem.State StateID
        {
            get { return Elem_FishingRoomItem.State.OnCenter; }
        }
        #endregion

        /// <summary>
        /// Plays the centered visuals and makes a click try to enter the room.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            entity.PlayCenterAnim();
            entity._actionOnClick = OnBnClick;
            entity.CenterProcess(true);
        }

        void OnBnClick()
        {
            // The room type's enum value indexes the GameDefine gold-limit entry; a player below
            // it gets the not-enough-gold notice and no connection is made.
            if (Player.Instance.lUserScore < GameDefine.dic[Define.GameDefineID_FishingRoomGoldLimit].defineType[(int)entity._eType])
            {
                GlobalLobby.ShowNoEnoughGoldRoomEnter();
                return;
            }
            // Scene type and the address, from the URI resolved by Define.DnsToIp plus the stored
            // port, are set before ConnectRoom is called.
            Player.Instance.m_SceneType = 2;
            BaseValue baseValue = entity.GetComponent<BaseValue>();
            Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(baseValue.BaseString);
            Global.Instance.NetworkManager.m_CurPort = baseValue.BaseShort;
            RoomResolveData.Instance.ConnectRoom();
        }
    }
