/*
 * Room configuration panel for creating a friend room of this game. OnShow initialises the
 * round-count and card-display choices. On Create, the choices and card cost go to
 * personalRoomData, and the client connects to the first game server whose room type is 4, asking
 * for the hall's room list first if it is not yet known. When the room-info notification arrives,
 * the chosen rule is sent to the server as a room-rule packet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using evleren;

/// <summary>
/// 房间配置界面内容
/// </summary>
public class Elem_DaACreateRoomContent : Elem_RoomConfigContentBase
{
    public Elem_DaARoomLength _lengthContent;//局数
    public Elem_DaARoomShowCardNum _cardNumContent;//犁牌方式
    private bool _bReqServerList;

    #region Mono
    private void Awake()
    {
        // Subscribed in Awake and removed after one notification arrives or on destroy, so the rule
        // is sent once per subscription.
        Player.Instance.personalRoomData._event._eventOnRoomInfoNtf += OnRoomInfoNtfEvent;

    }
    void OnDestroy()
    {
        Player.Instance.personalRoomData._event._eventOnRoomInfoNtf -= OnRoomInfoNtfEvent;
    }
    #endregion

    #region External
    public override void OnShow()
    {
        // Forgets any room-list request from an earlier show; OnHide clears the callback such a
        // request left behind.
        _bReqServerList = false;
        base.OnShow();


        _lengthContent.Init(4, false);
        _cardNumContent.Init();

        // Paired with the removal in OnHide, so repeated show and hide cycles don't stack
        // handlers.
        Player.Instance.personalRoomData._event._eventOnSharePersonalResult += _event__eventOnSharePersonalResult;
    }

    public override void OnHide()
    {
        base.OnHide();
        // Drops the pending callback, so a room list that arrives after hiding doesn't start a
        // connection.
        if (_bReqServerList)
        {
            _bReqServerList = false;
            LobbyResolveData.Instance.RequestRoomList = null;
        }

        Player.Instance.personalRoomData._event._eventOnSharePersonalResult -= _event__eventOnSharePersonalResult;
    }

    public override void OnBnClickCreate()
    {
        base.OnBnClickCreate();

        int nCount = _lengthContent.SelectedLength;
        // Player count, card display and base score are passed here as fixed 0, false and 0; the
        // card-display choice reaches the server later in the room-rule packet.
        byte playerCountValue = 0;
        bool isShowCard = false;
        // The cost is one card per four rounds; for example, 8 rounds cost 2. A free room costs 0.
        int consumeValue = GetNeedRoomCard();
        int baseScore = 0;

        Player.Instance.personalRoomData.SetSendCreateRoomData(PersonalRoomData.FriendRoomKind.enFriendRoomKind_Round,
                                                                consumeValue,
                                                                nCount,
                                                                baseScore,
                                                                playerCountValue,
                                                                isShowCard);

        // With no known server list for this scene, a one-shot callback is left on
        // LobbyResolveData, the hall connection asks for all rooms and a waiting dialog is shown;
        // the callback connects only if the list then exists.
        if (Player.Instance.FindRoomList(Define.m_SceneID_DA) == null)
        {
            _bReqServerList = true;
            LobbyResolveData.Instance.RequestRoomList = () =>
            {
                _bReqServerList = false;
                if (Player.Instance.FindRoomList(Define.m_SceneID_DA) != null)
                {
                    ConnectRoomPersonalRoom();
                }
            };
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.AllRoom);
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
        }
        else
        {
            ConnectRoomPersonalRoom();
        }
    }

    public override int GetNeedRoomCard()
    {
        // Integer division rounds down: 6 rounds cost 1 and 3 rounds cost 0.
        return _lengthContent.IsFree ? 0 : _lengthContent.SelectedLength / 4;
    }
    #endregion

    /// <summary>
    /// 连接私人放服务器
    /// </summary>
    private void ConnectRoomPersonalRoom()
    {
        List<tagGameServer> serverLists = Player.Instance.FindRoomList(Define.m_SceneID_DA);
        for (int i = 0; i < serverLists.Count; i++)
        {
            // Only room type 4 is used, and the break below stops at the first match; if none
            // matches, no connection is made.
            if (serverLists[i].cbRoomType == 4)
            {
                if (Global.Instance._loginList.Count > 0)
                {
                    for (int j = 0, jMax = Global.Instance._loginList.Count; j < jMax; j++)
                    {
                        // When a test login port is set and differs from this server's port, a
                        // warning is logged.
                        if (Global.Instance._loginList[j]._bUseTestLogin && Global.Instance._loginList[j]._nTestLoginPort != 0)
                        {
                            if (Global.Instance._loginList[j]._nTestLoginPort != serverLists[i].wServerPort)
                            {
                                Debug.LogWarning("<color=orange>[Warning]</color>---私人房创建使用指定PORT没有找到");
                                continue;
                            }
                        }
                    }
                }
                // BitConverter follows the machine byte order, so on little-endian devices the low
                // byte comes first; for example, 0x0100007F gives 127.0.0.1.
                byte[] arrayIp = System.BitConverter.GetBytes(serverLists[i].dwServerAddr);
                string strIp = arrayIp[0] + "." + arrayIp[1] + "." + arrayIp[2] + "." + arrayIp[3];
                short wPort = serverLists[i].wServerPort;
                Debug.Log("<color=green>[将要链接~~~~~]</color>---ip:" + strIp + ":" + wPort);

                // The endpoint, scene id and friend room type are all stored before ConnectRoom is
                // called.
                Global.Instance.NetworkManager.m_CurIp = strIp;
                Global.Instance.NetworkManager.m_CurPort = wPort;
                Player.Instance.m_SceneID = Define.m_SceneID_DA;
                Player.Instance.m_SceneType = (int)EnumRoomType.HALL_FRIEND;
                RoomResolveData.Instance.ConnectRoom();
                break;
            }
        }
    }

    #region EventHandle

    private void OnRoomInfoNtfEvent(int dwRoomCode, int dwTableID, int dwBaseScore, int dwRoomTimes)
    {
        DA_CMD_C_FriendRule pDada = new DA_CMD_C_FriendRule();
        pDada.wFriendTableID = Player.Instance.nTableID;
        // The selected round count goes into both wFriendRound and mCurRound.
        pDada.wFriendRound = (short)_lengthContent.SelectedLength;
        // The show-card choice is sent as 1 or 0.
        pDada.wFriendShowCardCount = (short)((_cardNumContent.showNum == true) ? 1 : 0);
        pDada.mCurRound = _lengthContent.SelectedLength;
        pDada._nRoomOwner = Player.Instance.personalRoomData.RoomOwner;
        pDada.Init(14, (short)Friend_DA_CMD_Define.SUB_GR_ROOM_RULE);


        Player.Instance.personalRoomData._event._eventOnRoomInfoNtf -= OnRoomInfoNtfEvent;
    }

    private void _event__eventOnSharePersonalResult(int nRes, int nRoomCard)
    {
        // The arguments are ignored; the share button is hidden only when the round-count content
        // is assigned.
        if (_lengthContent != null)
        {
            _lengthContent.hideShareBtn();
        }
    }
    #endregion
}
