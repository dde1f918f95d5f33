/*
 * Mirrors the ungrouped fish data kept by fishManager as live scene objects. Handlers subscribed
 * in Start react to fish being added, killed or removed. An add loads the fish prefab through the
 * combined container and spawns it, while a kill or removal ends the entity and drops it from
 * _dict. The game freeze event pauses or resumes animation on every live fish. Traversal follows
 * the data manager's order, and other code can hook _eventOnCreateFishEntity to see each new
 * entity.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace WelteRo
{
    /// <summary>
    /// 单条鱼管理器
    /// </summary>
    public class FishEntityManager : FirePoint_Common
    {
        public FishEntityManagerEvent _event = new FishEntityManagerEvent();
        /// <summary>
        /// Spawned entities by uid. An entry appears only inside the creation callback, after the
        /// prefab has loaded.
        /// </summary>
        Dictionary<int, FireThing_BaseFish> _dict = new Dictionary<int, FireThing_BaseFish>();

        private void Start()
        {
            RegisterEvent();
        }

        private void OnDestroy()
        {
            UnRegisterEvent();
        }

        /// <summary>
        /// Subscriptions go through WelteRoScene.Instance, so the scene singleton and its managers
        /// must exist by Start. OnDestroy removes the same handlers.
        /// </summary>
        void RegisterEvent()
        {
            WelteRoScene.Instance.fishManager._event._eventOnAddFish += _event__eventOnAddFish;
            WelteRoScene.Instance.fishManager._event._eventOnFishDead += _event__eventOnFishDead;
            WelteRoScene.Instance.fishManager._event._eventOnSubFish += _event__eventOnSubFish;
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze += _event__eventOnGameFreeze;
        }

        void UnRegisterEvent()
        {
            WelteRoScene.Instance.fishManager._event._eventOnAddFish -= _event__eventOnAddFish;
            WelteRoScene.Instance.fishManager._event._eventOnFishDead -= _event__eventOnFishDead;
            WelteRoScene.Instance.fishManager._event._eventOnSubFish -= _event__eventOnSubFish;
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze -= _event__eventOnGameFreeze;
        }

        /// <summary>
        /// A removal ends the fish without coins, unlike the kill handler below, which passes the
        /// coin count to FishDie. Both drop the uid, so later events for it are ignored.
        /// </summary>
        private void _event__eventOnSubFish(int nUid)
        {
            if (!_dict.ContainsKey(nUid))
            {
                return;
            }
            _dict[nUid].FishLifeUseUp();
            _dict.Remove(nUid);
        }

        private void _event__eventOnFishDead(int nUid, int nCoinCount)
        {
            if (!_dict.ContainsKey(nUid))
            {
                return;
            }
            _dict[nUid].FishDie(nCoinCount);
            _dict.Remove(nUid);
        }

        /// <summary>
        /// Ignores a uid that already has an entity, so a repeated add does not spawn a second
        /// copy.
        /// </summary>
        private void _event__eventOnAddFish(int nUid)
        {
            if (_dict.ContainsKey(nUid))
            {
                return;
            }
            CreateFish(nUid);
        }
        /// <summary>
        /// The visitor always returns false, so every fish is paused or resumed.
        /// </summary>
        private void _event__eventOnGameFreeze(bool bEnter)
        {
            TravelFishEntity((FireThing_BaseFish fish) =>
            {
                fish.fishAnim.PauseAnim(bEnter);
                return false;
            });
        }

        /// <summary>
        /// Uses only the first fish id of the define: its model id chooses the prefab, and the
        /// define's path drives movement with a zero offset.
        /// </summary>
        private void CreateFish(int nUid)
        {
            var fishData = WelteRoScene.Instance.fishManager.GetFish(nUid);
            if (fishData == null)
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---创建鱼失败, 唯一ID：" + nUid);
                return;
            }
            if (!FishDefineConfig.dic.ContainsKey(fishData._nDefineId))
            {
			Debug.LogWarning("<color=orange>[Warning]</color>---找不到鱼定义ID：" + fishData._nDefineId);
                return;
            }
            FishDefineConfig _fishDefine = FishDefineConfig.dic[fishData._nDefineId];
            FishConfig _fishConfig = FishConfig.dic[_fishDefine.fishID[0]];
            string strPrefabName = Define.Prefix_FishPrefab + _fishConfig.modelId;
            if (_fishConfig.modelId == 21)
            {
                WelteRoScene.Instance._MainUI.PlayBoardEffect();
            }
            FishCombinedContainerBase.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingFish, strPrefabName, (GameObject go) =>
            {
                if (go == null)
                {
				Debug.LogError("<color=red>[Error]</color>---FishID:" + _fishDefine.fishID[0] + "不存在");
                    return;
                }
                _prefabFireThing = go.transform;
                this.CreateThing(
                    _trCreatePosCenter.position,
                    BulletSpawnEnum.center,
                    null,
                    (BaseFireThing baseFish) =>
                    {
                        baseFish.name = strPrefabName;
                        FishCombinedContainerBase.Instance.CheckCombined(baseFish.gameObject);
                        FireThing_BaseFish fish = baseFish as FireThing_BaseFish;
                        // Tags the fish with the invalid group id, which marks it as ungrouped. It
                        // then registers the fish and raises the creation event before movement is
                        // set up.
                        fish.SetConfigData(nUid, Define.Fishing_InvalidGroupId, _fishDefine.fishID[0]);
                        _dict.Add(nUid, fish);
                        _event.OnCreateFishEntityEvent(fish);
                        // 给金色BOSS鱼设置本次可得到的金币数量
                        if (fish.FishTypeId == 21)
                        {
                            fish.NCanGainCoin = fishData._nCanGainCoin;
                        }
                        if (!FishingPathConfig.dic.ContainsKey(_fishDefine.pathID))
                        {
						Debug.LogError("<color=red>[Error]</color>---找不到路径：" + _fishDefine.pathID);
                            return;
                        }
                        var _pathConfig = FishingPathConfig.dic[_fishDefine.pathID];
                        // pathType is cast straight to FishMoveMotorType, so the config values
                        // must match that enum.
                        FishMoveMotorType motorType = (FishMoveMotorType)(_pathConfig.pathType);
                        fish.moveMotor = FishMoveMotorFactory.CreateMotor(motorType);
                        fish.moveMotor.InitData(WelteRoScene.Instance.mgrFishPath.GetPathParam(_fishDefine.pathID, _fishDefine.lifeDur, fish.transform, Vector3.zero));
                        fish.FishStart();
                    });
            });
        }

        public FireThing_BaseFish GetFishEntity(int nUid)
        {
            if (!_dict.ContainsKey(nUid))
            {
                return null;
            }
            return _dict[nUid];
        }

        /// <summary>
        /// Walks fishManager's data rather than _dict, so the order follows the data and uids
        /// without a spawned entity are skipped. A visitor returning true stops the walk.
        /// </summary>
        public void TravelFishEntity(Func<FireThing_BaseFish, bool> funcTravelProcess)
        {
            WelteRoScene.Instance.fishManager.TravelFishData((FishData fishData) => 
            {
                FireThing_BaseFish fish = GetFishEntity(fishData._nUid);
                if (fish != null && funcTravelProcess(fish))
                {
                    return true;
                }
                return false;
            });
        }

        public class FishEntityManagerEvent
        {
            public delegate void OnCreateFishEntity(FireThing_BaseFish fish);
            public event OnCreateFishEntity _eventOnCreateFishEntity;
            public void OnCreateFishEntityEvent(FireThing_BaseFish fish)
            {
                if (_eventOnCreateFishEntity != null)
                {
                    _eventOnCreateFishEntity(fish);
                }
            }
        }
    }
}
