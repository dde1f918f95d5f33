/*
 * Keeps the scene objects for fish groups in step with the group data in fishGroupMgr. Adding
 * group data loads a prefab chosen by the define's group type and creates a FireThing_FishGroup,
 * which then spawns its own fish. Removal, whole-group death and single deaths are forwarded to
 * the matching group by id. Traversal goes over groups in the data manager's order and then over
 * each group's fish, and a visitor can stop it at any point. The game freeze event pauses or
 * resumes animation on every grouped fish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 鱼群管理器
    /// </summary>
    public class FishGroupEntityManager : FirePoint_Common
    {
        public FishGroupEntityManagerEvent _event = new FishGroupEntityManagerEvent();
        /// <summary>
        /// Group entities by group id. An entry is added only once the prefab has loaded and is
        /// removed when the group is subtracted or dies.
        /// </summary>
        Dictionary<int, FireThing_FishGroup> _dictGroup = new Dictionary<int, FireThing_FishGroup>();

        private void Start()
        {
            RegisterEvent();
        }

        private void OnDestroy()
        {
            UnRegisterEvent();
        }

        void RegisterEvent()
        {
            WelteRoScene.Instance.fishGroupMgr._event._eventOnAddFishGroup += _event__eventOnAddFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubFishGroup += _event__eventOnSubFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubAllFishGroup += _event__eventOnSubAllFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishDeadInGroup += _event__eventOnFishDeadInGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishGroupDead += _event__eventOnFishGroupDead;
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze += _event__eventOnGameFreeze;
        }

        void UnRegisterEvent()
        {
            WelteRoScene.Instance.fishGroupMgr._event._eventOnAddFishGroup -= _event__eventOnAddFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubFishGroup -= _event__eventOnSubFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnSubAllFishGroup -= _event__eventOnSubAllFishGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishDeadInGroup -= _event__eventOnFishDeadInGroup;
            WelteRoScene.Instance.fishGroupMgr._event._eventOnFishGroupDead -= _event__eventOnFishGroupDead;
            WelteRoScene.Instance._welteRoGame._event._eventOnGameFreeze -= _event__eventOnGameFreeze;
        }

        private void _event__eventOnFishGroupDead(int nGroupId, int nGainCoin)
        {
            if (_dictGroup.ContainsKey(nGroupId))
            {
                // FishAllDeadInGroup splits the coins and destroys the group itself, so this
                // handler only needs to forget the id.
                _dictGroup[nGroupId].FishAllDeadInGroup(nGainCoin);
                _dictGroup.Remove(nGroupId);
            }
        }

        /// <summary>
        /// The group stays registered after a single death, even if that was its last fish.
        /// </summary>
        private void _event__eventOnFishDeadInGroup(int nGroupId, int nFishUid, int nGainCoin)
        {
            if (_dictGroup.ContainsKey(nGroupId))
            {
                _dictGroup[nGroupId].FishDeadInGroup(nFishUid, nGainCoin);
            }
        }

        private void _event__eventOnSubFishGroup(int nGroupId)
        {
            if (_dictGroup.ContainsKey(nGroupId))
            {
                _dictGroup[nGroupId].OnThingDestroy();
                _dictGroup.Remove(nGroupId);
            }
        }

        /// <summary>
        /// Removing all groups ends each one as a single removal does.
        /// </summary>
        private void _event__eventOnSubAllFishGroup(ref List<int> lstGroupUids)
        {
            // By the time this runs, fishGroupMgr has already cleared its data, so only these ids
            // say which entities to drop.
            for (int i = 0; i < lstGroupUids.Count; i++)
            {
                _event__eventOnSubFishGroup(lstGroupUids[i]);
            }
        }

        /// <summary>
        /// An id already present is ignored, so new data stored under an existing id does not
        /// rebuild its entity.
        /// </summary>
        private void _event__eventOnAddFishGroup(int nGroupId, int nDefId)
        {
            if (_dictGroup.ContainsKey(nGroupId))
            {
                return;
            }
            CreateGroup(nGroupId, nDefId);
        }

        /// <summary>
        /// Visits all grouped fish, since the visitor never returns true.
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
        /// Returns null if the group has no entity, and the group returns null for an unknown uid.
        /// </summary>
        public FireThing_BaseFish GetFishEntity(int nGroupId, int nUid)
        {
            if (!_dictGroup.ContainsKey(nGroupId))
            {
                return null;
            }
            return _dictGroup[nGroupId].GetFishEntity(nUid);
        }

        /// <summary>
        /// A visitor returning true stops the walk over the remaining groups.
        /// </summary>
        public void TravelFishGroupEntity(Func<FireThing_FishGroup, bool> funcTravelFishGroup)
        {
            ProfilerSample.BeginSample("TravelGroup");
            WelteRoScene.Instance.fishGroupMgr.TravelFishGroup((FishGroupData fishGroupData) =>
            {
                // Group data whose entity does not exist yet is skipped rather than treated as a
                // stop.
                if (!_dictGroup.ContainsKey(fishGroupData._nGroupId))
                {
                    return false;
                }
                if (funcTravelFishGroup(_dictGroup[fishGroupData._nGroupId]))
                {
                    return true;
                }
                return false;
            });
            ProfilerSample.EndSample();
        }

        public void TravelFishEntity(Func<FireThing_BaseFish, bool> funcTravelFish)
        {
            ProfilerSample.BeginSample("TravelGroupFish");
            // The inner walk over a group's fish returns nothing, so this flag carries a stop from
            // a fish visitor out to the group walk.
            bool bBreak = false;
            TravelFishGroupEntity((FireThing_FishGroup group) =>
            {
                group.TravelFishEntity((FireThing_BaseFish travelFish) =>
                {
                    if (funcTravelFish(travelFish))
                    {
                        bBreak = true;
                        return true;
                    }
                    return false;
                });
                if (bBreak)
                {
                    return true;
                }
                return false;
            });
            ProfilerSample.EndSample();
        }

        /// <summary>
        /// Both checks log and return without creating anything. The prefab name is the group
        /// prefix followed by the numeric group type, so type 2 gives the prefix plus "2".
        /// </summary>
        void CreateGroup(int nGroupId, int nDefId)
        {
            ProfilerSample.BeginSample("CreateGroup");
            FishGroupData groupData = WelteRoScene.Instance.fishGroupMgr.GetFishGroup(nGroupId);
            if (groupData == null)
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---创建鱼群失败, GroupID：" + nGroupId);
                return;
            }
            if (!FishDefineConfig.dic.ContainsKey(nDefId))
            {
			Debug.LogWarning("<color=orange>[Warning]</color>---找不到鱼定义ID：" + nDefId);
                return;
            }
            FishDefineConfig _fishDefine = FishDefineConfig.dic[nDefId];
            FishGroupType _groupType = (FishGroupType)(_fishDefine.groupType);
            string strPrefabName = Define.Prefix_FishGroupPrefab + (int)_groupType;
            WelteRoLoadedPrefabContainer.Instance.LoadPrefab(Define.PathName_Fishing, Define.PathName_FishingGroup + "/" + strPrefabName, (GameObject go) =>
            {
                this._prefabFireThing = go.transform;
                CreateThing(
                    _trCreatePosCenter.position, 
                    BulletSpawnEnum.center, 
                    (BaseFireThing baseFish) => 
                    {
                        FireThing_FishGroup group = baseFish as FireThing_FishGroup;
                        // OnGroupCreated reads both ids, so they must be set before the group's
                        // OnThingCreate runs. The group is then registered and announced.
                        group.InitDataBeforeCreate(nGroupId, nDefId);
                        _dictGroup.Add(nGroupId, group);
                        _event.OnCreateFishGroupEntityEvent(group);
                    },
                    null);
            });
            ProfilerSample.EndSample();
        }

        /// <summary>
        /// Raises the creation event only when there are subscribers. Handlers receive a group
        /// whose ids are set and which is already in _dictGroup.
        /// </summary>
        public class FishGroupEntityManagerEvent
        {
            public delegate void OnCreateFishGroupEntity(FireThing_FishGroup group);
            public event OnCreateFishGroupEntity _eventOnCreateFishGroupEntity;
            public void OnCreateFishGroupEntityEvent(FireThing_FishGroup group)
            {
                if(_eventOnCreateFishGroupEntity != null)
                {
                    _eventOnCreateFishGroupEntity(group);
                }
            }
        }
    }
}
