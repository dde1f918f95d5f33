/*
 * Routes fishing-game server messages to their handlers and builds the client requests for the
 * same game. RegisterProcesser fills two tables keyed by command id. It must run before messages
 * arrive, because OnGameMessage and OnGameSceneMessage only look handlers up there and log an
 * error for any id they do not find. Each handler parses the ByteBuffer into a CMD_S_ object and
 * hands the values to the managers and UI reached through WelteRoScene.Instance. The Req_ methods
 * fill a CMD_C_ object and send it through its Init with main id 100. The free-scene state goes
 * out through the nested event object rather than to a manager.
 */
using Assets.Scripts.Common.NetWork;
using System.Collections.Generic;
using UnityEngine;
using WelteRo;

public class FishingResolveData : Singleton<FishingResolveData>, ClientKernel {

    #region 捕鱼数据更新事件

    /// <summary>
    /// Holds the events other code subscribes to. Each raise method checks for subscribers first,
    /// because an event with no handlers is null and invoking it would throw a
    /// NullReferenceException.
    /// </summary>
    public class FishingResolveDataEvent
    {
        public delegate void OnGameSceneFree(ref CMD_S_StatusFree_Fishing data);
        // 游戏场景
        public event OnGameSceneFree _eventOnGameSceneFree;
        // 玩家发射资源更新
        public delegate void OnShootBulletResp(int nPrice);
        public event OnShootBulletResp _eventOnShootBulletResp;
        public void OnGameSceneFreeEvent(ref CMD_S_StatusFree_Fishing data)
        {
            if(_eventOnGameSceneFree != null)
            {
                _eventOnGameSceneFree(ref data);
            }
        }
        public void OnShootBulletRespEvent(int nPrice)
        {
            if(_eventOnShootBulletResp != null)
            {
                _eventOnShootBulletResp(nPrice);
            }
        }
    }

    #endregion


    /// <summary>
    /// One instance per singleton, so subscribers attach to this object and OnSceneMsg_SceneFree
    /// raises through it.
    /// </summary>
    public FishingResolveDataEvent _event = new FishingResolveDataEvent();

    /// <summary>
    /// Signature every handler shares: it receives the message buffer and builds its own CMD_S_
    /// object from it.
    /// </summary>
    public delegate void Processer(ByteBuffer buf);
    /// <summary>
    /// Handlers for in-game sub-commands, keyed by sub-command id. The table stays empty until
    /// RegisterProcesser runs.
    /// </summary>
    Dictionary<int, Processer> _dictGameMsgProcesser = new Dictionary<int, Processer>();
    /// <summary>
    /// Handlers for scene messages, keyed by the game status value. Only GAME_SCENE_FREE (0) is
    /// registered.
    /// </summary>
    Dictionary<int, Processer> _dictSceneMsgProcesser = new Dictionary<int, Processer>();

