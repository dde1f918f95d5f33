/*
 * Holds the spawned fish of one group and ends them together. After InitDataBeforeCreate sets the
 * ids, OnThingCreate runs OnGroupCreated, which reads the define and the group's FishGroupData,
 * asks _fireFish to spawn one fish per listed uid and registers each through AddFish, where
 * subclasses place and start it. A chained group then links its fish in pairs with effects. After
 * that, the group manager drives removals and deaths by uid, and a whole-group death splits the
 * coins and destroys the group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelteRo
{
    /// <summary>
    /// 鱼群基类（用来管理鱼群）
    /// </summary>
    public abstract class FireThing_FishGroup : BaseFireThing
	{
		public FirePoint_Fish _fireFish;
		public FirePoint_Common _fireLifeChain;

        [SerializeField]
        protected int _nGroupId = 0;

        protected int _nDefId = 0;

		/// <summary>
		/// Live fish keyed by uid. Every removal path ends the fish before taking out its entry,
		/// and destroying the group or killing it whole clears the dictionary.
		/// </summary>
		protected Dictionary<int, FireThing_BaseFish> _dictFish = new Dictionary<int, FireThing_BaseFish>();
		private List<int> _lstCreatedFishUid = new List<int>();

		/// <summary>
		/// 设置为保护类型，不允许修改
		/// </summary>
		public int GroupId
        {
            get
            {
                return _nGroupId;
            }
        }

        public virtual void InitDataBeforeCreate(int nGroupId, int nDefId)
		{
			_nGroupId = nGroupId;
			_nDefId = nDefId;
		}

		public override void OnThingCreate(BaseFirePoint pt)
		{
			base.OnThingCreate(pt);
			this.OnGroupCreated();
		}

		public override void OnThingDestroy()
		{
			base.OnThingDestroy();
			if (_dictFish.Count > 0)
			{
				foreach (var item in _dictFish)
				{
					item.Value.FishLifeUseUp();
				}
				_dictFish.Clear();
			}
			ObjectPoolController.Destroy(this.gameObject);
		}

		protected virtual void OnGroupCreated()
		{
			if (!FishDefineConfig.dic.ContainsKey(_nDefId))
			{
				return;
			}
			var _fishDefine = FishDefineConfig.dic[_nDefId];
			var dataGroup = WelteRoScene.Instance.fishGroupMgr.GetFishGroup(_nGroupId);
			_lstCreatedFishUid.Clear();
			int k = 0;
			for (int i = 0; i < _fishDefine.fishCountInGroup.Length; i++)
			{
				for (int j = 0; j < _fishDefine.fishCountInGroup[i]; j++)
				{
					// Spawning stops once the define asks for more fish than the data holds uids.
					// For example, counts {2,3} with 4 uids spawn only 4 fish.
					if (k >= dataGroup._lstFishId.Count) break;
					_fireFish.CreateFish(_fishDefine.fishID[i], dataGroup._lstFishId[k++], _nGroupId, (fish) =>
					{
						_lstCreatedFishUid.Add(fish.Uid);
						AddFish(fish.Uid, fish);
						fish.transform.Find("FishBody").gameObject.layer = 10;
					});
				}
			}
			if (dataGroup.IsChain)
			{
				CreateAllLifeChain();
			}
		}

		/// <summary>
		/// Links each unordered pair of recorded uids once, so 4 fish give 6 chain effects.
		/// </summary>
		protected virtual void CreateAllLifeChain()
		{
			for (int i = 0; i < _lstCreatedFishUid.Count; i++)
			{
				for (int j = i + 1; j < _lstCreatedFishUid.Count; j++)
				{
					CreateLifeChain(GetFishEntity(_lstCreatedFishUid[i]), GetFishEntity(_lstCreatedFishUid[j]));
				}
			}
		}

		protected virtual void CreateLifeChain(FireThing_BaseFish fish1, FireThing_BaseFish fish2)
		{
			this._fireLifeChain.CreateThing(fish1.transform.position, BulletSpawnEnum.center, (thing) =>
			{
				var comp = thing as LifeChainEffectAI;
				comp.SetTarget(fish1, fish2);
			}, null);
		}

		public virtual FireThing_BaseFish GetFishEntity(int nUid)
		{
			if (!_dictFish.ContainsKey(nUid))
			{
				return null;
			}
			return _dictFish[nUid];
		}

		public void TravelFishEntity(Func<FireThing_BaseFish, bool> funcTravelProcess)
		{
			foreach (var item in _dictFish)
			{
				if (funcTravelProcess(item.Value))
				{
					break;
				}
			}
		}

		protected virtual void AddFish(int nUid, FireThing_BaseFish fishEntity)
		{
			_dictFish.Add(nUid, fishEntity);
		}

		public virtual void RemoveFish(int nUid)
		{
			if (!_dictFish.ContainsKey(nUid))
			{
				return;
			}
			_dictFish[nUid].FishLifeUseUp();
			_dictFish.Remove(nUid);
		}

		public virtual void FishDeadInGroup(int nUid, int nGainCoin)
		{
			if (!_dictFish.ContainsKey(nUid))
			{
				return;
			}
			_dictFish[nUid].FishDie(nGainCoin);
			_dictFish.Remove(nUid);
		}

		public virtual void FishAllDeadInGroup(int nGainCoin)
		{
			foreach (var item in _dictFish)
			{
				// Coins are split by integer division: 100 coins over 3 fish gives 33 each.
				item.Value.FishDie(nGainCoin / _dictFish.Count);
			}
			_dictFish.Clear();
			// The group destroys itself here, so the caller only has to drop its own reference.
			OnThingDestroy();
		}
    }
}
