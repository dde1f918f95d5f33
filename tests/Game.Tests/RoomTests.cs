// Friend rooms and matches: the personal hub, create, join by the keypad, kick, owner approval, records, re-entering, the match; a second player is a plain socket client.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using Xunit;

public class RoomTests
{
    /// <summary>A second player on its own socket: logs on to the friend-room server and creates a room; returns its code.</summary>
    static int CreateByOther(out TcpClient tcp, bool ownerAgrees = false, int rounds = 4)
    {
        var bob = Logon(out tcp);
        var st = tcp.GetStream();
        Send(st, 14, 100, new Body().Byte(1).Zero(3).Int(1).Int(rounds).Int(0).Byte(0).Zero(3).Byte(ownerAgrees ? 1 : 0).Zero(3));
        var body = Await(st, 14, 100);
        Assert.Equal(1, body.ReadInt32());
        body.ReadBytes(128);
        Assert.Equal(0, bob.RoomCards);
        return body.ReadInt32();
    }

    /// <summary>A player "bob" (the given id, or a new one) with one room card, logged on to the friend-room server on its own socket.</summary>
    internal static Account Logon(out TcpClient tcp, int id = 0)
    {
        var s = World.Server;
        var bob = new Account { UserId = id != 0 ? id : 50000 + new Random().Next(9999), Name = "bob", NickName = "bob", RoomCards = 1 };
        lock (s.Lock) s.Accounts["bob" + bob.UserId] = bob;
        tcp = new TcpClient("127.0.0.1", Rooms.Endpoints[s].Port) { ReceiveTimeout = 10000 };
        Send(tcp.GetStream(), 1, 4, new Body().Int(0).Int(0).Int(0).Int(bob.UserId).Str("", 33).Zero(3));
        return bob;
    }

    static BinaryReader Await(NetworkStream st, int main, int sub)
    {
        for (var r = new BinaryReader(st); ;)
        {
            int size = r.ReadUInt16(); r.ReadUInt16(); int m = r.ReadInt16(), s = r.ReadInt16();
            var body = r.ReadBytes(size - 8);
            if (m == main && s == sub) return new BinaryReader(new MemoryStream(body));
        }
    }

    internal static void Send(NetworkStream st, int main, int sub, Body b)
    {
        var w = new BinaryWriter(st);
        w.Write((ushort)(8 + b.Length)); w.Write((byte)0); w.Write((byte)65); w.Write((short)main); w.Write((short)sub); w.Write(b.ToArray());
    }

    const string Pad = "UGUIManager/Panel2/FrameInputRoomNum(Clone)/_elemKeyboard/_lstKeys/_prefabKey(Clone)#";

