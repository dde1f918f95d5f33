using System.Linq;
using Xunit;

public class DaATests
{
    // Card bytes: suit << 4 | point (1 = A .. 13 = K), jokers 0x4E/0x4F. The big ace here is the ace of spades 0x31.
    static DA_GameLogic L()
    {
        DRAVOLIN.DaA.DA_SceneRuntime.Init();
        var l = new DA_GameLogic();
        l.SetMainDaAValue(0x31);
        return l;
    }
    static byte[] C(params int[] c) => c.Select(x => (byte)x).ToArray();
    static int Type(params int[] c) => L().GetCardType(C(c), (byte)c.Length);
    static bool Beats(int[] first, int[] next) => L().CompareCard(C(first), C(next), (byte)first.Length, (byte)next.Length);

    [Fact]
    public void CardTypes()
    {
        Assert.Equal(1, Type(0x05));
        Assert.Equal(1, Type(0x21));
        Assert.Equal(3, Type(0x4E));
        Assert.Equal(4, Type(0x31));
        Assert.Equal(2, Type(0x05, 0x15));
        Assert.Equal(0, Type(0x05, 0x06));
        Assert.Equal(9, Type(0x4E, 0x4F));
        Assert.Equal(15, Type(0x31, 0x31));
        Assert.Equal(7, Type(0x07, 0x17, 0x27));
        Assert.Equal(13, Type(0x4F, 0x4E, 0x4E));
        Assert.Equal(14, Type(0x4E, 0x4F, 0x4E, 0x4F));
        Assert.Equal(8, Type(0x09, 0x19, 0x29, 0x39));
        Assert.Equal(8, Type(0x09, 0x19, 0x29, 0x39, 0x09, 0x19));
        Assert.Equal(12, Type(0x09, 0x19, 0x29, 0x39, 0x09, 0x19, 0x29));
        Assert.Equal(11, Type(0x09, 0x19, 0x29, 0x39, 0x08, 0x18, 0x28, 0x38));
        Assert.Equal(0, Type(0x09, 0x19, 0x29, 0x39, 0x07, 0x17, 0x27, 0x37));
        Assert.Equal(5, Type(0x03, 0x14, 0x25));
        Assert.Equal(5, Type(0x0C, 0x1D, 0x21));
        Assert.Equal(5, Type(0x21, 0x02, 0x03));
        Assert.Equal(0, Type(0x0D, 0x21, 0x02));
        Assert.Equal(0, Type(0x03, 0x14, 0x26));
        Assert.Equal(6, Type(0x03, 0x13, 0x04, 0x14, 0x05, 0x15));
        Assert.Equal(0, Type(0x03, 0x13, 0x04, 0x14));
        Assert.Equal(10, Type(0x03, 0x13, 0x23, 0x04, 0x14, 0x24, 0x05, 0x15, 0x25));
    }

