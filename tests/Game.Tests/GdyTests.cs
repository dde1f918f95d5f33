using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GdyTests
{
    const string Lobby = "Canvas_Lobby/Panel/Panel_Main/", Icon = Lobby + "Center/Panel_Game/GameList/Icon_GDY(Clone)", Hall = Lobby + "Hall_GDY(Clone)/";
    const string Table = "Canvas_Sk/", Btn = Table + "BottomModule/Center/", Hand = Table + "CardModule/BottomCard/BottomCards/", End = "FinshCanvas/Pos_End/Account_GDY(Clone)(Clone)/";

    /// <summary>From the start to the hall, then the GDY icon: the GDY hall.</summary>
    static void ToGdyHall()
    {
        World.ToLogin();
        World.Login("gdy" + Guid.NewGuid().ToString("N").Substring(0, 8), "secret");
        Assert.True(World.Until(() => World.InHall() && World.Shown(Icon)), World.Screen());
        World.Run("click " + Icon);
        Assert.True(World.Until(() => World.Shown(Hall + "Mode/Scroll/List/Btn_0")), World.Screen());
    }

    /// <summary>To the table through the classic mode and its first room; a seed fixes the next deal.</summary>
    static GDY_UI_Main ToTable(int seed = 0)
    {
        ToGdyHall();
        World.Run("click " + Hall + "Mode/Scroll/List/Btn_0");
        Assert.True(World.Until(() => World.Shown(Hall + "Room/RoomList/Btn_0")), World.Screen());
        World.Run("click " + Hall + "Room/RoomList/Btn_0");
        Assert.True(World.Until(() => World.Shown(Btn + "GamePlay/Play")), World.Screen());
        GameServer.GdyRoom.Rnd = new Random(seed);
        return GDY_UI_Main.Instance;
    }

    static void Deal()
    {
        World.Run("click " + Btn + "GamePlay/Play");
        Assert.True(World.Until(() => World.Shown(Btn + "OutCard/NoCard") || World.Shown(Btn + "OutCard/OutCard")), World.Screen());
    }

    static string MyHand() => string.Join(" ", Sing_SK<GDY_Data>.Instance.m_MyCardList.Select(g => g.name + (g.GetComponent<CardList_GDY>().m_blUp ? "^" : "")));
    static bool PlayEnabled() => World.Shown(Btn + "OutCard/OutCard") && Program.FindPath(Btn + "OutCard/OutCard").GetComponent<BaseValue>().BaseBool;
    static void Tap(params int[] ids) => World.Run(ids.Select(i => "click " + Hand + "Card_" + i).ToArray());

    // Card ids as the server sends them: suit * 16 + rank (1 = A, 2 = 2, 11..13 = J..K); 78/79 jokers.
    static List<Card_GDY> C(params int[] ranks) => ranks.Select((r, i) => new Card_GDY(r >= 78 ? r : (i % 4) * 16 + r)).ToList();
    static int Type(params int[] r) => GDY_Logic.Instance.GetCardType(C(r));
    static bool Beats(int[] src, int[] des) => GDY_Logic.Instance.CanOutCard(C(src), C(des));
    static string Show(List<List<Card_GDY>> l) => l == null ? "null" : string.Join(" ", l.Select(s => string.Join(",", s.Select(c => c.m_Index).OrderBy(x => x))));

    [Fact]
    public void CardTypesWithJokersAsWildcards()
    {
        Assert.Equal(1, Type(5));
        Assert.Equal(0, Type(78));
        Assert.Equal(2, Type(5, 5));
        Assert.Equal(2, Type(5, 79));
        Assert.Equal(0, Type(5, 6));
        Assert.Equal(5, Type(9, 9, 78));
        Assert.Equal(7, Type(9, 9, 9, 9));
        Assert.Equal(7, Type(9, 9, 78, 79));
        Assert.Equal(3, Type(3, 4, 5));
        Assert.Equal(3, Type(3, 78, 5, 6));
        Assert.Equal(3, Type(12, 13, 1));
        Assert.Equal(0, Type(13, 1, 2));
        Assert.Equal(0, Type(3, 5, 7));
        Assert.Equal(4, Type(5, 5, 6, 6));
        Assert.Equal(4, Type(5, 5, 6, 79));
        Assert.Equal(0, Type(5, 5, 7, 7));
        Assert.Equal(9, Type(78, 79));
    }

    [Fact]
    public void PlaysBeatOnlyOneRankUpOrByTwoOrBomb()
    {
        Assert.True(Beats(new[] { 6 }, new[] { 5 }));
        Assert.False(Beats(new[] { 7 }, new[] { 5 }));
        Assert.True(Beats(new[] { 2 }, new[] { 9 }));
        Assert.False(Beats(new[] { 2 }, new[] { 2 }));
        Assert.True(Beats(new[] { 1 }, new[] { 13 }));
        Assert.True(Beats(new[] { 6, 6 }, new[] { 5, 5 }));
        Assert.True(Beats(new[] { 4, 5, 6 }, new[] { 3, 4, 5 }));
        Assert.False(Beats(new[] { 5, 6, 7 }, new[] { 3, 4, 5 }));
        Assert.False(Beats(new[] { 4, 5, 6, 7 }, new[] { 3, 4, 5 }));
        Assert.True(Beats(new[] { 4, 78, 6 }, new[] { 3, 4, 5 }));
        Assert.True(Beats(new[] { 3, 3, 3 }, new[] { 1, 1 }));
        Assert.False(Beats(new[] { 3, 3, 3 }, new[] { 4, 4, 4 }));
        Assert.True(Beats(new[] { 3, 3, 3, 3 }, new[] { 13, 13, 13 }));
        Assert.True(Beats(new[] { 78, 79 }, new[] { 2, 2, 2, 2 }));
        Assert.False(Beats(new[] { 2, 2, 2, 2 }, new[] { 78, 79 }));
        Assert.False(Beats(new[] { 5 }, new int[0]));
    }

    [Fact]
    public void HintsAnswerThePlayOrLeadFreely()
    {
        var e = GDY_Logic.Instance;
        Assert.Equal("6 9,9,9", Show(e.FindCardList(C(6, 9, 9, 9, 11), C(5))));
        Assert.Equal("null", Show(e.FindCardList(C(6, 7), C(78, 79))));
        Assert.Contains("3,4,5", Show(e.FindCardList(C(3, 4, 5, 8, 8))).Split(' '));
        Assert.Contains("8,8", Show(e.FindCardList(C(3, 4, 5, 8, 8))).Split(' '));
        Assert.Equal("6,17", Show(e.FindCardList(C(6, 79, 10), C(5, 5))).Split(' ')[0]);
        Assert.Single(e.IsAllCard(C(4, 5, 6), C(3, 4, 5)));
        Assert.Empty(e.IsAllCard(C(5, 6, 7), C(3, 4, 5)));
        Assert.Null(e.IsAllCard(C(5, 7), null));
    }

    /// <summary>The GDY hall greys the modes the downloaded flags switch off, lists the classic rooms and returns step by step.</summary>
    [Fact]
    public void HallPanelShowsDownloadedModesAndRooms()
    {
        ToGdyHall();
        Assert.True(World.Shown(Hall + "Mode/Scroll/List/Btn_1/Mask"));
        Assert.False(World.Shown(Hall + "Mode/Scroll/List/Btn_0/Mask"));
        Assert.Equal(new[] { "true", "false", "false" }, Sing_SK<GDY_Data>.Instance.m_MaskList.Select(f => f.Trim()));
        const string rule = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/RuleDialog(Clone)/";
        World.Run("click " + Hall + "Top/Fram/Help", "click " + rule + "Scroll View/Viewport/Content/609");
        Assert.True(World.Until(() => World.Screen(rule + "Content").Contains("干瞪眼 游戏规则")), World.Screen(rule));
        World.Run("click " + Hall + "Mode/Scroll/List/Btn_1");
        World.Until(() => false, 1);
        Assert.False(World.Shown(Hall + "Room"));
        World.Run("click " + Hall + "Mode/Scroll/List/Btn_0");
        Assert.True(World.Until(() => World.Shown(Hall + "Room/RoomList/Btn_2")));
        Assert.Contains("Text1: \"新手场\"", World.Screen(Hall + "Room/RoomList/Btn_0"));
        World.Run("click " + Hall + "Top/Return");
        Assert.True(World.Shown(Hall + "Mode") && !World.Shown(Hall + "Room"));
        World.Run("click " + Hall + "Top/Return");
        Assert.False(World.Shown(Hall.TrimEnd('/')));
    }

    /// <summary>Quick start seats the player in the richest room the gold affords (the second room for 20000).</summary>
    [Fact]
    public void QuickStartPicksTheRichestAffordableRoom()
    {
        ToGdyHall();
        World.Run("click " + Hall + "Button");
        Assert.True(World.Until(() => World.Shown(Btn + "GamePlay/Play")), World.Screen());
        Assert.Equal(1, Sing_SK<GDY_Data>.Instance.m_RoomLev);
        Assert.Contains(GameServer.GdyRoom.Rooms(World.Server).ElementAt(1).Sessions, ss => ss.UserId == Player.Instance.dwUserID);
    }

    /// <summary>A room opens the table: its modules, the player and four seated stand-ins.</summary>
    [Fact]
    public void RoomOpensTheTableWithAllSeats()
    {
        var main = ToTable();
        Assert.NotNull(main.m_cardMoudle);
        Assert.NotNull(main.m_EffectMoudle);
        var center = World.Screen(Table + "CenterModule");
        for (int c = 1; c < 5; c++) Assert.Contains("Other_" + c, center);
        Assert.Equal(5, center.Split("NiceName").Length - 1);
    }

    /// <summary>Ready deals a sorted hand; the stand-in banker leads its lowest card and the turn comes to the player.</summary>
    [Fact]
    public void ReadyDealsASortedHandAndShowsTheTurn()
    {
        ToTable(73);
        Deal();
        Assert.Equal("Card_10 Card_8 Card_39 Card_6 Card_4", MyHand());
        Assert.Contains("Text: \"5\"", World.Screen(Table + "CenterModule/Other_4/Pos_CardNum"));
        Assert.Single(Sing_SK<GDY_Data>.Instance.GetOutListData());
        Assert.Equal(0, Sing_SK<GDY_Data>.Instance.m_CurUser);
    }

    /// <summary>The ready countdown running out leaves the desk and offers the change button.</summary>
    [Fact]
    public void ReadyCountdownLeavesTheDesk()
    {
        ToTable();
        Assert.True(World.Until(() => World.Shown(Btn + "Change"), 20));
        Assert.False(World.Shown(Btn + "GamePlay"));
        Assert.True(World.Until(() => Player.Instance.nTableID == -1, 3));
    }

    /// <summary>A tapped card that cannot beat leaves play disabled, a tap on the table lowers it; the hint raises the beating card, play sends it.</summary>
    [Fact]
    public void SelectionEnablesPlayOnlyWhenLegalAndHintFindsTheBeat()
    {
        ToTable(73);
        Deal();
        Tap(8);
        Assert.Equal("Card_10 Card_8^ Card_39 Card_6 Card_4", MyHand());
        Assert.False(PlayEnabled());
        World.Run("click " + Table + "Bg");
        Assert.DoesNotContain("^", MyHand());
        World.Run("click " + Btn + "OutCard/Prompt");
        Assert.EndsWith("Card_4^", MyHand());
        Assert.True(PlayEnabled());
        World.Run("click " + Btn + "OutCard/OutCard");
        Assert.True(World.Until(() => MyHand() == "Card_10 Card_8 Card_39 Card_6"));
    }

    /// <summary>A pass goes round: the stand-ins pass, the banker draws a card, leads again and the turn comes back.</summary>
    [Fact]
    public void PassesEndTheRoundAndTheLeaderDrawsACard()
    {
        ToTable(5);
        Deal();
        World.Run("click " + Btn + "OutCard/NoCard");
        Assert.True(World.Until(() => Sing_SK<GDY_Data>.Instance.m_SendTimes == 1 && Sing_SK<GDY_Data>.Instance.m_CurUser == 0 && World.Shown(Btn + "OutCard/NoCard"), 15));
        Assert.Equal(27, Sing_SK<GDY_Data>.Instance.m_LeftCount);
        Assert.Contains("Text: \"5\"", World.Screen(Table + "CenterModule/Other_4/Pos_CardNum"));
    }

    /// <summary>The trustee button passes for the player at once, cancel ends trustee; on the next turn, with nothing to beat,
    /// the turn times out after 5 s and trustee passes again.</summary>
    [Fact]
    public void TrusteeByClickOrTimeoutPassesAndCancelEndsIt()
    {
        ToTable(5);
        Deal();
        World.Run("click " + Table + "BottomModule/BtnList/Trustee");
        Assert.True(World.Shown(Table + "CardModule/Hosting/Button") && Sing_SK<GDY_Data>.Instance.m_bTurstee);
        Assert.True(World.Until(() => Sing_SK<GDY_Data>.Instance.m_CurUser == 1, 3));
        World.Run("click " + Table + "CardModule/Hosting/Button");
        Assert.False(World.Shown(Table + "CardModule/Hosting"));
        Assert.False(Sing_SK<GDY_Data>.Instance.m_bTurstee);
        Assert.True(World.Until(() => Sing_SK<GDY_Data>.Instance.m_CurUser == 0 && World.Shown(Btn + "OutCard/NoCard"), 15));
        Assert.True(World.Until(() => World.Shown(Table + "CardModule/Hosting/Button"), 8));
        Assert.True(World.Until(() => Sing_SK<GDY_Data>.Instance.m_CurUser == 1, 3));
    }

    static void PlayToEnd()
    {
        Deal();
        Tap(4);
        World.Run("click " + Btn + "OutCard/OutCard");
        Assert.True(World.Until(() => MyHand().Contains("Card_25") && World.Shown(Btn + "OutCard/OutCard"), 15), World.Screen());
        Tap(6, 39, 8, 25, 10);
        World.Run("click " + Btn + "OutCard/OutCard");
        Assert.True(World.Until(() => World.Shown(End + "Panel")), World.Screen());
    }

    /// <summary>Playing the last cards ends the game: the losers' cards show, the settlement scores, change table twice.</summary>
    [Fact]
    public void LastCardsEndTheGameAndChangeTableWorksTwice()
    {
        var first = ToTable(73);
        PlayToEnd();
        Assert.Contains("Succeed: \"+2000\"", World.Screen(End + "Panel/Fram/Score_0"));
        Assert.Contains("Fail: \"-500\"", World.Screen(End + "Panel/Fram/Score_4"));
        Assert.Equal(20, Program.FindPath(Table + "Panel_End").transform.childCount);
        Assert.Equal(22000, Player.Instance.lUserScore);
        World.Run("click " + End + "Panel/ChangeTable");
        Assert.True(World.Until(() => GDY_UI_Main.Instance != first && World.Shown(Btn + "GamePlay/Play")), World.Screen());
        var second = GDY_UI_Main.Instance;
        GameServer.GdyRoom.Rnd = new Random(73);
        PlayToEnd();
        World.Run("click " + End + "Panel/ChangeTable");
        Assert.True(World.Until(() => GDY_UI_Main.Instance != second && World.Shown(Btn + "GamePlay/Play")), World.Screen());
    }

    /// <summary>Left alone, the settlement counts 20 s down, leaves the desk, hides replay and shows the timed-out mark.</summary>
    [Fact]
    public void SettlementCountdownLeavesTheDesk()
    {
        ToTable(73);
        PlayToEnd();
        Assert.True(World.Until(() => World.Shown(End + "Panel/Image"), 25), World.Screen(End));
        Assert.False(World.Shown(End + "Panel/Play"));
        Assert.True(World.Until(() => Player.Instance.nTableID == -1, 3));
    }

    /// <summary>Replay after a win deals the winner six cards; a drag over them all picks the straight A..10 and leaves the 7.</summary>
    [Fact]
    public void ReplayAndDragPicksTheStraightWithTheAce()
    {
        ToTable(73);
        PlayToEnd();
        GameServer.GdyRoom.Rnd = new Random(578);
        World.Run("click " + End + "Panel/Play");
        Assert.True(World.Until(() => World.Shown(Btn + "OutCard/OutCard") && MyHand().Split(' ').Length == 6, 15), World.Screen());
        World.Run("down " + Hand + "Card_17", "enter " + Hand + "Card_39", "up " + Hand + "Card_39");
        Assert.Equal("Card_17^ Card_13^ Card_12^ Card_27^ Card_26^ Card_39", MyHand());
        Assert.True(PlayEnabled());
    }

    /// <summary>The top bar's rules and settings open their panels, chat sends a phrase and shows it in the own bubble, exit returns to the hall.</summary>
    [Fact]
    public void RulesSettingsChatAndExit()
    {
        ToTable();
        World.Run("click TopCanvas/Help", "click TopCanvas/Set", "click " + Table + "BottomModule/BtnList/Chat");
        Assert.True(World.Shown("TopCanvas/Rule_GDY(Clone)") && World.Shown("TopCanvas/Set_GDY(Clone)"));
        Assert.True(World.Until(() => World.Shown("FinshCanvas/Pos_Chat/Chat_GDY(Clone)(Clone)/Right/List/Panel/0")), World.Screen("FinshCanvas"));
        string said = null;
        RoomResolveData.Instance.ReceiveChatEvent += m => said = m.szContent.TrimEnd('\0');
        World.Run("click FinshCanvas/Pos_Chat/Chat_GDY(Clone)(Clone)/Right/List/Panel/0");
        Assert.True(World.Until(() => said == "s:0", 5));
        var bubble = Program.FindPath(Table + "EffectMoudule/Chat_Down/ChatShow_GDY(Clone)(Clone)/right/Icon/Text");
        Assert.True(bubble.activeInHierarchy && bubble.GetComponent<UnityEngine.UI.Text>().text == Chator_GDY.GetContent(0), World.Screen(Table + "EffectMoudule"));
        World.Run("click TopCanvas/Exit");
        Assert.True(World.Until(World.InHall));
    }

    /// <summary>A dropped room line mid-game: the retry logs on again and the table comes back with the hand and the turn.</summary>
    [Fact]
    public void ReconnectRestoresTheGame()
    {
        ToTable(73);
        Deal();
        lock (World.Server.Lock) foreach (var ss in GameServer.GdyRoom.Rooms(World.Server).SelectMany(e => e.Sessions).ToList()) ss.Close();
        const string sure = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)/Sure";
        Assert.True(World.Until(() => World.Shown(sure)), World.Screen());
        var old = GDY_UI_Main.Instance;
        World.Run("click " + sure);
        Assert.True(World.Until(() => GDY_UI_Main.Instance != old && World.Shown(Btn + "OutCard/Prompt")), World.Screen());
        Assert.Equal("Card_10 Card_8 Card_39 Card_6 Card_4", MyHand());
        Assert.Equal(4, Sing_SK<GDY_Data>.Instance.m_OutCardUser);
    }
}
