/*
 * Holds the data side of fish groups: which fish uids belong to each group id and whether the
 * group is chained. Every change updates _dictGroup and raises a matching event, which the entity
 * manager uses to create, end or kill the scene objects. FishAttacked ties the two sides together.
 * It resolves hit fish through the entity manager, rolls against a ratio and prices a kill from
 * the bullet level and the fish multiple. It then kills one fish or, for a chained group, the
 * whole group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace WelteRo
{
    public class FishGroupData
    {
        public int _nDefineId = 0;
        public int _nGroupId;
        public List<int> _lstFishId = new List<int>();
        private bool _bIsChain;

        public FishGroupData(int nGroupId, int nDefId, params int[] fishUids)
        {
            this._nDefineId = nDefId;
            _nGroupId = nGroupId;
            for (int i = 0; i < fishUids.Length; i++)
            {
                _lstFishId.Add(fishUids[i]);
            }
            _bIsChain = false;
            // A group is chained only when its define lists exactly one fish id and that fish's
            // config has isChain set to 1. The define id must exist, because the dictionary
            // indexer throws otherwise.
            if (FishDefineConfig.dic[this._nDefineId].fishID.Length == 1)
            {
                int _nFishId = FishDefineConfig.dic[_nDefineId].fishID[0];
                if (FishConfig.dic[_nFishId].isChain == 1)
                {
                    _bIsChain = true;
                }
            }
        }

        public bool IsChain
        {
            get
            {
                return _bIsChain;
            }
        }
    }

    public class FishGroupManager
    {
        public FishGroupManagerEvent _event = new FishGroupManagerEvent();

        Dictionary<int, FishGroupData> _dictGroup = new Dictionary<int, FishGroupData>();
        /// <summary>
        /// Reused buffer for the ids passed to the remove-all event, cleared on each call.
        /// </summary>
        private List<int> _lstSubList = new List<int>();

        public void Init()
        {
            _dictGroup.Clear();
        }

        public void AddFishGroup(int nGroupId, int nDefId, params int[] fishUids)
        {
            FishGroupData group = new FishGroupData(nGroupId, nDefId, fishUids);
            // Re-adding an existing id replaces its data and raises the add event again.
            if (_dictGroup.ContainsKey(nGroupId))
            {
                _dictGroup[nGroupId] = group;
            }
            else
            {
                _dictGroup.Add(nGroupId, group);
            }
            _event.OnAddFishGroupEvent(nGroupId, nDefId);
        }

        public void SubFishGroup(int nGroupId)
        {
            if (!_dictGroup.ContainsKey(nGroupId))
            {
                return;
            }
            // The event fires before the data is removed, so handlers can still read the group.
            _event.OnSubFishGroupEvent(nGroupId);

            _dictGroup.Remove(nGroupId);
        }

        public void SubAllFishGroup()
        {
            _lstSubList.Clear();
            TravelFishGroup((FishGroupData group) => 
            {
                _lstSubList.Add(group._nGroupId);
                return false;
            });
            // Here the data is cleared before the event fires, so handlers learn the ids only
            // through the list.
            _dictGroup.Clear();
            _event.OnSubAllFishGroupEvent(ref _lstSubList);
        }

        public void FishGroupDead(int nGroupId, int nGainCoin)
        {
            if (!_dictGroup.ContainsKey(nGroupId))
            {
                return;
            }
            _event.OnFishGroupDeadEvent(nGroupId, nGainCoin);
            _dictGroup.Remove(nGroupId);
        }

        public void FishDeadInGroup(int nGroupId, int nFishUid, int nGainCoin)
        {
            if (!_dictGroup.ContainsKey(nGroupId))
            {
                return;
            }
            _event.OnFishDeadInGroupEvent(nGroupId, nFishUid, nGainCoin);
            // The uid leaves the list after the event, so handlers still see it as a member.
            _dictGroup[nGroupId]._lstFishId.Remove(nFishUid);
        }

        public FishGroupData GetFishGroup(int nGroupId)
        {
            if (!_dictGroup.ContainsKey(nGroupId))
            {
                return null;
            }
            return _dictGroup[nGroupId];
        }

        public int GetFishGroupCount()
        {
            return _dictGroup.Count;
        }

        /// <summary>
        /// Counts the uids still listed across all groups; single deaths lower this count.
        /// </summary>
        public int GetFishCountInAllGroup()
        {
            int nCount = 0;
            TravelFishGroup((FishGroupData groupData) => 
            {
                nCount += groupData._lstFishId.Count;
                return false;
            });
            return nCount;
        }

        /// <summary>
        /// A callback returning true stops the walk. The callback must not add or remove groups
        /// while the dictionary is being enumerated.
        /// </summary>
        public void TravelFishGroup(Func<FishGroupData, bool> funcProcessFishGroupData)
        {
            foreach (var item in _dictGroup)
	        {
                if (funcProcessFishGroupData(item.Value))
                {
                    break;
                }
	        }
        }

        public void FishAttacked(int nBulletLv, int nGroupId, params int[] Uid)
        {
            for (int i = 0; i < Uid.Length; i++)
            {
                FireThing_BaseFish fish = WelteRoScene.Instance._fishGroupEntityManager.GetFishEntity(nGroupId, Uid[i]);
                // Random.Range(0, 100) yields 0 to 99, and a roll above _fRatio only plays the hit
                // animation. With _fRatio at 30, rolls 0 to 30 (31 of 100) go on to the kill path.
                if (UnityEngine.Random.Range(0, 100) > FishLocalDriverRun.Instance._fRatio)
                {
                    if (fish != null)
                    {
                        fish.fishAnim.PlayAttacked();
                    }
                    continue;
                }
                // Once the group data is gone, for instance after a chain kill, the remaining uids
                // are not processed.
                if (!_dictGroup.ContainsKey(nGroupId))
                {
                    return;
                }

                if (fish == null)
                {
                    continue;
                }
                FishConfig _fishConfig = FishConfig.dic[fish.FishTypeId];
                // The kill value is the bullet cost times the fish multiple, truncated: a cost of
                // 10 and a multiple of 2.5 give 25.
                int nCoinCount = (int)(WelteRoScene.Instance.playerData.GetBulletCostCoinCount(nBulletLv) * _fishConfig.multiple);

                // A chained group dies whole for three times the value (75 in that example), which
                // FishAllDeadInGroup then splits among its fish.
                if (_dictGroup[nGroupId].IsChain)
                {
                    FishGroupDead(nGroupId, nCoinCount * 3);
                    continue;
                }
                FishDeadInGroup(nGroupId, Uid[i],nCoinCount);
            }
        }

        public class FishGroupManagerEvent
        {
            public delegate void OnAddFishGroup(int nGroupId, int nDefId);
            public event OnAddFishGroup _eventOnAddFishGroup;
            public void OnAddFishGroupEvent(int nGroupId, int nDefId)
            {
                if (_eventOnAddFishGroup != null)
                {
                    _eventOnAddFishGroup(nGroupId, nDefId);
                }
            }

            public delegate void OnSubFishGroup(int nGroupId);
            public event OnSubFishGroup _eventOnSubFishGroup;
            public void OnSubFishGroupEvent(int nGroupId)
            {
                if (_eventOnSubFishGroup != null)
                {
                    _eventOnSubFishGroup(nGroupId);
                }
            }

            public delegate void OnSubAllFishGroup(ref List<int> lstGroupUids);
            public event OnSubAllFishGroup _eventOnSubAllFishGroup;
            public void OnSubAllFishGroupEvent(ref List<int> lstGroupUids)
            {
                if (_eventOnSubAllFishGroup != null)
                {
                    _eventOnSubAllFishGroup(ref lstGroupUids);
                }
            }

            public delegate void OnFishGroupDead(int nGroupId, int nGainCoin);
            public event OnFishGroupDead _eventOnFishGroupDead;
            public void OnFishGroupDeadEvent(int nGroupId, int nGainCoin)
            {
                if (_eventOnFishGroupDead != null)
                {
                    _eventOnFishGroupDead(nGroupId, nGainCoin);
                }
            }

            public delegate void OnFishDeadInGroup(int nGroupId, int nFishUid, int nGainCoin);
            public event OnFishDeadInGroup _eventOnFishDeadInGroup;
            public void OnFishDeadInGroupEvent(int nGroupId, int nFishUid, int nGainCoin)
            {
                if (_eventOnFishDeadInGroup != null)
                {
                    _eventOnFishDeadInGroup(nGroupId, nFishUid, nGainCoin);
                }
            }
        }
    }
}
