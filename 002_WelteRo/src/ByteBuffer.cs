/*
 * Builds and parses binary packets over one MemoryStream. The empty constructor gives a write-only
 * buffer whose bytes ToBytes returns. The byte[] constructor gives a read-only buffer that reads
 * forward from position 0. Every read or write moves the shared stream position, which GetCurPos
 * reports, so fields must be read in the same order they were written.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// Little-endian packet reader/writer (the order RoomResolveData.WriteHead writes). Strings are
/// raw UTF-8: WriteString adds no length or terminator, ReadString(n) reads n bytes and keeps the
/// NUL padding.
/// </summary>
public class ByteBuffer
{
    /// <summary>
    /// Shared by writer and reader, but each constructor creates only one of them. Read methods
    /// therefore need the byte[] constructor, and write methods need the empty one.
    /// </summary>
    MemoryStream stream;
    BinaryWriter writer;
    BinaryReader reader;

    public ByteBuffer()
    {
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
    }

    public ByteBuffer(byte[] data)
    {
        // A null array gives an empty stream, so the first fixed-size read on it runs past the
        // end.
        stream = data != null ? new MemoryStream(data) : new MemoryStream();
        reader = new BinaryReader(stream);
    }

    public void Close()
    {
        if (writer != null) writer.Close();
        if (reader != null) reader.Close();
        stream.Close();
        writer = null;
        reader = null;
    }

    public int GetCurPos() { return (int)stream.Position; }

    public void WriteByte(byte v) { writer.Write(v); }
    public void WriteShort(short v) { writer.Write(v); }
    public void WriteUShort(ushort v) { writer.Write(v); }
    public void WriteInt(int v) { writer.Write(v); }
    public void WriteBytes(byte[] v) { writer.Write(v); }
    public void WriteString(string v) { writer.Write(Encoding.UTF8.GetBytes(v ?? string.Empty)); }
    /// <summary>
    /// Writes each int as 4 bytes with no count in front, so the reader must already know n, as
    /// ReadIntArray does.
    /// </summary>
    public void WriteIntArray(int[] v) { foreach (int i in v) writer.Write(i); }

    public byte ReadByte() { return reader.ReadByte(); }
    public bool ReadBool() { return reader.ReadByte() != 0; }
    public short ReadShort() { return reader.ReadInt16(); }
    public ushort ReadUShort() { return reader.ReadUInt16(); }
    public int ReadInt() { return reader.ReadInt32(); }
    public long ReadLong() { return reader.ReadInt64(); }
    public byte[] ReadBytes(int len) { return reader.ReadBytes(len); }
    /// <summary>
    /// ReadBytes returns fewer than len bytes at the end of the stream, so the string can come back
    /// shorter than len.
    /// </summary>
    public string ReadString(int len) { return Encoding.UTF8.GetString(reader.ReadBytes(len)); }

    public int[] ReadIntArray(int n)
    {
        int[] r = new int[n];
        for (int i = 0; i < n; i++) r[i] = reader.ReadInt32();
        return r;
    }

    public short[] ReadShortArray(int n)
    {
        short[] r = new short[n];
        for (int i = 0; i < n; i++) r[i] = reader.ReadInt16();
        return r;
    }

    public bool[] ReadBoolArray(int n)
    {
        bool[] r = new bool[n];
        for (int i = 0; i < n; i++) r[i] = reader.ReadByte() != 0;
        return r;
    }

    public byte[] ToBytes()
    {
        // Flush pushes the writer's pending bytes into the stream first. ToArray copies the whole
        // stream whatever Position is.
        if (writer != null) writer.Flush();
        return stream.ToArray();
    }
}
