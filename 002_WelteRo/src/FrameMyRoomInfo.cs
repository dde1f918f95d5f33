/*
 * Shows the rooms the player has created or joined and enters one when its line is clicked. The
 * click looks up the room's logon address and port by room code, in the created records or the
 * joined records depending on the line type. It then stores the room code and scene on the player
 * and calls EnterRoom.
 */
using DRAVOLIN.UI;
using UnityEngine;

public class FrameMyRoomInfo : UGUIBaseFrame
{
    public Elem_RoomInfoContent _content;
    private Elem_RoomInfoLineCreateOrJoin _clickedItem;
    public override void OnFrameShow()
    {
        base.OnFrameShow();
        Init();
    }
    public override void OnFrameHide()
    {
        base.OnFrameHide();
    }
    private void Init()
    {
        _content.Init();
    }
    public void OnBnClickClose()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(frameId);
        // Hides the frame first, then lets the content clean up.
        _content.OnClose();
    }
    public void OnBnClickLineEnter(Elem_RoomInfoLineCreateOrJoin item)
    {
        _clickedItem = item;

        //进入私人房间免登录过后直接进入私人房
        string strLogOnUri = string.Empty;
        int nServerPort = 0;
        // For any other line type, or a room code missing from its record table, the address stays
        // empty and the port stays 0, but EnterRoom is still called.
        if (item.lineType == RoomInfoType.MineOpen)
        {
            if (Player.Instance.personalRoomData.DictCreatedRecord.ContainsKey(item.RoomCode))
            {
                DBR_GR_FriendRoomCreateRecord cell = Player.Instance.personalRoomData.DictCreatedRecord[item.RoomCode];
                strLogOnUri = cell.szLogonUri;
                nServerPort = cell.dwRoomPort;
            }
        }
        else if (item.lineType == RoomInfoType.MineJoin)
        {
            if (Player.Instance.personalRoomData.DictRecordJoined.ContainsKey(item.RoomCode))
            {
                DBR_GR_FriendRoomJoinRecord cell = Player.Instance.personalRoomData.DictRecordJoined[item.RoomCode];
                strLogOnUri = cell.szLogonUri;
                nServerPort = cell.dwRoomPort;
            }
        }
        // The room code and scene id are stored before EnterRoom is called.
        Player.Instance.personalRoomData.CurRoomCode = item.RoomCode;
        Player.Instance.m_SceneID = item.SceneId;
        Global.Instance.enterRoomCtrl.EnterRoom(strLogOnUri, nServerPort, item.SceneId);
    }
}
