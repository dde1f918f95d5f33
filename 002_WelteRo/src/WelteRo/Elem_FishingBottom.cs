/*
 * Bottom bar of the fishing scene showing coin, trophy and per-shot cost values. Start fills the
 * labels from Player.Instance and subscribes to coin, trophy and level-change events on
 * WelteRoScene's playerData and cannonData, which OnDestroy removes again. Coin gains also pop up
 * the gained amount through _comGoldShow, and PlayAddCoinEffect plays a named particle at the coin
 * icon and scales the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DRAVOLIN.UI;
using evleren;

namespace WelteRo
{
    public class Elem_FishingBottom : UGUIBaseFrame
    {
        public Image _imgCoinIcon;
        public ElemTool_MultiTimeScale _scaleCoinIcon;
        public Image _imgRmpIcon;
        public Text _lbCoinValue;
        public Text _lbTrophyValue;
        public Text _lbCostValue;
        public Elem_GoldAddPopShow _comGoldShow;
        void Start()
        {
            Init();
            RegisterEvent();
        }

        void OnDestroy()
        {
            UnRegisterEvent();
        }

        void Init()
        {
            _lbCoinValue.text = Define.GetFontText(Player.Instance.lUserScore, true, false);
            _lbTrophyValue.text = Define.GetFontText(Player.Instance.m_ExchangeNum, true, false);
            InitGainBaseData();
        }

        #region 事件注册
        void RegisterEvent()
        {
            WelteRoScene.Instance.playerData._event._eventOnCoinCountChange += _event__eventOnCoinCountChange;
            WelteRoScene.Instance.playerData._event._eventOnTrophyCountChange += _event__eventOnTrophyCountChange;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel += _event__eventOnChangeLevel;
        }

        void UnRegisterEvent()
        {
            WelteRoScene.Instance.playerData._event._eventOnCoinCountChange -= _event__eventOnCoinCountChange;
            WelteRoScene.Instance.playerData._event._eventOnTrophyCountChange -= _event__eventOnTrophyCountChange;
            WelteRoScene.Instance.cannonData._event._eventOnChangeLevel -= _event__eventOnChangeLevel;
        }
        #endregion

        #region 玩家数据变化事件处理
        // 金币增加的gif动画
        public void PlayAddCoinEffect(string strEffectName)
        {
            // ToolsUseful.Hash pairs keys with values: effect name, the fishing folder, the coin
            // icon's position and unit scale.
            OneShotEffectMgr.Instance().OneShotParticleEffect(ToolsUseful.Hash("name", strEffectName,
                "folder", Define.PathName_Fishing,
                "position", _imgCoinIcon.transform.position,
                "scale", Vector3.one
                ));
            _scaleCoinIcon.AddTimeScale();
        }

        public void ResetCoinValue()
        {
            _lbCoinValue.text = Define.GetFontText(Player.Instance.lUserScore, true, false);
         }


        //金币增加的文字动画 和tween动画
        void _event__eventOnCoinCountChange(int nOffValue, int nCurValue)
        {
            _lbCoinValue.text = Define.GetFontText(nCurValue, true, false);
            // Only gains show the pop-up; a loss or zero change just updates the label.
            if (nOffValue > 0)
            {
                _comGoldShow.AddShowGold(nOffValue);
            }

        }
        void _event__eventOnTrophyCountChange(int nOffValue, int nCurValue)
        {
            _lbTrophyValue.text = Define.GetFontText(nCurValue, true, false);
        }

        void _event__eventOnChangeLevel(int nCurLv)
        {
            // The cost label shows the bullet cost for the new level, not the level itself.
            _lbCostValue.text = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(nCurLv).ToString();
        }

        #endregion
        //当游戏数据未初始化完成 等待
        void InitGainBaseData() {
            // A cost of 0 is read as data not ready, so the label is filled after a 0.1 s wait; a
            // level whose real cost is 0 takes the same path.
            if (WelteRoScene.Instance.playerData.GetBulletCostCoinCount(WelteRoScene.Instance.cannonData.Level) == 0)
            {
                StartCoroutine(InitGainBase());
            }
            else {
                _lbCostValue.text = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(WelteRoScene.Instance.cannonData.Level).ToString();
            }      
        
        }


        //增加0.1的延迟 为了处理重新进渔场的时候数据未初始化的问题
        IEnumerator InitGainBase() {
            // A single retry: if the cost is still 0 then, the label shows 0 until a level change
            // updates it.
            yield return new WaitForSeconds(0.1f);
            _lbCostValue.text = WelteRoScene.Instance.playerData.GetBulletCostCoinCount(WelteRoScene.Instance.cannonData.Level).ToString();
        }
    }
}
