/*
 * Serializes and parses binary messages in one fixed 3072-byte array. Push methods append at
 * Length: the 16-, 32- and 64-bit pushes write the low byte first, while the float and array
 * pushes use the platform's byte order. Pop methods read from Position, which moves independently
 * of Length. The 16-, 32-, 64-bit and float pops return 0, and the array pops return an empty
 * array, when their bounds check fails, and Position is left unchanged. ToByteArray copies out the
 * written part, and Initialize resets both counters for reuse.
 */
using System;
using System.Collections.Generic;

public class NewByteBuffer
{
	/// <summary>
	/// Capacity never grows, so a push that would go past 3072 bytes throws when it indexes or
	/// copies past the end of the array.
	/// </summary>
	private const int MAX_LENGTH = 3072;
	/// <summary>
	/// Count of written bytes; every push appends here.
	/// </summary>
	private int CURRENT_LENGTH;
	private int CURRENT_POSITION;
	private byte[] RETURN_ARRAY;
	private byte[] TEMP_BYTE_ARRAY = new byte[MAX_LENGTH];

	public NewByteBuffer()
	{
		Initialize();
	}

	public NewByteBuffer(byte[] bytes)
	{
		Initialize();
		this.PushByteArray(bytes);
	}

	public int Length
	{
		get
		{
			return CURRENT_LENGTH;
		}
	}

	public int Position
	{
		get
		{
			return CURRENT_POSITION;
		}

		// Any value is accepted, so callers can rewind to re-read data or skip a header.
		set
		{
			CURRENT_POSITION = value;
		}
	}

	public byte[] ToByteArray()
	{
		// Builds a fresh array on each call that holds only the first Length bytes, so later
		// pushes do not change an array already returned.
		RETURN_ARRAY = new byte[CURRENT_LENGTH];
		Array.Copy(TEMP_BYTE_ARRAY, 0, RETURN_ARRAY, 0, CURRENT_LENGTH);
		return RETURN_ARRAY;
	}

	public void Initialize()
	{
		TEMP_BYTE_ARRAY.Initialize();
		// Setting both counters to 0 empties the buffer, and later pushes write from index 0
		// again.
		CURRENT_LENGTH = 0;
		CURRENT_POSITION = 0;
	}

	//追加0x00
	public void PushZero(int nNum)
	{
		for (int i = 0; i < nNum; i++)
			TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = 0x00;
	}

	public void PushByte(byte by)
	{
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = by;
	}

	public void PushByteArray(byte[] ByteArray)
	{
		ByteArray.CopyTo(TEMP_BYTE_ARRAY, CURRENT_LENGTH);
		CURRENT_LENGTH += ByteArray.Length;
	}

	public void PushInt16Array(short[] Int16Array)
	{
		// BlockCopy copies raw memory, so the element byte order is the platform's, not the
		// explicit order used by PushInt16 and PushInt32.
		int byteCount = Int16Array.Length * sizeof(short);
		Buffer.BlockCopy(Int16Array, 0, TEMP_BYTE_ARRAY, CURRENT_LENGTH, byteCount);
		CURRENT_LENGTH += byteCount;
	}

	public void PushInt32Array(int[] Int32Array)
	{
		int byteCount = Int32Array.Length * sizeof(int);
		Buffer.BlockCopy(Int32Array, 0, TEMP_BYTE_ARRAY, CURRENT_LENGTH, byteCount);
		CURRENT_LENGTH += byteCount;
	}

	public void PushFloat32Array(float[] Float32Array)
	{
		int byteCount = Float32Array.Length * sizeof(float);
		Buffer.BlockCopy(Float32Array, 0, TEMP_BYTE_ARRAY, CURRENT_LENGTH, byteCount);
		CURRENT_LENGTH += byteCount;
	}

	public void PushInt64Array(long[] Int64Array)
	{
		int byteCount = Int64Array.Length * sizeof(long);
		Buffer.BlockCopy(Int64Array, 0, TEMP_BYTE_ARRAY, CURRENT_LENGTH, byteCount);
		CURRENT_LENGTH += byteCount;
	}

