/*
 * Keeps the local player's coins, trophies, fishing rate, bullet cost table and shoot interval,
 * and announces changes through the nested event object. Values come from three places: Init
 * copies them from Player and GameDefine, the FishingResolveData free-scene event sets rate, costs
 * and interval, and TEST_Local sets fixed offline values. The constructor subscribes to that event
 * and first unsubscribes the previous instance held in s_current, so only the newest player
 * listens.
 */
using UnityEngine;

namespace WelteRo
{
    public class WelteRoPlayer
    {
        public class WelteRoPlayerEvent
        {
            /// <summary>
            /// nOffValue is the requested change and nCurValue the clamped total.
            /// </summary>
            public delegate void OnCoinCountChange(int nOffValue,int nCurValue);

            public event OnCoinCountChange _eventOnCoinCountChange;

            public delegate void OnRmbCountChange(int nOffValue,int nCurValue);

            /// <summary>
            /// Raised by AddTrophy.
            /// </summary>
            public event OnRmbCountChange _eventOnTrophyCountChange;
            
            public delegate void OnChangeShootInterval(float fShootInterval);

            public event OnChangeShootInterval _eventOnChangeShootInterval;

            public delegate void OnGainBaseData();

            /// <summary>
            /// Raised once rate and cost data are in place, by the free-scene handler and
            /// TEST_Local.
            /// </summary>
            public event OnGainBaseData _eventOnGainBaseData;

            /// <summary>
            /// Each raiser checks for null, so calling it with no subscribers does nothing.
            /// </summary>
            public void OnChangeShootIntervalEvent(float fShootInterval)
            {
                if (_eventOnChangeShootInterval != null)
                {
                    _eventOnChangeShootInterval(fShootInterval);
                }
            }

            public void OnCoinCountChangeEvent(int nOffValue, int nCurValue)
            {
                if (_eventOnCoinCountChange != null)
                {
                    _eventOnCoinCountChange(nOffValue, nCurValue);
                }
            }

            public void OnRmbCountChangeEvent(int nOffValue,int nCurValue)
            {
                if (_eventOnTrophyCountChange != null)
                {
                    _eventOnTrophyCountChange(nOffValue, nCurValue);
                }
            }

            public void OnGainBaseDataEvent()
            {
                if (_eventOnGainBaseData != null)
                {
                    _eventOnGainBaseData();
                }
            }
        }

        public WelteRoPlayerEvent _event = new WelteRoPlayerEvent();
        public const int BulletLvCount = 6;
        /// <summary>
        /// Placeholder until Init copies the player's score.
        /// </summary>
        private int _nCoinCount = 99999;
        private int _tRophy;

        private float _fShootTimeScale;
        /// <summary>
        /// 捕鱼倍率
        /// </summary>
        private int _nFishingRate = 1;
        /// <summary>
        /// Stays null until free-scene data or TEST_Local sets it; until then every bullet cost is
        /// 0.
        /// </summary>
        private int[] _nBulletCostBase;

        /// <summary>
        /// 鱼统计准备命中玉米田鱼到服务器的概率
        /// </summary>
        private int _fHitCornFishProportion;



        public WelteRoPlayer()
        {
            // Unsubscribes the previous player, so an old instance stops receiving free-scene
            // data.
            if (s_current != null)
            {
                s_current.UnRegisterListener();
            }
            s_current = this;
            RegisterListener();
        }

        private static WelteRoPlayer s_current;

        ~WelteRoPlayer()
        {
            UnRegisterListener();
        }
        
        public int CoinCount { get { return _nCoinCount; } }
        public int Trophy { get { return _tRophy; } }
        public float ShootTimeScale { get { return _fShootTimeScale; } }

        public int FishingRate
        {
            get { return _nFishingRate; }
        }

        public int FHitCornFishProportion
        {
            get
            {
                return _fHitCornFishProportion;
            }
            set
            {
                _fHitCornFishProportion = value;
            }
        }

