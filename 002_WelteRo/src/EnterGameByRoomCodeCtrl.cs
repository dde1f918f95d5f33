/*
 * Joins a room by its numeric code in three stages. EnterRoom(int) stores the code and asks the
 * hall connection to look it up. The search-result handler then either reports SearchCodeError or
 * resolves the returned host and connects to that room server. The logon and join handlers finish
 * the attempt by sending the join request and then the enter request. Results reach listeners as
 * EnterRoomRusult values through _event, and _nScenId carries the scene id from the search result
 * to the logon handler. Start must have run before EnterRoom(int) so that the search and join
 * handlers are subscribed.
 */
using UnityEngine;

public class EnterGameByRoomCodeCtrl : MonoBehaviour
{
    /// <summary>
    /// Listeners subscribe to _eventOnResult here; it is raised with Success, SearchCodeError or
    /// JoinError depending on which stage ends the attempt.
    /// </summary>
    public EnterGameByRoomCodeCtrlEvent _event = new EnterGameByRoomCodeCtrlEvent();
    protected int _nScenId = 0;//进入的场景id

    protected virtual void Start()
    {
        // Both subscriptions last as long as the component and are removed in OnDestroy, so a
        // destroyed controller gets no more callbacks.
        Player.Instance.personalRoomData._event._eventOnJoinRoom += _event__eventOnJoinRoom;
        Player.Instance.personalRoomData._event._eventOnSeachRoomCodeInfo += _event__eventOnSeachRoomCodeInfo;
    }
    protected virtual void OnDestroy()
    {
        _nScenId = 0;
        Player.Instance.personalRoomData._event._eventOnJoinRoom -= _event__eventOnJoinRoom;
        Player.Instance.personalRoomData._event._eventOnSeachRoomCodeInfo -= _event__eventOnSeachRoomCodeInfo;
    }
    /// <summary>
    /// This only starts the lookup, and the result arrives later through
    /// _event__eventOnSeachRoomCodeInfo. The loading dialog shown here stays up until a failure
    /// path hides it.
    /// </summary>
    public virtual void EnterRoom(int nRoomCode)
    {
        Player.Instance.personalRoomData.CurRoomCode = nRoomCode;
        Global.Instance.Dialog.Show(DialogType.Loading, 0);
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.InputRoomCode);
    }
    public void EnterRoom(string strLogonURI, int nPort, int nSceneId)
    {
        string strIP = string.Empty;
        // A host that does not resolve ends the attempt at once: room data is reset, dialogs are
        // hidden and JoinError is raised, and no connection is made.
        if (!Define.DNSToIP(strLogonURI, ref strIP))
        {
            DRAVOLIN.Debug.LogError("<color=red>[Error]</color>---inputRoom解析ip失败:" + strLogonURI, null);
            Player.Instance.personalRoomData.ResetData();
            Global.Instance.Dialog.Hide(DialogType.None);
            _event.OnResultEvent(EnterRoomRusult.JoinError);
            return;
        }
        // Removing before adding leaves exactly one subscription of this handler, even if this
        // method runs twice before a logon finishes.
        RoomResolveData.Instance._event._eventOnLogonFinish -= _event__eventOnLogonFinish;
        RoomResolveData.Instance._event._eventOnLogonFinish += _event__eventOnLogonFinish;
        int nport = nPort;
        // Kept for the logon handler, which copies it back into Player.m_SceneID once the room
        // server accepts the logon.
        _nScenId = nSceneId;
        DRAVOLIN.Debug.Log("<color=green>[房间号搜索成功，链接~~~~~]</color>---ip:" + strIP + ":" + nport, null);
        Global.Instance.NetworkManager.m_CurIp = strIP;
        Global.Instance.NetworkManager.m_CurPort = nport;
        Player.Instance.personalRoomData.ConnectRoomByPersonal = true;
        Player.Instance.m_SceneType = 1;
        Player.Instance.m_SceneID = nSceneId;
        RoomResolveData.Instance.ConnectRoom();
    }

    /// <summary>
    /// nRes 0 means the logon succeeded, and only then does the join request go out. Any other
    /// value shows strDesc, resets room data and closes the connection. The handler removes itself
    /// on both paths, so each ConnectRoom triggers it at most once.
    /// </summary>
    protected virtual void _event__eventOnLogonFinish(int nRes, string strDesc)
    {
        if (nRes == 0)
        {
            Player.Instance.m_SceneID = _nScenId;
            RoomResolveData.Instance.OnSetGameClientKernel();
            Player.Instance.personalRoomData.Send_JoinRoom();
        }
        else
        {
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strDesc, null, null, null);
            Player.Instance.personalRoomData.ResetData();
            Global.Instance.NetworkManager.Close();
            Global.Instance.Dialog.Hide(DialogType.None);
        }
        RoomResolveData.Instance._event._eventOnLogonFinish -= _event__eventOnLogonFinish;
    }

    protected virtual void _event__eventOnJoinRoom(int nRes, int nMsgType, string strErrorInfo)
    {
        if (nRes != 0)
        {
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, strErrorInfo, null, null, null);
            // Room data is reset and the connection closed only when the response type has the
            // need-invite-code bit set; after other failures the connection stays open.
            if ((nMsgType & (int)EnumResponseTicketType.RESPONSE_TICKET_TYPE_NEED_INPUT_INVITECODE) > 0)
            {
                Player.Instance.personalRoomData.ResetData();
                Global.Instance.NetworkManager.Close();
            }
            _event.OnResultEvent(EnterRoomRusult.JoinError);
            Global.Instance.Dialog.Hide(DialogType.None);
        }
        else
        {
            // Success is raised before the enter request is sent, so listeners run first.
            _event.OnResultEvent(EnterRoomRusult.Success);
            DRAVOLIN.Debug.Log("<color=cyan>_event__eventOnJoinRoom_event__eventOnJoinRoom_event__eventOnJoinRoom</color>", null);
            RoomResolveData.Instance.Send_EnterRoom();
        }
    }
    protected virtual void _event__eventOnSeachRoomCodeInfo(int nKindID, int nServerID, int nRoomPort, string strLogonURI)
    {
        // A server id and a port that are both 0 mean no room matched the code. Otherwise the
        // search supplies host, port and kind id, and the kind id is used as the scene id.
        if (nServerID == 0 && nRoomPort == 0)
        {
            DRAVOLIN.Debug.Log("<color=blue>[ToDo]没有这个房间~~~</color>:", null);
            FrameMessageBox.ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode.OK, Localization.GetValue("zhaobudaogaifangjianhao", LocaliztionLan.CN), null, null, null);
            _event.OnResultEvent(EnterRoomRusult.SearchCodeError);
            Player.Instance.personalRoomData.ResetData();
        }
        else
        {
            EnterRoom(strLogonURI, nRoomPort, nKindID);
        }
    }
    public enum EnterRoomRusult
    {
        Success,
        SearchCodeError,
        JoinError,
    }
    /// <summary>
    /// Wraps the result event so that OnResultEvent can be called safely when nobody has
    /// subscribed.
    /// </summary>
    public class EnterGameByRoomCodeCtrlEvent
    {
        public delegate void OnResult(EnterRoomRusult res);
        public event OnResult _eventOnResult;
        public void OnResultEvent(EnterRoomRusult res)
        {
            if (_eventOnResult != null)
                _eventOnResult(res);
        }
    }
}
