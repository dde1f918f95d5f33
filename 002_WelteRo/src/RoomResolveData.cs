/*
 * Decodes packets from the room server, routes them to handlers, and builds the client's outgoing
 * room requests. ResolveDataInfo reads the 8-byte header, checks the declared size against the
 * received bytes, and passes the packet to a main-command processor. That processor looks up a
 * sub-command handler in a nested dictionary that RegisterProcess fills during construction.
 * Game-frame packets without a registered handler go to the active game client, or are queued with
 * the scene-info payload until OnSetGameSceneLoaded(true) replays them in order. Handlers update
 * the shared Player singleton, raise events on _event and notify the game client; outgoing
 * requests write the same header layout through WriteHead.
 */
using UnityEngine;
using System.Collections;
using DRAVOLIN;
using Debug = DRAVOLIN.Debug;
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.NetWork;
using UnityEngine.SceneManagement;
using System.Text;
using WelteRo;

/*
 * DESC: 对收到消息进行解析，并分别分发到房间的消息分发器
 */

public class RoomResolveData
{
    /// <summary>
    /// Signature shared by every handler. buf is positioned just past the 8-byte header, cmdhead
    /// holds the decoded header, buffer is the whole received packet including the header, and
    /// bufferSize is the payload length, which is the declared size minus 8.
    /// </summary>
    public delegate void Processer(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize);
    // 记录处理器
    private Dictionary<int, Processer> _dictMainProcesser = new Dictionary<int, Processer>();
    /// <summary>
    /// Second-level table keyed first by main command id, then by sub command id. RegisterProcess
    /// creates one inner dictionary for every main id before any sub handler is added, so indexing
    /// it with a registered main id always finds an entry.
    /// </summary>
    private Dictionary<int, Dictionary<int, Processer>> _dictSubProcesser = new Dictionary<int, Dictionary<int, Processer>>();

    // 游戏客户端句柄
    private Assets.Scripts.Common.NetWork.ClientKernel m_GameClient;

    // 缓存游戏消息
    static Queue<CMD_Save_GameMsg> m_GameMessageQueue = new Queue<CMD_Save_GameMsg>();
    // 等待游戏场景加载
    private ByteBuffer m_GameSeneBuffer;
    /// <summary>
    /// Together with m_GameSeneBuffer, this holds at most one scene-info payload that arrived while
    /// the scene was not loaded; a newer one replaces it. Both are reset to null and 0 after replay
    /// or when loading is cleared. The game-message queue above is static, so every instance shares
    /// it, while these two fields belong to each instance.
    /// </summary>
    private int m_GameSceneSize;

    // 标志游戏场景是否加载
    private bool m_bGameSceneLoaded;

    // 收到聊天消息
    public System.Action<CMD_GR_UserChat_Client> ReceiveChatEvent;

    // 是否可以发送进入房间请求
    private bool m_bEnterRoom = true;

    //单例类
    private static RoomResolveData script = null;
    /// <summary>
    /// Creates the shared instance on first access and returns the same object afterwards. The
    /// constructor is public, so Instance is only the conventional access path, not the only one.
    /// </summary>
    public static RoomResolveData Instance
    {
        get
        {
            if(script == null)
            {
                script = new RoomResolveData();
            }
            return script;
        }
    }

    /// <summary>
    /// Builds the dispatch tables at once, so ResolveDataInfo can route packets as soon as the
    /// object exists.
    /// </summary>
    public RoomResolveData()
    {
        RegisterProcess();
    }

	/// <summary>
	/// The body is empty, so every RecordMsg call in this class leaves no record.
	/// </summary>
	public void RecordMsg(string s)
	{
	}

    //获取游戏客户端句柄
    public void OnSetGameClient(Assets.Scripts.Common.NetWork.ClientKernel mGameClient)
    {
        m_GameClient = mGameClient;
    }

    // 清除游戏客户端句柄
    public void OnClearGameClient()
    {
        m_GameClient = null;
    }

    // 设置游戏场景是否已经加载
    public void OnSetGameSceneLoaded(bool bLoader)
    {
        // Passing false discards any buffered scene payload and every queued game message, so a
        // new scene starts with nothing pending. Passing true replays the saved scene payload and
        // then the queued messages in arrival order, but only when a game client is set, so the
        // client gets the full scene state before the incremental updates. If no client is set,
        // the flag still becomes true and the buffers stay as they are.
        m_bGameSceneLoaded = bLoader;
        if(bLoader == false)
        {
            if(m_GameSeneBuffer != null)
                m_GameSeneBuffer.Close();
            m_GameSeneBuffer = null;
            m_GameSceneSize = 0;
            m_GameMessageQueue.Clear();
            return;
        }
        if (m_GameClient != null)
        {
            // 场景消息
            if (m_GameSeneBuffer != null)
            {
                // Reads exactly the saved payload length. For example, a 120-byte scene payload
                // gives a 120-byte packetBuf, which is wrapped in a fresh ByteBuffer so the client
                // reads from position 0.
                byte[] packetBuf = m_GameSeneBuffer.ReadBytes(m_GameSceneSize);
                ByteBuffer buf = new ByteBuffer(packetBuf);
                // The scene state passed here is whatever Player.Instance.m_SceneState last held,
                // as set by Receive_SceneState or Send_EnterRoom.
                m_GameClient.OnGameSceneMessage((byte)(Player.Instance.m_SceneState), buf, packetBuf);
                m_GameSeneBuffer.Close();
                m_GameSeneBuffer = null;
                m_GameSceneSize = 0;
            }
            // 游戏消息
            bool bUpdateCurTime = false;
            while (m_GameMessageQueue.Count > 0)
            {
                // The queue is drained completely in FIFO order, and each entry is rebuilt into
                // its own ByteBuffer. The background sound below plays once after the whole
                // replay, not once per message.
                CMD_Save_GameMsg cmd = m_GameMessageQueue.Dequeue();
                ByteBuffer buf = new ByteBuffer(cmd.m_gamepacket);
                m_GameClient.OnGameMessage(cmd.m_wSubID, buf, cmd.m_gamepacket, cmd.m_wSize, ref bUpdateCurTime);
            }
            Global.Instance.SceneManager.PlayRandomBgSound();
        }
    }

    //--------------------------------------------注册各协议消息的处理函数 Start-------------

    //相应消息返回
    public class RoomResolveDataEvent
    {
        #region 事件定义
        //房间登录完成
        public delegate void OnLogonFinish(int nRes, string strDesc);
        /// <summary>
        /// Event hub for room outcomes that other code subscribes to. Each OnXxxEvent method raises
        /// its event only when the event has subscribers, so raising an event with nobody listening
        /// does nothing.
        /// </summary>
        public event OnLogonFinish _eventOnLogonFinish;

        //收到语音消息
        public delegate void OnUserVoiceTalk(CMD_GR_UserTalk msg);
        public event OnUserVoiceTalk _eventOnUserVoiceTalk;

        //通知玩家开始游戏
        public delegate void OnUserPlay(CMD_GR_UserStatus msg);
        public event OnUserPlay _eventOnUserPlay;

        //通知玩家离线
        public delegate void OnUserOffLine(CMD_GR_UserStatus msg);
        public event OnUserOffLine _eventOnUserOffLine; 

        //通知刷新小喇叭传播消息
        public delegate void OnReflashLittleBroadcast(CMD_GR_SPEAKER_ToClient msg);
        public event OnReflashLittleBroadcast _eventOnReflashLittleBroadcast;

        //通知弹出升级页面
        public delegate void OnSystemAdtionMessage(CMD_All_GameMsg msg);
        public event OnSystemAdtionMessage _eventOnSystemAdtionMessage;

        //系统信息
        public delegate void OnSystemMessage(CMD_GR_Message msg, int value);
        public event OnSystemMessage _eventOnSystemMessage;

        //坐下失败
        public delegate void OnSitFailed();
        public event OnSitFailed _eventOnSitFailed;
        #endregion

        #region 外部接口
        //房间登录完成
        public void OnLogonFinishEvent(int nRes, string strDesc)
        {
            if (_eventOnLogonFinish != null)
            {
                _eventOnLogonFinish(nRes, strDesc);
            }
        }

        //收到语音消息
        public void OnUserVoiceTalkEvent(CMD_GR_UserTalk msg)
        {
            if (_eventOnUserVoiceTalk != null)
            {
                _eventOnUserVoiceTalk(msg);
            }
        }

        //通知玩家开始游戏
        public void OnUserPlayEvent(CMD_GR_UserStatus msg)
        {
            if (_eventOnUserPlay != null)
            {
                _eventOnUserPlay(msg);
            }
        }

        //通知玩家离线
        public void OnUserOffLineEvent(CMD_GR_UserStatus msg)
        {
            if (_eventOnUserOffLine != null)
            {
                _eventOnUserOffLine(msg);
            }
        }

        //通知刷新小喇叭传播消息
        public void OnReflashLittleBroadcastEvent(CMD_GR_SPEAKER_ToClient msg)
        {
            if (_eventOnReflashLittleBroadcast != null)
            {
                _eventOnReflashLittleBroadcast(msg);
            }
        }

        /// <summary>
        /// Raised by both the speaker handler and the addition-message handler after each converts
        /// its packet into the common CMD_All_GameMsg.
        /// </summary>
        public void OnSystemAdtionMessageEvent(CMD_All_GameMsg msg)
        {
            if (_eventOnSystemAdtionMessage != null)
            {
                _eventOnSystemAdtionMessage(msg);
            }
        }

        /// <summary>
        /// value carries a category chosen by OnSystem_PhoneMessage, which passes -1 for normal
        /// messages.
        /// </summary>
        public void OnSystemMessageEvent(CMD_GR_Message msg, int value)
        {
            if (_eventOnSystemMessage != null)
            {
                _eventOnSystemMessage(msg, value);
            }
        }