        public void Init()
        {
            _nCoinCount = Player.Instance.lUserScore;
            _tRophy = Player.Instance.m_ExchangeNum;
            // Reads element 0 of the cannon interval define, so GameDefine must already be loaded.
            _fShootTimeScale = GameDefine.dic[Define.GameDefineID_CannonInterval].defineNum[0];
        }
        

        private void OnDestroy()
        {
            
        }

        public void AddCoin(int nOff)
        {
            // The offset is reported as requested, not as applied. With 50 coins, AddCoin(-80)
            // stores 0 and raises (-80, 0).
            int nCurValue = _nCoinCount + nOff;
            if (nCurValue < 0)
            {
                nCurValue = 0;
                Debug.LogWarning("<color=orange>[Warning]</color>---金币差点变成负值");
            }

            _nCoinCount = nCurValue;
			
            _event.OnCoinCountChangeEvent(nOff, _nCoinCount);
        }

        public void AddTrophy(int nOff)
        {
            // Uses the same clamp at zero as AddCoin.
            int nCurValue = _tRophy + nOff;
            if (nCurValue < 0)
            {
                nCurValue = 0;
                Debug.LogWarning("<color=orange>[Warning]</color>---金币差点变成负值");
            }

            _tRophy = nCurValue;
            _event.OnRmbCountChangeEvent(nOff, _tRophy);
        }
        
        /// <summary>
        /// 获取子弹的消耗
        /// </summary>
        /// <param name="nLv"></param>
        /// <returns></returns>
        public int GetBulletCostCoinCount(int nLv)
        {
            // With costs {1, 2, 3, 5, 8, 10} and rate 100, level 3 costs 500. Levels outside 0 to
            // 5 cost 0.
            if (_nBulletCostBase == null || nLv < 0 || nLv >= _nBulletCostBase.Length)
            {
                return 0;
            }
            
            return _nBulletCostBase[nLv]*FishingRate;
        }
        
      

        public void SetShootTimeScale(float fTimeScale)
        {
            _fShootTimeScale = fTimeScale;
            _event.OnChangeShootIntervalEvent(_fShootTimeScale);
        }
       

        private void RegisterListener()
        {
            Singleton<FishingResolveData>.Instance._event._eventOnGameSceneFree +=
                new FishingResolveData.FishingResolveDataEvent.OnGameSceneFree(_event__eventOnGameSceneFree);
            
        }

        void _event__eventOnGameSceneFree(ref CMD_S_StatusFree_Fishing data)
        {
            // nShootSpeed is in milliseconds, so 1000 becomes 1.0. The setter also raises the
            // interval event.
            SetShootTimeScale(data.nShootSpeed / 1000f);
            _nFishingRate = data.nCellScore;
            // Stores the message's array reference, not a copy.
            _nBulletCostBase = data.nBulletCostBase;
            
            Debug.Log("<color=green>[log]</color>---捕鱼倍率:" + _nFishingRate+";CostBaseLength: "+ _nBulletCostBase.Length);

            // Raised after rate and costs are set, so listeners read current values.
            _event.OnGainBaseDataEvent();


            // Skill config is reloaded on every free-scene message.
            FishingSkillConfig.load();

        }



        private void UnRegisterListener()
        {
            Singleton<FishingResolveData>.Instance._event._eventOnGameSceneFree -=
                new FishingResolveData.FishingResolveDataEvent.OnGameSceneFree(_event__eventOnGameSceneFree);
            
        }

        /// <summary>
        /// Offline setup that fills coins, trophies, rate and costs without any server message.
        /// </summary>
        public void TEST_Local()
        {
            _nCoinCount = 99999;
            _tRophy = 88888;
            _nFishingRate = 1;
            _nBulletCostBase = new int[6] { 1, 2, 3, 5, 8, 10 };
            _event.OnGainBaseDataEvent();
        }
    }
}
