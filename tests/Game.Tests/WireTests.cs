/*
 * Writes a request header through RoomResolveData, pins its exact bytes, and checks that reading
 * it back returns the same size and command numbers.
 */
using Xunit;

public class WireTests
{
    /// <summary>The 8-byte header that every request carries reads back as written, little-endian.</summary>
    [Fact]
    public void HeaderRoundTripsThroughRoomResolveData()
    {
        var buf = new ByteBuffer();
        RoomResolveData.Instance.WriteHead(buf, 300, 14, 101);
        var bytes = buf.ToBytes();
        // 300 is 0x012C, so it goes out low byte first as 44 then 1; 14 and 101 each take two
        // bytes with a zero high byte.
        Assert.Equal(new byte[] { 44, 1, 0, 65, 14, 0, 101, 0 }, bytes);
        var head = RoomResolveData.Instance.ReadHead(new ByteBuffer(bytes));
        Assert.Equal(300, head.CmdInfo.wDataSize);
        Assert.Equal(14, head.CommandInfo.wMainCmdID);
        Assert.Equal(101, head.CommandInfo.wSubCmdID);
    }
}
