/*
 * Coordinates recording and playing voice chat for one panel through a four-state machine: Normal
 * allows recording and waits for queued clips, Recoding waits for the recorder to stop or cancel,
 * and Playing drains the play queue one clip at a time. Clips reach the shared queue in
 * VoiceRecordPlayMgr from two sources: the player's own finished recordings, as local files, and
 * other seats' talk messages, as URLs. A successful upload is forwarded to the server as a talk
 * message. Each state subscribes to events on Enter and removes them on Exit, so ChangeState is
 * what keeps handlers from piling up.
 */
using System;
using evleren;
using evleren.VoiceFrame;
using UnityEngine;
using UnityEngine.UI;
using Debug = DRAVOLIN.Debug;

public class ElemVoiceRecordPlayFrame : FSMMono<ElemVoiceRecordPlayFrame, ElemVoiceRecordPlayFrame.State>
{
    /// <summary>
    /// None has no Enter or Exit logic and serves as the resting state on destroy; the other three
    /// drive the record button and play bubble.
    /// </summary>
    public enum State
    {
        None,
        Normal,
        Recoding,
        Playing,
    }

    /// <summary>
    /// Both UI elements are switched on and off by the states through the entity reference.
    /// </summary>
    public Elem_VoiceRecord _recordItem;
    public Elem_VoidePlay _playItem;

    /// <summary>
    /// One entry per seat index: the anchor the play bubble is parented to and which side the
    /// bubble's head faces.
    /// </summary>
    [Serializable]
    public struct PlayItemPosShow
    {
        public Transform _trPos;
        public bool _bIsLeftHead;
    }

    [SerializeField]
    public PlayItemPosShow[] _lstPos;

    /// <summary>
    /// When set, replaces the _lstPos lookup entirely in FuncGetShowItemPos.
    /// </summary>
    private Func<int, PersonalRoomHeadResult> _actionOverrideGetShowPopPos;

    /// <summary>
    /// One instance of each state is kept and registered once, so a state object is reused on every
    /// re-entry.
    /// </summary>
    private ElemVoiceRecordPlayFrameState_None _stateNone = new ElemVoiceRecordPlayFrameState_None();
    private FrameVoiceRecordPlayState_Normal _stateNormal = new FrameVoiceRecordPlayState_Normal();
    private FrameVoiceRecordPlayState_Recoding _stateRecording = new FrameVoiceRecordPlayState_Recoding();
    private FrameVoiceRecordPlayState_Playing _statePlaying = new FrameVoiceRecordPlayState_Playing();

    public override void FSMInit()
    {
        base.FSMInit();
        FSM = new FiniteStateMachine<ElemVoiceRecordPlayFrame, State>(this);
        FSM.RegisterState(_stateNone);
        FSM.RegisterState(_stateNormal);
        FSM.RegisterState(_stateRecording);
        FSM.RegisterState(_statePlaying);
    }

    void Update()
    {
        FSM.Update();
    }

    /// <summary>
    /// FSMInit must run before ChangeState, since FSM is created there; entering Normal here also
    /// enables recording and may jump straight to Playing if clips are already queued.
    /// </summary>
    void Start()
    {
        FSMInit();
        FSM.ChangeState(State.Normal);

        _recordItem._event._eventOnStartRecord += _event__eventOnStartRecord;
        VoiceRecordPlayMgr.Instance._event._eventOnUploadVoiceEnd += _event__eventOnUploadVoiceEnd;
        RoomResolveData.Instance._event._eventOnUserVoiceTalk += _event__eventOnGetUserTalk;
    }

    /// <summary>
    /// Only messages for this player's table are queued, and messages from the player's own seat
    /// are skipped because own recordings are queued from the local file in the Recoding state.
    /// </summary>
    private void _event__eventOnGetUserTalk(CMD_GR_UserTalk msg)
    {
        Debug.Log("有人说话了添加到队列1：" + msg.dwChaireID + "-->" + msg.strTalkURL + "文件末尾");
        if (Player.Instance.nTableID == msg.dwTableID && Player.Instance.nSeatID!=msg.dwChaireID)
        {
            Debug.Log("有人说话了添加到队列：" + msg.dwChaireID + "-->" + msg.strTalkURL + "文件末尾");
            VoiceRecordPlayMgr.Instance.EnqueuePlayItem(msg.dwChaireID, true, msg.strTalkURL);
        }
    }

    /// <summary>
    /// A result of 0 is treated as success; then the uploaded file URL is sent with this player's
    /// table and seat so others receive it as a talk message.
    /// </summary>
    private void _event__eventOnUploadVoiceEnd(int nRes, string strFileURL, string strFileId)
    {
        if (nRes == 0)
        {
            Debug.Log("发送到服务器：" + Player.Instance.nTableID + ";" + Player.Instance.nSeatID + ";" + strFileURL);
            RoomResolveData.Instance.Send_Talk(Player.Instance.nTableID, Player.Instance.nSeatID, strFileURL);
        }
    }