	//压入16位整形
	public void PushInt16(short Num)
	{
		// Low byte first: 0x1234 is written as 0x34, 0x12.
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)(Num & 0xff);
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)((Num & 0xff00) >> 8);
	}

	//压入32位整形
	public void PushInt32(int Num)
	{
		//低位在前  
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)(Num & 0x000000ff);
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)((Num & 0x0000ff00) >> 8);
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)((Num & 0x00ff0000) >> 16);
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = (byte)((Num & 0xff000000) >> 24);
	}

	//压入float
	public void PushFloat32(float Num)
	{
		// BitConverter uses the platform's byte order, which BitConverter.ToSingle in PopFloat32
		// matches.
		byte[] Array = BitConverter.GetBytes(Num);
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = Array[0];
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = Array[1];
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = Array[2];
		TEMP_BYTE_ARRAY[CURRENT_LENGTH++] = Array[3];
	}

	//压入64位整形
	public void PushInt64(long Num)
	{
		byte[] arry = new byte[8];
		// Same low-byte-first layout as PushInt32, extended to 8 bytes: 0x0102030405060708 becomes
		// 08 07 06 05 04 03 02 01.
		arry[0] = (byte)(Num);
		arry[1] = (byte)(Num >> 8);
		arry[2] = (byte)(Num >> 16);
		arry[3] = (byte)(Num >> 24);
		arry[4] = (byte)(Num >> 32);
		arry[5] = (byte)(Num >> 40);
		arry[6] = (byte)(Num >> 48);
		arry[7] = (byte)(Num >> 56);
		PushByteArray(arry);
	}

	//弹出8位
	public byte PopByte()
	{
		byte by = TEMP_BYTE_ARRAY[CURRENT_POSITION++];
		return by;
	}

	//弹出16位
	public Int16 PopInt16()
	{
		// A failed check yields 0 with Position unchanged, so a result of 0 alone does not mean a
		// zero was read.
		if (CURRENT_POSITION + 1 >= CURRENT_LENGTH)
		{
			return 0;
		}
		Int16 Num = (Int16)(TEMP_BYTE_ARRAY[CURRENT_POSITION] | TEMP_BYTE_ARRAY[CURRENT_POSITION + 1] << 8);
		CURRENT_POSITION += 2;
		return Num;
	}

	//弹出32位
	public Int32 PopInt32()
	{
		if (CURRENT_POSITION + 3 >= CURRENT_LENGTH)
		{
			return 0;
		}
		// Inverse of PushInt32: bytes 78 56 34 12 give 0x12345678.
		Int32 Num = (Int32)(TEMP_BYTE_ARRAY[CURRENT_POSITION] | TEMP_BYTE_ARRAY[CURRENT_POSITION + 1] << 8 | TEMP_BYTE_ARRAY[CURRENT_POSITION + 2] << 16 | TEMP_BYTE_ARRAY[CURRENT_POSITION + 3] << 24);
		CURRENT_POSITION += 4;
		return Num;
	}

	//弹出float
	public float PopFloat32()
	{
		if (CURRENT_POSITION + 3 >= CURRENT_LENGTH)
		{
			return 0;
		}
		byte[] arry = new byte[4];
		arry[0] = (byte)(TEMP_BYTE_ARRAY[CURRENT_POSITION]);
		arry[1] = (byte)(TEMP_BYTE_ARRAY[CURRENT_POSITION + 1]);
		arry[2] = (byte)(TEMP_BYTE_ARRAY[CURRENT_POSITION + 2]);
		arry[3] = (byte)(TEMP_BYTE_ARRAY[CURRENT_POSITION + 3]);
		float Num = System.BitConverter.ToSingle(arry, 0);
		CURRENT_POSITION += 4;
		return Num;
	}

	//弹出64位
	public Int64 PopInt64()
	{
		if (CURRENT_POSITION + 7 >= CURRENT_LENGTH)
		{
			return 0;
		}
		// Advances Position by 8 through PopByteArray. The two halves are combined as uint so that
		// the low half is not sign-extended over the high half.
		byte[] A = PopByteArray(8);
		uint a = (uint)(A[0] | A[1] << 8 | A[2] << 16 | A[3] << 24);
		uint b = (uint)(A[4] | A[5] << 8 | A[6] << 16 | A[7] << 24);
		Int64 Num = ((Int64)b << 32) | a;
		return Num;
	}

	//弹出字节
	public byte[] PopByteArray(int Length)
	{
		// All or nothing: nothing is read unless all Length bytes are available.
		if (CURRENT_POSITION + Length > CURRENT_LENGTH)
		{
			return new byte[0];
		}
		byte[] Num = new byte[Length];
		Array.Copy(TEMP_BYTE_ARRAY, CURRENT_POSITION, Num, 0, Length);
		CURRENT_POSITION += Length;
		return Num;
	}

	public Int16[] PopInt16Array(int Length)
	{
		// Length counts elements, so PopInt16Array(3) needs 6 bytes, which BlockCopy reads in the
		// platform's byte order.
		int byteCount = Length * sizeof(Int16);
		if (CURRENT_POSITION + byteCount > CURRENT_LENGTH)
		{
			return new Int16[0];
		}
		Int16[] Num = new Int16[Length];
		Buffer.BlockCopy(TEMP_BYTE_ARRAY, CURRENT_POSITION, Num, 0, byteCount);
		CURRENT_POSITION += byteCount;
		return Num;
	}

	public Int32[] PopInt32Array(int Length)
	{
		int byteCount = Length * sizeof(Int32);
		if (CURRENT_POSITION + byteCount > CURRENT_LENGTH)
		{
			return new Int32[0];
		}
		Int32[] Num = new Int32[Length];
		Buffer.BlockCopy(TEMP_BYTE_ARRAY, CURRENT_POSITION, Num, 0, byteCount);
		CURRENT_POSITION += byteCount;
		return Num;
	}

	public float[] PopFloat32Array(int Length)
	{
		int byteCount = Length * sizeof(float);
		if (CURRENT_POSITION + byteCount > CURRENT_LENGTH)
		{
			return new float[0];
		}
		float[] Num = new float[Length];
		Buffer.BlockCopy(TEMP_BYTE_ARRAY, CURRENT_POSITION, Num, 0, byteCount);
		CURRENT_POSITION += byteCount;
		return Num;
	}

	public Int64[] PopInt64Array(int Length)
	{
		int byteCount = Length * sizeof(Int64);
		if (CURRENT_POSITION + byteCount > CURRENT_LENGTH)
		{
			return new Int64[0];
		}
		Int64[] Num = new Int64[Length];
		Buffer.BlockCopy(TEMP_BYTE_ARRAY, CURRENT_POSITION, Num, 0, byteCount);
		CURRENT_POSITION += byteCount;
		return Num;
	}
}
