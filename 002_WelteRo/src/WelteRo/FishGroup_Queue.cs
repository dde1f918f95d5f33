/*
 * Releases a group's fish one after another, like a queue, instead of all at once. AddFish gives
 * each fish its own path motor, hides it, and queues it with a start delay of three bound radii
 * divided by its speed. Update then shows and starts the head of the queue whenever the wait since
 * the previous start has run out. If the group is a chain, it links each newly started fish to the
 * one before. A game-freeze event pauses the queue, and the handler is attached on create and
 * detached on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 队列出鱼管理 将所有鱼作为一个整体管理
    /// 腾笼换鸟
    /// </summary>
    public class FishGroup_Queue : FireThing_FishGroup
    {
        /// <summary>
        /// Read in AddFish for pathID and lifeDur, so it must be set in OnGroupCreated before any
        /// fish is added.
        /// </summary>
        private FishDefineConfig _fishDefine;
        /// <summary>
        /// Overwritten on every AddFish; each fish keeps its own motor through moveMotor.
        /// </summary>
        private FishMoveMotorBase _motor;

        //未开始的鱼
        private List<FireThing_BaseFish> _lstWantStartFish = new List<FireThing_BaseFish>();
        //上一条开始的鱼
        private FireThing_BaseFish _lastStartFish;
        //当前鱼开始前需等待的时间
        private float _fFishStartInterval;
        //鱼开始间隔
        private List<float> _lstStartInterval = new List<float>();
        //当前已等待时间
        private float _fCurInterval;
        //冻结当中暂停
        private bool _bPausedInFreezeState;

        void Update()
        {
            if (_bPausedInFreezeState)
            {
                return;
            }

            if (_lstWantStartFish.Count > 0)
            {
                // The first fish starts at once because there is no previous fish. After that, the
                // gap used is the one queued with the previous fish, so a large fish spaces out
                // the next one.
                if (_lastStartFish == null || _fCurInterval >= _fFishStartInterval)
                {
                    _lstWantStartFish[0].HideOrShowBody(false);
                    _lstWantStartFish[0].FishStart();
                    // Links are made pairwise here as fish start, so each fish is chained only to
                    // the one started just before it.
                    if (_lastStartFish != null && WelteRoScene.Instance.fishGroupMgr.GetFishGroup(_nGroupId).IsChain)
                    {
                        CreateLifeChain(_lastStartFish,_lstWantStartFish[0]);
                    }
                    
                    _lastStartFish = _lstWantStartFish[0];
                    _lstWantStartFish.RemoveAt(0);
                    // The two lists are added to and removed from together, so index 0 always
                    // belongs to the fish just started.
                    _fFishStartInterval = _lstStartInterval[0];
                    _lstStartInterval.RemoveAt(0);
                    _fCurInterval = 0f;
                }
                else
                {
                    // Time only builds up while fish are waiting and not frozen.
                    _fCurInterval += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Does nothing here; chain links are created in Update as each fish starts.
        /// </summary>
        protected override void CreateAllLifeChain()
        {
            
        }

        #region 创建鱼

        protected override void AddFish(int nUid,FireThing_BaseFish fishEntity)
        {
            base.AddFish(nUid,fishEntity);

            _motor = FishMoveMotorFactory.CreateMotor((FishMoveMotorType) FishingPathConfig.dic[_fishDefine.pathID].pathType);
            fishEntity.moveMotor = _motor;
            _motor.InitData(WelteRoScene.Instance.mgrFishPath.GetPathParam(_fishDefine.pathID, _fishDefine.lifeDur,
                fishEntity.transform, Vector3.zero));

            // Example: bound radius 2 and motor velocity 3 give 6 / 3 = 2 seconds before the next
            // fish starts.
            float fDis = fishEntity.GetBoundRadius()*3f;
            _lstStartInterval.Add(fDis/_motor.GetVelocity());
            _lstWantStartFish.Add(fishEntity);
            // Kept hidden until Update starts it, so queued fish are not seen sitting at the path
            // start.
            fishEntity.HideOrShowBody(true);
        }

        #endregion

        #region  生命周期

        /// <summary>
        /// The queue state is cleared before anything else, so fish left from an earlier use do not
        /// carry over.
        /// </summary>
        protected override void OnGroupCreated()
        {
            _lastStartFish = null;
            _fFishStartInterval = 0f;
            _lstWantStartFish.Clear();
            _lstStartInterval.Clear();

            _fishDefine = FishDefineConfig.dic[_nDefId];
            // Without a path entry no motor can be built, so the group destroys itself instead of
            // creating fish.
            if (!FishingPathConfig.dic.ContainsKey(_fishDefine.pathID))
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---创建FishGroup失败，没有PathID:"+_fishDefine.pathID);
                OnThingDestroy();
                return;
            }
            base.OnGroupCreated();
        }

        public override void OnThingCreate(BaseFirePoint pt)
        {
            base.OnThingCreate(pt); 
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze += _event__eventOnGameFreeze;
        }

        private void _event__eventOnGameFreeze(bool bEnter)
        {
            _bPausedInFreezeState = bEnter;
        }

        public override void OnThingDestroy()
        {
            // Detached so a destroyed group no longer gets freeze callbacks.
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze -= _event__eventOnGameFreeze;
            _lstWantStartFish.Clear();
            _lastStartFish = null;
            _bPausedInFreezeState = false;
            base.OnThingDestroy();
        }

        #endregion
    }
}