    /// <summary>The digits a code display shows, one Text a digit.</summary>
    static string Typed(string path) => string.Concat(Program.FindPath(path).GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text));

    /// <summary>Keys of the join screen's keypad: digits, C clear, B backspace.</summary>
    static void Press(string s) { foreach (var c in s) World.Run("click " + Pad + (c == 'C' ? 10 : c == 'B' ? 12 : c == '0' ? 11 : c - '0')); }

    /// <summary>From the hall, the room code typed on the join screen's keypad; the join result.</summary>
    static EnterGameByRoomCodeCtrl.EnterRoomRusult? Join(int code)
    {
        OpenHub("JoinRoom");
        Assert.True(World.Until(() => World.Shown(Pad + 12), 10), World.Screen());
        EnterGameByRoomCodeCtrl.EnterRoomRusult? res = null;
        Global.Instance.enterRoomCtrl._event._eventOnResult += r => res = r;
        Press(code.ToString());
        World.Until(() => res != null, 15);
        return res;
    }

    /// <summary>The keypad of the join screen shows the digits typed (backspace, clear); a code that names no room is
    /// answered "not found" and the keypad is cleared and works again; the eighth digit of another player's room code leads to
    /// its DaA table.</summary>
    [Fact]
    public void JoinByCodeReachesTheRoomAnUnknownCodeIsNotFound()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            OpenHub("JoinRoom");
            Assert.True(World.Until(() => World.Shown(Pad + 12), 10), World.Screen());
            var res = new System.Collections.Generic.List<EnterGameByRoomCodeCtrl.EnterRoomRusult>();
            Global.Instance.enterRoomCtrl._event._eventOnResult += res.Add;
            var wrong = Enumerable.Range(1, 9).Select(d => (99999990 + d).ToString()).First(c => Rooms.ByCode(int.Parse(c)) == null);
            const string input = "UGUIManager/Panel2/FrameInputRoomNum(Clone)/_input";
            Press("1234B");
            Assert.Equal("123", Typed(input));
            Press("C" + wrong[..6] + "5B");
            Assert.Equal(wrong[..6], Typed(input));
            Press(wrong[6..]);
            Assert.True(World.Until(() => res.Count == 1, 10));
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.SearchCodeError, res[0]);
            Assert.True(World.Until(() => World.Screen(Box).Contains("找不到该房间号"), 5), World.Screen());
            Assert.Equal(0, Player.Instance.personalRoomData.CurRoomCode);
            Press(code.ToString());
            Assert.True(World.Until(() => World.InScene("DaDaA") && Player.Instance.personalRoomData.IsInPersonalRoom(), 20), World.Screen());
            Assert.Equal(code, Player.Instance.personalRoomData.CurRoomCode);
        }
    }

    /// <summary>The owner kicks a player: the player is told (close-room message) and goes back to the hall.</summary>
    [Fact]
    public void KickedPlayerIsToldAndSentBack()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            Assert.True(World.Until(() => World.InScene("DaDaA"), 20));
            Send(bob.GetStream(), 14, 106, new Body().Int(Player.Instance.dwUserID).Int(Player.Instance.personalRoomData.TableId));
            const string box = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)";
            Assert.True(World.Until(() => World.Screen(box).Contains("你被房主踢出了房间"), 5), World.Screen());
            World.Run("click " + box + "/Know");
            Assert.True(World.Until(World.InHall, 20), World.Screen());
        }
    }

    /// <summary>In a room where the owner approves seats, the joining player reaches the table once the owner agrees (14/102, 14/104).</summary>
    [Fact]
    public void OwnerApprovesTheSeat()
    {
        World.ToHall();
        int code = CreateByOther(out var bob, true);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            var req = Await(bob.GetStream(), 14, 102);
            Assert.Equal(Player.Instance.dwUserID, req.ReadInt32());
            Assert.False(World.InScene("DaDaA"));
            Send(bob.GetStream(), 14, 104, new Body().Int(Player.Instance.dwUserID).Int(req.ReadInt32()).Int(req.ReadInt32()).Byte(1).Zero(3));
            Assert.True(World.Until(() => World.InScene("DaDaA"), 20), World.Screen());
        }
    }

    /// <summary>A player who joined a room finds it, after a new start, in the hub's joined-rooms list (1/609) under its title and enters it again from there.</summary>
    [Fact]
    public void JoinedRoomIsListedAndReEntered()
    {
        var name = World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            World.ToHall(name);
            OpenHub("MyRoomInfo");
            const string list = "UGUIManager/Panel2/FrameMyRoomInfo(Clone)/_content/_lstMineJoinedInfo", line = list + "/_lstLine/RoomInfoLine_DaA(Clone)(Clone)";
            Assert.True(World.Until(() => World.Shown(line), 10), World.Screen());
            Assert.Contains(code.ToString(), World.Screen(line));
            Assert.Contains("\"我加入的房间\"", World.Screen(list));
            World.Run("click " + line);
            var data = Player.Instance.personalRoomData;
            Assert.True(World.Until(() => World.InScene("DaDaA") && data.IsInPersonalRoom(), 20), World.Screen());
        }
    }

    const string Hub = "UGUIManager/Panel1/FramePersonalHall(Clone)", Box = "UGUIManager/Panel3/FrameMessageBox(Clone)/_msgbox";

    const string DaAHall = "Canvas_Lobby/Panel/Panel_Main/Hall_DA(Clone)/";

    /// <summary>From the hall's DaA icon to the DaA hall, then its mode button.</summary>
    static void DaAMode(string button)
    {
        const string game = "Canvas_Lobby/Panel/Panel_Main/Center/Panel_Game/";
        const string icon = game + "GameList/Icon_DaA(Clone)";
        Assert.True(World.Until(() => World.Shown(icon), 10), World.Screen());
        World.Run("click " + icon);
        Assert.True(World.Until(() => World.Shown(DaAHall + "Mode/" + button), 10), World.Screen());
        World.Run("click " + DaAHall + "Mode/" + button);
    }

    /// <summary>The personal hub through the DaA hall's room button, then one of its buttons.</summary>
    static void OpenHub(string button = null)
    {
        DaAMode("Button_2");
        Assert.True(World.Until(() => World.Shown(Hub), 10), World.Screen());
        if (button != null) World.Run("click " + Hub + "/" + button);
    }

    /// <summary>Share for a room card from the share-or-buy box: the WeChat user shares, the server grants a card (1/611).</summary>
    static void ShareForCard(string button)
    {
        Environment.SetEnvironmentVariable("WECHAT_USER", "{\"userId\":\"wx-9\",\"nick_name\":\"微信\"}");
        try
        {
            World.Run("click " + button);
            Assert.True(World.Until(() => World.Shown(Box) && World.Screen(Box).Contains("分享得房卡"), 10), World.Screen());
            World.Run("click " + Box + "/_btnConfirm");
            Assert.True(World.Until(() => Player.Instance.currency[CurrencyType.RoomCard] == 1, 10));
        }
        finally { Environment.SetEnvironmentVariable("WECHAT_USER", null); }
    }

    /// <summary>The hub shows the player's face and room cards; sharing for cards adds the granted card to the counter.</summary>
    [Fact]
    public void PersonalHubShowsCardsAndSharesForOne()
    {
        var me = World.ToHall();
        OpenHub();
        Assert.Contains(me, World.Screen(Hub + "/_elemPlayerFace"));
        Assert.Contains("\"0\"", World.Screen(Hub + "/_elemRoomCardCount"));
        ShareForCard(Hub + "/CardAdd");
        Assert.True(World.Until(() => World.Screen(Hub + "/_elemRoomCardCount").Contains("\"1\""), 5), World.Screen(Hub));
    }

    /// <summary>Too few room cards shows the share-or-buy box; the 8-round rule needs two cards; with one card the 4-round
    /// room is created (one card spent) and the creator reaches its DaA table holding the new room's code.</summary>
    [Fact]
    public void CreateRoomNeedsACardThenReachesTheTable()
    {
        World.ToHall();
        OpenHub("CreateRoom");
        const string path = "UGUIManager/Panel2/FrameCreateRoom(Clone)", rule = path + "/_contentRoot/PersonalContent_DaA(Clone)/Length/";
        Assert.True(World.Until(() => World.Shown(path + "/_contentRoot/PersonalContent_DaA(Clone)"), 10), World.Screen()); // the first toggle starts on
        ShareForCard(path + "/Create");
        World.Run("click " + rule + "Round8");
        Assert.Contains("CardCount: \"2\"", World.Screen(rule.TrimEnd('/')));
        World.Run("click " + path + "/Create");
        Assert.True(World.Until(() => World.Screen(Box).Contains("房卡不足"), 5), World.Screen());
        World.Run("click " + Box + "/_btnCancel", "click " + rule + "Round4", "click " + path + "/Create");
        var data = Player.Instance.personalRoomData;
        Assert.True(World.Until(() => World.InScene("DaDaA") && data.IsInPersonalRoom(), 20), World.Screen());
        var room = Rooms.ByCode(data.CurRoomCode);
        Assert.Equal(Player.Instance.dwUserID, room.Owner);
        Assert.Equal(4, room.Times);
        Assert.Equal(0, World.Server.ById(room.Owner).RoomCards);
    }

    /// <summary>A played room is in the hub's history (1/603); its score log (1/605) lists each player's points and is
    /// shared as a picture.</summary>
    [Fact]
    public void HistoryOpensTheRoomScoreLogAndSharesIt()
    {
        World.ToHall();
        int code = CreateByOther(out var bob);
        using (bob)
        {
            var room = Rooms.ByCode(code);
            lock (World.Server.Lock) room.Rounds.Add(new[] { room.Owner, Player.Instance.dwUserID, 0, 0, 0, 7, -7, 0, 0, 0 });
            OpenHub();
            const string item = Hub + "/_frameLog/_lstContent/LogItem_DaA(Clone)(Clone)";
            Assert.True(World.Until(() => World.Shown(item), 10), World.Screen(Hub));
            World.Run("click " + item);
            const string log = "UGUIManager/Panel2/FrameRoomLog(Clone)";
            var detail = Player.Instance.personalRoomData.lstRecordDetail;
            Assert.True(World.Until(() => World.Shown(log) && detail.Count == 2, 10), World.Screen());
            Assert.Equal(new[] { 7, -7 }, detail.OrderBy(d => d.dwUserID != room.Owner).Select(d => d.dwExScore));
            cn.sharesdk.unity3d.ShareSDK.LastShared = null;
            Assert.Contains("-7", World.Screen(log + "/_lstLog"));
            World.Run("click " + log + "/Share");
            Assert.True(World.Until(() => cn.sharesdk.unity3d.ShareSDK.LastShared != null, 5));
        }
    }

    /// <summary>The DaA hall's match list offers the match server and its rules (www/rule_match.txt); joining seats the player
    /// at a match table in the DaDaA scene, the match panel's clock counts down from the server's time (101/102); ready deals once
    /// the stand-ins' seats are there, the rank list shows the entrants, and when the time is up the result (place and prize, 2/409)
    /// leads back to the hall, where the prize is paid.</summary>
    [Fact]
    public void MatchFromJoinToItsResult()
    {
        World.ToHall();
        DaAMode("Button_3");
        const string item = DaAHall + "Match/ItemList/MatchItem(Clone)/";
        Assert.True(World.Until(() => World.Shown(item + "Join"), 10), World.Screen());
        World.Run("click " + item + "Describle");
        Assert.True(World.Until(() => World.Screen().Contains("打大A 比赛场"), 10), World.Screen());
        Rooms.MatchSeconds = 40;
        World.Run("click " + item + "Join");
        GameMatch match = null;
        Assert.True(World.Until(() => World.InScene("DaDaA") && (match = UnityEngine.Object.FindObjectOfType<GameMatch>()) != null, 20), World.Screen());
        Assert.True(Rooms.MatchPoints.ContainsKey(Player.Instance.dwUserID));
        var clock = match.transform.FindChild("MatchFram/Time/Text").GetComponent<UnityEngine.UI.Text>();
        Assert.True(World.Until(() => clock.text is "00 : 39" or "00 : 38", 5), clock.text);
        World.Run("click UGUIManager/Panel0/Child6/Child0");
        Assert.True(World.Until(() => Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.HandCardList.Count == 22, 30), World.Screen());
        const string panel = "UGUIManager/Panel3/Child0/Panel_Match(Clone)/";
        World.Run("click " + panel + "Btn_Rank");
        Assert.True(World.Until(() => World.Screen(panel + "Rank/Scroll/RankList/Row0").Contains(Player.Instance.szNickName), 5), World.Screen(panel));
        const string result = "UGUIManager/Panel3/MatchRewardPanel(Clone)/Image/";
        Assert.True(World.Until(() => World.Shown(result + "Button"), 40), World.Screen());
        Assert.Contains("\"1\"", World.Screen(result + "Row"));
        Assert.Contains(Rooms.MatchPrize + " 银子", World.Screen(result + "Reward"));
        World.Run("click " + result + "Button");
        Assert.True(World.Until(() => World.InHall() && Player.Instance.lUserScore == Login.NewAccountGold + Rooms.MatchPrize, 20), World.Screen());
    }

    const string Panel = "UGUIManager/Panel1/Panel_GameWnd(Clone)/_roomLoad/DaAPersonalRoomContent(Clone)";

    /// <summary>A new user creates a room from the hub (sharing for the card) and reaches its DaA table with the in-room panel.</summary>
    static string CreateAtTable()
    {
        var me = World.ToHall();
        OpenHub("CreateRoom");
        const string create = "UGUIManager/Panel2/FrameCreateRoom(Clone)";
        Assert.True(World.Until(() => World.Shown(create + "/_contentRoot/PersonalContent_DaA(Clone)"), 10), World.Screen());
        ShareForCard(create + "/Create");
        World.Run("click " + create + "/_contentRoot/PersonalContent_DaA(Clone)/ShowCard/Show", "click " + create + "/Create");
        Assert.True(World.Until(() => World.Shown(Panel + "/_roomInfo/_currentRound") && Player.Instance.personalRoomData.IsInPersonalRoom(), 20), World.Screen());
        World.Until(() => false, 0.5f); // the panel hooks its menu up in Start
        return me;
    }

    /// <summary>The creator's DaA friend table: the in-room panel shows the room code, owner and round of total
    /// (rule 126); the owner's menu dissolves the room before its first round (confirm window), the card goes back and the
    /// dismissal notice leads to the hall.</summary>
    [Fact]
    public void FriendTableShowsTheRoomAndTheOwnerDissolvesIt()
    {
        var me = CreateAtTable();
        var data = Player.Instance.personalRoomData;
        var info = World.Screen(Panel + "/_roomInfo");
        Assert.Contains(data.CurRoomCode.ToString(), info);
        Assert.Contains(me, info);
        Assert.Contains("\"1/4\"", info);
        cn.sharesdk.unity3d.ShareSDK.LastShared = null;
        World.Run("click " + Panel + "/_trBtnShare");
        Assert.True(World.Until(() => cn.sharesdk.unity3d.ShareSDK.LastShared != null, 5));
        Assert.Contains(data.CurRoomCode.ToString(), string.Join(" ", cn.sharesdk.unity3d.ShareSDK.LastShared.content.Values.Cast<object>()));
        // Hold-to-talk on the mic: the voice stand-in has no microphone, so the upload fails and nothing is sent.
        var rec = Program.FindPath(Panel + "/_voiceRecordFrame/_recordItem").GetComponent<Elem_VoiceRecord>();
        int? upload = null;
        VoiceRecordPlayMgr.VoiceRecordPlayMgrEvent.OnUploadVoiceEnd up = (r, u, i) => upload = r;
        VoiceRecordPlayMgr.Instance._event._eventOnUploadVoiceEnd += up;
        World.Run("down " + Panel + "/_voiceRecordFrame/_recordItem/_smallMic");
        World.Until(() => false, 2.2f);
        World.Run("up " + Panel + "/_voiceRecordFrame/_recordItem/_smallMic");
        Assert.True(World.Until(() => upload != null, 5));
        VoiceRecordPlayMgr.Instance._event._eventOnUploadVoiceEnd -= up;
        Assert.NotEqual(0, upload);
        Assert.False(rec.IsRecording);
        World.Run("click " + Panel + "/_RoomNum/_returnObject");
        const string win = "UGUIManager/Panel3/FrameDaARoomMessageWindow(Clone)";
        Assert.True(World.Until(() => World.Shown(win + "/_dissButton"), 10), World.Screen());
        World.Run("click " + win + "/_dissButton");
        Assert.True(World.Until(() => World.Screen(Box).Contains("房主解散了房间"), 10), World.Screen());
        Assert.Equal(1, World.Server.ById(Player.Instance.dwUserID).RoomCards);
        World.Run("click " + Box + "/_btnConfirm");
        Assert.True(World.Until(World.InHall, 20), World.Screen());
    }

    static DA_SceneDataMgr D => Singleton<DA_SceneDataMgr>.Instance;
    const string End = "UGUIManager/Panel3/FrameFriendGameEndPlane(Clone)/Child0/Child1/";

    /// <summary>With the others seated, they ready and I start; once the play begins they leave their seats to stand-ins.</summary>
    static void Start(System.Collections.Generic.List<TcpClient> others)
    {
        Assert.True(World.Until(() => World.Shown(Panel + "/BtnStartGame"), 10), World.Screen(Panel));
        foreach (var t in others) Send(t.GetStream(), 101, 2, new Body().Byte(0));
        (DaARoom.WaitMs, DaARoom.StandInMs, DaARoom.TurnMs) = (1000, 20, 500);
        World.Run("click " + Panel + "/BtnStartGame");
        Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser >= 0, 40), World.Screen(Panel));
        others.ForEach(t => t.Dispose());
    }

    /// <summary>I lead my last card whenever the table is clear and pass otherwise, until my hand is empty.</summary>
    static void PlayRound()
    {
        const string wnd = "UGUIManager/Panel1/Panel_GameWnd(Clone)/";
        var cards = Singleton<DA_SceneUIMgr>.Instance.SceneCardMgrUI.HandCardList;
        Assert.True(World.Until(() => cards.Count > 20, 30));
        while (cards.Count > 0)
        {
            Assert.True(World.Until(() => D.wCurrentUser == D.wMeChairID, 10));
            if (D.cbTurnCardCount == 0) World.Run("click " + World.PathOf(cards.Last().Obj.transform), "click " + wnd + "Child9/Child4");
            else World.Run("click " + wnd + "Child9/Child2");
            World.Until(() => D.wCurrentUser != D.wMeChairID || cards.Count == 0, 2);
        }
    }

    /// <summary>With the table full the owner starts the game; a player's free-text line shows in its chat bubble, and
    /// so does a quick phrase chosen from the panel's chat button; the others leave their seats to stand-ins, whose card
    /// counts show as the owner's show-card rule says; my turn left running brings my timeout tip (123); I lead every card and the round
    /// ends in the friend end panel with my score; continue deals the second round (rule 126: 2/4); the owner asks to dissolve, the
    /// vote panel (124) shows, the stand-ins agree (125) and the room ends with each seat's total record (122).</summary>
    [Fact]
    public void StartedRoomIsDissolvedByVote()
    {
        var me = CreateAtTable();
        var code = Player.Instance.personalRoomData.CurRoomCode;
        var others = Enumerable.Range(0, 4).Select(_ => { Logon(out var t); Send(t.GetStream(), 14, 101, new Body().Int(code)); return t; }).ToList();
        int turnMs = DaARoom.TurnMs;
        try
        {
            Assert.True(World.Until(() => World.Shown(Panel + "/BtnStartGame"), 10), World.Screen(Panel));
            var line = System.Text.Encoding.UTF8.GetBytes("hello");
            Send(others[0].GetStream(), 2, 200, new Body().Short(line.Length).Short(0).Int(1).Int(0).Int(0).Int(0).Int(0).Bytes(line));
            Assert.True(World.Until(() => World.Screen("UGUIManager/Panel2").Contains("Text: \"hello\""), 5), World.Screen("UGUIManager/Panel2"));
            World.Run("click " + Panel + "/_trBtnChat");
            Assert.True(World.Until(() => World.Shown("UGUIManager/Panel3/Chat(Clone)/Right/List/Panel/2"), 5), World.Screen("UGUIManager/Panel3"));
            World.Run("click UGUIManager/Panel3/Chat(Clone)/Right/List/Panel/2");
            Assert.True(World.Until(() => World.Screen("UGUIManager/Panel2").Contains("Text: \"" + Chator.GetContent(2) + "\""), 5), World.Screen("UGUIManager/Panel2"));
            Start(others);
            Assert.True(World.Shown("UGUIManager/Panel1/Panel_GameWnd(Clone)/Child1/User_1(Clone)/Child10"), World.Screen("UGUIManager/Panel1"));
            Assert.True(World.Until(() => World.Shown(Panel + "/_timeOverTips/_myTimeOverTips"), 5), World.Screen(Panel));
            PlayRound();
            Assert.True(World.Until(() => World.Screen(End + "Child5").Contains(me) && World.Shown(End + "Child10"), 60), World.Screen());
            World.Run("click " + End + "Child10");
            Assert.True(World.Until(() => World.Screen(Panel + "/_roomInfo").Contains("\"2/4\"") && D.GameStatus != 0, 20), World.Screen(Panel));
            World.Run("click " + Panel + "/_trBtnRecord"); // the first round's scores, by the record button
            var first = Rooms.ByCode(code).Rounds[0];
            const string row = "UGUIManager/Panel3/FrameDaARoomCurrentRecord(Clone)/Scroll/Content/0";
            Assert.True(World.Until(() => World.Screen(row).Contains(me) && World.Screen(row).Contains("_defen: \"" + first[Rooms.Players + Array.IndexOf(first, Player.Instance.dwUserID)] + "\""), 5), World.Screen(row));
            World.Run("click " + Panel + "/_RoomNum/_dissmissObject");
            const string win = "UGUIManager/Panel3/FrameDaARoomMessageWindow(Clone)/_yesButton";
            Assert.True(World.Until(() => World.Shown(win), 10), World.Screen());
            var totals = Singleton<DaARecodDataManager>.Instance.dataTotalDic;
            int before = totals.Count;
            World.Run("click " + win);
            Assert.True(World.Until(() => World.Shown("UGUIManager/Panel3/FrameDaARoomDissMissGame(Clone)/Player4"), 10), World.Screen());
            Assert.True(World.Until(() => totals.Count == before + 5, 10), World.Screen());
            Assert.Null(Rooms.ByCode(code));
        }
        finally { others.ForEach(t => t.Dispose()); DaARoom.TurnMs = turnMs; }
    }

    /// <summary>A two-round room of another player's: I lead the second round; its last round ends in the end
    /// panel's total-record button, the in-room record that opens lists both rounds, and the total record ranks every seat with its
    /// total (the total's font from FontConfig).</summary>
    [Fact]
    public void LastRoundLeadsToTheTotalRecord()
    {
        var me = World.ToHall();
        int code = CreateByOther(out var bob, rounds: 2);
        var others = new System.Collections.Generic.List<TcpClient> { bob };
        int turnMs = DaARoom.TurnMs;
        try
        {
            Assert.Equal(EnterGameByRoomCodeCtrl.EnterRoomRusult.Success, Join(code));
            Assert.True(World.Until(() => World.Shown(Panel + "/_roomInfo/_currentRound"), 20), World.Screen());
            others.AddRange(Enumerable.Range(0, 3).Select(_ => { Logon(out var t); Send(t.GetStream(), 14, 101, new Body().Int(code)); return t; }));
            Start(others);
            PlayRound();
            string button = null; // the won (Child0) or the lost (Child1) panel's continue (Child10) or total-record (Child11) button
            bool Ends(string child) => (button = new[] { End, End.Replace("Child0/", "Child1/") }.Select(e => e + child).FirstOrDefault(World.Shown)) != null;
            Assert.True(World.Until(() => Ends("Child10"), 60), World.Screen());
            World.Run("click " + button);
            Assert.True(World.Until(() => D.GameStatus == 106 && D.wCurrentUser == D.wMeChairID, 40), World.Screen(Panel));
            PlayRound();
            Assert.True(World.Until(() => Ends("Child11"), 60), World.Screen());
            var rounds = Rooms.ByCode(code, false).Rounds;
            const string row = "UGUIManager/Panel3/FrameDaARoomCurrentRecord(Clone)/Scroll/Content/";
            Assert.True(World.Until(() => Enumerable.Range(0, 2).All(i => World.Screen(row + i).Contains("_defen: \"" + rounds[i][Rooms.Players + Array.IndexOf(rounds[i], Player.Instance.dwUserID)] + "\"")), 10), World.Screen("UGUIManager/Panel3"));
            World.Run("click " + button);
            const string total = "UGUIManager/Panel3/FrameDaARoomTotalRecord(Clone)/Item";
            Assert.True(World.Until(() => Enumerable.Range(0, 5).All(i => World.Screen(total + i).Contains("_mTotalFen: \"")), 10), World.Screen());
            int mine = rounds.Sum(round => round[Rooms.Players + Array.IndexOf(round, Player.Instance.dwUserID)]);
            Assert.Contains(Enumerable.Range(0, 5).Select(i => World.Screen(total + i)), r => r.Contains(me) && r.Contains("_mTotalFen: \"" + (mine > 0 ? "+" : "") + mine + "\""));
        }
        finally { others.ForEach(t => t.Dispose()); DaARoom.TurnMs = turnMs; }
    }
}