    public void RegisterProcesser()
    {
        // Both tables are cleared before they are filled, so calling RegisterProcesser a second
        // time does not make Dictionary.Add throw on a duplicate key.
        _dictSceneMsgProcesser.Clear();
        _dictSceneMsgProcesser.Add(FishingCMD_Define.GAME_SCENE_FREE, OnSceneMsg_SceneFree);
        _dictGameMsgProcesser.Clear();
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_CHANGECANNONLV_RESP, Resp_ChangeCannonLv);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_CASTSKILL_RESP, Resp_CastSkill);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_KillFish_RESP, Resp_KillFish);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_CREATEFISH_NTF, Ntf_CreateFish);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_FISHLIFEUSEUP_NTF, Ntf_FishLifeUseUp);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_CREATEFISHGROUP_NTF, Ntf_CreateFishGroup);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_FISHGROUPLIFEUSEUP_NTF, Ntf_FishGroupLifeUseUp);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_FISHDEAD_NTF, Ntf_FishDead);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_FISHGROUPDEAD_NTF, Ntf_FishGroupDead);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_FISHINGBOOMSTATE_NTF, Ntf_FishingBoomState);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_SKILLCASTEND_NTF, Ntf_SkillEnd);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_SKILLCASTSTATE_NTF, Ntf_SkillCastState);

        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_CORNFISHPROPORTION_NTF, GetCornProportion);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_POWCANNOEND_NTF, Ntf_PowerCannoEnd);
        _dictGameMsgProcesser.Add((int)FishingCMD_Define.SUB_S_POWERCANNOSTART_NTF, Ntf_EnterPowerCannoTime);
    }
    #region 实现ClientKernel接口
    /// <summary>
    /// Looks up the handler by sub-command id and runs it, and only logs an id that has no handler.
    /// It returns true in both cases. The raw byte array, size and reset flag are not used here.
    /// </summary>
    public bool OnGameMessage(int wSubCmdID, ByteBuffer buf, byte[] buffer, int wDataSize, ref bool reset)
    {
        if (_dictGameMsgProcesser.ContainsKey(wSubCmdID))
        {
            _dictGameMsgProcesser[wSubCmdID](buf);
        }
        else
        {
            Debug.LogError("<color=red>[Error]</color>---没有注册GameMsg处理函数：" + wSubCmdID);
        }
        return true;
    }

    public bool OnGameSceneMessage(byte cbGameStatus, ByteBuffer buf, byte[] buffer)
    {
        // cbGameStatus is widened from byte to int for the lookup, so status 0 finds the
        // GAME_SCENE_FREE handler and every other status is logged as unregistered.
        if (_dictSceneMsgProcesser.ContainsKey(cbGameStatus))
        {
            Debug.Log("<color=green>[log]</color>---OnGameSceneMessage Processed !!!!!!!!!!!");
            _dictSceneMsgProcesser[cbGameStatus](buf);
        }
        else
        {
            Debug.LogError("<color=red>[Error]</color>---没有注册SceneMsg处理函数：" + cbGameStatus);
        }
        return true;
    }

    /// <summary>
    /// The remaining ClientKernel members add no fishing behaviour: the match panel is null, the
    /// three name methods all return "Fishing", and the user and match callbacks do nothing.
    /// </summary>
    public GameMatch OnGetMatchPanel()
    {
        return null;
    }

    public void OnMatchOrderData(tagOrderData orderData)
    {
    }

    public void OnOrtherUserJoin(tagUserInfoHead userinfo)
    {
    }

    public string OnReturnModulName()
    {
        return "Fishing";
    }

    public string OnReturnRelativeFilePath()
    {
        return "Fishing";
    }

    public string OnReturnSceneName()
    {
        return "Fishing";
    }

    public void OnShowMatchReward()
    {
    }
    public void OnUserFreeStatus(CMD_GR_UserStatus userinfo)
    {
    }
    public void OnUserReady(int mChairID, int mUserID)
    {
    }
    public void UpdateUserScore(CMD_GR_UserScore UserScore)
    {
    }
    #endregion

    /// <summary>
    /// The level is cut to a byte, so values above 255 wrap: 300 becomes 44. The server's answer
    /// comes back as SUB_S_CHANGECANNONLV_RESP and goes to Resp_ChangeCannonLv.
    /// </summary>
    public void Req_ChangeCannonLv(int nLv)
    {
        CMD_C_ChangeCannonLv rejs = new CMD_C_ChangeCannonLv();
        rejs._nNewLv = (byte)nLv;
        rejs.Init(100, FishingCMD_Define.SUB_C_CHANGECANNONLV);
    }
    /// <summary>
    /// Checks nothing itself and passes the whole parsed reply, error code included, to
    /// cannonData.OnSetCannonLv.
    /// </summary>
    private void Resp_ChangeCannonLv(ByteBuffer buf)
    {
        CMD_S_ChangeCannonLv cmd = new CMD_S_ChangeCannonLv(buf);
        WelteRoScene.Instance.cannonData.OnSetCannonLv(cmd);
    }

    /// <summary>
    /// Only logs the code read from the reply and changes no game state.
    /// </summary>
    private void Resp_KillFish(ByteBuffer buf)
    {
        CMD_S_PrintKillFish cmd = new CMD_S_PrintKillFish(buf);
        Debug.Log("tableid:"+ cmd.nErrorCode);
    }

    /// <summary>
    /// Stores the proportion the server sends, which Req_HitFish later uses as a multiplier on the
    /// bullet cost.
    /// </summary>
    public void GetCornProportion(ByteBuffer buf)
    {
        CMD_S_ReceiveCornProportion cmd = new CMD_S_ReceiveCornProportion(buf);
        WelteRoScene.Instance.playerData.FHitCornFishProportion = cmd.m_nHitCornFishProportion;
    }

    /// <summary>
    /// Only an isEnd of exactly 1 closes the charged-cannon effect, and any other value is ignored.
    /// Ntf_EnterPowerCannoTime follows the same rule with isStart.
    /// </summary>
    public void Ntf_PowerCannoEnd(ByteBuffer buf)
    {
        CMD_S_ReceivePowerCannoEnd cmd = new CMD_S_ReceivePowerCannoEnd(buf);
        if(cmd.isEnd == 1)
        {
            WelteRoScene.Instance._MainUI.ClosePowerCannoEffect();
        }
    }

    public void Ntf_EnterPowerCannoTime(ByteBuffer buf)
    {
        CMD_S_ReceivePowerCannoStart cmd = new CMD_S_ReceivePowerCannoStart(buf);
        if (cmd.isStart == 1)
        {
            WelteRoScene.Instance._MainUI.PlayPowerCannoEffect();
        }
    }

    /// <summary>
    /// Asks the server to reset the charged cannon. isReset is always sent as 1.
    /// </summary>
    public void ResetPowerCanno()
    {
        CMD_C_ResetPowerCanno rejs = new CMD_C_ResetPowerCanno();
        rejs.isReset = 1;
        rejs.Init(100, FishingCMD_Define.SUB_C_RESETPOWERCANNO);
    }
    // 技能释放执行
    public void Req_CastSkill(int nSkill)
    {
        // The skill id goes out as given. Coins and skill state change only when the reply reaches
        // Resp_CastSkill.
        CMD_C_CastSkill rejs = new CMD_C_CastSkill();
        rejs.nSkillID = nSkill;
        rejs.Init(100, FishingCMD_Define.SUB_C_CASTSKILL);
    }
    /// <summary>
    /// Coins are deducted only after the server reports success (error code 0), by adding the
    /// negated cost, and only then does the skill manager start the skill. Any other code is just
    /// logged, so the client never deducts coins for a refused cast.
    /// </summary>
    private void Resp_CastSkill(ByteBuffer buf)
    {
        CMD_S_CastSkill_Resp cmd = new CMD_S_CastSkill_Resp(buf);
        if(cmd.nErrorCode == 0)
        {
            WelteRoScene.Instance.playerData.AddCoin(-cmd.nCostCount);
            WelteRoScene.Instance.skillManager.OnCastSkill(cmd.nSkillId);
        }
        else
        {
            Debug.Log(cmd.nErrorCode);
        }
    }


    // 杀死鱼
    public void Req_KillFish(int fishid)
    {
        // The server's answer comes back as SUB_S_KillFish_RESP and goes to Resp_KillFish.
        CMD_C_KillFish rejs = new CMD_C_KillFish();
        rejs.fishID = fishid;
        rejs.Init(100, FishingCMD_Define.SUB_C_KillFish);
    }
    private void Ntf_SkillEnd(ByteBuffer buf)
    {
        CMD_S_SkillCastEnd_Ntf cmd = new CMD_S_SkillCastEnd_Ntf(buf);
        WelteRoScene.Instance.skillManager.OnCastSkillEnd(cmd.nSkillID);
    }

    /// <summary>
    /// Restores skills the server still has running. nSkillID[i] and nLeftDur[i] form a pair, and
    /// each pair is re-cast with its remaining duration. When nCount is 0 nothing happens.
    /// </summary>
    private void Ntf_SkillCastState(ByteBuffer buf)
    {
        CMD_S_SkillCastState_Ntf cmd = new CMD_S_SkillCastState_Ntf(buf);
        for(int i=0; i<cmd.nCount; i++)
        {
            Debug.Log("Update Skill State::" + cmd.nSkillID[i] + "lefttime::" + cmd.nLeftDur[i]);
            WelteRoScene.Instance.skillManager.OnSkillReCast(cmd.nSkillID[i], cmd.nLeftDur[i]);
        }
    }

    /// <summary>
    /// Before sending, adds this shot's share to the first hit fish's NCanGainCoin: bullet cost ×
    /// FHitCornFishProportion × 0.1. For example, cost 10 and proportion 5 add 5. Only nFishUids[0]
    /// gets the share, so the array needs at least one element. A uid the entity manager does not
    /// find skips the share, but the message is still sent.
    /// </summary>
    public void Req_HitFish(int nBulletLevel, int nFishCount, int[] nFishUids)
    {
        CMD_C_HitFish rejs = new CMD_C_HitFish();
        rejs.nBulletLevel = nBulletLevel;
        rejs.nHitedFishCount = nFishCount;
        rejs.nHitedFishUid = nFishUids;
        FireThing_BaseFish fish = WelteRoScene.Instance._fishEntityManager.GetFishEntity(nFishUids[0]);
        if(fish != null)
        {
            int nLose = (int)WelteRoScene.Instance.playerData.GetBulletCostCoinCount(nBulletLevel);
            fish.NCanGainCoin += nLose * WelteRoScene.Instance.playerData.FHitCornFishProportion * 0.1f;
        }
        rejs.Init(100, FishingCMD_Define.SUB_C_HITFISH);
    }

    private void Ntf_FishDead(ByteBuffer buf)
    {
        CMD_S_FishDead_Ntf cmd = new CMD_S_FishDead_Ntf(buf);
        // A fish outside any group carries Define.Fishing_InvalidGroupId and goes to the fish
        // manager. Any other group id routes the death through the group manager. The long price
        // is narrowed to int in both branches.
        if(cmd.nGroupId == Define.Fishing_InvalidGroupId)
        {
            WelteRoScene.Instance.fishManager.FishDead(cmd.nFishUid, (int)cmd.lPrice);
        }
        else
        {
            WelteRoScene.Instance.fishGroupMgr.FishDeadInGroup(cmd.nGroupId, cmd.nFishUid, (int)cmd.lPrice);
        }
    }

    /// <summary>
    /// Registers the new fish under the server's uid, with its definition id and the coin value the
    /// server assigns.
    /// </summary>
    private void Ntf_CreateFish(ByteBuffer buf)
    {
        CMD_S_CreateFishNtf cmd = new CMD_S_CreateFishNtf(buf);
        WelteRoScene.Instance.fishManager.AddFish(cmd.nUId, cmd.nDefId, cmd.nCanGainCoin);
    }

    private void Ntf_FishGroupDead(ByteBuffer buf)
    {
        CMD_S_FishGroupDead_Ntf cmd = new CMD_S_FishGroupDead_Ntf(buf);
        WelteRoScene.Instance.fishGroupMgr.FishGroupDead(cmd.nGroupId, (int)cmd.lPrice);
    }

    private void Ntf_FishingBoomState(ByteBuffer buf)
    {
        CMD_S_FishingBoomState_Ntf cmd = new CMD_S_FishingBoomState_Ntf(buf);
        // A state of 0 closes the boom state, and every other value opens it.
        if(cmd.nState == 0)
        {
            WelteRoScene.Instance.fishBoomMgr.OnNtfCloseBoom();
        }
        else
        {
            WelteRoScene.Instance.fishBoomMgr.OnNtfStartBoom();
        }
    }

    private void Ntf_CreateFishGroup(ByteBuffer buf)
    {
        CMD_S_CreateFishGroupNtf cmd = new CMD_S_CreateFishGroupNtf(buf);
        WelteRoScene.Instance.fishGroupMgr.AddFishGroup(cmd.nGroupId, cmd.nDefId, cmd.nFishIds);
    }
    /// <summary>
    /// The LifeUseUp notices remove a fish or group without any price, unlike the Dead notices,
    /// which carry lPrice.
    /// </summary>
    private void Ntf_FishLifeUseUp(ByteBuffer buf)
    {
        CMD_S_FishLifeUseUp cmd = new CMD_S_FishLifeUseUp(buf);
        WelteRoScene.Instance.fishManager.SubFish(cmd.nUid);
    }
    private void Ntf_FishGroupLifeUseUp(ByteBuffer buf)
    {
        CMD_S_FishGroupLifeUseUp cmd = new CMD_S_FishGroupLifeUseUp(buf);
        WelteRoScene.Instance.fishGroupMgr.SubFishGroup(cmd.nGroupId);
    }

    /// <summary>
    /// Gives the free-scene data to event subscribers instead of a manager. It is passed by ref, so
    /// each subscriber in turn sees the same variable.
    /// </summary>
    private void OnSceneMsg_SceneFree(ByteBuffer buf)
    {
        CMD_S_StatusFree_Fishing cmd = new CMD_S_StatusFree_Fishing(buf);
        _event.OnGameSceneFreeEvent(ref cmd);
    }
}