    /// <summary>
    /// Switching to None runs the current state's Exit, which removes that state's event handlers;
    /// FSM is null if Start never ran.
    /// </summary>
    void OnDestroy()
    {
        if (FSM != null)
        {
            ChangeState(State.None);
        }
        _recordItem._event._eventOnStartRecord -= _event__eventOnStartRecord;
        VoiceRecordPlayMgr.Instance._event._eventOnUploadVoiceEnd -= _event__eventOnUploadVoiceEnd;
        RoomResolveData.Instance._event._eventOnUserVoiceTalk -= _event__eventOnGetUserTalk;
    }

    private void _event__eventOnStartRecord()
    {
        ChangeState(State.Recoding);
        //录制中
    }

    public void SetGetShowItemPosFunc(Func<int, PersonalRoomHeadResult> actionOverrideGetShowPopPos)
    {
        _actionOverrideGetShowPopPos = actionOverrideGetShowPopPos;
    }

    /// <summary>
    /// Example: with no override and four entries in _lstPos, index 2 gives entry 2's anchor and
    /// side, while index 4 or -1 gives PersonalRoomHeadResult.None.
    /// </summary>
    public PersonalRoomHeadResult FuncGetShowItemPos(int nIndex)
    {
        if (_actionOverrideGetShowPopPos != null)
        {
            return _actionOverrideGetShowPopPos(nIndex);
        }
        else
        {
            if (nIndex < 0 || nIndex >= _lstPos.Length)
            {
                return PersonalRoomHeadResult.None;
            }
            else
            {
                return new PersonalRoomHeadResult(_lstPos[nIndex]._trPos,FuncGetIsLeftHead(nIndex));
            }
        }
    }

    /// <summary>
    /// Out-of-range indexes default to a left-facing head rather than failing.
    /// </summary>
    public bool FuncGetIsLeftHead(int nIndex)
    {
        if (nIndex < 0 || nIndex >= _lstPos.Length)
        {
            return true;
        }
        else
        {
            return _lstPos[nIndex]._bIsLeftHead;
        }
    }
}

public class ElemVoiceRecordPlayFrameState_None : FSMState<ElemVoiceRecordPlayFrame, ElemVoiceRecordPlayFrame.State>
{
    public override ElemVoiceRecordPlayFrame.State StateID
    {
        get { return ElemVoiceRecordPlayFrame.State.None; }
    }
}

public class FrameVoiceRecordPlayState_Normal : FSMState<ElemVoiceRecordPlayFrame, ElemVoiceRecordPlayFrame.State>
{
    public override ElemVoiceRecordPlayFrame.State StateID
    {
        get { return ElemVoiceRecordPlayFrame.State.Normal; }
    }

    /// <summary>
    /// Recording is re-enabled and the bubble hidden each time playback or recording finishes.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        entity._recordItem.EnableRecord(true);
        entity._playItem.gameObject.SetActive(false);

        Debug.Log("Enter Normal State");

        // Clips queued while recording or before entry are picked up at once; otherwise the state
        // waits for the next enqueue.
        if (VoiceRecordPlayMgr.Instance.PlayQueueCount() > 0)
        {
            entity.ChangeState(ElemVoiceRecordPlayFrame.State.Playing);
        }
        else
        {
            VoiceRecordPlayMgr.Instance._event._eventOnEnqueuePlayItem += _event__eventOnEnqueuePlayItem;
        }

    }

    private void _event__eventOnEnqueuePlayItem()
    {
        Debug.Log("Normal Event 播放列表不为空了  " + VoiceRecordPlayMgr.Instance.PlayQueueCount());
        if (VoiceRecordPlayMgr.Instance.PlayQueueCount() > 0)
        {
            entity.ChangeState(ElemVoiceRecordPlayFrame.State.Playing);
        }
    }

    /// <summary>
    /// Removing the handler is harmless when Enter skipped subscribing, because the queue was
    /// non-empty.
    /// </summary>
    public override void Exit()
    {
        base.Exit();

        VoiceRecordPlayMgr.Instance._event._eventOnEnqueuePlayItem -= _event__eventOnEnqueuePlayItem;
    }
}

public class FrameVoiceRecordPlayState_Recoding : FSMState<ElemVoiceRecordPlayFrame, ElemVoiceRecordPlayFrame.State>
{
    public override ElemVoiceRecordPlayFrame.State StateID
    {
        get { return ElemVoiceRecordPlayFrame.State.Recoding; }
    }

    /// <summary>
    /// Only stop and cancel are watched here; both lead back to Normal.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        entity._recordItem._event._eventOnCancelRecord += _event__eventOnCancelRecord;
        entity._recordItem._event._eventOnStopRecord += _event__eventOnStopRecord;

