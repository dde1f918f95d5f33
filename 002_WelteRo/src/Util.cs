/*
 * Converts between structs and byte arrays for network messages by copying through an unmanaged
 * buffer from Marshal.AllocHGlobal. CMD_Head is handled apart, read field by field with ByteBuffer
 * instead of marshalled. Conversion errors show a dialog with the message instead of throwing.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class Util
{
	public static byte[] StructToBytes(object obj, int size)
	{
		// On failure the array is still returned, left as it was before the failing step, often
		// all zeros.
		byte[] bytes = new byte[size];
		try {
			IntPtr structPtr = Marshal.AllocHGlobal(size);
			Marshal.StructureToPtr(obj, structPtr, false);
			Marshal.Copy(structPtr, bytes, 0, size);
			Marshal.FreeHGlobal(structPtr);
		} catch (System.Exception ex) {
			Global.Instance.Dialog.ShowOne("StructToBytes: " + ex.Message);
		}
		return bytes;
	}

	public static object BytesToStruct(byte[] bytes, System.Type type, int startIndex, int nSize)
	{
		// CMD_Head fields are read in order: data size short, check byte, version byte, main
		// command short, sub command short; nSize is ignored on this path.
		if (type.Name == "CMD_Head") {
			CMD_Head newCmd = new CMD_Head ();

			ByteBuffer newBuffer = new ByteBuffer (bytes);
			newBuffer.ReadBytes (startIndex);

			newCmd.CmdInfo.wDataSize = newBuffer.ReadShort ();
			newCmd.CmdInfo.cbCheckCode = newBuffer.ReadByte ();
			newCmd.CmdInfo.cbMessageVer = newBuffer.ReadByte ();
			newCmd.CommandInfo.wMainCmdID = newBuffer.ReadShort ();
			newCmd.CommandInfo.wSubCmdID = newBuffer.ReadShort ();

			return newCmd;
		}
		
		int size = nSize;
		// This check compares nSize with the whole array and ignores startIndex.
		if (size > bytes.Length)
			return null;
		
		IntPtr structPtr = Marshal.AllocHGlobal(size);
		Marshal.Copy(bytes, startIndex, structPtr, size);
		object obj = null;
		try {
			// A failed conversion leaves obj null; the buffer is freed either way.
			obj = Marshal.PtrToStructure(structPtr, type); 
		} catch (System.Exception ex) {
			Global.Instance.Dialog.ShowOne("BytesToStruct: " + ex.Message);
			Debug.Log(ex.Message);
		}
		Marshal.FreeHGlobal(structPtr);

		return obj;
	}

    public static object NewBytesToStruct(byte[] bytes, System.Type type, int startIndex)
    {
        int size = Marshal.SizeOf(type);
        // The size comes from the type itself and is checked against the bytes after startIndex: a
        // 20 byte array, start 12 and a 12 byte struct gives 12 > 8, so null.
        if (size > bytes.Length - startIndex)
            return null;

        IntPtr structPtr = Marshal.AllocHGlobal(size);
        Marshal.Copy(bytes, startIndex, structPtr, size);
        object obj = null;
        try
        {
            obj = Marshal.PtrToStructure(structPtr, type);
        }
        catch (System.Exception ex)
        {
            Global.Instance.Dialog.ShowOne("NewBytesToStruct: " + ex.Message);
            Debug.Log(ex.Message);
        }
        Marshal.FreeHGlobal(structPtr);

        return obj;
    }
}