    [Fact]
    public void CompareByTypeRank()
    {
        Assert.True(Beats(new[] { 0x05 }, new[] { 0x06 }));
        Assert.False(Beats(new[] { 0x06 }, new[] { 0x05 }));
        Assert.True(Beats(new[] { 0x0D }, new[] { 0x02 }));
        Assert.True(Beats(new[] { 0x02 }, new[] { 0x4E }));
        Assert.True(Beats(new[] { 0x4E }, new[] { 0x4F }));
        Assert.True(Beats(new[] { 0x4F }, new[] { 0x31 }));
        Assert.False(Beats(new[] { 0x31 }, new[] { 0x09, 0x19, 0x29, 0x39 }));
        Assert.True(Beats(new[] { 0x31 }, new[] { 0x09, 0x19, 0x29, 0x39, 0x09 }));
        // a pair led by the big ace compares by its second card
        Assert.True(Beats(new[] { 0x31, 0x01 }, new[] { 0x02, 0x12 }));
        Assert.False(Beats(new[] { 0x05, 0x15 }, new[] { 0x05, 0x06 }));
        Assert.True(Beats(new[] { 0x0D, 0x1D, 0x2D }, new[] { 0x03, 0x13, 0x23, 0x33 }));
        // points rank 4..K, A, 2, 3
        Assert.False(Beats(new[] { 0x0D, 0x1D, 0x2D }, new[] { 0x05, 0x15, 0x25 }));
        Assert.True(Beats(new[] { 0x02, 0x12, 0x22 }, new[] { 0x03, 0x13, 0x23 }));
        // bombs: more cards first, then point; the big ace counts as an ace inside a bomb
        Assert.True(Beats(new[] { 0x0D, 0x1D, 0x2D, 0x3D }, new[] { 0x03, 0x13, 0x23, 0x33, 0x03 }));
        Assert.True(Beats(new[] { 0x01, 0x11, 0x21, 0x31 }, new[] { 0x02, 0x12, 0x22, 0x32 }));
        Assert.True(Beats(new[] { 0x03, 0x14, 0x25 }, new[] { 0x04, 0x15, 0x26 }));
        Assert.False(Beats(new[] { 0x03, 0x14, 0x25 }, new[] { 0x04, 0x15, 0x26, 0x07 }));
        Assert.True(Beats(new[] { 0x01, 0x02, 0x03 }, new[] { 0x02, 0x03, 0x04 }));
        Assert.False(Beats(new[] { 0x0C, 0x1D, 0x21 }, new[] { 0x01, 0x02, 0x03 }));
        // types 9 and up: the big-ace pair beats all, then the higher type; same size, the 8-of-a-kind wins
        Assert.True(Beats(new[] { 0x4E, 0x4F, 0x4E, 0x4F }, new[] { 0x31, 0x31 }));
        Assert.False(Beats(new[] { 0x31, 0x31 }, new[] { 0x4E, 0x4F, 0x4E, 0x4F }));
        Assert.True(Beats(new[] { 0x07, 0x17, 0x27 }, new[] { 0x4E, 0x4F }));
        Assert.False(Beats(new[] { 0x4E, 0x4F }, new[] { 0x09, 0x19, 0x29, 0x39 }));
        Assert.True(Beats(new[] { 0x09, 0x19, 0x29, 0x39, 0x08, 0x18, 0x28, 0x38 }, new[] { 0x05, 0x15, 0x25, 0x35, 0x05, 0x15, 0x25, 0x35 }));
        Assert.True(Beats(new[] { 0x09, 0x19, 0x29, 0x39, 0x08, 0x18, 0x28, 0x38 }, new[] { 0x0A, 0x1A, 0x2A, 0x3A, 0x09, 0x19, 0x29, 0x39 }));
    }

    static byte[] Search(int[] hand, int[] turn, bool take = false)
    {
        var r = new tagOutCardResult_DA();
        var l = L();
        bool ok = take ? l.SearchTakeCard(C(hand), (byte)hand.Length, C(turn), (byte)turn.Length, ref r)
            : l.SearchOutCard(C(hand), (byte)hand.Length, C(turn), (byte)turn.Length, ref r, false);
        return ok ? r.cbResultCard.Take(r.cbCardCount).ToArray() : null;
    }

    [Fact]
    public void SearchFindsTheCheapestAnswer()
    {
        Assert.Equal(C(0x15, 0x05), Search(new[] { 0x05, 0x15 }, new int[0]));
        Assert.Equal(C(0x05), Search(new[] { 0x09, 0x05, 0x06 }, new int[0]));
        Assert.Equal(C(0x09), Search(new[] { 0x05, 0x09, 0x0B }, new[] { 0x07 }));
        Assert.Equal(C(0x1B, 0x0B), Search(new[] { 0x05, 0x0B, 0x1B, 0x09 }, new[] { 0x07, 0x17 }));
        Assert.Equal(4, Search(new[] { 0x05, 0x0B, 0x1B, 0x2B, 0x3B }, new[] { 0x0D, 0x1D, 0x2D }).Length);
        Assert.Null(Search(new[] { 0x05, 0x06 }, new[] { 0x4F }));
        Assert.Equal(C(0x17, 0x06, 0x05), Search(new[] { 0x05, 0x06, 0x17, 0x28, 0x0D }, new[] { 0x03, 0x14, 0x25 }));
        // taking a triple needs two fours, highest suit first
        Assert.Equal(C(0x34, 0x14), Search(new[] { 0x04, 0x14, 0x34, 0x09 }, new[] { 0x07, 0x17, 0x27 }, true));
        Assert.Null(Search(new[] { 0x04, 0x09 }, new[] { 0x07, 0x17, 0x27 }, true));
        Assert.Null(Search(new[] { 0x04, 0x14, 0x34 }, new[] { 0x07, 0x17 }, true));
    }

