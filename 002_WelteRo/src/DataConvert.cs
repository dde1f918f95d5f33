/*
 * Lays out an object's public byte, short, int, float and long properties, and arrays of those, as
 * a packed little-struct byte image, and reads such an image back into a new instance. Each field
 * is first padded with zero bytes so that its offset is a multiple of its element size. The whole
 * record is then padded to a multiple of an alignment size taken from GetByteAlignSize.
 * ClassToBytes, BytesToClass and SizeOf all walk the properties in the order GetProperties returns
 * them, so the three stay consistent only while they see the same property list. AppendNumber is
 * the one padding rule behind LogicPushZero, LogicPushPosition, SetSingleLength and
 * SetMultipleLength.
 */
using System.Reflection;
using UnityEngine;
/// <summary>
/// 数据转换工具类
/// </summary>
public class DataConvert
{
    public DataConvert()
    {
    }

    #region 对象转字节数组

    /// <summary>
    /// 对象转字节数组, 默认情况下结构体大小不用固定，自动对齐
    /// </summary>
    public static byte[] ClassToBytes(object obj, int nByteAlignSize = 0)
    {
        NewByteBuffer byteBuffer = new NewByteBuffer();
        // Properties of any other type are skipped without writing anything, so they take up no
        // bytes in the output.
        PropertyInfo[] properties = obj.GetType().GetProperties();

        // Zero means "derive it": the trailing pad then uses the value GetByteAlignSize computes
        // for this object.
        if (nByteAlignSize == 0)
            nByteAlignSize = GetByteAlignSize(obj);

        byte b = 0;
        short s = 0;
        int n = 0;
        long l = 0;
        float f = 0;

        byte[] arrBytes = null;
        short[] arrShorts = null;
        int[] arrInts = null;
        long[] arrLongs = null;
        float[] arrFloats = null;

        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].PropertyType == typeof(byte))
            {
                // Pads the buffer with zeros up to the next multiple of the field size; a size of
                // 1 never adds bytes.
                LogicPushZero(byteBuffer, 1);
                b = (byte)properties[i].GetValue(obj, null);
                byteBuffer.PushByte(b);
            }
            else if (properties[i].PropertyType == typeof(short))
            {
                LogicPushZero(byteBuffer, 2);
                s = (short)properties[i].GetValue(obj, null);
                byteBuffer.PushInt16(s);

            }
            else if (properties[i].PropertyType == typeof(int))
            {
                LogicPushZero(byteBuffer, 4);
                n = (int)properties[i].GetValue(obj, null);
                byteBuffer.PushInt32(n);
            }
            else if (properties[i].PropertyType == typeof(float))
            {
                LogicPushZero(byteBuffer, 4);
                f = (float)properties[i].GetValue(obj, null);
                byteBuffer.PushFloat32(f);
            }
            else if (properties[i].PropertyType == typeof(long))
            {
                LogicPushZero(byteBuffer, 8);
                l = (long)properties[i].GetValue(obj, null);
                byteBuffer.PushInt64(l);
            }
            else if (properties[i].PropertyType == typeof(byte[]))
            {
                LogicPushZero(byteBuffer, 1);
                // Arrays are written element by element with no count, so the reader must already
                // know each length.
                arrBytes = (byte[])properties[i].GetValue(obj, null);
                byteBuffer.PushByteArray(arrBytes);
            }
            else if (properties[i].PropertyType == typeof(short[]))
            {
                LogicPushZero(byteBuffer, 2);
                arrShorts = (short[])properties[i].GetValue(obj, null);
                byteBuffer.PushInt16Array(arrShorts);
            }
            else if (properties[i].PropertyType == typeof(int[]))
            {
                LogicPushZero(byteBuffer, 4);
                arrInts = (int[])properties[i].GetValue(obj, null);
                byteBuffer.PushInt32Array(arrInts);
            }
            else if (properties[i].PropertyType == typeof(float[]))
            {
                LogicPushZero(byteBuffer, 4);
                arrFloats = (float[])properties[i].GetValue(obj, null);
                byteBuffer.PushFloat32Array(arrFloats);
            }
            else if (properties[i].PropertyType == typeof(long[]))
            {
                LogicPushZero(byteBuffer, 8);
                arrLongs = (long[])properties[i].GetValue(obj, null);
                byteBuffer.PushInt64Array(arrLongs);
            }
        }

        // The trailing pad rounds the total length up to a multiple of nByteAlignSize, which is
        // the same final step SizeOf performs. For example, a length of 10 with alignment 4
        // becomes 12.
        LogicPushZero(byteBuffer, nByteAlignSize);

        return byteBuffer.ToByteArray();
    }

    /// <summary>
    /// 字节数组转对象, 默认情况下结构体大小不用固定，自动对齐，
    /// 返回的object需要转换成对应的数据结构，如： BroadPackage package = (BroadPackage)DataConvert.BytesToClass( info.data, typeof(BroadPackage));
    /// </summary>
    public static object BytesToClass(byte[] bytes, System.Type type, int nStartIndex = 0, int nByteAlignSize = 0)
    {
        // The type needs a public parameterless constructor, because the fresh instance also
        // supplies the array lengths read below.
        var objInstance = type.Assembly.CreateInstance(type.FullName);
        NewByteBuffer byteBuffer = new NewByteBuffer();
        // Copies the whole input into the buffer and then starts reading at nStartIndex, so one
        // record can be decoded from the middle of a larger packet.
        byteBuffer.PushByteArray(bytes);
        byteBuffer.Position = nStartIndex;

        if (nByteAlignSize == 0)
            nByteAlignSize = GetByteAlignSize(objInstance);

        PropertyInfo[] properties = objInstance.GetType().GetProperties();

        byte b = 0;
        short s = 0;
        int n = 0;
        long l = 0;
        float f = 0;

        byte[] arrBytes = null;
        short[] arrShorts = null;
        int[] arrInts = null;
        long[] arrLongs = null;
        float[] arrFloats = null;
        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].PropertyType == typeof(byte))
            {
                // Skips padding measured from nStartIndex rather than from the buffer start,
                // matching how ClassToBytes aligned the record from its own offset 0.
                LogicPushPosition(byteBuffer, 1, nStartIndex);
                b = byteBuffer.PopByte();
                properties[i].SetValue(objInstance, b, null);
            }
            else if (properties[i].PropertyType == typeof(short))
            {
                LogicPushPosition(byteBuffer, 2, nStartIndex);
                s = byteBuffer.PopInt16();
                properties[i].SetValue(objInstance, s, null);
            }
            else if (properties[i].PropertyType == typeof(int))
            {
                LogicPushPosition(byteBuffer, 4, nStartIndex);
                n = byteBuffer.PopInt32();
                properties[i].SetValue(objInstance, n, null);
            }
            else if (properties[i].PropertyType == typeof(float))
            {
                LogicPushPosition(byteBuffer, 4, nStartIndex);
                f = byteBuffer.PopFloat32();
                properties[i].SetValue(objInstance, f, null);
            }
            else if (properties[i].PropertyType == typeof(long))
            {
                LogicPushPosition(byteBuffer, 8, nStartIndex);
                l = byteBuffer.PopInt64();
                properties[i].SetValue(objInstance, l, null);
            }
            else if (properties[i].PropertyType == typeof(byte[]))
            {
                LogicPushPosition(byteBuffer, 1, nStartIndex);
                // The number of elements to read comes from the array the constructor left in the
                // property. A null default array throws NullReferenceException here.
                byte[] tempBytes = (byte[])properties[i].GetValue(objInstance, null);
                arrBytes = byteBuffer.PopByteArray(tempBytes.Length);
                properties[i].SetValue(objInstance, arrBytes, null);
            }
            else if (properties[i].PropertyType == typeof(short[]))
            {
                LogicPushPosition(byteBuffer, 2, nStartIndex);
                short[] tempShorts = (short[])properties[i].GetValue(objInstance, null);
                arrShorts = byteBuffer.PopInt16Array(tempShorts.Length);
                properties[i].SetValue(objInstance, arrShorts, null);
            }
            else if (properties[i].PropertyType == typeof(int[]))
            {
                LogicPushPosition(byteBuffer, 4, nStartIndex);
                int[] tempInts = (int[])properties[i].GetValue(objInstance, null);
                arrInts = byteBuffer.PopInt32Array(tempInts.Length);
                properties[i].SetValue(objInstance, arrInts, null);
            }
            else if (properties[i].PropertyType == typeof(float[]))
            {
                LogicPushPosition(byteBuffer, 4, nStartIndex);
                float[] tempFloats = (float[])properties[i].GetValue(objInstance, null);
                arrFloats = byteBuffer.PopFloat32Array(tempFloats.Length);
                properties[i].SetValue(objInstance, arrFloats, null);
            }
            else if (properties[i].PropertyType == typeof(long[]))
            {
                LogicPushPosition(byteBuffer, 8, nStartIndex);
                long[] tempLongs = (long[])properties[i].GetValue(objInstance, null);
                arrLongs = byteBuffer.PopInt64Array(tempLongs.Length);
                properties[i].SetValue(objInstance, arrLongs, null);
            }
        }

        // Reading ends right after the last field; the trailing pad is not skipped, so Position
        // does not account for it.
        return objInstance;
    }

    #endregion

    #region 对齐方式计算


    /// <summary>
    /// 把一个class占用的字节数
    /// </summary>
    public static int SizeOf(System.Type type, int nByteAlignSize = 0)
    {
        // An instance is needed because array sizes come from the current array values, not from
        // the type.
        var obj = type.Assembly.CreateInstance(type.FullName);
        return SizeOf(obj, nByteAlignSize);
    }

    /// <summary>
    /// Computes the same length that ClassToBytes would produce, without writing any bytes. For
    /// example, the properties byte, int, short give 1, then 3 pad + 4 = 8, then 10; an alignment
    /// of 4 rounds this to 12.
    /// </summary>
    public static int SizeOf(object obj, int nByteAlignSize = 0)
    {
        PropertyInfo[] properties = obj.GetType().GetProperties();

        if (nByteAlignSize == 0)
            nByteAlignSize = GetByteAlignSize(obj);

        int nSize = 0;
        byte[] arrBytes = null;
        short[] arrShorts = null;
        int[] arrInts = null;
        long[] arrLongs = null;
        float[] arrFloats = null;
        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].PropertyType == typeof(byte))
            {
                SetSingleLength(ref nSize, 1);
            }
            else if (properties[i].PropertyType == typeof(short))
            {
                SetSingleLength(ref nSize, 2);
            }
            else if (properties[i].PropertyType == typeof(int))
            {
                SetSingleLength(ref nSize, 4);
            }
            else if (properties[i].PropertyType == typeof(float))
            {
                SetSingleLength(ref nSize, 4);
            }
            else if (properties[i].PropertyType == typeof(long))
            {
                SetSingleLength(ref nSize, 8);
            }
            else if (properties[i].PropertyType == typeof(byte[]))
            {
                SetMultipleLength(ref nSize, 1);
                arrBytes = (byte[])properties[i].GetValue(obj, null);
                // A null array in the property throws here, as it also does in ClassToBytes.
                nSize += arrBytes.Length * 1;
            }
            else if (properties[i].PropertyType == typeof(short[]))
            {
                SetMultipleLength(ref nSize, 2);
                arrShorts = (short[])properties[i].GetValue(obj, null);
                nSize += arrShorts.Length * 2;
            }
            else if (properties[i].PropertyType == typeof(int[]))
            {
                SetMultipleLength(ref nSize, 4);
                arrInts = (int[])properties[i].GetValue(obj, null);
                nSize += arrInts.Length * 4;
            }
            else if (properties[i].PropertyType == typeof(float[]))
            {
                SetMultipleLength(ref nSize, 4);
                arrFloats = (float[])properties[i].GetValue(obj, null);
                nSize += arrFloats.Length * 4;
            }
            else if (properties[i].PropertyType == typeof(long[]))
            {
                SetMultipleLength(ref nSize, 8);
                arrLongs = (long[])properties[i].GetValue(obj, null);
                nSize += arrLongs.Length * 8;
            }
            else
            {
                Debug.Log("66");
            }
        }

        // GetByteAlignSize returns 0 when no recognised property is found, and AppendNumber then
        // divides by zero.
        SetMultipleLength(ref nSize, nByteAlignSize);

        return nSize;
    }

    //在byte数组后补zero
    public static byte[] BytesAppendZero(byte[] data, int nSize)
    {
        // The new array keeps data at its front and the rest stays zero. nSize must be at least
        // data.Length or BlockCopy throws.
        byte[] appendBytes = new byte[nSize];
        System.Buffer.BlockCopy(data, 0, appendBytes, 0, data.Length);
        return appendBytes;
    }

    //设定对齐大小
    public static void SetByteAlignSize(ref int nSize, int nByteAlignSize)
    {
        // Keeps the running maximum, so the result is the largest size offered so far.
        if (nByteAlignSize > nSize)
        {
            nSize = nByteAlignSize;
        }
    }

    //取得对齐大小
    public static int GetByteAlignSize(object obj)
    {
        // Takes the largest element size among the properties. The scan stops at the first float,
        // long or long[] property, so later properties are not considered. For example, the
        // properties byte, float, long give 4.
        PropertyInfo[] properties = obj.GetType().GetProperties();
        int result = 0;

        for (int i = 0; i < properties.Length; i++)
        {
            if (properties[i].PropertyType == typeof(byte))
            {
                SetByteAlignSize(ref result, 1);
            }
            else if (properties[i].PropertyType == typeof(short))
            {
                SetByteAlignSize(ref result, 2);
            }
            else if (properties[i].PropertyType == typeof(int))
            {
                SetByteAlignSize(ref result, 4);
            }
            else if (properties[i].PropertyType == typeof(float))
            {
                SetByteAlignSize(ref result, 4);
                break;
            }
            else if (properties[i].PropertyType == typeof(long))
            {
                SetByteAlignSize(ref result, 8);
                break;
            }
            else if (properties[i].PropertyType == typeof(byte[]))
            {
                SetByteAlignSize(ref result, 1);
            }
            else if (properties[i].PropertyType == typeof(short[]))
            {
                SetByteAlignSize(ref result, 2);
            }
            else if (properties[i].PropertyType == typeof(int[]))
            {
                SetByteAlignSize(ref result, 4);
            }
            else if (properties[i].PropertyType == typeof(float[]))
            {
                SetByteAlignSize(ref result, 4);
            }
            else if (properties[i].PropertyType == typeof(long[]))
            {
                SetByteAlignSize(ref result, 8);
                break;
            }
            else
            {
                Debug.Log("66");
            }
        }

        return result;
    }

    /// <summary>
    /// 设定长度，并对齐.注意：一定要结构体中各变量从小到大排列，不得从大到小排列
    /// </summary>
    public static void SetSingleLength(ref int nLength, int nByteAlignSize)
    {
        // Pads nLength to a multiple of the field size, then adds the field itself. For example, a
        // length of 5 with a short field gives 1 pad + 2 = 8.
        int nCount = AppendNumber(nLength, nByteAlignSize);
        nLength += nCount;
        nLength += nByteAlignSize;
    }

    public static void SetMultipleLength(ref int nDivisor, int byteSize)
    {
        // Only pads; the caller adds the array's bytes itself, because the size depends on the
        // element count.
        int nCount = AppendNumber(nDivisor, byteSize);
        nDivisor += nCount;
    }

    public static int AppendNumber(int nDivisor, int byteSize)
    {
        // Returns how many bytes lift nDivisor to the next multiple of byteSize, or 0 if it is
        // already a multiple. For example, 5 and 4 give 3, and 8 and 4 give 0. A byteSize of 0
        // throws DivideByZeroException.
        int left = nDivisor % byteSize;
        int appendSize = 0;
        if (left > 0)
        {
            appendSize = byteSize - left;
        }
        return appendSize;
    }

    public static int LogicPushZero(NewByteBuffer byteBuffer, int byteSize)
    {
        // Alignment is based on the bytes written so far, so offsets are measured from the start
        // of the output.
        int nCount = AppendNumber(byteBuffer.Length, byteSize);
        byteBuffer.PushZero(nCount);
        return nCount;
    }

    public static int LogicPushPosition(NewByteBuffer byteBuffer, int byteSize, int nStartIndex = 0)
    {
        // Moves the read position past the same padding the writer inserted. For example, start
        // 10, position 13 and size 4 give 3 % 4 = 3, so 1 byte is skipped, reaching 14.
        int nCount = AppendNumber(byteBuffer.Position - nStartIndex, byteSize);
        byteBuffer.Position += nCount;
        return nCount;
    }

    #endregion
}
