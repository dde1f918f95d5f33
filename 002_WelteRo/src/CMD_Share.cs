/*
 * Builds and sends a share request packet for a user and share type, and reads the reply, which
 * holds a return code, a room card count and a score.
 */
using UnityEngine;

public class CMD_GP_Share_Request
{
    public int dwUserID;							//用户ID
    public int dwShareType;						//分享类型

    public CMD_GP_Share_Request()
    {
        
    }
    public void Init(short mainId, short subId)
    {
        // The size is an 8-byte head plus two 4-byte ints, so 16 bytes, and the same value is
        // passed to both WriteHead and SendMessage.
        int wBufferSize = 8 + (2 * 4);
        ByteBuffer writer = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(writer, (short)wBufferSize, mainId, subId);
        writer.WriteInt(dwUserID);
        writer.WriteInt(dwShareType);
        byte[] buffer = writer.ToBytes();
        Global.Instance.NetworkManager.SendMessage(buffer, (int)0, (int)wBufferSize, 10000);
    }
}

public class CMD_GP_Share_Result
{
    public int dwReturn;
    public int dwRoomCard;
    public int dwScore;
    public CMD_GP_Share_Result(ByteBuffer buf)
    {
        // The three ints must be read in this order, matching the reply layout.
        dwReturn = buf.ReadInt();
        dwRoomCard = buf.ReadInt();
        dwScore = buf.ReadInt();
    }
}
