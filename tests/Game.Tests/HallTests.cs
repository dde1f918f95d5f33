using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests
{
    const string Main = "Canvas_Lobby/Panel/Panel_Main/", Btn = Main + "Bottom/Scroll/BtnList/", Top = Main + "Top/";
    const string Dlg = "GlobalObj/Message(Clone)/Canvas/Panel_Normal/", Msg = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)";
    static GameServer.Account Acc(string name) => World.Server.Accounts[name];
    static string Do(params string[] c) { World.Run(c); World.Run("frames 20"); return World.Screen(); }

    /// <summary>The hall shows each listed game with its online count, the fly-in ends with the sign-in; the VIP view pages through
    /// each level's perks and closes again on return; the back key asks to quit, and Sure ends the run.</summary>
    [Fact]
    public void HallWindowListsGamesClosesTheVipViewAndAsksBeforeQuitting()
    {
        World.ToHall();
        Assert.True(World.Until(() => World.Screen().Contains("人在线"), 5));
        Assert.True(World.Until(() => World.Shown(Dlg + "Panel_Sign(Clone)"), 5));
        const string Page = Main + "Panel_vip/Panel_VIP(Clone)/";
        Assert.Contains("0: \"每日领取2000金币\"", Do("click " + Btn + "VIP"));
        Assert.True(World.Shown(Top + "ImageList/vip"));
        Assert.Contains("3: \"喇叭8折\"", Do("click " + Page + "Button_Right"));
        Do("click " + Top + "Return");
        Assert.False(World.Shown(Top + "ImageList"));
        Assert.True(World.Shown(Top + "Face"));
        Assert.Contains("是否退出游戏!", Do("key Escape"));
        Assert.False(Program.Run("click " + Msg + "/Sure", System.IO.TextWriter.Null)); // the host ends its run with the code's quit
    }

    /// <summary>The server's switch at login (1/104) set to hide: the hall leaves out its VIP, activity and other buttons.</summary>
    [Fact]
    public void ServerSwitchHidesTheHallsButtons()
    {
        GameServer.Login.ShowButtons = false;
        try
        {
            World.ToHall();
            Do();
            Assert.False(World.Shown(Btn + "VIP"));
            Assert.True(World.Shown(Btn + "Task"));
        }
        finally { GameServer.Login.ShowButtons = true; }
    }

    /// <summary>Profile: an empty name is refused by the dialog; a new name and a gender are saved by the server and shown.</summary>
    [Fact]
    public void ProfileRenamesAndChangesGender()
    {
        var name = World.ToHall();
        const string P = "Canvas_Lobby/Panel/Panel_Dialog/Panel_User(Clone)/";
        Do("click " + Top + "Face");
        Assert.Contains("名字不能为空", Do("click " + P + "Top/Right/Modify", "click " + P + "Top/Right/Save"));
        Assert.Contains("修改成功", Do("type " + P + "Top/Center/NicknameContainer/ModifyInfo/InfoContainer 新名字ab", "click " + P + "Top/Right/Save"));
        Do("click " + Msg + "/Know", "click " + P + "ModeFram/Image/T_Man");
        Assert.Equal(1, Acc(name).Gender);
        Assert.Equal("新名字ab", Acc(name).NickName);
        Assert.Contains("_lbNickName: \"新名字ab\"", Do("click " + Top + "Return"));
    }

    /// <summary>A guest binds an account name and password, then changes the password (a short one is refused first).</summary>
    [Fact]
    public void GuestBindsAnAccountThenChangesThePassword()
    {
        var name = World.ToHall();
        Acc(name).Confirmed = false;
        World.Start(World.Data);
        Assert.True(World.Until(World.InHall));
        const string P = "Canvas_Lobby/Panel/Panel_Dialog/Panel_User(Clone)/BottomList/", B = Dlg + "BindingAccountDialog(Clone)/Content/";
        Do("click " + Top + "Face", "click " + P + "BindingAccount");
        Assert.Contains("绑定帐号成功", Do("type " + B + "Account/InfoContainer b" + name, "type " + B + "password/InfoContainer abcdef",
            "type " + B + "repassword/InfoContainer abcdef", "click " + B + "Btns/Confirm"));
        Assert.True(Acc("b" + name).Confirmed);
        Assert.Contains("b" + name, File.ReadAllText(Path.Combine(World.Data, "persistent", Define.LoginNameTXT)));
        const string U = Dlg + "UpdatePasswordDialog(Clone)/Content/";
        Do("click " + Msg + "/Know", "click " + P + "ModifyPassword");
        Assert.Contains("密码长度不能小于6位", Do("type " + U + "PhoneNumber/InfoContainer 123", "type " + U + "ResetPhoneNumber/InfoContainer 123", "click " + U + "Btns/Confirm"));
        var old = Acc("b" + name).Password;
        Assert.Contains("密码修改成功", Do("click " + Msg + "/Know", "click " + P + "ModifyPassword", "type " + U + "PhoneNumber/InfoContainer newpass1",
            "type " + U + "ResetPhoneNumber/InfoContainer newpass1", "click " + U + "Btns/Confirm"));
        Assert.NotEqual(old, Acc("b" + name).Password);
        World.Start(World.Data);
        Assert.True(World.Until(World.InHall), "the changed password logs in at the next start");
    }

    /// <summary>Sign-in pays today's cell and shows its effect; gold run low brings the relief offer, whose claim pays out.</summary>
    [Fact]
    public void DailySignInPaysAndReliefGoldComesWhenGoldRunsLow()
    {
        var name = World.ToHall();
        const string S = Dlg + "Panel_Sign(Clone)/";
        Assert.Contains("Gold: \" 1250金币\"", Do("click " + Btn + "Sign"));
        Assert.Contains("恭喜您获得1000金币", Do("click " + S + "Content/ContentList/0"));
        Assert.Contains("GoldNumber: \"2.1w\"", World.Screen(Top + "Fram"));
        Assert.True(World.Shown(S + "Content/ContentList/0/Mask"));
        Acc(name).Gold = 100;
        Do("click " + S, "click " + Btn + "Pay/PayBg");
        Assert.Contains("当前还可免费领取3次", Do("click " + Top + "Return"));
        Do("click " + Msg + "/Know");
        Assert.Equal(2100, Acc(name).Gold);
        Assert.Equal(2100, Player.Instance.lUserScore);
    }

    /// <summary>A finished task's claim pays and its row goes; the message it leaves marks the notice button until read.</summary>
    [Fact]
    public void TaskClaimPaysAndItsMessageIsMarkedUntilRead()
    {
        var name = World.ToHall();
        const string T = "Canvas_Lobby/Panel/Panel_Dialog/Panel_Task(Clone)/Content/ContentList/", Tag = Main + "Bottom/More/Tag";
        Assert.True(World.Until(() => !World.Shown(Tag), 5));
        var s = Do("click " + Btn + "Task");
        Assert.Contains("Text: \"每日登录游戏", s);
        Assert.Contains("ProgressText: \"0 / 1\"", s);
        s = Do("click " + T + "TaskItem(Clone)/Go");
        Assert.Equal(20500, Acc(name).Gold);
        Assert.DoesNotContain("每日登录游戏", s);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(s, "TaskItem").Count);
        World.Start(World.Data);
        Assert.True(World.Until(() => World.InHall() && Player.Instance.m_UserMsgList.Count == 1));
        Do();
        Assert.True(World.Shown(Tag));
        Do("click " + Btn + "Notice");
        Assert.False(World.Shown(Tag));
        Assert.Equal(1, Acc(name).MsgRead);
    }

    /// <summary>Settings keep the music and sound volumes in the login file and apply them; change account clears it and shows the
    /// login screen with one of each kept object, from which a login reaches the hall and a second change account runs.</summary>
    [Fact]
    public void SettingsAreSavedAndAppliedAndChangeAccountReturnsToLogin()
    {
        var name = World.ToHall();
        const string D = Dlg + "SetDialog(Clone)/";
        var file = Path.Combine(World.Data, "persistent", Define.LoginNameTXT);
        Do("click " + Top + "Fram/Set");
        Do("slide " + D + "Content/MusicContainer/Slider 0.25", "up " + D + "Content/MusicContainer/Slider", "click " + D + "Content/SoundContainer/Mute");
        Assert.Equal(0.25f, SoundManager.Instance.Volume_Music);
        Assert.Equal(0f, SoundManager.Instance.Volume_Sound);
        Do("click " + D + "Content/VibrationContainer/Toggle");
        Assert.Equal(0, Player.Instance.m_blVibration);
        Assert.Contains(",0.25,", File.ReadAllText(file));
        Do("click " + D + "ReplaceContainer/Button");
        Assert.True(World.Until(() => World.Shown(World.LoginScreen + "green")));
        Assert.False(File.Exists(file));
        Assert.All(new[] { "GlobalObj", "SDKManager", "UGUIManager" }, n => Assert.Single(Engine.Roots, r => r.name == n));
        World.Login(name, "secret");
        Assert.True(World.Until(World.InHall));
        Do("click " + Top + "Fram/Set", "click " + D + "ReplaceContainer/Button");
        Assert.True(World.Until(() => World.Shown(World.LoginScreen + "green")));
    }

    /// <summary>An account still on its placeholder nickname is asked for its first name (not an empty one); the chosen one is saved and shown.</summary>
    [Fact]
    public void PlaceholderNicknameAsksForTheFirstName()
    {
        var name = World.ToHall();
        Acc(name).NickName = "`你好`123";
        World.Start(World.Data);
        Assert.True(World.Until(() => World.Shown("Canvas_Lobby/NewPlayerName(Clone)/Background")));
        const string N = "Canvas_Lobby/NewPlayerName(Clone)/Background/";
        Assert.Contains("名字不能为空", Do("type " + N + "Name ", "click " + N + "Button"));
        Assert.Contains("修改成功", Do("click " + Msg + "/Know", "type " + N + "Name 小明同学", "click " + N + "Button"));
        Assert.Equal("小明同学", Acc(name).NickName);
        Assert.Contains("_lbNickName: \"小明同学\"", World.Screen(Top + "Face"));
    }

    /// <summary>The DaA hall lists its rooms with their entry gold; short gold is refused (room and quick start); with enough,
    /// quick start takes the highest room the gold allows.</summary>
    [Fact]
    public void GameHallListsRoomsAndQuickStartTakesTheHighestRoomTheGoldAllows()
    {
        var name = World.ToHall();
        const string Icon = Main + "Center/Panel_Game/GameList/Icon_DaA(Clone)", H = Main + "Hall_DA(Clone)/";
        Acc(name).Gold = 500;
        Do("click " + Btn + "Pay/PayBg");
        Do("click " + Top + "Return");
        Assert.True(World.Until(() => Player.Instance.lUserScore == 500), World.Screen());
        Do("click " + Icon);
        Assert.Contains("Text: \"中级场\"", Do("click " + H + "Mode/Button_1"));
        var rooms = Program.FindPath(H + "Room/List/Panel").transform;
        Assert.Equal(new[] { 1000, 10000, 50000, 200000 }, Enumerable.Range(0, rooms.childCount).Select(i => rooms.GetChild(i).GetComponent<BaseValue>().BaseInt));
        Assert.Contains("您的游戏金币低于50000", Do("click " + H + "Room/List/Panel/2"));
        Assert.Contains(BeforeLoad.Instance.Chinese.m_noRoomEnter, Do("click " + H + "Room/QuikStart"));
        Acc(name).Gold = 20000;
        World.Start(World.Data);
        Assert.True(World.Until(World.InHall));
        Do("click " + Icon);
        Do("click " + H + "Mode/Button_0");
        Assert.Equal(10000, Player.Instance.m_RoomGoldCondition);
        Assert.True(World.Until(() => World.InScene("DaDaA")));
    }

    /// <summary>Help shows the contact notice and a game's rules, the notice button the activity notice, each downloaded from the server.</summary>
    [Fact]
    public void RulesAndNoticesAreDownloadedAndShown()
    {
        World.ToHall();
        const string R = Dlg + "RuleDialog(Clone)/";
        Assert.Contains("客服邮箱", Do("click " + Top + "Fram/Help"));
        Assert.Contains("打大A 游戏规则", Do("click " + R + "Scroll View/Viewport/Content/" + Define.m_SceneID_DA));
        Assert.Contains("救济金：金币不足时每天可领取三次", Do("click " + R + "Close", "click " + Btn + "Notice"));
    }

    /// <summary>Horn at a DaA gold table: the marquee's button opens the horn dialog; the sent message runs in the marquee and spends a horn.</summary>
    [Fact]
    public void HornAtAGoldTableShowsInTheMarquee()
    {
        using var leave = new DaATests();
        var me = World.ToHall();
        Acc(me).Horns = 2;
        DaATests.Table(me);
        const string B = "UGUIManager/Panel0/Child8/Broadcastor(Clone)/", T = Dlg + "TalkDialog(Clone)/BackGround/";
        Assert.True(World.Until(() => World.Shown(B + "Btn"), 5), World.Screen());
        World.Run("click " + B + "Btn");
        Assert.True(World.Until(() => World.Shown(T + "btn_Send"), 5), World.Screen());
        World.Run("type " + T + "InputBK/InputField 大家好", "click " + T + "btn_Send");
        Assert.True(World.Until(() => World.Screen(B + "Content").Contains("大家好"), 5), World.Screen());
        Assert.Equal((1, 1), (Acc(me).Horns, Player.Instance.lHornCount));
    }
}
