/*
 * Static helpers for the lobby: byte serialization, MD5 hashing, and mapping between gender codes
 * and text. A set of dialogs reports disconnects and reconnects, and their buttons route to
 * LeaveDesk, OutBreakLine, ReConnectHall, EixtGame or EndToHall. Awake only makes sure a UI_Hall
 * component exists on the child "Panel". Leaving a table goes through LeaveDesk, which resets the
 * scene marker and table ID, loads the hall scene and then closes the socket.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// 大厅的Global模块.
/// </summary>
public class GlobalLobby : MonoBehaviour
{
    private static Dictionary<string, int> rd;
    void Awake()
    {
        Assist.GetComponentForce<UI_Hall>(this.gameObject.transform.FindChild("Panel").gameObject);
    }

	/// <summary>
	/// 初始化大厅数据.
	/// </summary>
	public static void InitData()
    {
        // 先关掉上一界面的弹框.
        if (Global.Instance.Dialog != null)
        {
            // Hides a waiting dialog left open by the previous screen; this is skipped when no
            // dialog manager exists.
            Global.Instance.Dialog.Hide(DialogType.Waiting);
        }
    }

    public static byte[] ObjectToBytes(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            // BinaryFormatter needs the object's type to be marked serializable, or Serialize
            // throws.
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            return ms.GetBuffer();
        }
    }

    public static object BytesToObject(byte[] Bytes)
    {
        using (MemoryStream ms = new MemoryStream(Bytes))
        {
            IFormatter formatter = new BinaryFormatter();
            // The caller must cast the result, and the bytes must have been written by a
            // BinaryFormatter.
            return formatter.Deserialize(ms);
        }
    }

    public static string HashString(string sourceString)
    {
        // Encoding.Default depends on the platform, so the same text can hash differently on
        // different systems.
        byte[] buffer = System.Text.Encoding.Default.GetBytes(sourceString);
        //创建一个信息摘要
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] newBuffer = md5.ComputeHash(buffer);
        // BitConverter gives pairs such as "9E-10"; removing the dashes and lowering the case
        // yields 32 lowercase hex characters for the 16-byte digest.
        string dstString = BitConverter.ToString(newBuffer).Replace("-", string.Empty);
        return dstString.ToLower();
    }

    public static string GetSex(int nSex)
    {
        string retString = string.Empty;
        // Codes 0, 1 and 2 map to female, male and private; any other code returns an empty
        // string.
        switch (nSex)
        {
            case 0:
                retString = "女";
                break;
            case 1:
                retString = "男";
                break;
            case 2:
                retString = "保密";
                break;
        }

        return retString;
    }

    public static int GetSex(string strSex)
    {
        int retString = 0;
        // This reverses the overload above; unmatched text falls back to 0, the same as female.
        switch (strSex)
        {
            case "女":
                retString = 0;
                break;
            case "男":
                retString = 1;
                break;
            case "保密":
                retString = 2;
                break;
        }
        return retString;
    }

	public static void RemoveAllChild(GameObject parentObj)
    {
        for (int i = 0; i < parentObj.transform.childCount; i++)
        {
            GameObject childObj = parentObj.transform.GetChild(i).gameObject;
            // Destroy takes effect at the end of the frame, so the child count stays the same
            // during the loop.
            GameObject.Destroy(childObj);
        }
    }

    public static void ShowDisConnect_Hall()
    {
        // 获取文本.
        string strMsg = BeforeLoad.Instance.Chinese.m_disConnectHall;

        // Two-button dialog: the first choice reconnects, and the second only closes the dialog.
        Global.Instance.Dialog.ShowTwo(strMsg, ReConnectHall, EixtGame);
    }

    public static void ShowReConnectClient()
    {
        Global.Instance.Dialog.Show(DialogType.Loading);
    }

    /// <summary>
    /// 客户端发送连接数据超时，提示连接服务器失败
    /// </summary>
	public static void ShowReConnect_Server()
    {
        // 判断一下是否已经大于10了,如果大于10就报错,超过10次就说明为断线.
        if (NetworkManager.rc_Num >= 10)
        {
            // 首先---重置断线次数.
            NetworkManager.rc_Num = 0;
            RoomResolveData.Instance.RecordMsg(string.Format("------------------------------断线次数--------------: ", NetworkManager.rc_Num.ToString()));

            // 获取提示语.
            string strMsg = "重连次数过多，请重新进入游戏！";
            // After ten or more attempts the counter is reset and all dialogs are cleared, leaving
            // one prompt whose button exits through OutBreakLine; below ten, another reconnect
            // request is sent instead.
            Global.Instance.Dialog.ClearAllDialog();
            Global.Instance.Dialog.ShowOne(strMsg, OutBreakLine);
        }
        else
        {
            // 发送重连客户端的请求.
            RoomResolveData.Instance.ReConnectClient();
        }
    }

    /// <summary>
    /// 服务器读写超时，提示读写原因
    /// </summary>
    /// <param name="s2">2中重连，3断线</param>
    public static void ShowBreakLine_Server(int s2)
    {
        // Outside the hall the user can retry through BreakLine_Client or leave; in the hall only
        // leaving is offered. Both messages end with the code s2.
        if (Global.Instance.SceneManager.m_CurSence != SceneEnum.Scene_Hall)
        {
            Global.Instance.Dialog.ShowTwo(BeforeLoad.Instance.Chinese.m_LoadingError + "Code:" + s2, Global.Instance.NetworkManager.BreakLine_Client, LeaveDesk);
        }
        else
        {
            string strMsg = BeforeLoad.Instance.Chinese.m_reConnectServerFailure + " Code:" + s2;
            Global.Instance.Dialog.ShowOne(strMsg, LeaveDesk);
        }
    }

    public static void ShowEndReconnect()
    {
        // 获取提示语.
        string strMsg = BeforeLoad.Instance.Chinese.m_endReconnect;
        // The first button leaves the table, and the second starts a reconnect through EndToHall.
        Global.Instance.Dialog.ShowTwo(strMsg, LeaveDesk, EndToHall);
    }

    public static void ShowNoRoomEnter()
    {
        // 获取提示语.
        string strMsg = BeforeLoad.Instance.Chinese.m_noRoomEnter;
        Global.Instance.Dialog.ShowOne(strMsg, null);
    }

    public static void ShowNoEnoughGoldRoomEnter()
    {
        // 获取提示语.
        string strMsg = BeforeLoad.Instance.Chinese.m_noEnoughGoldRoomEnter;
        Global.Instance.Dialog.ShowOne(strMsg, null);
    }


    public static void ShowDownloadChineseFailure()
    {
        Global.Instance.Dialog.ShowOne("下载XML失败", null);
    }

    public static T CreateNewInstance<T>() where T : new()
    {
        // For value types default(T) is not null, so the zero value is returned; for reference
        // types a new instance is created.
        if (default(T) != null)
            return default(T);
        else
            return new T();
    }

    // 退出数据服务器.调用全局的.
    public static void OutBreakLine()
    {
        // 断线退出.
        RoomResolveData.Instance.Send_ExitGame();
        // 执行OnDestory.
        LeaveDesk();
    }

    public static void LeaveDesk()
    {
        // The scene marker is set to hall before the scene switch, and the socket is closed after
        // it.
        Global.Instance.SceneManager.m_CurSence = SceneEnum.Scene_Hall;
        // 退出游戏.
        Player.Instance.nTableID = -1;
        Global.Instance.SceneManager.ToHallScene();
        // 关闭socket.
        Global.Instance.NetworkManager.Close();
    }

    /// <summary>
    /// 选择重连.
    /// </summary>
    public static void ReConnectHall()
    {
        // 先清空界面.
        Global.Instance.Dialog.Hide(DialogType.None);
        // 重新连接服务器.关掉弹框.调用全局的.
        NetThreadController.instance.SetReconnect(true, STEP_RECONNECT.serverConnect);
    }

    /// <summary>
    /// 选择退出.
    /// </summary>
    public static void EixtGame()
    {
        // 退出游戏. 关掉界面.回归大厅.
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public static void EndToHall()
    {
        // Uses the same reconnect step as ReConnectHall, but shows the loading dialog instead of
        // hiding dialogs.
        NetThreadController.instance.SetReconnect(true, STEP_RECONNECT.serverConnect);
        //执行重连客户端
        ShowReConnectClient();
    }
    private void OnApplicationQuit()
    {
        // Writes the exit to the console and to the message record.
        print("退出程序");
        RoomResolveData.Instance.RecordMsg("退出程序");
    }
}
