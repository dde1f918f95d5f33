using System.Linq;
using Xunit;

public class DaATests : System.IDisposable
{
    // The DaA managers are the game's Singleton<T>s, which live on past a test: a table test leaves as the game's exit
    // does, and the next start finds the game free, as a new process would.
    public void Dispose()
    {
        if (!World.InScene("DaDaA")) return;
        RoomResolveData.Instance.Send_LeaveDesk();
        Global.Instance.SceneManager.ToHallScene();
        World.Until(() => !World.InScene("DaDaA"), 20);
        D.GameStatus = 0;
    }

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
        Assert.True(l.RemoveCard(C(0x31, 0x4F, 0x02, 0x15), 4, hand, 4)); // the last play takes the whole hand
    }

    /// <summary>A friend room's round record (121) is kept when it follows the rule (126) of the next round, which counts it among
    /// the rounds played.</summary>
    [Fact]
    public void FriendRoundRecordIsKept()
    {
        var k = DaAClientKernel.GetDaAResolveData(1);
        var m = Singleton<DaARecodDataManager>.Instance;
        m.ClearCurrentDic();
        for (int i = 0; i < 5; i++) Player.Instance.AddRoomUserList(new tagUserInfoHead { dwUserID = 10 + i, szNickName = "P" + i });
        bool reset = false;
        void Message(int sub, ByteBuffer w) { var bytes = w.ToBytes(); k.OnGameMessage(sub, new ByteBuffer(bytes), bytes, bytes.Length, ref reset); }
        var rule = new ByteBuffer();
        rule.WriteInt(1); rule.WriteShort(4); rule.WriteShort(0); rule.WriteInt(2);
        Message(126, rule);
        var rec = new ByteBuffer();
        for (int i = 0; i < 5; i++) rec.WriteInt(10 + i);
        rec.WriteInt(0);
        for (int i = 0; i < 5; i++) rec.WriteInt(i * 10 - 20);
        Message(121, rec);
        Assert.Equal(1, m._currentRound);
        var kept = m.GetRecodDataCurrent(0);
        Assert.Equal(new[] { -20, -10, 0, 10, 20 }, kept._playerDataDic.Values.Select(p => p._fen));
        Assert.Equal("P4", kept._playerDataDic[4]._name);
    }

    static DA_SceneDataMgr D => Singleton<DA_SceneDataMgr>.Instance;
    static DA_SceneUIMgr UI => Singleton<DA_SceneUIMgr>.Instance;
    const string Wnd = "UGUIManager/Panel1/Panel_GameWnd(Clone)/", Btn = Wnd + "Child9/Child", Top = Wnd + "Child11/Top_SettingModule(Clone)/Child1/Child1/Child";
    // A hand card by its place among the same-named cards ("name#k").
    static string Card(DA_SceneHandCardUI c) => World.PathOf(c.Obj.transform);
    static string Click(DA_SceneHandCardUI c) => World.Run("click " + Card(c));

    /// <summary>From a new start to a DaA gold room's table through the DaA hall's room list, the game window up.</summary>
    internal static string Table(string account = null)
    {
        var me = World.ToHall(account);
        const string icon = "Canvas_Lobby/Panel/Panel_Main/Center/Panel_Game/GameList/Icon_DaA(Clone)", hall = "Canvas_Lobby/Panel/Panel_Main/Hall_DA(Clone)/";
        Assert.True(World.Until(() => World.Shown(icon) && Player.Instance.FindRoomList(Define.m_SceneID_DA, 2)?.Count > 0, 15), World.Screen());
        World.Run("click " + icon);
        Assert.True(World.Until(() => World.Shown(hall + "Mode/Button_1"), 10), World.Screen());
        World.Run("click " + hall + "Mode/Button_1");
        Assert.True(World.Until(() => World.Shown(hall + "Room/List/Panel/0"), 10), World.Screen());
        World.Run("click " + hall + "Room/List/Panel/0");
        Assert.True(World.Until(() => World.InScene("DaDaA") && D.PlayerList[Player.Instance.nSeatID]?.StrNickName == me && UI.GameMainUI != null), World.Screen());
        Assert.True(World.Until(() => World.Shown(Wnd + "Child11/Top_SettingModule(Clone)"), 5), World.Screen());
        return me;
    }

    /// <summary>Ready on the start panel, then the deal until the play begins on my turn (the header leads).</summary>
    static void Dealt()
    {
        Ready();
        Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == D.wMeChairID, 40), "status " + D.GameStatus + " trust " + D.bStustee + " hand " + UI.SceneCardMgrUI.HandCardList.Count);
    }

    static void Ready(int seed = 0)
    {
        GameServer.DaARoom.WaitMs = 1000;
        GameServer.DaARoom.StandInMs = 20;
        GameServer.DaARoom.Rnd = new System.Random(seed);
        World.Run("click UGUIManager/Panel0/Child6/Child0");
    }

    /// <summary>A gold room: logon, seat with four more players, the "DaDaA" scene, the table's five players.</summary>
    [Fact]
    public void EnterAGoldRoomFromTheHallRoomList()
    {
        var me = Table();
        var seats = D.PlayerList;
        var others = Player.Instance.m_TableUserList.Values.ToList();
        Assert.Equal(4, others.Count);
        Assert.All(others, u => Assert.Equal(u.szNickName, seats[u.wChairID].StrNickName));
        Assert.All(others, u => Assert.True(seats[u.wChairID].lScore > 0));
        Assert.True(World.Shown("UGUIManager/Panel0/Child6/Child0"));
    }

    /// <summary>Ready deals 108 cards; my hand fills card by card, sorted, and the face-down last card flips.</summary>
    [Fact]
    public void ReadyDealsASortedHandAndFlipsTheLastCard()
    {
        Table();
        World.Run("click UGUIManager/Panel0/Child6/Child0");
        Assert.True(World.Until(() => UI.SceneCardMgrUI.HandCardList.Count is > 0 and < 10, 10));
        Dealt();
        World.Until(() => false, 1.5f); // the last card's flip (two 0.5 s turns) is over
        var hand = UI.SceneCardMgrUI.HandCardList.Select(c => c.CardValue).ToArray();
        Assert.Equal(22, hand.Length);
        Assert.DoesNotContain((byte)0, hand);
        var sorted = (byte[])hand.Clone();
        D.GameLogic.SortCardList(sorted, (byte)sorted.Length, 0);
        Assert.Equal(sorted, hand);
        Assert.Equal(D.cbHandCardData.Take(22), hand);
    }

    /// <summary>Tap selects a card and the table tap clears it; two unmatched cards are refused; a drag selects a
    /// run; a legal play
    /// leaves the hand for the desk, the stand-ins pass and the lead comes back.</summary>
    [Fact]
    public void SelectClearAndPlay()
    {
        Table();
        Dealt();
        var cards = UI.SceneCardMgrUI.HandCardList;
        var a = cards.First();
        var b = cards.First(c => D.GameLogic.GetCardType(new[] { a.CardValue, c.CardValue }, 2) == 0);
        Click(a);
        Assert.True(a.bPop);
        World.Run("click UGUIManager/Panel0/Child0");
        Assert.False(a.bPop);
        Click(a); Click(b);
        Assert.True(a.bPop && b.bPop);
        Assert.False(D.VerdictOutCard());
        World.Run("click UGUIManager/Panel0/Child0", "down " + Card(cards[0]), "enter " + Card(cards[3]), "up " + Card(cards[3]));
        Assert.Equal(4, cards.Count(c => c.bPop));
        World.Run("click UGUIManager/Panel0/Child0");
        Click(a);
        Assert.True(Program.FindPath(Btn + "4").GetComponent<UnityEngine.UI.Button>().interactable);
        World.Run("click " + Btn + "4");
        Assert.Equal(21, cards.Count);
        Assert.DoesNotContain(a, cards);
        Assert.True(World.Until(() => D.wCurrentUser == D.wMeChairID && D.cbTurnCardCount == 0, 10));
    }

    /// <summary>My turn's timer runs out and the client plays for me; trustee from the top menu then plays turn after turn.</summary>
    [Fact]
    public void TimeoutAndTrusteePlayForMe()
    {
        Table();
        Dealt();
        Assert.True(World.Until(() => UI.SceneCardMgrUI.HandCardList.Count == 21, 30));
        World.Run("click " + Top + "2");
        Assert.True(D.bStustee);
        Assert.True(World.Until(() => UI.SceneCardMgrUI.HandCardList.Count < 19, 20));
    }

    /// <summary>A round played out to the settlement: scores shown, continue readies for the next round. Its deal starts from
    /// the next seat, whose stand-in leads its lowest card; I pass, and the lead comes round to it again. Passing every turn, the stand-ins
    /// play out, and my pass on the last card ends the round in the settlement.</summary>
    [Fact]
    public void RoundEndsInTheSettlement()
    {
        Table();
        PlayOut();
        World.Run("click " + End + "10");
        Assert.True(World.Until(() => D.GameStatus == 100 && UI.SceneCardMgrUI.HandCardList.Count > 0, 10), "status " + D.GameStatus);
        int next = (D.wMeChairID + 1) % 5;
        Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == D.wMeChairID && D.cbTurnCardCount == 1 && D.wTurnWiner == next, 40), "status " + D.GameStatus);
        Assert.Equal(4, D.cbTurnCardData[0] & 15); // its lowest: the seeded deal gives it a four
        int left = D.cbHandCardCount[next];
        World.Run("click " + Btn + "2");
        Assert.True(World.Until(() => D.cbHandCardCount[next] == left - 1 && D.wCurrentUser == D.wMeChairID && D.cbTurnCardCount == 1 && D.wTurnWiner == next, 10));
        int mine = UI.SceneCardMgrUI.HandCardList.Count;
        // Passing on, the stand-ins play out a card a lead; my pass on the last one's final card ends the round in my loss.
        const string lost = "UGUIManager/Panel3/Panel_ClearingWnd(Clone)/Child1/Child1/Child";
        while (!World.Shown(lost + "10"))
        {
            Assert.True(World.Until(() => D.wCurrentUser == D.wMeChairID && D.GameStatus == 106 || World.Shown(lost + "10"), 10), "status " + D.GameStatus + " turn " + D.wCurrentUser);
            if (!World.Shown(lost + "10")) World.Run("click " + Btn + "2");
        }
        Assert.Contains("惜败", World.Screen(lost + "2"));
        Assert.Equal(mine, UI.SceneCardMgrUI.HandCardList.Count);
    }

    const string End = "UGUIManager/Panel3/Panel_ClearingWnd(Clone)/Child0/Child1/Child";
    /// <summary>Deals and plays my whole hand a card a lead (the stand-ins pass) until the settlement shows my full win.</summary>
    static void PlayOut()
    {
        Dealt();
        var cards = UI.SceneCardMgrUI.HandCardList;
        while (cards.Count > 0)
        {
            Assert.True(World.Until(() => D.wCurrentUser == D.wMeChairID && D.cbTurnCardCount == 0, 10));
            Click(cards.Last());
            World.Run("click " + Btn + "4");
        }
        Assert.True(World.Until(() => World.Screen(End + "2").Contains("完胜") && World.Screen(End + "5").Contains(D.PlayerList[D.wMeChairID].StrNickName), 10), World.Screen());
    }

    /// <summary>The five seats' player prefabs; a new table's load a frame after its scene, and a deal before then finds them missing.</summary>
    static UnityEngine.GameObject[] Seats() => Enumerable.Range(0, 5).Select(i => UnityEngine.GameObject.Find("User_" + i + "(Clone)")).ToArray();
    static bool NewSeats(UnityEngine.GameObject[] old) => Seats().All(g => g != null && !old.Contains(g));

    /// <summary>Switch table from the settlement seats me at a new table whose round ends in a settlement again;
    /// left alone, its 15 s timer stands me up, and back to hall leaves the game.</summary>
    [Fact]
    public void SettlementSwitchTableTimeoutBackToHall()
    {
        Table();
        PlayOut();
        int table = Player.Instance.nTableID;
        var seats = Seats();
        World.Run("click " + End + "11");
        Assert.True(World.Until(() => Player.Instance.nTableID > table && NewSeats(seats) && World.Shown("UGUIManager/Panel0/Child6/Child0"), 20), World.Screen());
        PlayOut();
        Assert.True(World.Until(() => Player.Instance.nTableID == -1, 20), World.Screen());
        World.Run("click " + End + "12");
        Assert.True(World.Until(World.InHall, 20), World.Screen());
    }

    /// <summary>Switch table from the start panel seats me with new players; back to the hall from the top menu.</summary>
    [Fact]
    public void SwitchTableThenBackToHall()
    {
        Table();
        int table = Player.Instance.nTableID;
        var others = Player.Instance.m_TableUserList.Values.Select(u => u.dwUserID).ToList();
        var seats = Seats();
        World.Run("click UGUIManager/Panel0/Child6/Child1");
        Assert.True(World.Until(() => Player.Instance.nTableID != table && NewSeats(seats) && World.Shown("UGUIManager/Panel0/Child6/Child0"), 20), World.Screen());
        Assert.All(D.PlayerList.Where(p => p != null && p.wChairID != D.wMeChairID), p => Assert.DoesNotContain(p.dwUserID, others));
        World.Run("click " + Top + "0");
        Assert.True(World.Until(World.InHall, 20), World.Screen());
    }

    /// <summary>An ace's button lights while it is dealt to me; showing it makes me the ace's side; passing on the
    /// second ace starts the play, and I lead.</summary>
    [Fact]
    public void ShowAnAceWhileDealing()
    {
        Table();
        Ready();
        int ace = 0;
        Assert.True(World.Until(() => (ace = Enumerable.Range(5, 4).FirstOrDefault(i => World.Shown(Btn + i) && UI.GameMainUI.ButtonHandle[i].interactable)) > 0, 20));
        World.Run("click " + Btn + ace);
        Assert.True(World.Until(() => D.wDaAWeiZi[0] == D.wMeChairID, 20));
        Assert.Equal(1, D.cbDaACard & 0x0F);
        Assert.True(World.Until(() => D.GameStatus == 103, 30), "status " + D.GameStatus);
        GameServer.DaARoom.WaitMs = 60000;
        Assert.True(World.Until(() => D.GameStatus == 105 && World.Shown(Btn + "10"), 10), "status " + D.GameStatus);
        World.Run("click " + Btn + "10");
        Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == D.wMeChairID, 5), "status " + D.GameStatus);
    }

    /// <summary>The card recorder stays shut without recorder time; with time bought it shows the cards still out.</summary>
    [Fact]
    public void CardRecorderNeedsItsTime()
    {
        Table();
        Dealt();
        const string app = Wnd + "RecordCardApp(Clone)";
        World.Run("click " + Btn + "1");
        World.Until(() => false, 1);
        Assert.False(World.Shown(app));
        Player.Instance.CalCardTime = 3600;
        World.Run("click " + Btn + "1");
        Assert.True(World.Until(() => World.Shown(app), 5), World.Screen(Wnd));
        var counts = Enumerable.Range(0, 15).Select(i => Program.FindPath(app + "/Child0/Child" + i).GetComponent<UnityEngine.UI.Text>());
        Assert.True(World.Until(() => counts.Sum(t => int.TryParse(t.text, out var n) ? n : 0) == 108 - UI.SceneCardMgrUI.HandCardList.Count, 5), World.Screen(app));
    }

    /// <summary>A dropped room line mid-game (while dealing, or in play): the retry logs on again and the table comes back
    /// with my hand as the server holds it (a face-down last card turns in its place) and the turn.</summary>
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ReconnectRestoresTheTable(bool dealing)
    {
        Table();
        if (dealing) { Ready(); Assert.True(World.Until(() => UI.SceneCardMgrUI.HandCardList.Count > 3, 10)); } else Dealt();
        GameServer.DaARoom.StandInMs = 60000; // no stand-in plays for me while I am away
        GameServer.DaATable t;
        lock (World.Server.Lock)
        {
            var mine = GameServer.DaARoom.Endpoints(World.Server).SelectMany(e => e.Sessions).ToList();
            t = mine.Select(GameServer.DaARoom.T).First(x => x != null);
            mine.ForEach(ss => ss.Close());
        }
        const string sure = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)/Sure";
        Assert.True(World.Until(() => World.Shown(sure)), World.Screen());
        var old = UI.GameMainUI;
        World.Run("click " + sure);
        Assert.True(World.Until(() => UI.GameMainUI != old && D.GameStatus == 106 && UI.SceneCardMgrUI.HandCardList.Count == 22, 30), World.Screen());
        World.Until(() => false, 1.5f); // the last card's flip is over
        var hand = t.Hands[D.wMeChairID].ToArray();
        D.GameLogic.SortCardList(hand, (byte)hand.Length, 0);
        Assert.Equal(hand, UI.SceneCardMgrUI.HandCardList.Select(c => c.CardValue));
        Assert.Equal(D.wMeChairID, D.wCurrentUser);
        Assert.True(World.Until(() => World.Shown(Wnd + "Child11/Top_SettingModule(Clone)"), 5), World.Screen());
    }

    static System.Net.Sockets.NetworkStream Sock(int id) { RoomTests.Logon(out var tcp, id); return tcp.GetStream(); }
    static System.Net.Sockets.NetworkStream Send(System.Net.Sockets.NetworkStream st, int main, int sub, GameServer.Body b) { RoomTests.Send(st, main, sub, b); return st; }
    // The stand-in server's deal for a seed, dealt round from chair 0.
    static byte[][] Deal(int seed)
    {
        var deck = GameServer.DaARoom.Shuffled(new System.Random(seed));
        return Enumerable.Range(0, 5).Select(h => deck.Where((c, k) => k % 5 == h).ToArray()).ToArray();
    }

    const string P = "UGUIManager/Panel1/Panel_GameWnd(Clone)/_roomLoad/DaAPersonalRoomContent(Clone)/";
    /// <summary>A friend table of four socket players, the owner (chair 0) first, and me at chair 1, started on the given deal.</summary>
    static System.Collections.Generic.List<System.Net.Sockets.NetworkStream> FriendTable(int seed)
    {
        int id = 60000 + new System.Random().Next(30000);
        var owner = Send(Sock(id), 14, 100, new GameServer.Body().Byte(1).Zero(3).Int(1).Int(4).Int(0).Byte(0).Zero(3).Byte(0).Zero(3));
        Assert.True(World.Until(() => GameServer.Rooms.All.Any(r => r.Owner == id), 5));
        int code = GameServer.Rooms.All.First(r => r.Owner == id).Code;
        Global.Instance.enterRoomCtrl.EnterRoom(code);
        Assert.True(World.Until(() => World.Shown(P + "_roomInfo/_currentRound") && Player.Instance.nSeatID == 1, 20), World.Screen());
        var all = Enumerable.Range(1, 3).Select(i => Send(Sock(id + i), 14, 101, new GameServer.Body().Int(code))).Prepend(owner).ToList();
        Assert.True(World.Until(() => World.Shown(P + "BtnStartGame"), 10), World.Screen(P));
        all.ForEach(st => Send(st, 101, 2, new GameServer.Body().Byte(0)));
        (GameServer.DaARoom.WaitMs, GameServer.DaARoom.StandInMs, GameServer.DaARoom.TurnMs, GameServer.DaARoom.Rnd) = (1000, 20, 60000, new System.Random(seed));
        World.Run("click " + P + "BtnStartGame");
        Assert.True(World.Until(() => D.GameStatus != 0, 10));
        return all;
    }

    /// <summary>Pass and take: at a friend table with real players, the owner (chair 0, a socket player) leads a triple; I pass,
    /// the table passes round; he leads another triple and I take it with a pair of fours: the triple joins my hand.
    /// Then the owner's dissolve request, agreed by my vote's countdown, ends the room and sends me to the hall.</summary>
    [Fact]
    public void PassTakeThenDissolveAtAFriendTable()
    {
        World.ToHall();
        int seed = 0, turnMs = GameServer.DaARoom.TurnMs;
        System.Func<byte[], byte[][]> triples = h => h.Where(c => c < 0x4E && (c & 15) is not 1 and not 4).GroupBy(c => c & 15).Where(g => g.Count() >= 3).Select(g => g.Take(3).ToArray()).ToArray();
        while (triples(Deal(seed)[0]).Length < 2 || Deal(seed)[1].Count(c => c < 0x4E && (c & 15) == 4) < 2) seed++;
        var others = FriendTable(seed);
        var owner = others[0];
        try
        {
            others.Skip(1).ToList().ForEach(st => st.Dispose());
            var t = triples(Deal(seed)[0]);
            var cards = UI.SceneCardMgrUI.HandCardList;
            for (int k = 0; k < 2; k++)
            {
                Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == 0 && D.cbTurnCardCount == 0, 40), "status " + D.GameStatus);
                Send(owner, 100, 1, new GameServer.Body().Byte(3).Bytes(t[k]));
                Assert.True(World.Until(() => D.wCurrentUser == D.wMeChairID && D.cbTurnCardCount == 3, 10));
                if (k == 0) World.Run("click " + Btn + "2");
            }
            foreach (var c in cards.Where(c => (c.CardValue & 15) == 4).Take(2).ToList()) Click(c);
            Assert.True(Program.FindPath(Btn + "4").GetComponent<UnityEngine.UI.Button>().interactable);
            World.Run("click " + Btn + "4");
            Assert.Equal(23, cards.Count);
            Assert.Equal(Deal(seed)[1].Count(t[1].Contains) + 3, cards.Count(c => t[1].Contains(c.CardValue)));
            Assert.True(World.Until(() => D.wCurrentUser == 0, 5)); // the stand-ins pass round to the owner
            // The owner asks to dissolve and I leave my vote to its countdown, whose end agrees for me: the room is over (127, then
            // 14/105 type 1) and its box leads to the hall.
            Send(owner, 100, 11, new GameServer.Body());
            Assert.True(World.Until(() => World.Shown("UGUIManager/Panel3/FrameDaARoomDissMissGame(Clone)/_yesButton"), 10), World.Screen());
            UnityEngine.Time.timeScale = 30; // its 60 seconds in two
            const string box = "UGUIManager/Panel3/FrameMessageBox(Clone)/_msgbox";
            Assert.True(World.Until(() => World.Screen(box).Contains("房间已结束"), 10), World.Screen());
            UnityEngine.Time.timeScale = 1;
            World.Run("click " + box + "/_btnConfirm");
            Assert.True(World.Until(World.InHall, 20), World.Screen());
        }
        finally { others.ForEach(st => st.Dispose()); GameServer.DaARoom.TurnMs = turnMs; }
    }

    /// <summary>Counter ace: the owner shows an ace while dealing; holding both aces of another suit, I counter it
    /// (button 11): both ace seats are mine, solo at base 16, and I lead.</summary>
    [Fact]
    public void CounterTheOwnersAceAtAFriendTable()
    {
        World.ToHall();
        int seed = 0, turnMs = GameServer.DaARoom.TurnMs;
        System.Func<byte[], int[]> aces = h => h.Where(c => c < 0x4E && (c & 15) == 1).GroupBy(c => c).Where(g => g.Count() == 2).Select(g => (int)g.Key).ToArray();
        while (!aces(Deal(seed)[1].SkipLast(1).ToArray()).Any(a => Deal(seed)[0].Any(c => c < 0x4E && (c & 15) == 1 && c >> 4 != a >> 4))) seed++;
        var all = FriendTable(seed);
        try
        {
            GameServer.DaARoom.WaitMs = 5000;
            byte shown = Deal(seed)[0].First(c => c < 0x4E && (c & 15) == 1 && aces(Deal(seed)[1].SkipLast(1).ToArray()).Any(a => c >> 4 != a >> 4));
            Send(all[0], 100, 3, new GameServer.Body().Byte(shown));
            Assert.True(World.Until(() => D.wDaAWeiZi[0] == 0 && World.Shown(Btn + "11"), 30), "status " + D.GameStatus);
            World.Run("click " + Btn + "11");
            Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == D.wMeChairID, 10), "status " + D.GameStatus);
            Assert.Equal(new[] { D.wMeChairID, D.wMeChairID }, D.wDaAWeiZi.Select(x => (int)x));
            Assert.True(D.bDuDa && D.cbDaACard != shown && (D.cbDaACard & 15) == 1);
        }
        finally { all.ForEach(st => st.Dispose()); GameServer.DaARoom.TurnMs = turnMs; }
    }
}