        Debug.Log("Enter Recording State");
    }

    public override void Exit()
    {
        base.Exit();

        entity._recordItem._event._eventOnCancelRecord -= _event__eventOnCancelRecord;
        entity._recordItem._event._eventOnStopRecord -= _event__eventOnStopRecord;
    }

    /// <summary>
    /// Recordings with nTime of 1300 or less are dropped without queuing, so nothing plays back;
    /// either way the state returns to Normal.
    /// </summary>
    void _event__eventOnStopRecord(string strFileName, int nTime)
    {
        if (nTime <= 1300)
        {
            Debug.Log("<color=green>[log]</color>---时间太短，放弃播放");

            RecordEnd();
            return;
        }
        Debug.Log("StopRecord 加入到队列中" + strFileName);
        Debug.Log("<color=blue>[ToDo]获取自己的Seat:" + Player.Instance.nSeatID + "</color>:");
        // Own clips use this player's seat as the ID for bubble placement and false as the URL
        // flag, since the file is local.
        VoiceRecordPlayMgr.Instance.EnqueuePlayItem(Player.Instance.nSeatID,false, strFileName);
        RecordEnd();

    }

    void _event__eventOnCancelRecord()
    {
        RecordEnd();
    }

    void RecordEnd()
    {
        entity.ChangeState(ElemVoiceRecordPlayFrame.State.Normal);
    }
}

public class FrameVoiceRecordPlayState_Playing : FSMState<ElemVoiceRecordPlayFrame, ElemVoiceRecordPlayFrame.State>
{
    public override ElemVoiceRecordPlayFrame.State StateID
    {
        get { return ElemVoiceRecordPlayFrame.State.Playing; }
    }

    /// <summary>
    /// Handlers are attached before PlayVoice so the start event of the first clip shows the
    /// bubble.
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        Debug.Log("进入 Playing 状态");

        VoiceRecordPlayMgr.Instance._event._eventOnStartPlayVoice += _event__eventOnStartPlayVoice;
        VoiceRecordPlayMgr.Instance._event._eventOnPlayVoiceEnd += _event__eventOnPlayVoiceEnd;

        PlayVoice();

        entity._recordItem.EnableRecord(false);
    }

    void _event__eventOnStartPlayVoice(string strPath)
    {
        Debug.Log("开始播放声音, 显示泡泡");
        entity._playItem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each finished clip hides the bubble and, 0.2 seconds later via vp_Timer, dequeues the next,
    /// so the state loops until the queue is empty.
    /// </summary>
    void _event__eventOnPlayVoiceEnd(int res, string strPath)
    {
        Debug.Log("PlayVoiceEnd:" + res+"准备播放下一条");
        entity._playItem.gameObject.SetActive(false);
        vp_Timer.In(0.2f, PlayVoice);

    }

    public override void Exit()
    {
        base.Exit();
        //隐藏语音播放
        entity._playItem.gameObject.SetActive(false);
        VoiceRecordPlayMgr.Instance._event._eventOnStartPlayVoice -= _event__eventOnStartPlayVoice;
        VoiceRecordPlayMgr.Instance._event._eventOnPlayVoiceEnd -= _event__eventOnPlayVoiceEnd;
    }

    /// <summary>
    /// Dequeues one clip, places the bubble at the sender's seat anchor and starts playback; an
    /// empty queue is signalled by INVALID_ID and ends in Normal. Exceptions are logged and not
    /// rethrown.
    /// </summary>
    public void PlayVoice()
    {
        try
        {
            //开始播放下一条
            VoiceRecordPlayMgr.PlayItem item = VoiceRecordPlayMgr.Instance.DequeuePlayItem();
            Debug.Log("_nID = " + item._nID + "  _bPathIsURL =  " + item._bPathIsURL + "    _strFilePath = " + item._strFilePath);
            if (item._nID == VoiceRecordPlayMgr.PlayItem.INVALID_ID)
            {
                Debug.Log("没有下一条了，转到Normal");
                entity.ChangeState(ElemVoiceRecordPlayFrame.State.Normal);
            }
            else
            {
                // The clip's ID is used as the seat index for FuncGetShowItemPos; the bubble is
                // parented there with zero local offset and set to face the seat's side.
                PersonalRoomHeadResult result = entity.FuncGetShowItemPos(item._nID);
                entity._playItem.transform.SetParent(result._trPos, false);
                entity._playItem.transform.localPosition = Vector3.zero;
                entity._playItem.Init(result._bIsLeft);
                // Remote talk clips arrive as URLs, own recordings as local file paths, and each
                // goes to the matching play call.
                if (item._bPathIsURL)
                {
                    Debug.Log("PlayVoice URL:"+item._strFilePath);
                    VoiceRecordPlayMgr.Instance.PlayVoiceURL(item._strFilePath);

                }
                else
                {
                    Debug.Log("PlayVoiceLocal:"+item._strFilePath);
                    VoiceRecordPlayMgr.Instance.PlayVoiceLocal(item._strFilePath);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("<color=red>[Error]</color>---InFrame_PlayVoice_Error:"+e.Message);
        }
    }
}