        //坐下失败
        public void OnSitFailedEvent()
        {
            if (_eventOnSitFailed != null)
            {
                _eventOnSitFailed();
            }
        }
        #endregion
    };
    //消息相应
    public RoomResolveDataEvent _event = new RoomResolveDataEvent();
    public List<CMD_GR_SPEAKER_ToClient> LittleBroadcastList = new List<CMD_GR_SPEAKER_ToClient>(); //小喇叭传播组播消息(广播消息分两种，一种是小喇叭广播的消息，一种是普通广播消息)
	
	
	// 注册处理事件
    private void RegisterProcess()
    {
        // Both tables are cleared first, so a repeated call rebuilds them instead of failing on
        // duplicate keys in Dictionary.Add. Registering the same sub id twice under one main id
        // would throw ArgumentException.
        _dictMainProcesser.Clear();
        // 注册主处理事件
        _dictMainProcesser.Add((int)MDM.MDM_KN_COMMAND, new Processer(OnMain_Command));
        _dictMainProcesser.Add((int)MDM.MDM_GP_LOGON, new Processer(OnMain_Logon));
        _dictMainProcesser.Add((int)MDM.MDM_GR_STATUS, new Processer(OnMain_Status));
        _dictMainProcesser.Add((int)MDM.MDM_GR_USER, new Processer(OnMain_User));
        _dictMainProcesser.Add((int)MDM.MDM_GF_FRAME, new Processer(OnMain_Frame));
        _dictMainProcesser.Add((int)MDM.MDM_GR_SYSTEM, new Processer(OnMain_System));
        _dictMainProcesser.Add((int)MDM.MDM_GM_GAME_FRAME, new Processer(OnMain_Game));
        _dictMainProcesser.Add((int)MDM.MDM_GR_PERSONAL, new Processer(OnMain_Friend));
        _dictSubProcesser.Clear();
        // The inner dictionaries are derived from the main table, so every main id with a
        // processor also has a sub table. The OnMain_* processors index _dictSubProcesser directly
        // and would throw KeyNotFoundException without this step.
        foreach(KeyValuePair<int, Processer> _kp in _dictMainProcesser)
        {
            _dictSubProcesser.Add(_kp.Key, new Dictionary<int, Processer>());
        }


        //按协议号注册各自的处理函数
        _dictSubProcesser[(int)MDM.MDM_KN_COMMAND].Add((int)SUB_KN_COMMAND.SUB_KN_DETECT_SOCKET, new Processer(OnCommond_DetectSocket));


        // Logon success only logs the user id. The finish sub id registered two lines down drives
        // seating and the logon-finish event.
        _dictSubProcesser[(int)MDM.MDM_GP_LOGON].Add((int)SUB_GP_LOGON.SUB_GP_LOGON_SUCCESS, new Processer(Receive_EnterRomm_Succeed));
        _dictSubProcesser[(int)MDM.MDM_GP_LOGON].Add((int)SUB_GP_LOGON.SUB_GP_LOGON_ERROR, new Processer(Receive_EnterRomm_Fail));
        _dictSubProcesser[(int)MDM.MDM_GP_LOGON].Add((int)SUB_GP_LOGON.SUB_GP_LOGON_FINISH, new Processer(Receive_EnterRomm_Finish));


        // Table status feeds Player.bCanSit, which Receive_UserState later checks for most scenes.
        _dictSubProcesser[(int)MDM.MDM_GR_STATUS].Add((int)SUB_GR_STATUS.SUB_GR_TABLE_STATUS, new Processer(Receive_DeskMsg));

        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_SCORE, new Processer(Receive_UpdateGold));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_ENTER, new Processer(Receive_UserEnter));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_STATUS, new Processer(Receive_UserState));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_SIT_FAILED, new Processer(Receive_Sit_Fail));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_SIT_SUCCESS, new Processer(Receive_SitMatch_Succeed));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_SIT_FALIED, new Processer(Receive_SitMatch_Fail));
        // Own match order and the match user score registered further down both go to
        // Receive_MatchSelfMsg, which parses one shared record layout for them.
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_ORDER, new Processer(Receive_MatchSelfMsg));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_CHAT, new Processer(ReceiveChat));
        // Invite packets share the chat handler, so they are decoded as CMD_GR_UserChat_Client
        // too.
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_INVITE, new Processer(ReceiveChat));

        // Decoded the same way as the online-record count registered further down: both pass a
        // CMD_GR_UserOnlinePrizeRecord to OnlineRewardData.
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_ONLINEPRIZERECORD, new Processer(ReceiveOnlinePrizeRecord));//收到领取在线奖励
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_RANK, new Processer(Receive_Match_TopOder));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_REWARD, new Processer(Receive_Match_Reward));
        //被屏蔽语音聊天
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_SHIELD_TALK, new Processer(OnUser_ShieldTalk));
        //收到领取在线奖励次数
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_USER_ONLINERECORD, new Processer(OnUser_OnlineRecord));
        //收到比赛积分
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_MATCH_USER_SCORE, new Processer(Receive_MatchSelfMsg));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_FISHING_TASK, new Processer(Receive_FishingTask));
        _dictSubProcesser[(int)MDM.MDM_GR_USER].Add((int)SUB_GR_USER.SUB_GR_FISHING_TASK_FINISH, new Processer(Receive_FishingTaskFinish));

        // SUB_GF_SCENE only stores the scene state. The SUB_GF_INFO packet registered two lines
        // down is the scene payload that is buffered until the game scene loads.
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_SCENE, new Processer(Receive_SceneState));
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_MESSAGE, new Processer(OnFrame_Message));
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_INFO, new Processer(Receive_SceneInfo));
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_MATCH_TIME, new Processer(Receive_MatchTime));
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_MATCH_ROUND_END, new Processer(Receive_Match_Round_End));
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME].Add((int)SUB_GF.SUB_GF_MATCH_ALL_END, new Processer(Receive_Match_All_End));

        _dictSubProcesser[(int)MDM.MDM_GR_SYSTEM].Add((int)SUB_GR_SYSYTEM.SUB_GR_SPEAKER, new Processer(OnSystem_Speakermsg));
        _dictSubProcesser[(int)MDM.MDM_GR_SYSTEM].Add((int)SUB_GR_SYSYTEM.SUB_GR_MESSAGE, new Processer(OnSystem_PhoneMessage));
        _dictSubProcesser[(int)MDM.MDM_GR_SYSTEM].Add((int)SUB_GR_SYSYTEM.SUB_GR_ADDITION_MESSAGE, new Processer(OnSystem_PhoneAdditionMsg));

        // Voice talk is the only handler under the game-frame main id; every other sub id there
        // falls through OnMain_Game to the game client.
        _dictSubProcesser[(int)MDM.MDM_GM_GAME_FRAME].Add((int)SUB_GF_TAG.SUB_CS_USER_TALK, new Processer(OnGame_UserTalk));

        // Personal-room replies all feed Player.Instance.personalRoomData, either its events or
        // its stored room info.
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_GR_CREATE_ROOM, new Processer(OnFriend_CreateRoom));
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_GR_JOIN_ROOM, new Processer(OnFriend_JoinRoom));
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_GR_ROOM_INFO, new Processer(OnFriend_RoomInfo));
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_GR_SIT_REQ_NTF, new Processer(OnFriend_SitRoomReqNtf));
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_DISSMISSGAME, new Processer(OnFriend_DissMissGame));

        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].Add((int)SUB_GR_PERSONAL_TAG.SUB_GR_KICK_USER_RESULT, new Processer(OnFriendKickUserResult));
    }
    
    //收到消息主处理器
    void OnMain_Command(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Each OnMain_* processor follows this pattern: look up the sub id in its own table, log a
        // warning and drop the packet if no handler is registered, otherwise call the handler with
        // unchanged arguments. Only OnMain_Game and OnMain_Friend treat unknown sub ids
        // differently.
        if (_dictSubProcesser[(int)MDM.MDM_KN_COMMAND].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_KN_COMMAND 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_KN_COMMAND][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    void OnMain_Logon(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GP_LOGON].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_GP_LOGON 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GP_LOGON][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    void OnMain_Status(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GR_STATUS].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_GR_STATUS 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GR_STATUS][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    void OnMain_User(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GR_USER].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_GR_USER 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GR_USER][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    void OnMain_Frame(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GF_FRAME].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_GF_FRAME 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GF_FRAME][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    void OnMain_System(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GR_SYSTEM].ContainsKey(subID) == false)
        {
            DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---RoomCmd.MDM_GR_SYSTEM 找不到处理" +
                subID + "的函数");
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GR_SYSTEM][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    /// <summary>
    /// Unknown sub ids here are game-specific packets. The payload is copied out of the raw packet,
    /// starting after the 8-byte header. ResolveDataInfo already ensured bufferSize &lt;=
    /// buffer.Length - 8, so the copy stays in range. While the scene is not loaded, the packet is
    /// queued for OnSetGameSceneLoaded(true). Otherwise it goes straight to the game client, or is
    /// logged and dropped when none is set.
    /// </summary>
    void OnMain_Game(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GM_GAME_FRAME].ContainsKey(subID) == false)
        {
            byte[] buf1 = new byte[bufferSize];
            Buffer.BlockCopy(buffer, 8, buf1, 0, bufferSize);   // 跳过包头
            bool bUpdateCurTime = false;
            if (m_bGameSceneLoaded == false)
            {
                // The queued entry records the sub id and the header's declared packet size, which
                // the replay later passes back to OnGameMessage.
                m_GameMessageQueue.Enqueue(new CMD_Save_GameMsg(buf, cmdhead.CommandInfo.wSubCmdID, cmdhead.CmdInfo.wDataSize));
                DRAVOLIN.Debug.Log("保留游戏消息。。。。。。。。。。。。。。。。。。。。。。。。。。。。。。。");
            }
            else
            {
                if (m_GameClient != null)
                {
                    m_GameClient.OnGameMessage(cmdhead.CommandInfo.wSubCmdID, buf, buf1, cmdhead.CmdInfo.wDataSize, ref bUpdateCurTime);
                }
                else
                {
                    DRAVOLIN.Debug.Log("游戏消息-----------------游戏客户端为空");
                }
                // Only this live path checks bUpdateCurTime to reset NetworkManager.rc_Num;
                // replayed messages in OnSetGameSceneLoaded do not reset it.
                if (bUpdateCurTime == true)
                {
                    NetworkManager.rc_Num = 0;
                    Global.Instance.SceneManager.PlayRandomBgSound();
                }
            }
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GM_GAME_FRAME][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }
    /// <summary>
    /// Unknown sub ids under the personal-room main id are dropped without a warning, unlike in the
    /// other main processors.
    /// </summary>
    void OnMain_Friend(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (_dictSubProcesser[(int)MDM.MDM_GR_PERSONAL].ContainsKey(subID) == false)
        {
            return;
        }
        _dictSubProcesser[(int)MDM.MDM_GR_PERSONAL][subID](subID, ref buf, ref cmdhead, buffer, bufferSize);
    }

    //收到语音消息
    void OnGame_UserTalk(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        CMD_GR_UserTalk msg = new CMD_GR_UserTalk(buf);
        DRAVOLIN.Debug.Log("收到语音消息：" + msg.dwTableID + ";" + msg.dwChaireID + ";" + msg.strTalkURL);

        // An empty talk URL ends handling before the event is raised, so voice-talk subscribers
        // only see messages with a non-empty URL.
        if (msg.strTalkURL.Length == 0)
        {
            DRAVOLIN.Debug.Log("<color=green>[log]</color>---语音消息URL不能识别~~");
            return;
        }

        _event.OnUserVoiceTalkEvent(msg);
    }
	//收到心跳包
	void OnCommond_DetectSocket(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
        // Echoes the heartbeat by sending back the first wDataSize bytes of the received packet,
        // header included, unchanged.
        Global.Instance.NetworkManager.SendMessage(buffer, 0, cmdhead.CmdInfo.wDataSize, 1000);
		string s = "----------心跳信息 ";
		RecordMsg(s); 
    }

    // 收到在线领奖记录
    void ReceiveOnlinePrizeRecord(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Handled exactly like OnUser_OnlineRecord; both sub ids lead to the same decoding and the
        // same destination.
        CMD_GR_UserOnlinePrizeRecord online = new CMD_GR_UserOnlinePrizeRecord(buf);
        OnlineRewardData.Instance.ReceiveOnlinePrizeRecord(online);
        return;
    }

    //被禁言
    void OnUser_ShieldTalk(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        CMD_GR_ShieldTalk msg = new CMD_GR_ShieldTalk();
        // Reads an int error code and then a fixed 128-byte string field, in that order. The
        // description is shown as a notice, logged, and passed to Player's ShieldTalkEvent when
        // that has subscribers.
        msg.lErrorCode = buf.ReadInt();
        msg.szErrorDescribe = buf.ReadString(128);
        WelteRo.WelteRoScene.Instance._MainUI.ShowNotice(msg.szErrorDescribe);
        DRAVOLIN.Debug.Log(msg.szErrorDescribe);
        if (Player.Instance.ShieldTalkEvent != null)
        {
            Player.Instance.ShieldTalkEvent(msg);
        }
    }

    // 收到在线领奖次数
    void OnUser_OnlineRecord(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        CMD_GR_UserOnlinePrizeRecord online = new CMD_GR_UserOnlinePrizeRecord(buf);
        OnlineRewardData.Instance.ReceiveOnlinePrizeRecord(online);
        return;
    }

    //场景消息
    void OnFrame_Message(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Frame messages are decoded and logged, and nothing else is done with them.
        CMD_GF_Message msg = new CMD_GF_Message(buf);
        DRAVOLIN.Debug.Log("场景消息: " + msg.szContent);
    }

    //系统广播消息--喇叭
    void OnSystem_Speakermsg(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Converts the speaker packet into the common CMD_All_GameMsg with type
        // GMT_LITTLEBROADCAST and a loop count of 1. The result is shown through
        // Dialog.ReceiveBoardcast and raised as a system-addition event.
        CMD_GR_SPEAKER_ToClient speakerMsg = new CMD_GR_SPEAKER_ToClient(buf);
        //转户跑马灯消息
        CMD_All_GameMsg gameMsg = new CMD_All_GameMsg();
        gameMsg.dwMsgType = (int)GameMessageType.GMT_LITTLEBROADCAST;
        gameMsg.dwMsgUserID = speakerMsg.dwUserID;
        gameMsg.dwUserVip = speakerMsg.dwUserVIP;
        gameMsg.szContent = speakerMsg.szChatMessage;
        gameMsg.szNickName = speakerMsg.szNickName;
        gameMsg.bBigSpeaker = speakerMsg.bBigSpeaker;
        gameMsg.bVipOverTime = speakerMsg.bVipOverTime;
        gameMsg.wMessageLoopCount = 1;
        // A speaker message from the local user consumes one horn locally; for example, lHornCount
        // 5 becomes 4.
        if (speakerMsg.dwUserID == Player.Instance.dwUserID)
        {
            Player.Instance.lHornCount--;
        }
        Global.Instance.Dialog.ReceiveBoardcast(gameMsg);
        _event.OnSystemAdtionMessageEvent(gameMsg);
        DRAVOLIN.Debug.Log("收到喇叭消息:" + speakerMsg.szChatMessage + " len = " + speakerMsg.szChatMessage.Length);
    }

    //系统信息 
    void OnSystem_PhoneMessage(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        int nMsgType = 0;
        CMD_GR_Message msg = new CMD_GR_Message(buf);
        //聊天室通用消息提示
        RecordMsg("系统信息: msg.wMessageType = " + msg.wMessageType + " msg = " + msg.szContent);
        DRAVOLIN.Debug.Log("系统信息: msg.wMessageType = " + msg.wMessageType + " msg = " + msg.szContent);

        string content = msg.szContent;
        // Every space is removed before the content is used; for example, "Room  will close"
        // becomes "Roomwillclose".
        string result_telL = content.Replace(" ", string.Empty);
        msg.szContent = result_telL;

        // The type is a bit field. GMT_CLOSE_ROOM is tested first and returns, so a message with
        // both bits set shows only the close dialog, whose confirm callback moves to the hall.
        // Only GMT_NORMAL raises OnSystemMessageEvent, always with value -1.
        if ((msg.wMessageType & (int)GameMessageType.GMT_CLOSE_ROOM) != 0)
        {
            Global.Instance.Dialog.ShowOne(msg.szContent, delegate() {
                Global.Instance.SceneManager.ToHallScene();
                });
            //结算过之后才返回大厅，防止闪回
            return;
        }
        if ((msg.wMessageType & (int)GameMessageType.GMT_NORMAL) != 0)
        {
            nMsgType = -1;
            _event.OnSystemMessageEvent(msg, nMsgType);
        }
    }

    //系统信息 
    void OnSystem_PhoneAdditionMsg(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Same conversion as the speaker handler, but the type and loop count come from the
        // packet, bBigSpeaker is always 1, and no horn count changes.
        CMD_GR_Addition_Message additionMsg = new CMD_GR_Addition_Message(buf);
        //转户跑马灯消息
        CMD_All_GameMsg gameMsg = new CMD_All_GameMsg();
        gameMsg.dwMsgType = additionMsg.wMessageType;
        gameMsg.dwMsgUserID = additionMsg.dwMsgUserID;
        gameMsg.dwUserVip = additionMsg.dwUserVip;
        gameMsg.szContent = additionMsg.szContent;
        gameMsg.szNickName = additionMsg.szNickName;
        gameMsg.wMessageLoopCount = additionMsg.wMessageLoopCount;
        gameMsg.bBigSpeaker = 1;
        gameMsg.bVipOverTime = additionMsg.bVipOverTime;
        Global.Instance.Dialog.ReceiveBoardcast(gameMsg);
        _event.OnSystemAdtionMessageEvent(gameMsg);
        DRAVOLIN.Debug.Log("消息 gameMsg.dwMsgType = " + gameMsg.dwMsgType + " gameMsg.szNickName = " + gameMsg.szNickName + " gameMsg.szContent = " + gameMsg.szContent);
    }
	
	/// <summary>
	/// 解析房间的android服务器传过来的数据
	/// </summary>
	/// <param name="buffer"></param>
	public void ResolveDataInfo(byte[] buffer)
	{
		// Entry point for every received room packet. Null buffers and anything shorter than the
		// 8-byte header are dropped silently.
		if (buffer == null || buffer.Length < 8)
		{
			return;
		}
		// ReadHead advances buf past the header, so handlers receive buf positioned at the first
		// payload byte.
		ByteBuffer buf = new ByteBuffer(buffer);
		CMD_Head cmdHead = ReadHead(buf);

		int nMainID = cmdHead.CommandInfo.wMainCmdID;
		int nSubID = cmdHead.CommandInfo.wSubCmdID;
        // The payload must fit in the received bytes. For example, wDataSize 20 with a 20-byte
        // buffer gives size 12 and passes; wDataSize 6 gives -2, and wDataSize 40 with a 20-byte
        // buffer gives 32 > 12, so both are rejected with a warning.
        int size = cmdHead.CmdInfo.wDataSize - 8;    // 去掉包头大小
		if (size < 0 || size > buffer.Length - 8)
		{
			DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---包长度不符 MainId:" + nMainID + " subID=" + nSubID + " size=" + cmdHead.CmdInfo.wDataSize + " len=" + buffer.Length);
			return;
		}
		if (_dictMainProcesser.ContainsKey(nMainID) == false)
		{
			DRAVOLIN.Debug.LogWarning("<color=orange>[Warning]</color>---找不到MainId:" + nMainID + "的处理函数, subID=" + nSubID);
			return;
		}
        // Only the main id is checked here; the matching main processor resolves the sub id.
        _dictMainProcesser[nMainID](nSubID, ref buf, ref cmdHead, buffer, size);
	}
	//--------------------------------------------注册各协议消息的处理函数 End-------------
	
	//--------------------------------------------房间发送消息 Start -----------------------
    public void SendFriendCreateRoom(byte roomKind, int nRoomCard, int nRoomTime, int nRoomBaseScore, byte cbRoomType, bool bAgreenSit)
    {
        // Fills in the creation request and calls Init with the personal-room main id and the
        // create sub id. The reply arrives under SUB_GR_CREATE_ROOM and is handled by
        // OnFriend_CreateRoom.
        CMD_GR_CreateRoom msg = new CMD_GR_CreateRoom();
        msg.bAgreeSit = bAgreenSit;
        msg.cbRoomKind = roomKind;
        msg.dwRoomCard = nRoomCard;
        msg.dwRoomTimes = nRoomTime;
        msg.cbRoomType = cbRoomType;
        msg.dwRoomBase = nRoomBaseScore;
		msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_GR_CREATE_ROOM);
    }

    //好友模式--创建房间回复
    void OnFriend_CreateRoom(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Passes the result, error text and room code to the personal room data's create event.
        CMD_GR_CreateResult msg = new CMD_GR_CreateResult(buf);
        DRAVOLIN.Debug.Log("<color=green>创建房间完成：" + msg.dwResult + ":" + msg.dwRoomCode + "</color>==>" + msg.szErrorDescribe);
        Player.Instance.personalRoomData._event.OnCreateRoomEvent(msg.dwResult, msg.szErrorDescribe, msg.dwRoomCode);
    }

    //加入房间
    public void SendFriendJoinRoom(int nRoomCode)
    {
        // Only the room code is filled in; the reply is handled by OnFriend_JoinRoom.
        CMD_GR_JoinRoom msg = new CMD_GR_JoinRoom();
        msg.dwRoomCode = nRoomCode;
        msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_GR_JOIN_ROOM);
    }

    //好友模式--加入房间回复
    void OnFriend_JoinRoom(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Passes the result, message type and error text to the join event; Receive_UserEnter
        // raises the same event when a DA table is full.
        CMD_GR_JoinResult msg = new CMD_GR_JoinResult(buf);
        Player.Instance.personalRoomData._event.OnJoinRoomEvent(msg.dwResult, msg.wMessageType, msg.szErrorDescribe);
    }

    //好友模式--玩家请求坐下提示
    void OnFriend_SitRoomReqNtf(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Passes the requesting user's ids, nickname, gender and head URL to the sit-request
        // event; SendFriendSitRoomOP answers with the same user, table and chair ids.
        CMD_GR_AgreeRequest msg = new CMD_GR_AgreeRequest(buf);
        Player.Instance.personalRoomData._event.OnSitReqEvent(msg.dwTargetUserID, msg.dwTableID, msg.dwChairID, msg.szNickName, msg.cbGender, msg.szHeadUrl);
    }

    //发送玩家同意/不同意
    public void SendFriendSitRoomOP(int nTargetUserId, int nTableId, int nChairId, bool bAgreen)
    {
        // bAgree is the answer to a sit request identified by the same target user, table and
        // chair ids as in the notification.
        CMD_GR_AgreeOP msg = new CMD_GR_AgreeOP();
        msg.dwTargetUserID = nTargetUserId;
        msg.dwTableID = nTableId;
        msg.dwChairID = nChairId;
        msg.bAgree = bAgreen;
        msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_GR_AGREE_OP);
    }

    //好友模式--房间信息
    void OnFriend_RoomInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        CMD_GR_RoomInfo msg = new CMD_GR_RoomInfo(buf);
        DRAVOLIN.Debug.Log("<color=green>[log]</color>---获得房间信息：code->" + msg.dwRoomCode + " tableId->" + msg.dwTableID);
        // The room info is stored before the event is raised, so subscribers can already read the
        // current room from personalRoomData.
        Player.Instance.personalRoomData.SetCurRoomInfo(msg);
        Player.Instance.personalRoomData._event.OnRoomInfoNtfEvent(msg.dwRoomCode, msg.dwTableID, msg.dwBaseScore, msg.dwRoomTimes);
    }

    //好友模式--解散房间
    public void SendFriendDissMissGame(int nTableId)
    {
        CMD_GR_DissMissGame msg = new CMD_GR_DissMissGame();
        msg.dwTableID = nTableId;
        msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_DISSMISSGAME);
    }
    //好友模式--解散房间完成回复
    public void OnFriend_DissMissGame(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Passes the result and text to the dismiss event before logging.
        CMD_GR_DissMissResult msg = new CMD_GR_DissMissResult(buf);
        Player.Instance.personalRoomData._event.OnDissMissGameEvent(msg.dwResult, msg.szErrorDescribe);
        DRAVOLIN.Debug.Log("<color=orange>[Warning]</color>---   收到房间解散：");
    }

    //好友模式--踢人
    public void SendFriendKickUser(int nTargetUserId, int nTableId)
    {
        // Identifies the user to remove by table id and target user id; the outcome arrives at
        // OnFriendKickUserResult.
        CMD_GR_KickUser msg = new CMD_GR_KickUser();
        msg.dwTableID = nTableId;
        msg.dwTargetID = nTargetUserId;
        msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_GR_KICK_USER);
    }
    //好友模式--踢人完成回复
    void OnFriendKickUserResult(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Passes the kick result and error text to the kick event.
        CMD_GR_KickUserResult msg = new CMD_GR_KickUserResult(buf);
        Player.Instance.personalRoomData._event.OnKickUserEvent(msg.dwResult, msg.szErrorDescribe);
    }



    //请求房间战绩
    public void Send_ReqInRoomRecord(int nTableId)
    {
        // Requests the record for one table under the personal-room main id.
        CMD_GR_UserWin msg = new CMD_GR_UserWin();
        msg.dwTableID = nTableId;
        msg.Init((int)MDM.MDM_GR_PERSONAL, (int)SUB_GR_PERSONAL_TAG.SUB_UserWin);
    }




    // 连接瘾房间
    public void ConnectRoom()
    {
        DRAVOLIN.Debug.Log("点击房间按钮 time = " + Time.time);
        // Match scenes always show loading variant 1.
        if(Player.Instance.m_SceneType == Define.m_SceneTypeMatch)
        {
            Global.Instance.Dialog.Show(DialogType.Loading, 1);
        }
        else
        {
            // Other scenes map the scene id to loading variants 2 through 9, and any scene id not
            // listed keeps 0. The connection request is sent after the dialog is shown, for
            // Scene_Room with login detail.
            int nIndex = 0;
            if(Player.Instance.m_SceneID == Define.m_SceneID_OX)
            {
                nIndex = 2;
            }
            else if(Player.Instance.m_SceneID == Define.m_SceneID_BJ)
            {
                nIndex = 3;
            }
            else if(Player.Instance.m_SceneID == Define.m_SceneID_Thirteen)
            {
                nIndex = 4;
            }
            else if (Player.Instance.m_SceneID == Define.m_SceneID_WHMJ)
            {
                nIndex = 5;
            }
            else if (Player.Instance.m_SceneID == Define.m_SceneID_HWEDY)
            {
                nIndex = 6;
            }
			else if (Player.Instance.m_SceneID == Define.m_SceneID_GDY)
			{
				nIndex = 7;
			}
            else if (Player.Instance.m_SceneID == Define.m_SceneID_Fishing)
            {
                nIndex = 8;
            }
            else if (Player.Instance.m_SceneID == Define.m_SceneID_DA)
            {
                nIndex = 9;
            }
			Global.Instance.Dialog.Show(DialogType.Loading, nIndex);
        }
		RecordMsg("点击房间按钮");
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Room, NetDetailType.Login);
    }
	
	//发送登录
    public void SendLogonByUserID()
    {
        try
        {
            // The table user list is cleared before logon, so users from an earlier table do not
            // carry over into a new or reconnecting session. Any exception while building the
            // request is logged and shown in a single-button dialog.
            Player.Instance.m_TableUserList.Clear();
            CMD_GR_LogonByUserID logon = new CMD_GR_LogonByUserID();
            logon.dwPlazaVersion = Player.Instance.m_PlazaVersion;
            logon.bHasVideo = 0;
            logon.dwProcessVersion = 0;
            logon.dwUserID = Player.Instance.dwUserID;
            // The password is padded with NUL characters to 33 UTF-8 bytes; for example, "abc"
            // gets 30 NULs appended.
            logon.szPassWord = Get4scalPassword(Player.Instance.szPassword, 33);
            logon.Init((int)MDM.MDM_GP_LOGON, (int)SUB_GP_LOGON.SUB_GP_LOGON_USERID);
			DRAVOLIN.Debug.Log("开始发送消息 time = " + Time.time);
			RecordMsg("连接成功后发送进入房间消息 !");
        }
        catch (Exception err)
        {
            DRAVOLIN.Debug.Log("进入房间:" + err.Message);
            Global.Instance.Dialog.ShowOne("进入房间:" + err.Message, null);
        }
    }

    // 设置游戏客户端，根据不同场景类型设置不同的游戏客户端
    public void OnSetGameClientKernel()
	{
        DRAVOLIN.Debug.Log("<color=cyan>OnSetGameClientKernel~~~~</color>");
        if (Player.Instance.m_SceneID == Define.m_SceneID_DA)
        {
            // DA, Fishing and GDY get a game client; every other scene clears it, so game messages for
            // them are queued or dropped.
            OnSetGameClient(DaAClientKernel.GetDaAResolveData(Player.Instance.m_SceneType));
        }
        else if(Player.Instance.m_SceneID == Define.m_SceneID_Fishing){
            // Fishing also registers its own processors after it becomes the client.
            OnSetGameClient(FishingResolveData.Instance);
            FishingResolveData.Instance.RegisterProcesser();
        }else if (Player.Instance.m_SceneID == Define.m_SceneID_GDY)
        {
            OnSetGameClient(Sing_SK<GDY_Packet>.Instance);
        }else 
        {
            OnClearGameClient();
        }
	}
    public void LoadScene(System.Action fun = null) {
        // The client must be chosen first because the module name, path and scene name all come
        // from it. If the scene id maps to no client, nothing is loaded and fun is never handed
        // on.
        OnSetGameClientKernel();
        if (m_GameClient != null)
        {
            Global.Instance.SceneManager.LoadScene(m_GameClient.OnReturnModulName(), m_GameClient.OnReturnRelativeFilePath(), m_GameClient.OnReturnSceneName(), fun);
        }
    }

	//发送坐下
	private void Send_SitDown(int nTableId, int nChairId)
	{
		try
		{
			// Requests a random seat: table -1, the random chair constant, and an empty password
			// padded to 33 bytes. Errors are only logged.
			CMD_GR_UserSitReq sit = new CMD_GR_UserSitReq();
			sit.wTableID = -1;
			sit.wChairID = (short)NetProtocol.RANDOM_CHAIRID;
			sit.cbPassLen = 0;
			sit.szTablePass = Get4scalPassword("", 33);
			sit.Init((int)MDM.MDM_GR_USER, (int)SUB_GR_USER.SUB_GR_USER_SIT_RANDOM);
		}
		catch (Exception error)
		{
			DRAVOLIN.Debug.Log(error.Message);
		}
	}

    //发送坐下比赛
    public void Send_SitDown_Match()
    {
        DRAVOLIN.Debug.Log("请 求 参 赛 !");
        RecordMsg("请 求 参 赛 !");
        // Asks for table 0, chair 0, with a padded empty password of length 33, and sets
        // m_bMatchFirst after the request is built.
        CMD_GR_UserSitReq sit = new CMD_GR_UserSitReq();
        sit.wTableID = 0;
        sit.wChairID = 0;
        sit.cbPassLen = 33;
        sit.szTablePass = Get4scalPassword("", 33);
        sit.Init((int)MDM.MDM_GR_USER, (int)SUB_GR_USER.SUB_GR_USER_SIT_REQ);
        Player.Instance.m_bMatchFirst = true;
    }

    /// <summary>
    /// Sends a header-only stand-up request; Send_LeaveDesk sends the same packet and also resets
    /// rc_Num.
    /// </summary>
    public void Send_StandUp()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_STANDUP_REQ);
    }

    //好友模式发送坐下
    public void Send_SitDown_Personal(int nTableId, int nChairId)
    {
        // A -1 in either id turns the call into a stand-up request. Otherwise both ids are cast to
        // short, so they must fit in a short.
        if (nTableId == -1 || nChairId == -1)
        {
            OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_STANDUP_REQ);
            return;
        }
        CMD_GR_UserSitReq sit = new CMD_GR_UserSitReq();
        sit.wTableID = (short)nTableId;
        sit.wChairID = (short)nChairId;
        sit.cbPassLen = 33;
        sit.szTablePass = Get4scalPassword("", 33);
        sit.Init((int)MDM.MDM_GR_USER, (int)SUB_GR_USER.SUB_GR_USER_SIT_REQ);
    }

    //聊天
    public void SendChat(string content)
    {
        sendChat(content, false);
    }

    //聊天
    public void SendVIPChat(string content)
    {
        sendChat(content, true);
    }
    /// <summary>
    /// wChatLength is the UTF-8 byte count, not the character count; for example, "你好" has 2
    /// characters but 6 bytes. isVIP is passed to Send, and SendVIPChat sets it to true.
    /// </summary>
    private void sendChat(string content,bool isVIP = false)
    {
        CMD_GR_SendUserChat chat = new CMD_GR_SendUserChat();
        byte[] btTemp = System.Text.Encoding.UTF8.GetBytes(content);

        chat.wChatLength = (short)btTemp.Length;
        chat.crFontColor = 1;
        chat.dwSendUserID = Player.Instance.dwUserID;
        chat.dwTargetUserID = 0;
        chat.szContent = content;
        chat.Send(isVIP);
    }

    //发送喇叭消息
    public void SendBroadcast(string content)
    {
        // Follows the same length rule as chat, but keeps the byte count as an int. After sending,
        // the raw bytes are logged joined by underscores; for example, "hi" logs "104_105_".
        CMD_GR_SPEAKER speaker = new CMD_GR_SPEAKER();
        speaker.crFontColor = 1;
        speaker.dwSendUserID = Player.Instance.dwUserID;
        speaker.szChatMessage = content;
        byte[] tempMsg = Encoding.UTF8.GetBytes(content);
        speaker.wChatLength = tempMsg.Length;
        speaker.Send();

        string s = "";
        foreach (var tg in tempMsg)
        {
            s = s + tg + "_";
        }
        DRAVOLIN.Debug.Log(s);

        DRAVOLIN.Debug.Log("发送喇叭消息:" + speaker.szChatMessage + " wChatLength = " + speaker.wChatLength);
    }

    /// <summary>
    /// Writes an 8-byte header whose size field is 8 and sends exactly those 8 bytes. Every request
    /// here without a payload uses this method.
    /// </summary>
    public void OnlySendHead(short mainId, short subId)
    {
        ByteBuffer buffer = new ByteBuffer();
        WriteHead(buffer, 8, mainId, subId);   // 仅包头
        byte[] sendBuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendBuf, 0, 8, 10000);
    }

    // 离开桌子
    public void Send_LeaveDesk()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_STANDUP_REQ);
        // Resets the reconnect counter after the stand-up request, which Send_StandUp does not do.
        NetworkManager.rc_Num = 0;
    }

    //离开游戏房间
    public void Send_ExitGame()
    {
        // Also flags a forced exit on the lobby data before the reconnect counter is reset.
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_LEFT_GAME_REQ);
		LobbyResolveData.Instance.SetForceExit(true);
        NetworkManager.rc_Num = 0;
    }
	
    //发送准备
    public void Send_Ready()
    {
        // The ready request uses the frame main id together with a sub id taken from the user
        // enum.
        OnlySendHead((short)MDM.MDM_GF_FRAME, (short)SUB_GR_USER.SUB_GR_USER_READY);
    }

    /// <summary>
    /// Shows loading variant 0 and clears the table user list before asking for another chair, so
    /// the new table's user packets rebuild the list.
    /// </summary>
    public void Send_ChangeDesk()
    {
        Global.Instance.Dialog.Show(DialogType.Loading, 0);
        Player.Instance.m_TableUserList.Clear();
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_USER_CHAIR_REQ);
    }

    //发送无牌暗注
    public void Send_NotCard_DDZ()
    {
        // Header-only request with a DDZ sub id under the game-frame main id.
        OnlySendHead((short)MDM.MDM_GM_GAME_FRAME, (short)SUB_GF_DDZ.SUB_S_UP_NOSHOWCARD);
    }
    //查询场景信息
    public void Send_QuerstScene(short subID)
    {
        // The caller picks the sub id; the request is header-only.
        OnlySendHead((short)MDM.MDM_GM_GAME_FRAME, subID);
    }

    //发送请求排名
    public void Send_Match_Rank()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_MATCH_RANK);
    }

    //请求比赛奖励
    public void Send_Match_Reward()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_MATCH_REWARD);
    }
    //请自己排名
    public void Send_Match_SelfOrder()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_MATCH_SCORE);
    }

    //发送进入房间
    public void Send_EnterRoom(int nDefaultScenState = 0, bool bReloadScene = true)
    {
        if (Player.Instance.personalRoomData.IsInPersonalRoom() && Player.Instance.m_SceneID == Define.m_SceneID_WHMJ)
        {
            string current = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if(current.CompareTo(Define.SceneName_WHMJ) == 0)
            {
                //is reconnect
                bReloadScene = false;
            }
        }

        // The scene state is overwritten with the caller's value, 0 by default, before sending;
        // OnSetGameSceneLoaded later passes this value to the client.
        Player.Instance.m_SceneState = nDefaultScenState;
        DRAVOLIN.Debug.Log("发送进入房间");
        // The packet is the 8-byte header plus one payload byte, so both the size field and the
        // send length are 9. The byte written is 0.
        int head_size = 9;                                          // 包头 + 1字节
        ByteBuffer buffer = new ByteBuffer();
        Instance.WriteHead(buffer, (short)head_size, (short)MDM.MDM_GF_FRAME, (short)SUB_GF.SUB_GF_INFO_REQ);
        buffer.WriteByte(0);                  //查询离线信息，0不查询，查询状态：1,游戏场景，2空闲场景，3断线场景
        byte[] sendBuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendBuf, 0, head_size, 10000);
    }

    // 屏蔽语音消息
    public void SendShieldTalk(int shieldTargetUserID)
    {
        // The packet is the 8-byte header plus one 4-byte user id, giving 12 bytes, which is both
        // the size field and the send length.
        int head_size = 12;          // 包头 + 4
        ByteBuffer buffer = new ByteBuffer();
        Instance.WriteHead(buffer, (short)head_size, (short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_SHIELD_TALK);
        buffer.WriteInt(shieldTargetUserID);
        byte[] sendBuf = buffer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(sendBuf, 0, head_size, 10000);
    }

    //发送录音消息
    public void Send_Talk(int nTableId, int nChairId, string strURL)
    {
        CMD_GF_UserTalk talk = new CMD_GF_UserTalk();
        talk.dwTableID = nTableId;
        talk.dwChairID = nChairId;
        // The URL is padded with NUL characters to 200 UTF-8 bytes; a longer URL is passed
        // unchanged.
        talk.strTalkURL = Get4scalPassword(strURL, 200);
        talk.Init((int)MDM.MDM_GR_USER, (int)SUB_GF_TAG.SUB_GF_USER_TALK);
    }
	
	// 重连
	public void ReConnectClient()
	{
        // Reconnecting repeats the normal logon, which clears the table user list again.
        DRAVOLIN.Debug.Log("发送重连消息count = " + NetworkManager.count);
		SendLogonByUserID();
	}
	

    //写协议包的头
	public void WriteHead(ByteBuffer buffer, short size, short mainId, short subId)
    {
        // The header is 8 bytes: a 2-byte total size that includes the header, a 1-byte check code
        // written as 0, a 1-byte version, a 2-byte main id and a 2-byte sub id. ReadHead reads the
        // same fields in the same order. A null buffer writes nothing and returns quietly.
        if(buffer == null)
        {
            return;
        }
        buffer.WriteShort(size);//wDataSize  包的大小，包括头
        buffer.WriteByte(0);        //cbCheckCode 包的校验码
        buffer.WriteByte(65);       //cbMessageVer 包的版本号
        buffer.WriteShort(mainId);  //主命令码
        buffer.WriteShort(subId);   //子命令码
    }

    //读取协议包头 
    public CMD_Head ReadHead(ByteBuffer buffer)
    {
        // Reads the header in the order WriteHead writes it and leaves the buffer positioned at
        // the payload.
        CMD_Head cmdHead = default(CMD_Head);
        cmdHead.CmdInfo.wDataSize = buffer.ReadShort();
        cmdHead.CmdInfo.cbCheckCode = buffer.ReadByte();
        cmdHead.CmdInfo.cbMessageVer = buffer.ReadByte();
        cmdHead.CommandInfo.wMainCmdID = buffer.ReadShort();
        cmdHead.CommandInfo.wSubCmdID = buffer.ReadShort();
        return cmdHead;
    }
    //获取结构对齐大小, offset：包头大小 或0
    public int GetReadSize(ByteBuffer buffer, int offset)
    {
        // Returns the bytes consumed since offset, rounded up to a multiple of 4. For example,
        // position 53 with offset 8 gives 45, which rounds to 48; position 56 gives exactly 48. A
        // null buffer gives 0.
        if(buffer == null)
        {
            return 0;
        }
        int size = buffer.GetCurPos() - offset;
        if ((size % 4) > 0)
        {
            size = ((size / 4) + 1) * 4;
        }
        return size;
    }

    //--------------------------------------------处理收到的消息 Start-------------
    //收到进入房间消息--游戏服务器把进入房间发给客户端之后，客户端会发送坐下消息
    void ReceiveEnterRoom()
    {
        // Clears the loaded flag, which also discards pending scene and game messages, before
        // switching scenes, so packets that arrive during the load are buffered. Without a game
        // client nothing happens.
        DRAVOLIN.Debug.Log("ReceiveEnterRom");
        if (m_GameClient != null)
        {
            DRAVOLIN.Debug.Log("ReceiveEnterRom" + m_GameClient.OnReturnModulName() + ":" + m_GameClient.OnReturnSceneName());
            OnSetGameSceneLoaded(false);
            // The path argument is passed empty here, whereas LoadScene passes the client's
            // relative file path.
            Global.Instance.SceneManager.ToGameScene(m_GameClient.OnReturnModulName(), string.Empty, m_GameClient.OnReturnSceneName());
        }
    }
    /// <summary>
    /// Header-only request for the room user list.
    /// </summary>
    void Send_UserList()
    {
        OnlySendHead((short)MDM.MDM_GR_USER, (short)SUB_GR_USER.SUB_GR_GET_USER_LIST);
    }

    /// <summary>
    /// Hides dialogs and returns to the hall, unless already in the hall or in a match scene.
    /// </summary>
    void FailToRoom()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
        if (Global.Instance.SceneManager.m_CurSence != SceneEnum.Scene_Hall && Player.Instance.m_SceneType != Define.m_SceneTypeMatch)
        {
            Global.Instance.SceneManager.ToHallScene();
        }
    }
    public string Get4scalPassword(string password, int len)
    {
        return Get4scalPasswordCN(password, len);
    }


    /// <summary>
    /// Pads to len UTF-8 bytes with NUL characters. For example, "abc" with len 33 gets 30 NULs,
    /// and "中文" has 6 bytes and gets 27. A string that already has len bytes or more is returned as
    /// is, not truncated.
    /// </summary>
    public string Get4scalPasswordCN(string str, int len)
    {
        string s = str;
        int curLen = Encoding.UTF8.GetBytes(s).Length;
        if (curLen >= len)
        {
            return s;
        }
        byte[] zeros = new byte[len - curLen];
        s += System.Text.ASCIIEncoding.ASCII.GetString(zeros);
        return s;
    }


    void Receive_EnterRomm_Succeed(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (buf == null)
        {
            return;
        }
        // Only the user id is read and logged; state changes wait for the finish packet.
        int userID = buf.ReadInt();
        DRAVOLIN.Debug.Log("房间登录成功 UserID = " + userID + "Time = " + Time.time);
    }
	
    //登陆失败 
    void Receive_EnterRomm_Fail(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
        if (buf == null)
        {
            return;
        }
        // Stores the error code on NetworkManager, shows the description with FailToRoom as the
        // confirm callback, closes the connection, and then raises logon finish with the server's
        // error code and text.
        CMD_GR_LogonError logon = new CMD_GR_LogonError(buf);
        NetworkManager.m_ErrorCode = logon.lErrorCode;

        string str = logon.szErrorDescribe;
        
        Global.Instance.Dialog.ShowOne(str, FailToRoom);

        Global.Instance.NetworkManager.Close();
        DRAVOLIN.Debug.Log(logon.szErrorDescribe);
        _event.OnLogonFinishEvent(logon.lErrorCode, logon.szErrorDescribe);
    }
	
	// 收到房间登录完成
	void Receive_EnterRomm_Finish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
		DRAVOLIN.Debug.Log("房间登录完成 time = " + GetCurTime() + 
                     "玩家状态 = " + Player.Instance.m_UserState + 
                     " 桌子ID = " + Player.Instance.nTableID+ "Time = " + Time.time);
        RecordMsg("房间登录完成, 发送玩家坐下请求");
        // A user already playing at a valid table is treated as a reconnect. Enter-room is sent
        // unless the personal-room connect flag is set; in that case the flag is reset to false
        // instead. The event fires with result 0 either way.
        if (Player.Instance.m_UserState >= Define.US_PLAYING && Player.Instance.nTableID != Define.INVAILD_TABLE)
        {
            DRAVOLIN.Debug.Log("断线重连状态下，发送玩家坐下请求" + NetworkManager.count);
            if (Player.Instance.personalRoomData.ConnectRoomByPersonal == false)
            {
                Send_EnterRoom();
            }
            else
            {
                Player.Instance.personalRoomData.ConnectRoomByPersonal = false;
            }
            RecordMsg("断线重连状态下，发送玩家坐下请求");
            _event.OnLogonFinishEvent(0, "");
        }
        else
        {
            // On a fresh entry, game scenes pick a loading variant by scene id, using
            // ConnectRoom's mapping without Fishing and DA. Match scenes show variant 1 and
            // immediately request a match seat. m_bEnterRoom is re-armed so Receive_UserState may
            // send one enter-room request.
            if (Player.Instance.m_SceneType == Define.m_GameType)
            {
                int nIndex = 0;
                if (Player.Instance.m_SceneID == Define.m_SceneID_OX)
                {
                    nIndex = 2;
                }
                else if (Player.Instance.m_SceneID == Define.m_SceneID_BJ)
                {
                    nIndex = 3;
                }
                else if (Player.Instance.m_SceneID == Define.m_SceneID_Thirteen)
                {
                    nIndex = 4;
                }
                else if (Player.Instance.m_SceneID == Define.m_SceneID_WHMJ)
                {
                    nIndex = 5;
                }
                else if (Player.Instance.m_SceneID == Define.m_SceneID_HWEDY)
                {
                    nIndex = 6;
                }
                else if(Player.Instance.m_SceneID == Define.m_SceneID_GDY)
                {
                    nIndex = 7;
                }
                Global.Instance.Dialog.Show(DialogType.Loading, nIndex);
            }
            else if (Player.Instance.m_SceneType == Define.m_SceneTypeMatch)
            {
                Global.Instance.Dialog.Show(DialogType.Loading, 1);
                Send_SitDown_Match();
            }
            m_bEnterRoom = true;                                    //可以发送坐下请求
            DRAVOLIN.Debug.Log("正   常   路    线");
            RecordMsg("正   常   路    线");
            // Both branches raise logon finish with 0 and an empty description.
            if (Player.Instance.m_UserState <= Define.US_FREE &&
                Player.Instance.personalRoomData.IsInPersonalRoom())
            {
                //触发进入游戏房间完成事件
                _event.OnLogonFinishEvent(0, "");
            }
            else
            {
                _event.OnLogonFinishEvent(0, "");
            }
        }
	}

    //收到坐下失败
    void Receive_Sit_Fail(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
        // Prepends the localized sit-failure text. Inside a personal room only an OK box is shown.
        // Elsewhere, FailToRoom is wired to both a message box and a dialog, and the connection is
        // closed. The sit-failed event fires in every case.
        CMD_GR_SitFailed msg = new CMD_GR_SitFailed(buf);
        string str = BeforeLoad.Instance.Chinese.m_sitDownFailure + msg.szFailedDescribe;

        if (Player.Instance.personalRoomData.IsInPersonalRoom())
        {
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, str, null, null, null, false, true);
        }
        else
        {
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, str, FailToRoom, null, null, false, true);
            Global.Instance.Dialog.ShowOne(str, FailToRoom);
            Global.Instance.NetworkManager.Close();
        }
        _event.OnSitFailedEvent();
        // Afterwards the current scene is set to the enum matching the scene id; ids not listed
        // leave m_CurSence unchanged. BH_B3 maps to Scene_BS.
        if (Player.Instance.m_SceneID == Define.m_SceneID_DDZ)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_DDZ;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_SK)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_SK;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_SK_4)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_SK_4;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_GDY)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_GDY;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_GD)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_GD;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_BH)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_BH;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_BH_B3)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_BS;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_DC)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_DC;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_Fishing)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_FISHING;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_OX)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_NN;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_DA)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_DA;
        }
        else if (Player.Instance.m_SceneID == Define.m_SceneID_BJ)
        {
            Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_BJ;
        }
    }

    //收到桌子消息--判断能否进入桌子
    void Receive_DeskMsg(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if (buf == null)
        {
            return;
        }
        CMD_GR_TableStatus msg = new CMD_GR_TableStatus(buf);
        // Once the player has a table, status for other tables is ignored. With INVAILD_TABLE,
        // every table's status is applied, so the last packet received decides bCanSit.
        if (msg.wTableID != Player.Instance.nTableID && Player.Instance.nTableID != Define.INVAILD_TABLE)
        {
            return;
        }
        // bCanSit is true only when the table is neither playing nor locked.
        if (msg.bPlayStatus == 0 && msg.bTableLock == 0)
        {
            Player.Instance.bCanSit = true;
        }
        else
        {
            Player.Instance.bCanSit = false;
        }
    }
	
	//玩家进入
    void Receive_UserEnter(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        if(buf == null)
        {
            return;
        }
        tagUserInfoHead head = new tagUserInfoHead();
        head.Init(buf);
        //比赛数据         
        int furSize = GetReadSize(buf, 8);
        // The fixed user header is read first, and GetReadSize rounds its length up to 4 bytes so
        // the extended fields start at the aligned offset. For example, bufferSize 100 and a
        // 45-byte header give furSize 48, so the helper scans 52 bytes from offset 56 of the raw
        // packet. Only the nickname field is decoded, as UTF-8; other descriptors are skipped.
        int remainSize = bufferSize - furSize;

        CRecvPacketHelper helper = new CRecvPacketHelper(buffer, (8 + furSize), remainSize);
        List<AddPackData> _AddPackData = helper.GetData();
        foreach (AddPackData data in _AddPackData)
        {
            switch (data.WDataDescribe)
            {
                case (int)DTP.DTP_GR_NICK_NAME:
                    {
                        head.szNickName = System.Text.Encoding.UTF8.GetString(data.buff);
                        break;
                    }
            }
        }


        //将玩家添加至房间列表里去
        Player.Instance.AddRoomUserList(head);

        DRAVOLIN.Debug.Log("用户进入:TableID: " + head.wTableID.ToString() + 
                      " 自己： " + Player.Instance.nTableID.ToString() + 
                      "用户进入状态： " + head.cbUserStatus.ToString()+
                      "  NickName: "+head.szNickName);
        //更新玩家状态

        if (Player.Instance.dwUserID == head.dwUserID)
        {
            // For the local user's own entry, the table, seat and state are updated; in match
            // scenes the entry's score also becomes the match score.
            Player.Instance.nTableID = head.wTableID;
            Player.Instance.nSeatID = head.wChairID;
            Player.Instance.m_UserState = head.cbUserStatus;
            if (Player.Instance.m_SceneType == Define.m_SceneTypeMatch)
            {
                Player.Instance.m_MatchScore = head.lScore;
                DRAVOLIN.Debug.Log("用户进入 积分 = " + Player.Instance.m_MatchScore);
            }
        }
		// The user is already in the room list. From here, processing stops when the local user
		// has no table, when the entering user is the local user, or when the user sits at a
		// different table.
		if(Player.Instance.nTableID == Define.INVAILD_TABLE)
		{
		    return;
		}
		if(Player.Instance.dwUserID == head.dwUserID)
		{
		    return;
		}
		
		// 不是自己进，应当相同桌子
		if(Player.Instance.nTableID != head.wTableID)
		{
			return;
		}
       
        //人数限制
        if (Player.Instance.personalRoomData.IsInPersonalRoom()
            && Player.Instance.m_SceneID == Define.m_SceneID_DA)
        {
            // In a personal DA room, the user is added to the personal table list. If that reaches
            // Define.GAME_PLAYER users, a join event reports the room as full with the close-room
            // type, and processing stops.
            if (Player.Instance.personalRoomData
                .AddTableUserAndCheckTableIsFull(head, Define.GAME_PLAYER))
            {
                //房间人数已满
                Player.Instance.personalRoomData._event.OnJoinRoomEvent(
                    Define.CREATE_FRIEND_ROOM_OK,
                    (int)GameMessageType.GMT_CLOSE_ROOM,
                    "房间人数已满！");
                return;
            }
        }

        //判断用户状态 --- 空闲状态，则仅处理一下列表，不处理其他
        if (head.cbUserStatus != Define.US_FREE)
		{
            //将玩家添加至桌子上去
            Player.Instance.AddTableList(head);
            // Reached only for users whose status is not US_FREE; they are added to the table list
            // just above and passed to the game client. Free users stay only in the room list.
            if (m_GameClient != null)
            {
                m_GameClient.OnOrtherUserJoin(head);
            }
            else
            {
                DRAVOLIN.Debug.Log("游戏客户端句柄未设置 其他用户坐下有问题");
            }
		}
        // In match scenes, a playing user at a valid chair who is not yet in m_TableUserList is
        // added as an opponent. The client is notified before the list is updated.
        if(head.cbUserStatus == Define.US_PLAYING && 
            Player.Instance.m_SceneType == Define.m_SceneTypeMatch &&
            !Player.Instance.m_TableUserList.ContainsKey(head.dwUserID) &&
            head.wChairID != NetProtocol.INVALID_CHAIRID)
        {
            // 比赛场切换桌子时需要添加对手
            if (m_GameClient != null) {
                m_GameClient.OnOrtherUserJoin(head);
            }
            Player.Instance.AddTableList(head);
        }
    }

    //收到任务
    void Receive_FishingTask(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Builds a task model from the packet. When tasks already exist, the new task is shown
        // through ShowTaskEvent before it is added; when the list is empty, it is only added.
        CMD_GR_FishingTask msg = new CMD_GR_FishingTask(buf);
        DRAVOLIN.Debug.Log(msg._dwTotalNum.ToString());
        FishingTaskMoudle moudle = new FishingTaskMoudle();
        moudle.TaskeIndex = msg._wOrder;
        moudle.FishId = msg._wExtend;
        moudle.FishCount = msg._dwTotalNum;
        moudle.GainCoin = msg._dwGiftMoney;
        moudle.GainTrophy = msg._dwGiftLottery;
        moudle.RewardType = msg._cbTaskType;
        moudle.NowProcess = msg._dwProgressNum;
        DRAVOLIN.Debug.Log("order" + msg._wOrder);
        if (FishingTaskMoudleManager.Instance.ReturnTheTaskList().Count > 0) {
            FishingTaskMoudleManager.Instance.ShowTaskEvent(moudle);
        }
        FishingTaskMoudleManager.Instance.AddNewTask(moudle);
    }
    //收到任务完成
    void Receive_FishingTaskFinish(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Fills the same fields as a new task, but the model only drives the completion effect and
        // is not added to the task manager.
        CMD_GR_FishingTask msg = new CMD_GR_FishingTask(buf);
        FishingTaskMoudle moudle = new FishingTaskMoudle();
        moudle.TaskeIndex = msg._wOrder;
        moudle.FishId = msg._wExtend;
        moudle.FishCount = msg._dwTotalNum;
        moudle.GainCoin = msg._dwGiftMoney;
        moudle.GainTrophy = msg._dwGiftLottery;
        moudle.RewardType = msg._cbTaskType;
        moudle.NowProcess = msg._dwProgressNum;
        DRAVOLIN.Debug.Log("extend" + moudle.TaskeIndex);
        WelteRoScene.Instance._MainUI.PlayCompleteEffect(moudle);
    }

	//用户状态 --切桌子需要重新刷新状态
    void Receive_UserState(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
        // The order matters. The local user's own state is updated first, then other users'
        // table-list state. Users leaving to no table are removed and reported. Packets for other
        // tables, or arriving while the local user has no table, stop there. Only after that does
        // the status value choose the action.
        CMD_GR_UserStatus userStatus = new CMD_GR_UserStatus(buf);

        //更新Player的状态
        if (userStatus.dwUserID == Player.Instance.dwUserID)
        {
            Player.Instance.nTableID = userStatus.wTableID;
            Player.Instance.nSeatID = userStatus.wChairID;
            Player.Instance.m_UserState = userStatus.cbUserStatus;

            // Losing the own table re-arms m_bEnterRoom. Outside the hall, in a scene that is
            // neither match nor friend, a score of 0 or less shows the need-gold dialog.
            if (Player.Instance.nTableID == Define.INVAILD_TABLE)
            {
                DRAVOLIN.Debug.Log("=================更新用户状态消息============wTableID==-1===");
                m_bEnterRoom = true;
                if (Global.Instance.SceneManager.m_CurSence != SceneEnum.Scene_Hall && Player.Instance.m_SceneType != Define.m_SceneTypeMatch && Player.Instance.m_SceneType != Define.m_SceneTypeFriend && Player.Instance.lUserScore <= 0)
                {
                    Global.Instance.Dialog.Show(DialogType.NeedGold, 0);
                }
            }
        }
        else
        {
            Player.Instance.UpdateTableListState(userStatus.dwUserID, userStatus.cbUserStatus);
        }

        if (userStatus.wTableID == Define.INVAILD_TABLE && userStatus.dwUserID != Player.Instance.dwUserID)
        {
            // The client is told only when the user was actually in the table list.
            tagUserInfoHead head = Player.Instance.RemoveTableList(userStatus.dwUserID);
            if (head != null)
            {
                if (m_GameClient != null)
                {
                    m_GameClient.OnUserFreeStatus(userStatus);
                }
                DRAVOLIN.Debug.Log("对方退出桌子！");
            }
        }

        //无桌子  无座位，则退出
        if (Player.Instance.nTableID == Define.INVAILD_TABLE)
        {
            return;
        }
        if (userStatus.wTableID != Player.Instance.nTableID)
        {
            return;
        }


        if (userStatus.cbUserStatus == Define.US_SIT)
		{
            //判断是否可以进入桌子，如果可以直接进入房间
            if ( Player.Instance.m_SceneID == Define.m_SceneID_GDY ||
                 Player.Instance.m_SceneID == Define.m_SceneID_OX )
            {
                // GDY and OX seat users without checking bCanSit. Another user is looked up in the
                // room list, updated with the new chair and table, and added to the table. The
                // local user's own sit sends enter-room at most once, until m_bEnterRoom is
                // re-armed by a logon finish or by losing the table.
                if (userStatus.dwUserID != Player.Instance.dwUserID)
                {
                    //显示对方
                    tagUserInfoHead head = Player.Instance.FindRoomUserById(userStatus.dwUserID);
                    if (head == null)
                    {
                        DRAVOLIN.Debug.Log("对方坐下，但在用户列表中找不到对方！");
                        return;
                    }
                    head.dwUserID = userStatus.dwUserID;
                    head.cbUserStatus = userStatus.cbUserStatus;
                    head.wChairID = userStatus.wChairID;
                    head.wTableID = userStatus.wTableID;
                    Player.Instance.AddTableList(head);

                    //需要将用户状态分发到游戏内部
                    if (m_GameClient != null)
                    {
                        //游戏根据玩家坐下改变
                        m_GameClient.OnOrtherUserJoin(head);
                    }
                }
                else
                {
                    //需要查询房间信息--if no，reconnect
                    if (m_bEnterRoom)
                    {
                        Send_EnterRoom();
                        //不马上申请用户列表
                        m_bEnterRoom = false;
                    }
                }
            }
            else
            {
                // Other scenes require bCanSit from the last table status. The local user's own
                // sit sends enter-room unless the personal-room connect flag is set, in which case
                // the flag is reset instead. This path has no m_bEnterRoom guard.
                if (Player.Instance.bCanSit)
                {
                    if (userStatus.dwUserID != Player.Instance.dwUserID)
                    {
                        //显示对方
                        tagUserInfoHead head = Player.Instance.FindRoomUserById(userStatus.dwUserID);
                        if (head == null)
                        {
                            DRAVOLIN.Debug.Log("对方坐下，但在用户列表中找不到对方！");
                            return;
                        }
                        head.dwUserID = userStatus.dwUserID;
                        head.cbUserStatus = userStatus.cbUserStatus;
                        head.wChairID = userStatus.wChairID;
                        head.wTableID = userStatus.wTableID;
                        Player.Instance.AddTableList(head);

                        //需要将用户状态分发到游戏内部
                        if (m_GameClient != null)
                        {
                            //游戏根据玩家坐下改变
                            m_GameClient.OnOrtherUserJoin(head);
                        }
                    }
                    else
                    {

                        //需要查询房间信息--if no，reconnect
                        if (Player.Instance.personalRoomData.ConnectRoomByPersonal == false)
                        {
                            Send_EnterRoom();
                        }
                        else
                        {
                            Player.Instance.personalRoomData.ConnectRoomByPersonal = false;
                        }
                    }
                }
            }
		}
		//用户站起
		else if(userStatus.cbUserStatus == Define.US_FREE)
		{
            {
                DRAVOLIN.Debug.Log("玩家站起");
                if (m_GameClient != null)
                {
                    m_GameClient.OnUserFreeStatus(userStatus);
                }
            }
		}
		//用户预备
		else if(userStatus.cbUserStatus == Define.US_READY)
		{
            if (m_GameClient != null)
            {
                m_GameClient.OnUserReady(userStatus.wChairID, userStatus.dwUserID);
            }
        }
        //游戏开始
        else if (userStatus.cbUserStatus == Define.US_PLAYING)
		{
            _event.OnUserPlayEvent(userStatus);
        }
        else if(userStatus.cbUserStatus == Define.US_OFFLINE)
        {
            // The local user's own offline status makes the network manager report SE_OffLine; the
            // offline event fires for every user.
            if (userStatus.dwUserID == Player.Instance.dwUserID)
            {
                Global.Instance.NetworkManager.SocketNullError((int)SocketError.SE_OffLine);
            }
            string temp = "当前玩家状态：断线  sitID = " + userStatus.wChairID;
            DRAVOLIN.Debug.Log(temp);
            RecordMsg(temp);
            _event.OnUserOffLineEvent(userStatus);
        }
        // In match scenes this runs after the status branches, whatever the status. Users with no
        // table or chair are skipped. A known user who is not yet at the table and is not the
        // local user is added and passed to the client.
        if (Player.Instance.m_SceneType == Define.m_SceneTypeMatch)
        {
            if (userStatus.wTableID == Define.INVAILD_TABLE ||
                userStatus.wChairID == Define.INVAILD_CHAIR)
            {
                // 比赛场正在报名，不需要显示对方
                return;
            }
            // 比赛场，需要显示对方
            tagUserInfoHead head = Player.Instance.FindRoomUserById(userStatus.dwUserID);
            if (head == null)
            {
                DRAVOLIN.Debug.Log("对方坐下，但在用户列表中找不到对方！");
                return;
            }
            if (!Player.Instance.m_TableUserList.ContainsKey(head.dwUserID) && 
                head.dwUserID != Player.Instance.dwUserID)
            {
                Player.Instance.AddTableList(head);
                //需要将用户状态分发到游戏内部
                if (m_GameClient != null)
                {
                    //游戏根据玩家坐下改变
                    m_GameClient.OnOrtherUserJoin(head);
                }
            }
        }
    }
	//更新分数
	void Receive_UpdateGold(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
	{
        if (buf == null)
        {
            return;
        }
        CMD_GR_UserScore userScore = new CMD_GR_UserScore(buf);
        // The local user's own score goes to the match score in match scenes and to the user score
        // elsewhere. The client receives every score update, whether it belongs to the local user
        // or not.
        if (userScore.dwUserID == Player.Instance.dwUserID)
        {
            if (Player.Instance.m_SceneType == Define.m_SceneTypeMatch)
            {
                Player.Instance.m_MatchScore = userScore.UserScore.lScore;
            }
            else
            {
                Player.Instance.lUserScore = userScore.UserScore.lScore;
            }

        }
        if (m_GameClient != null)
        {
            m_GameClient.UpdateUserScore(userScore);
        }
    }

    //场景状态--扫雷要求，收到场景状态后再发送请求场景
    void Receive_SceneState(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Reads two bytes. The state is stored on Player for the later scene message; the look-on
        // flag is only logged.
        byte state = buf.ReadByte();
        byte canlookon = buf.ReadByte();
        Player.Instance.m_SceneState = state;
        DRAVOLIN.Debug.Log("场景状态 = " + state + " 允许旁观 = " + canlookon);
    }
    //收到场景信息
    void Receive_SceneInfo(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] bufs, int mSize)
    {
        // Copies mSize payload bytes from after the header. When a game client is set,
        // ReceiveEnterRoom has just cleared the loaded flag, so the payload is buffered here and
        // reaches the client through OnSetGameSceneLoaded(true).
        byte[] buffer = new byte[mSize];
        Buffer.BlockCopy(bufs, 8, buffer, 0, mSize);   // 跳过包头
        // 保留游戏场景消息
        DRAVOLIN.Debug.Log("收到进入场景信息11111111111 time = " + GetCurTime() + " " + Time.time);
        RecordMsg("收到进入场景信息 场景状态 = " + Player.Instance.m_SceneState);
        ReceiveEnterRoom();
        if (m_bGameSceneLoaded == false)
        {
            m_GameSeneBuffer = new ByteBuffer(buffer);
            m_GameSceneSize = mSize;
            DRAVOLIN.Debug.Log("保留游戏场景消息。。。。。。。。。。。。。。。。。。。。。。。。。。。。。。。" +
                        mSize + ":" + buffer.Length + ":" + buffer.Length);
        }
        else
        {
            //游戏客户端记录
            if (m_GameClient != null)
            {
                m_GameClient.OnGameSceneMessage((byte)(Player.Instance.m_SceneState), buf, buffer);
            }
            else
            {
                DRAVOLIN.Debug.Log("游戏场景消息-----------------游戏客户端为空");
            }
        }

        // In match scenes the reward table is requested unless it already holds exactly 10
        // entries.
        if (Player.Instance.m_SceneType == Define.m_SceneTypeMatch && Player.Instance.m_MatchRewardList.Count != 10)
        {
            Send_Match_Reward();
        }
    }

    //收到比赛时间
    void Receive_MatchTime(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Reads three ints in order: total time, current round, current time. The current time is
        // pushed to the match panel when the client provides one.
        Player.Instance.m_MatchTime.dwAllTimes = buf.ReadInt();
        Player.Instance.m_MatchTime.dwCurrentRounds = buf.ReadInt();
        Player.Instance.m_MatchTime.dwCurrentTimes = buf.ReadInt();

        string s = "收到比赛时间 = " + Player.Instance.m_MatchTime.dwCurrentTimes;
        DRAVOLIN.Debug.Log(s);
        Instance.RecordMsg(s);
        GameMatch script = GetMatchScript();
        if (script != null)
        {
            script.SetTime(Player.Instance.m_MatchTime.dwCurrentTimes);
        }
    }

    //比赛场 坐下成功
    void Receive_SitMatch_Succeed(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        DRAVOLIN.Debug.Log("比赛坐下成功!-----------------------------------");
    }

    //比赛场 坐下失败
    void Receive_SitMatch_Fail(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        DRAVOLIN.Debug.Log("比赛坐下失败");
        //坐下失败
        if (Global.Instance.SceneManager.m_CurSence == SceneEnum.Scene_Hall)
        {
            // In the hall, the failure text is shown, the connection is closed, and FailToRoom is
            // set as the callback. Inside a game, the match is marked for reset instead and the
            // packet is not read.
            CMD_GR_SitFailed msg = new CMD_GR_SitFailed(buf);
            string str = msg.szFailedDescribe;
            Global.Instance.Dialog.Hide(DialogType.None);
            Global.Instance.NetworkManager.Close();
            Global.Instance.Dialog.ShowOne(str, FailToRoom);
        }
        else
        {
            Player.Instance.m_bMatchReset = true;
            DRAVOLIN.Debug.Log("比赛 拆桌！！");
        }
    }

    //循环局数结束
    void Receive_Match_Round_End(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        DRAVOLIN.Debug.Log("收到比赛循环局数结束");
        // Both round end and full end go through ShowMatchReward, which does nothing without a
        // game client. A full end also sets m_bMatchAllEnd and hides dialogs.
        ShowMatchReward();
    }

    //比赛
    void Receive_Match_All_End(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        DRAVOLIN.Debug.Log("收到全部结束比赛");
        Player.Instance.m_bMatchAllEnd = true;

        ShowMatchReward();

        Global.Instance.Dialog.Hide(DialogType.None);
    }

    // 比赛 排名
    void Receive_Match_TopOder(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int size)
    {
        string s = string.Empty;
        Player.Instance.ClearMatchScore();
        // Each entry is five 4-byte ints, two bytes, a nickname of Define.GR_NICK_NAME bytes and 2
        // skipped bytes, taken as 56 bytes in all. size / 56 entries are read and any remainder is
        // ignored; for example, 560 and 580 bytes both give 10 entries. The list is cleared first
        // and ranked after every entry is added, and then the panel is refreshed.
        int num = size / 56;    // 每条排名数据大小
        for (int i = 0; i < num; i++)
        {
            tagOrderData t = new tagOrderData();
            t.dwUserID = buf.ReadInt();
            t.dwGameID = buf.ReadInt();
            t.dwUserVip = buf.ReadInt();
            t.lScore = buf.ReadInt();
            t.lOrder = buf.ReadInt();
            t.cbUserStatus = buf.ReadByte();
            t.cbVipOverTime = buf.ReadByte();
            t.czNickName = buf.ReadString(Define.GR_NICK_NAME);
            buf.ReadBytes(2);
            Player.Instance.AddMatchScore(t);
            s += ("id = " + t.dwUserID + " rank = " + t.lScore + "| ");
        }
        Player.Instance.RankMatchScore();

        GameMatch script = GetMatchScript();
        if (script != null)
        {
            script.UpdateRankScore();
        }

        DRAVOLIN.Debug.Log("收到前10排名    " + s);
    }

    // 比赛 奖励
    void Receive_Match_Reward(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int size)
    {
        DRAVOLIN.Debug.Log("收到比赛奖励");
        string s = string.Empty;
        Player.Instance.ClearMatchReward();
        // Each reward entry is four ints, exactly 16 bytes; for example, a 160-byte payload gives
        // 10 entries, the count Receive_SceneInfo checks for.
        int num = size / 16;    // 每条奖励数据大小
        for (int i = 0; i < num; i++)
        {
            tagMatchRankData t = new tagMatchRankData();
            t.dwRank = buf.ReadInt();
            t.dwRewardScore = buf.ReadInt();
            t.dwRewardIngot = buf.ReadInt();
            t.dwRewardLottery = buf.ReadInt();
            Player.Instance.AddMatchReward(t);
            s += (t.dwRank + "名: " + t.dwRewardLottery + " 奖券， " + t.dwRewardScore + " 银子   |  ");
        }
        DRAVOLIN.Debug.Log(s);
    }

    //自己电脑的排名
    void Receive_MatchSelfMsg(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Reads the rank-record fields without the VIP-expiry byte and the trailing bytes. Records
        // for other users are only logged. The local user's score and order are stored and passed
        // to the client.
        tagOrderData t = new tagOrderData();
        t.dwUserID = buf.ReadInt();
        t.dwGameID = buf.ReadInt();
        t.dwUserVip = buf.ReadInt();
        t.lScore = buf.ReadInt();
        t.lOrder = buf.ReadInt();
        t.cbUserStatus = buf.ReadByte();
        t.czNickName = buf.ReadString(Define.GR_NICK_NAME);

        DRAVOLIN.Debug.Log("收到积分： userid = " + t.dwUserID + " 分数= " + t.lScore + " t.lOrder = " + t.lOrder);

        if (t.dwUserID != Player.Instance.dwUserID)
        {
            return;
        }
        else
        {
            Player.Instance.m_MatchScore = t.lScore;
            Player.Instance.m_MatchOrder = t.lOrder;
            DRAVOLIN.Debug.Log("收到积分 = " + t.lScore);
            if (m_GameClient != null)
            {
                m_GameClient.OnMatchOrderData(t);
            }
        }
    }

    void ReceiveChat(int subID, ref ByteBuffer buf, ref CMD_Head cmdhead, byte[] buffer, int bufferSize)
    {
        // Decodes the chat and passes it to ReceiveChatEvent subscribers when any exist.
        CMD_GR_UserChat_Client msg = new CMD_GR_UserChat_Client(buf);
        if (ReceiveChatEvent != null)
        {
            ReceiveChatEvent(msg);
        }
        //测试用，替代聊天
        CMD_All_GameMsg gameMsg = new CMD_All_GameMsg();
        gameMsg.dwMsgType = Define.SUB_CS_USER_TALK;
        gameMsg.dwMsgUserID = msg.dwSendUserID;
        gameMsg.dwUserVip = msg.dwSendVIP;
        gameMsg.szContent = msg.szContent;
        gameMsg.szNickName = msg.szSendNickName;
        gameMsg.dwMsgUserID2 = msg.dwTargetUserID;
        gameMsg.dwUserVip2 = msg.dwTargetVIP;
        gameMsg.szNickName2 = msg.szTargetNickName;
    }

    void ReceiveOnlineGold(ByteBuffer buf)
    {
        DRAVOLIN.Debug.Log("收到领取的在线奖励");
    }
    #region 弹出比赛UI
    //得到比赛面板脚本
    GameMatch GetMatchScript()
    {
        // Returns null without a client, or when the client returns no panel; every caller here
        // checks for null.
        GameMatch _script = null;
        if (m_GameClient != null)
        {
            _script = m_GameClient.OnGetMatchPanel();
        }
        return _script;
    }
    //显示比赛奖励
    void ShowMatchReward()
    {
        if (m_GameClient != null)
        {
            m_GameClient.OnShowMatchReward();
        }
    }

    #endregion

    // 得到当前时刻，日志
    public static string GetCurTime()
    {
        // Builds day, hour, minute and second without zero padding; for example, day 5 at 09:03:07
        // gives "5/9:3:7". Used only in log text.
        string s = string.Empty;
        s = s + System.DateTime.Now.Day.ToString() + "/";
        s = s + System.DateTime.Now.Hour.ToString() + ":";
        s = s + System.DateTime.Now.Minute.ToString() + ":";
        s += System.DateTime.Now.Second.ToString();
        return s;
    }
}
