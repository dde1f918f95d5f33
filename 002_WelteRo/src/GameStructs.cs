/*
 * Data shapes for game kinds, game types and game servers, plus a class that fills its fields from
 * a ByteBuffer. Only tagGameServer declares a marshalling layout with fixed-size strings;
 * tagGameKind and tagGameType are plain structs with string fields. The login class consumes a set
 * byte count, so the buffer's position after construction doesn't depend on which fields it keeps.
 */
using System;
using System.Runtime.InteropServices;

public struct tagGameKind
{
    public short wSortID;
    public short wTypeID;
    public short wKindID;
    public int dwMaxVersion;
    public int dwOnLineCount;
    public string szKindName;
    public string szProcessName;
}

/// <summary>
/// Sequential layout with Pack = 4 keeps fields in declared order when marshalled and aligns none
/// beyond 4 bytes. The five shorts fill offsets 0 to 9, so two padding bytes put dwServerAddr at
/// offset 12.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct tagGameServer
{
    public short wSortID;
    public short wKindID;
    public short wServerID;
    public short wStationID;
    public short wServerPort;
    public int dwServerAddr;
    public int dwOnLineCount;
    /// <summary>
    /// With ByValTStr, each string marshals as an inline character array of SizeConst length (32,
    /// 100 and 32 here), and a longer string is cut to fit.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string szServerName;
    public int dwCncServerAddr;
    public int dwMaxOnLineAccount;
    public int dwServerType;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
    public string szOrtherInfo;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string szUri;
    public byte cbRoomType;
}

public struct tagGameType
{
    public short wSortID;
    public short wTypeID;
    public string szTypeName;
}

/// <summary>
/// Hall login success: a 332-byte body; the fields below take its first 29 bytes, the rest is
/// skipped (the extension blocks that follow are read by LobbyResolveData).
/// </summary>
public class CMD_GP_LogonSuccess
{
    public short wFaceID;
    public byte cbGender;
    public byte cbMember;
    public int dwUserID;
    public int dwGameID;
    public int dwExperience;
    public int lUserScore;
    public int lUserBank;
    public byte bMoorMachine;
    public byte lineType;
    public byte bConfirmAccounts;
    public byte bBankExists;
    public byte bDayFirstLogon;

    /// <summary>
    /// Fields are read in declaration order, so moving one line shifts every later field onto other
    /// bytes.
    /// </summary>
    public CMD_GP_LogonSuccess(ByteBuffer buf)
    {
        wFaceID = buf.ReadShort();
        cbGender = buf.ReadByte();
        cbMember = buf.ReadByte();
        dwUserID = buf.ReadInt();
        dwGameID = buf.ReadInt();
        dwExperience = buf.ReadInt();
        lUserScore = buf.ReadInt();
        lUserBank = buf.ReadInt();
        bMoorMachine = buf.ReadByte();
        lineType = buf.ReadByte();
        bConfirmAccounts = buf.ReadByte();
        bBankExists = buf.ReadByte();
        bDayFirstLogon = buf.ReadByte();
        // A short takes 2 bytes and an int 4, so the reads above add up to 29: one short (2), two
        // bytes (2), five ints (20) and five bytes (5). The remaining 303 are read and dropped,
        // for 332 in total.
        buf.ReadBytes(332 - 29);
    }
}