    [Fact]
    public void RemoveAndSortHand()
    {
        var l = L();
        var hand = C(0x05, 0x31, 0x15, 0x4F, 0x02, 0x05);
        l.SortCardList(hand, 6, 0);
        Assert.Equal(C(0x31, 0x4F, 0x02, 0x15, 0x05, 0x05), hand);
        Assert.True(l.RemoveCard(C(0x05, 0x05), 2, hand, 6));
        Assert.Equal(C(0x31, 0x4F, 0x02, 0x15), hand.Take(4));
        Assert.False(l.RemoveCard(C(0x09), 1, hand, 4));
        Assert.Equal(C(0x31, 0x4F, 0x02, 0x15), hand.Take(4));
        Assert.False(l.RemoveCard(C(0x31, 0x4F, 0x02, 0x15), 4, hand, 4));
    }

    [Fact]
    public void FriendRoundRecordIsKeptAndShown()
    {
        var k = DaAClientKernel.GetDaAResolveData(1);
        var m = Singleton<DaARecodDataManager>.Instance;
        m.ClearCurrentDic();
        m._currentRound = 0;
        for (int i = 0; i < 5; i++) Player.Instance.AddRoomUserList(new tagUserInfoHead { dwUserID = 10 + i, inhibitByNickName = "P" + i });
        int shown = 0;
        PersonalRoomData.PersonalRoomDataEvent.OnInRoomRecordGeted h = b => shown++;
        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted += h;
        var w = new ByteBuffer();
        for (int i = 0; i < 5; i++) w.WriteInt(10 + i);
        w.WriteInt(0);
        for (int i = 0; i < 5; i++) w.WriteInt(i * 10 - 20);
        var bytes = w.ToBytes();
        bool reset = false;
        k.OnGameMessage(121, new ByteBuffer(bytes), bytes, bytes.Length, ref reset);
        Player.Instance.personalRoomData._event._eventOnInRoomRecordGeted -= h;
        Assert.Equal(1, shown);
        Assert.Equal(1, m._currentRound);
        var rec = m.GetRecodDataCurrent(0);
        Assert.Equal(new[] { -20, -10, 0, 10, 20 }, rec._playerDataDic.Values.Select(p => p._fen));
        Assert.Equal("P4", rec._playerDataDic[4]._name);
    }

    /// <summary>Job 1: a gold room from the hall's DaA room list: logon, seat with four more players, the "DaDaA" scene,
    /// and the table's five players in the game's data. (The hall's room button sets the scene and address as below;
    /// the DaA hall and table screens are prefabs whose scripts the placeholders don't carry yet.)</summary>
    [Fact]
    public void EnterAGoldRoomFromTheHallRoomList()
    {
        var me = World.ToHall();
        Assert.True(World.Until(() => Player.Instance.FindRoomList(Define.m_SceneID_DA, 2)?.Count > 0, 15));
        var room = Player.Instance.FindRoomList(Define.m_SceneID_DA, 2).First(r => r.cbRoomType == 0);
        Player.Instance.m_SceneID = Define.m_SceneID_DA;
        Player.Instance.m_SceneType = 2;
        RoomResolveData.Instance.LoadScene(null);
        Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(room.szUri);
        Global.Instance.NetworkManager.m_CurPort = room.wServerPort;
        RoomResolveData.Instance.ConnectRoom();
        var seats = Singleton<DA_SceneDataMgr>.Instance.PlayerList;
        Assert.True(World.Until(() => World.InScene("DaDaA") && seats[Player.Instance.nSeatID]?.StrNickName == me), World.Screen());
        var others = Player.Instance.m_TableUserList.Values.ToList();
        Assert.Equal(4, others.Count);
        Assert.All(others, u => Assert.Equal(u.inhibitByNickName, seats[u.wChairID].StrNickName));
        Assert.All(others, u => Assert.True(seats[u.wChairID].lScore > 0));
    }
}
