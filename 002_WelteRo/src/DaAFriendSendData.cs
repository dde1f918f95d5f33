/*
 * Wraps the requests a friend-room player sends. Dismiss requests and dismiss votes are built as
 * packets with main id 100, while ready, leave-desk and exit calls are forwarded to
 * RoomResolveData. GameToHall sends exit, then leave-desk, before switching to the hall scene.
 */
using UnityEngine;
using DRAVOLIN.UI;

public class DaAFriendSendData : Singleton<DaAFriendSendData>
{
	public bool OnSendDissMissRequest()
	{
        // A negative seat sends nothing and returns false. Otherwise Init both builds and sends
        // the packet, and true is returned without any send result.
        if (Player.Instance.nSeatID < 0)
        {
            return false;
        }
        DA_CMD_C_HaveThing pack = new DA_CMD_C_HaveThing(Player.Instance.nSeatID);
        pack.Init(100, (short)Friend_DA_CMD_Define.SUB_C_REQ_LEFT);
        return true;
	}

    public bool OnSendAgreeRequest(int mAgree)
    {
        if (Player.Instance.nSeatID < 0)
        {
            return false;
        }
        DA_CMD_C_LeaveResult pack = new DA_CMD_C_LeaveResult(Player.Instance.nSeatID, mAgree);
        pack.Init(100, (short)Friend_DA_CMD_Define.SUB_C_AGREE_LEFT);
        return true;
    }

    /// <summary>
    /// 发送准备
    /// </summary>
    public void Send_Ready()
    {
        RoomResolveData.Instance.Send_Ready();
    }

    /// <summary>
    /// 发送请求离开座位
    /// </summary>
    public void Send_LeaveDesk()
    {
        RoomResolveData.Instance.Send_LeaveDesk();
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    public void Send_ExitGame()
    {
        RoomResolveData.Instance.Send_ExitGame();
    }

    public void DissMissGame(int nTableId)
    {
        OnSendDissMissRequest();
    }
	public void GameToHall()
	{
		Send_ExitGame();
		Send_LeaveDesk();
        Global.Instance.SceneManager.ToHallScene();
	}
}
