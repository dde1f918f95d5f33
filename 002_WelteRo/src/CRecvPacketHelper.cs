/*
 * Splits a received byte range into a list of records, each a tagDataDescribe header followed by
 * WDataSize payload bytes. The constructor copies the range into a private buffer, and GetData
 * walks that buffer with m_wDataPos. GetData never resets m_wDataPos, so a second call carries on
 * from where the first one stopped.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 接收包帮助类
/// </summary>
class CRecvPacketHelper
{
    private UInt16                      m_wDataPos;         //数据位置
    private UInt16                      m_wDataSize;        //数据大小
    private Byte[]                      m_pcbBuffer;        //缓冲区

    /// <summary>
    /// 初始化类
    /// </summary>
    /// <param name="pcbBuffer">源缓冲区</param>
    /// <param name="startIndex">起始位置</param>
    /// <param name="wDataSize">数据大小</param>
    public CRecvPacketHelper(Byte[] pcbBuffer, int startIndex, int wDataSize)
    {
        m_wDataPos = 0;
        m_wDataSize = (UInt16)wDataSize;

        int endIndex = startIndex + wDataSize;
        // If the range runs past the end of the source array, the buffer stays null and GetData
        // returns null.
        if (endIndex > pcbBuffer.Length)
        {
            m_pcbBuffer = null;
            return;
        }

        m_pcbBuffer = new Byte[wDataSize];
        for (int i = startIndex, j = 0; i < endIndex; ++i, ++j)
        {
            m_pcbBuffer[j] = pcbBuffer[i];
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    public List<AddPackData> GetData()
    {
        tagDataDescribe DataDescribe;
        List<AddPackData> lstData = new List<AddPackData>();
        if (m_pcbBuffer == null || m_pcbBuffer.Length == 0)
        {
            return null;
        }
        while (m_wDataPos < m_wDataSize)
        {
            AddPackData data = new AddPackData();
            // If the header can't be read, an entry with size 0 and an empty buff is still added,
            // and the position moves past the header.
            object oDataDescribe = DataConvert.BytesToClass(m_pcbBuffer, typeof(tagDataDescribe), m_wDataPos, sizeof(UInt16));
            if (oDataDescribe == null)
            {
                data.WDataSize = 0;
                data.WDataDescribe = 0;
            }
            else
            {
                DataDescribe = (tagDataDescribe)oDataDescribe;
                data.WDataSize = DataDescribe.WDataSize;
                data.WDataDescribe = DataDescribe.WDataDescribe;
            }
            
            m_wDataPos += (UInt16)DataConvert.SizeOf(typeof(tagDataDescribe), sizeof(UInt16));
            // When the payload would run past the data, the loop stops without adding that entry.
            // Example: with 10 bytes of data and a 4-byte header, a header that claims 8 bytes
            // fails because 8 + 4 > 10.
            if (data.WDataSize + m_wDataPos > m_wDataSize)
            {
                break;
            }
            data.buff = new byte[data.WDataSize];
            for (int i = m_wDataPos, j = 0; i < data.WDataSize + m_wDataPos; ++i, ++j)
            {
                data.buff[j] = m_pcbBuffer[i];
            }
            m_wDataPos += (UInt16)data.WDataSize;
            lstData.Add(data);
        }
        return lstData;
    }
}
