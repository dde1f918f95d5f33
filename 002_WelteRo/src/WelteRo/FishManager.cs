/*
 * Keeps the game's record of live fish, keyed by UID, and announces each add, removal or death
 * through FishManagerEvent. Removal and death both fire their event before the entry is dropped,
 * so handlers can still call GetFish for that fish. Hit requests go to the server only outside
 * local mode. FishAttacked resolves hits locally by random roll and, when a roll wins, ends the
 * fish through FishDead.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WelteRo
{
    /// <summary>
    /// Plain record of a fish's UID, definition ID and the coin it can award.
    /// </summary>
    public class FishData
    {
        public int _nUid;   //鱼UID
        public int _nDefineId;  //鱼定义ID
        public int _nCanGainCoin;   //可获奖金币

        public FishData(int nUid,int nDefId,int nCanGain)
        {
            _nUid = nUid;
            _nDefineId = nDefId;
            _nCanGainCoin = nCanGain;
        }
    }
    public class FishManager
    {
        /// <summary>
        /// Relays add, removal and death notices to subscribers; each raise method does nothing
        /// when no handler is attached.
        /// </summary>
        public class FishManagerEvent
        {
            public delegate void OnAddFish(int nUid);
            public delegate void OnSubFish(int nUid);
            public delegate void OnFishDead(int nUid,int nGainCoin);

            public event OnAddFish _eventOnAddFish;
            public event OnSubFish _eventOnSubFish;
            public event OnFishDead _eventOnFishDead;

            public void OnAddFishEvent(int nUid)
            {
                if (_eventOnAddFish != null)
                    _eventOnAddFish(nUid);
            }

            public void OnSubFishEvent(int nUid)
            {
                if (_eventOnSubFish != null)
                    _eventOnSubFish(nUid);
            }

            public void OnFishDeadEvent(int nUid, int nGainCoin)
            {
                if (_eventOnFishDead != null)
                    _eventOnFishDead(nUid, nGainCoin);
            }


        }


        public FishManagerEvent _event = new FishManagerEvent();
        /// <summary>
        /// Keyed by fish UID, and each UID is held once.
        /// </summary>
        Dictionary<int, FishData> _dict = new Dictionary<int, FishData>();
        public FishManager()
        {

        }

        public void Init()
        {
            _dict.Clear();
        }

        public void AddFish(int nUid,int nDefineId,int nCanGiain)
        {
            // A duplicate UID is ignored and raises no add event.
            if (_dict.ContainsKey(nUid))
                return;
            _dict.Add(nUid, new FishData(nUid,nDefineId,nCanGiain));

            _event.OnAddFishEvent(nUid);
        }

        public void SubFish(int nUid)
        {
            if (!_dict.ContainsKey(nUid))
                return;

            // The event fires before removal, so handlers can still read the FishData.
            _event.OnSubFishEvent(nUid);

            _dict.Remove(nUid);


        }

       /// <summary>
       /// Same as SubFish but reports the coin won; unknown UIDs are ignored.
       /// </summary>
       public void FishDead(int nUid,int nGainCoin)
        {
            if (!_dict.ContainsKey(nUid))
                return;

            _event.OnFishDeadEvent(nUid,nGainCoin);

            _dict.Remove(nUid);
        }

        
       public FishData GetFish(int nUid)
        {
            if (!_dict.ContainsKey(nUid))
                return null;
            return _dict[nUid];
        }

        public int GetFishCount()
        {
            return _dict.Count;
        }

        /// <summary>
        /// Visits each fish until the callback returns true. The callback must not add or remove
        /// fish, because the dictionary is being enumerated.
        /// </summary>
        public void TravelFishData(System.Func<FishData, bool> funcProcessFishData)
        {
            Dictionary<int, FishData>.Enumerator e = _dict.GetEnumerator();
            while (e.MoveNext())
            {
                if (funcProcessFishData(e.Current.Value))
                    break;
            }
        }

        public void Req_HitFish(int nBulletLev,int nCount,int[] nFishUids)
        {
                // In local mode nothing is sent; hits are resolved by FishAttacked instead.
                if (!WelteRoScene.Instance.Fishinglocal)
                {
                    Singleton<FishingResolveData>.Instance.Req_HitFish(nBulletLev, nCount, nFishUids);
                }
        }

       public  void FishAttacked(int nBulletLv, params int[] Uid)
        {
            for (int i = 0; i < Uid.Length; i++)
            {
                if (WelteRoScene.Instance._fishEntityManager.GetFishEntity(Uid[i]).FishTypeId == (int)FishType.FISH_GOLDEN_BOMB)
                {
                    FireThing_BaseFish fe =   WelteRoScene.Instance._fishEntityManager.GetFishEntity(Uid[i]);

                    // Random.Range with integer arguments yields 0 to 99, and a roll above _fRatio
                    // means the fish survives. For example, with _fRatio 10, rolls 0 through 10
                    // kill it, which is 11 in 100.
                    if (Random.Range(0, 100) > FishLocalDriverRun.Instance._fRatio)
                    {
                        if (fe != null)
                        {
                            int GetPrice = (int)WelteRoScene.Instance.playerData.GetBulletCostCoinCount(nBulletLv);
                            fe.fishAnim.PlayAttacked();
                            // A surviving golden bomb grows its prize by half the bullet cost; a
                            // cost of 15 adds 7.5.
                            fe.NCanGainCoin += GetPrice / 2f;
                        }
                       
                    }
                    else
                    {
                        // A golden bomb pays out the coin it has gathered, cut down to a whole
                        // number.
                        int gc = (int)fe.NCanGainCoin;
                        FishDead(Uid[i], gc);
                    }
                    
                }
                else
                {
                    FireThing_BaseFish fe = WelteRoScene.Instance._fishEntityManager.GetFishEntity(Uid[i]);


                    if (Random.Range(0, 100) > FishLocalDriverRun.Instance._fRatio)
                    {
                        if (fe != null)
                        {
                            fe.fishAnim.PlayAttacked();
                        }
                        
                    }
                    else
                    {
                        FishConfig _killF = FishConfig.dic[fe.FishTypeId];
                        // Other fish pay the bullet cost times the multiple of their type; a cost
                        // of 10 and a multiple of 20 give 200.
                        int gc = (int)(WelteRoScene.Instance.playerData.GetBulletCostCoinCount(nBulletLv) * _killF.multiple);
                        FishDead(Uid[i], gc);
                    }
                }
            }
    }
        
    }
}
