using System.IO;
using Xunit;

public class LoginTests
{
    /// <summary>First start: logo, package downloaded and unpacked, the login screen's WeChat and account buttons; a second
    /// start finds the version and leaves the unpacked folder alone.</summary>
    [Fact]
    public void FirstStartUnpacksThePackageAndASecondSkipsIt()
    {
        World.ToLogin();
        var screen = World.Screen(World.LoginScreen.TrimEnd('/'));
        Assert.Contains("yellow", screen);
        Assert.Contains("green", screen);
        var android = Path.Combine(World.Data, "persistent", "Android");
        Assert.Equal(LobbyCmd.Game_Version.ToString(), File.ReadAllText(Path.Combine(World.Data, "persistent", "DDAVersion.txt")));
        File.WriteAllText(Path.Combine(android, "kept"), "");
        World.ToLogin(World.Data);
        Assert.True(File.Exists(Path.Combine(android, "kept")));
    }

    /// <summary>Account login of a new user reaches the hall, whose top bar shows the nickname and gold and whose game
    /// list holds the games of the server's list that this build shows; a second start logs in by itself.</summary>
    [Fact]
    public void NewAccountReachesTheHallAndLaterStartsLogInByThemselves()
    {
        var name = World.ToHall();
        World.Until(() => World.Screen().Contains("Icon_DaA(Clone)"), 5);
        var screen = World.Screen();
        Assert.Contains("_lbNickName: \"" + name + "\"", screen);
        Assert.Contains("GoldNumber: \"2w\"", screen);
        Assert.Contains("Icon_DaA(Clone)", screen);
        Assert.Contains("Icon_GDY(Clone)", screen);
        Assert.Contains("Icon_Fishing(Clone)", screen);
        World.Start(World.Data);
        Assert.True(World.Until(World.InHall));
        Assert.Equal(name, Player.Instance.szAccounts.TrimEnd('\0'));
    }

    /// <summary>A known account with a wrong password, and an empty account, get the server's refusal in a message box and stay on the login screen.</summary>
    [Fact]
    public void WrongPasswordIsRefused()
    {
        var name = World.ToHall(null, "right");
        World.ToLogin();
        const string box = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)";
        foreach (var account in new[] { "", name })
        {
            World.Login(account, "wrong");
            Assert.True(World.Until(() => World.Screen().Contains("密码错误"), 10));
            World.Run("click " + box + "/Know");
            Assert.True(World.Until(() => !World.Shown(box), 5));
        }
        Assert.True(World.InScene("Login"));
        Assert.False(File.Exists(Path.Combine(World.Data, "persistent", Define.LoginNameTXT)));
    }

    /// <summary>WeChat: the button signs in through the SDK (its stand-in answers with the user set), the code registers
    /// that user and reaches the hall, and after change account the same user comes back to the same account; without a user the failure shows.</summary>
    [Fact]
    public void WeChatSignInReachesTheHallAndItsFailureShows()
    {
        System.Environment.SetEnvironmentVariable("WECHAT_USER", "{\"userId\":\"wx-7\",\"nick_name\":\"微信小明\",\"gender\":\"女\",\"picture_small\":\"\"}");
        try
        {
            World.ToLogin();
            World.Run("click " + World.LoginScreen + "yellow");
            Assert.True(World.Until(World.InHall));
            Assert.Contains("_lbNickName: \"微信小明\"", World.Screen());
            int id = Player.Instance.dwUserID;
            World.Run("click Canvas_Lobby/Panel/Panel_Main/Top/Fram/Set", "frames 20", "click GlobalObj/Message(Clone)/Canvas/Panel_Normal/SetDialog(Clone)/ReplaceContainer/Button");
            Assert.True(World.Until(() => World.Shown(World.LoginScreen + "yellow")));
            World.Run("click " + World.LoginScreen + "yellow");
            Assert.True(World.Until(World.InHall));
            Assert.Equal(id, Player.Instance.dwUserID);
        }
        finally { System.Environment.SetEnvironmentVariable("WECHAT_USER", null); }
        World.ToLogin();
        World.Run("click " + World.LoginScreen + "yellow");
        Assert.True(World.Until(() => World.Screen().Contains("微信登录失败"), 10));
        Assert.True(World.InScene("Login"));
    }

    /// <summary>A client older than the server's is told to update (3/100) and kept out of the hall; a forced update ends the login.</summary>
    [Fact]
    public void OlderClientIsKeptOutOfTheHall()
    {
        GameServer.Login.PlazaVersion = Player.Instance.m_PlazaVersion + 1;
        try
        {
            foreach (var force in new[] { false, true })
            {
                GameServer.Login.ForceUpdate = force;
                World.ToLogin();
                World.Login("old" + force, "pw");
                Assert.False(World.Until(World.InHall, 3));
                var c = BeforeLoad.Instance.Chinese;
                Assert.Contains(force ? c.m_haveUpdatedVersion : c.m_haveUpdatedSVersion, World.Screen("UGUIManager"));
                Assert.Equal(!force, World.Server.Accounts.ContainsKey("old" + force));
            }
        }
        finally { GameServer.Login.PlazaVersion--; GameServer.Login.ForceUpdate = false; }
    }

    /// <summary>The server out of reach: the hall's next request prompts the disconnect, a retry while it is down offers to keep
    /// reconnecting; once it is back, keep reconnecting answers the request (the gold refreshed) and its loading closes.</summary>
    [Fact]
    public void LostServerPromptsAndRetryReconnects()
    {
        var name = World.ToHall();
        var gs = System.Environment.GetEnvironmentVariable("GAME_SERVER");
        var gone = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        gone.Start();
        System.Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + ((System.Net.IPEndPoint)gone.LocalEndpoint).Port);
        gone.Stop();
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMoney);
        const string box = "GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)";
        Assert.True(World.Until(() => World.Screen(box).Contains(BeforeLoad.Instance.Chinese.m_disConnectHall), 10));
        World.Run("click " + box + "/Sure");
        Assert.True(World.Until(() => World.Screen(box).Contains(BeforeLoad.Instance.Chinese.m_endReconnect), 10));
        System.Environment.SetEnvironmentVariable("GAME_SERVER", gs);
        lock (World.Server.Lock) World.Server.Accounts[name].Gold = 30000;
        World.Run("click " + box + "/Cancel");
        Assert.True(World.Until(() => World.Screen().Contains("GoldNumber: \"3w\""), 10));
        Assert.False(World.Shown("GlobalObj/Message(Clone)/Canvas/Panel_Loading/Panel_Loading(Clone)"));
    }
}
