using System.IO;
using System.Linq;
using UnityEngine;
using WelteRo;
using Xunit;

public class FishingTests
{
    static void Fresh() => Program.Setup(Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N")));

    /// <summary>A fish's motor (from the path table through FishPathManager) carries it along its path over its life, and holds while paused.</summary>
    [Fact]
    public void FishSwimAlongTheirPath()
    {
        Fresh();
        FishingPathConfig.load();
        FishMoveMotorBase.SetScaleAllSpeed(1f); // a tide left running by an earlier test's scene scales every motor
        var paths = new GameObject("paths").AddComponent<FishPathManager>();
        var fish = new GameObject("fish").transform;
        var motor = FishMoveMotorFactory.CreateMotor((FishMoveMotorType)FishingPathConfig.dic[1].pathType);
        motor.InitData(paths.GetPathParam(1, 0.5f, fish, Vector3.zero));
        motor.ReStart();
        Assert.Equal(new Vector3(-140, -30, 100), fish.position);
        FishMoveMotorBase.AllPaused = true;
        Engine.RunFrames(3); motor.Update();
        Assert.Equal(new Vector3(-140, -30, 100), fish.position);
        FishMoveMotorBase.AllPaused = false;
        for (int i = 0; i < 30; i++) { Engine.RunFrames(1); motor.Update(); }
        Assert.True(Vector3.Distance(new Vector3(140, 30, 100), fish.position) < 0.01f);
        Assert.True(fish.forward.x > 0);
    }

    /// <summary>A curve target steers its agent through the target and on along the curve's end; a TLAS sequence loaded from its table runs its acts in turn and then ends.</summary>
    [Fact]
    public void SteeringAndActSequencesRun()
    {
        Fresh();
        var go = new GameObject("agent");
        var curve = go.AddComponent<SteerTrack.SteeringCurveTarget>();
        go.GetComponent<SteerTrack.SteeringAgent>().MaxVelocity = 20;
        Engine.RunFrames(1);
        curve.SetTarget(new Vector3(3, 2, 0));
        float nearest = float.MaxValue;
        for (int i = 0; i < 45; i++) { Engine.RunFrames(1); nearest = Mathf.Min(nearest, Vector3.Distance(new Vector3(3, 2, 0), go.transform.position)); }
        Assert.True(nearest < 0.7f, "nearest " + nearest);
        Assert.True(curve.currentPoint == curve.Path.Length && go.GetComponent<SteerTrack.SteeringAgent>().CurrentVelocity.magnitude > 19);

        TLASActConfig.load();
        var seq = new evleren.TLAS.ActSequenceBase();
        bool ended = false;
        seq.ActionActEnd += () => ended = true;
        seq.LoadBySeqId(1);
        seq.Execute();
        Engine.RunSeconds(0.3f);
        Assert.False(ended);
        Engine.RunSeconds(0.5f);
        Assert.True(ended);
    }

    const string Icon = "Canvas_Lobby/Panel/Panel_Main/Center/Panel_Game/GameList/Icon_Fishing(Clone)";
    static WelteRoScene Scene => WelteRoScene.Instance;

    const string Card = "Canvas_Lobby/Panel/Panel_Main/Hall_Fishing(Clone)/RoomList/Viewport/Content/Room";

    /// <summary>From the start to the fishing hall: the hall, the fishing icon, the room cards.</summary>
    static void ToFishingHall(System.Action inHall = null)
    {
        World.ToHall();
        inHall?.Invoke();
        Engine.RunSeconds(2);
        World.Run("click " + Icon);
        Assert.True(World.Until(() => World.Shown(Card + "5"), 10), World.Screen());
        Engine.RunFrames(2);
    }

    /// <summary>Clicks a room type's card: an off-centre card is centred by the first click, the centred one joins.</summary>
    static void ClickCard(int type)
    {
        if (Program.FindPath(Card + type).GetComponent<Elem_FishingRoomItem>().GetCurStateID() != Elem_FishingRoomItem.State.OnCenter) World.Run("click " + Card + type);
        World.Run("click " + Card + type);
    }

    static void EnterRoom(int type = 1, System.Action inHall = null)
    {
        ToFishingHall(inHall);
        ClickCard(type);
        Assert.True(World.Until(() => World.InScene("Fishing") && Scene != null && Scene._MainUI != null && Scene.fishManager.GetFishCount() > 0, 20), World.Screen());
    }

    static GameServer.Account Account => World.Server.ById(Player.Instance.dwUserID);

    /// <summary>The fishing hall shows a card per room type and its back button returns to the game list; a room above the player's gold is refused; a click
    /// centres another card and quick start takes its room, which brings the Fishing scene, whose fish swim and leave at their life's end: the round reaches Gaming with its music, the room's cost table (base × the room's cell)
    /// and the fish the room makes arrive.</summary>
    [Fact]
    public void EnterTheFishingScene()
    {
        ToFishingHall();
        World.Run("click Canvas_Lobby/Panel/Panel_Main/Hall_Fishing(Clone)/Back");
        Assert.True(World.Until(() => !World.Shown(Card + "5") && World.Shown(Icon), 5), World.Screen());
        World.Run("click " + Icon);
        Assert.True(World.Until(() => World.Shown(Card + "5"), 10));
        Engine.RunFrames(2);
        ClickCard(4);
        Assert.True(World.Until(() => World.Shown("GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)"), 3));
        Assert.Equal(Elem_FishingRoomItem.State.OnCenter, Program.FindPath(Card + 4).GetComponent<Elem_FishingRoomItem>().GetCurStateID());
        Engine.RunSeconds(1);
        Assert.True(World.InScene("Lobby"));
        World.Run("click " + Card + 2); // centres it; quick start takes the centred room
        Assert.Equal(Elem_FishingRoomItem.State.NotOnCenter, Program.FindPath(Card + 4).GetComponent<Elem_FishingRoomItem>().GetCurStateID());
        GameServer.Fishing.LifeScale = 0.25f;
        try
        {
            World.Run("click Canvas_Lobby/Panel/Panel_Main/Hall_Fishing(Clone)/QuickStart");
            Assert.True(World.Until(() => World.InScene("Fishing") && Scene != null && Scene.fishManager.GetFishCount() > 0, 20), World.Screen());
            var swim = SwimmingFish(); // it moves along its path and leaves when the room ends its life
            var at = swim.transform.position; int fuid = swim.Uid;
            Engine.RunFrames(3);
            Assert.NotEqual(at, swim.transform.position);
            Assert.True(World.Until(() => Scene._fishEntityManager.GetFishEntity(fuid) == null, 10));
        }
        finally { GameServer.Fishing.LifeScale = 1; }
        Assert.True(World.Until(() => Scene._welteRoGame.GetCurStateID() == WelteRoGame.State.Gaming && Scene._gAudioController != null, 5));
        Assert.False(Scene._MainUI._frameAFK.gameObject.activeSelf); // the AFK tip waits for an idle player
        Assert.Equal(5 * 10, Scene.playerData.GetBulletCostCoinCount(3));
        int uid = 0;
        Scene.fishManager.TravelFishData(f => { uid = f._nUid; return true; });
        Assert.True(FishDefineConfig.dic.ContainsKey(Scene.fishManager.GetFish(uid)._nDefineId));
    }

    /// <summary>A hit request naming a fish kills it; the room pays the bullet's cost × the fish's multiple. A fish that another
    /// player in the room kills leaves the player's screen and pays him nothing.</summary>
    [Fact]
    public void AHitKillsTheNamedFish()
    {
        EnterRoom();
        FishData fish = null;
        Scene.fishManager.TravelFishData(f => { fish = f; return true; });
        long gold = Account.Gold;
        int cost = Scene.playerData.GetBulletCostCoinCount(2);
        Scene.fishManager.Req_HitFish(2, 1, new[] { fish._nUid });
        Assert.True(World.Until(() => Scene.fishManager.GetFish(fish._nUid) == null, 5));
        var multiple = FishConfig.dic[FishDefineConfig.dic[fish._nDefineId].fishID[0]].multiple;
        Assert.Equal(gold - cost + (long)(cost * multiple), Account.Gold);
        lock (World.Server.Lock) World.Server.Accounts["bob7778"] = new GameServer.Account { UserId = 7778, Name = "bob", NickName = "bob" };
        using var bob = new System.Net.Sockets.TcpClient("127.0.0.1", Global.Instance.NetworkManager.m_CurPort);
        RoomTests.Send(bob.GetStream(), 1, 4, new GameServer.Body().Zero(12).Int(7778)); // bob sits down and kills a fish
        bool Landed() => Object.FindObjectsOfType(typeof(BaseCoinEffect)).Length == 0;
        Assert.True(World.Until(Landed, 5)); // the player's own coins have landed
        var other = SwimmingFish(); int coin = Scene.playerData.CoinCount;
        RoomTests.Send(bob.GetStream(), 100, 3, new GameServer.Body().Int(0).Int(1).Int(other.Uid));
        Assert.True(World.Until(() => Scene._fishEntityManager.GetFishEntity(other.Uid) == null, 5));
        Assert.True(World.Until(Landed, 5));
        Assert.Equal(coin, Scene.playerData.CoinCount);
    }

    /// <summary>The cannon's buttons take the level up and down through the room and an out-of-range level is refused;
    /// a skill button opens its dialog, whose cast costs the shown price: auto fire fires by itself until the room ends it,
    /// auto aim turns the cannon by itself, shoot faster doubles the fire rate.</summary>
    [Fact]
    public void CannonLevelAndSkills()
    {
        EnterRoom();
        Assert.True(World.Until(() => Scene._elemCannon != null, 10));
        var UI = World.PathOf(Scene._MainUI.transform) + "/";
        World.Run("click " + UI + "Cannon/AddLv");
        Assert.True(World.Until(() => Scene.cannonData.Level == 1, 5));
        World.Run("click " + UI + "Cannon/AddLv");
        Assert.True(World.Until(() => Scene.cannonData.Level == 2, 5));
        World.Run("click " + UI + "Cannon/SubLv");
        Assert.True(World.Until(() => Scene.cannonData.Level == 1, 5));
        Scene.cannonData.Req_ChangetCannonLevel(9);
        Engine.RunSeconds(0.5f);
        Assert.Equal(1, Scene.cannonData.Level);
        int coin = Scene.playerData.CoinCount, paid = 0;
        Scene.skillManager.GetSkill(1)._event._eventOnCast += _ => paid = coin - Scene.playerData.CoinCount;
        World.Run("click " + UI + "SkillBar/Bar/Skill1");
        Assert.True(World.Shown(UI + "SkillDialog"));
        World.Run("click " + UI + "SkillDialog/Cast");
        Assert.True(World.Until(() => Scene.skillManager.IsInCD(1), 5));
        Assert.Equal(FishingSkillConfig.dic[1].costCount, paid);
        Assert.True(Scene._elemCannon.fireCtrl.CheckIsAutoFiring());
        Assert.True(World.Until(() => !Scene._elemCannon.fireCtrl.CheckIsAutoFiring(), 6));
        World.Run("click " + UI + "SkillBar/Bar/Skill4", "click " + UI + "SkillDialog/Cast");
        Assert.True(World.Until(() => Scene._elemCannon.rotateCtrl.GetCurStateID() == CannonRotateController.State.AutoAim, 5));
        float scale = Scene.playerData.ShootTimeScale;
        World.Run("click " + UI + "SkillBar/Bar/Skill2", "click " + UI + "SkillDialog/Cast");
        Assert.True(World.Until(() => Scene.playerData.ShootTimeScale == scale * 2, 5));
        var sender = WelteRoSendNetMsgCtrler.Instance; // with the line down, a send past its retries is given up and the queue goes on
        sender.AutoReSendLimit = 0;
        Global.Instance.NetworkManager.Close();
        World.Run("click " + UI + "Cannon/AddLv");
        Assert.True(World.Until(() => sender.HasSent && sender.SendCount == 0, 5));
    }

    /// <summary>The room's first task reaches the task list and its panel (which fish, how many); catching its fish
    /// moves the panel's count and the last one plays the completion effect and brings the next task; the corner menu's back window takes the player back to the hall.
    /// Going back into the room, which holds a board fish (model 21), replays its fish: the board fish swims and its effect plays on the new main UI.</summary>
    [Fact]
    public void TaskAndBackToHall()
    {
        // fish come often, and no tide clears the task's fish while the test waits for them
        (GameServer.Fishing.SpawnMs, GameServer.Fishing.BoomEvery) = (300, int.MaxValue);
        int board = 0;
        try
        {
            EnterRoom();
            Assert.True(World.Until(() => FishingTaskMoudleManager.Instance.ReturnTheTaskList().Count > 0, 5));
            var task = FishingTaskMoudleManager.Instance.GetATask(0);
            Assert.Equal(1, task.TaskeIndex);
            Assert.True(FishConfig.dic.ContainsKey(task.FishId) && task.FishCount > 0);
            FishingTaskUIContiner panel = null;
            Assert.True(World.Until(() => (panel = Object.FindObjectOfType<FishingTaskUIContiner>()) != null, 3));
            Assert.Equal(task.FishCount.ToString(), panel._fishingProcess.text);
            Scene.fishManager.Req_HitFish(1, 1, new[] { SwimmingFish(task.FishId).Uid });
            Assert.True(World.Until(() => panel._alreadyKillFish.text == "1", 5));
            Scene.fishManager.Req_HitFish(1, 1, new[] { SwimmingFish(task.FishId).Uid }); // the second one completes it: the effect plays and task 2 comes
            Assert.True(World.Until(() => Scene._MainUI.completetaskEffect.activeSelf && panel._fishingProcess.text == "3", 5));
            // a board fish (model 21) that comes in now still swims when the player is back in the room
            Scene.fishManager._event._eventOnAddFish += u => board = FishConfig.dic[FishDefineConfig.dic[Scene.fishManager.GetFish(u)._nDefineId].fishID[0]].modelId == 21 ? u : board;
            Assert.True(World.Until(() => board > 0, 20));
        }
        finally { (GameServer.Fishing.SpawnMs, GameServer.Fishing.BoomEvery) = (1500, 40); }
        Menu("Back");
        FishingFrameBack back = null;
        Assert.True(World.Until(() => (back = Object.FindObjectOfType<FishingFrameBack>()) != null, 3));
        World.Run("click " + World.PathOf(back.transform) + "/BackToHall");
        Assert.True(World.Until(World.InHall, 10));
        Engine.RunSeconds(1);
        Assert.True(Object.FindObjectOfType<FishingMainUI>() == null, World.Screen("UGUIManager"));
        World.Run("click " + Icon);
        Assert.True(World.Until(() => World.Shown(Card + "5"), 10));
        Engine.RunFrames(2);
        ClickCard(1);
        Assert.True(World.Until(() => World.InScene("Fishing") && Scene._fishEntityManager.GetFishEntity(board) != null, 20), World.Screen());
        Assert.True(Scene._MainUI.cornEffect.activeSelf);
    }

    /// <summary>Opens the corner menu of the main UI and clicks one of its buttons.</summary>
    static void Menu(string button)
    {
        var m = World.PathOf(Scene._MainUI.transform) + "/RightBottom/";
        World.Run("click " + m + "Tri");
        Assert.True(World.Shown(m + "Btns/" + button));
        World.Run("click " + m + "Btns/" + button);
    }

    static FireThing_BaseFish SwimmingFish(int type = 0)
    {
        FireThing_BaseFish fish = null;
        bool Fits(FireThing_BaseFish f) => f.GetCurStateID() == FireThing_BaseFish.State.Normal && (type == 0 || f.FishTypeId == type);
        Assert.True(World.Until(() => { fish = null; Scene._fishEntityManager.TravelFishEntity(f => Fits(fish = f)); return fish != null && Fits(fish); }, 20));
        return fish;
    }

    /// <summary>The fish the room kills dies, its coins fly to the player, and the coin lands in the player's count and the bottom bar.</summary>
    [Fact]
    public void KilledFishPaysThroughFlyingCoins()
    {
        EnterRoom();
        var fish = SwimmingFish(); // its object goes back to the pool when it dies and may come back as another fish
        int uid = fish.Uid, type = fish.FishTypeId, coin = Scene.playerData.CoinCount, cost = Scene.playerData.GetBulletCostCoinCount(2);
        Scene.fishManager.Req_HitFish(2, 1, new[] { uid });
        Assert.True(World.Until(() => Object.FindObjectsOfType(typeof(BaseCoinEffect)).Length > 0, 5));
        Assert.Equal(coin, Scene.playerData.CoinCount);
        Assert.True(World.Until(() => Scene.playerData.CoinCount > coin, 5));
        Assert.Equal(coin + (int)(cost * FishConfig.dic[type].multiple), Scene.playerData.CoinCount);
        Assert.Equal(Define.GetFontText(Scene.playerData.CoinCount, true, false), Scene._elemBottom._lbCoinValue.text);
        Assert.True(World.Until(() => Scene._fishEntityManager.GetFishEntity(uid) == null, 3));
    }

    /// <summary>From the corner menu, the settings window's sliders save the volume when released; the help window opens on its first page and each toggle shows its own;
    /// each of the settings, help and back windows closes by its close button.</summary>
    [Fact]
    public void SettingsAndHelpWindows()
    {
        EnterRoom();
        Menu("Setting");
        FishingFrameSetting set = null;
        Assert.True(World.Until(() => (set = Object.FindObjectOfType<FishingFrameSetting>()) != null, 3));
        var path = World.PathOf(set._sldMusic.transform);
        World.Run("slide " + path + " 0.25", "up " + path);
        Assert.Equal(0.25f, Player.Instance.m_Music);
        Assert.Equal(0.25f, SoundManager.Instance.Volume_Music);
        Menu("Help");
        FishingFrameHelp help = null;
        Assert.True(World.Until(() => (help = Object.FindObjectOfType<FishingFrameHelp>()) != null, 3));
        Assert.True(help._trPageSkill.gameObject.activeSelf && !help._trPageFish.gameObject.activeSelf);
        World.Run("click " + World.PathOf(help.transform) + "/Fish");
        Assert.True(help._trPageFish.gameObject.activeSelf && !help._trPageSkill.gameObject.activeSelf);
        Menu("Back");
        FishingFrameBack back = null;
        Assert.True(World.Until(() => (back = Object.FindObjectOfType<FishingFrameBack>()) != null, 3));
        foreach (Component w in new Component[] { set, help, back })
        {
            World.Run("click " + World.PathOf(w.transform) + "/Close");
            Assert.False(w.gameObject.activeSelf);
        }
        Assert.True(World.InScene("Fishing"));
    }

    /// <summary>A player who does nothing is warned with a countdown; a touch cancels it, and when it runs out the room sends him back to the hall.</summary>
    [Fact]
    public void IdlePlayerIsWarnedThenSentBack()
    {
        EnterRoom(1, () => GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum = new[] { 5f, 2f });
        var afk = Scene._MainUI._frameAFK;
        Assert.True(World.Until(() => afk.gameObject.activeSelf && afk._lbMainTips.text.Contains("1"), 6));
        World.Run("click " + World.PathOf(afk.transform));
        Assert.False(afk.gameObject.activeSelf);
        Assert.True(World.Until(() => afk.gameObject.activeSelf, 5));
        Assert.True(World.Until(World.InHall, 10));
    }

    /// <summary>Typed chat and a quick phrase go through the room to everyone, scroll over the screen as barrage lines
    /// with the sender's name and stay in the history panel as rows; voice-to-text (no microphone) leaves only its tag; another player's row silences him,
    /// and his lines no longer reach the player.</summary>
    [Fact]
    public void ChatRunsAsBarrage()
    {
        EnterRoom();
        var b = FishingBarrageManager.Instance;
        FishingBarrageItem Line(string text) => b.GetBiListMethod().FirstOrDefault(x => x._strContent.text.Contains(Player.Instance.szNickName + "：" + text));
        bool Shown(string text) => Line(text) != null;
        World.Run("type " + World.PathOf(b.fbpc._tInputStr.transform) + " hello fish", "click " + World.PathOf(b.fbpc.chatPanel.transform) + "/SendButton");
        Assert.True(World.Until(() => Shown("hello fish"), 5));
        var line = Line("hello fish"); float x = line.transform.localPosition.x;
        Engine.RunFrames(10);
        Assert.True(Line("hello fish") == line && line.transform.localPosition.x < x); // it crosses the screen right to left
        World.Run("click " + World.PathOf(b.fbpc.chatPanel.transform) + "/Phrases/2");
        Assert.True(World.Until(() => Shown(Chator.GetContent(2)), 5));
        var rows = b.fbpc._tranContent; // the history panel's rows, own lines on the right
        Assert.True(World.Until(() => rows.childCount == 2, 3));
        var row = rows.GetChild(0).GetComponent<FishingHistoryTalkPre>();
        Assert.Equal(BubbleType.Me, row.fcb._tType);
        Assert.Equal(Player.Instance.szNickName, row.nickName.text);
        Assert.Contains("hello fish", row.fcb.content.text);
        var voice = World.PathOf(b.fbpc.chatPanel.transform) + "/VoiceButton"; // held to talk; with no microphone only the tag comes back
        World.Run("down " + voice);
        Assert.True(World.Shown(World.PathOf(b.fbpc.chatPanel.transform) + "/VoiceIcon"));
        World.Run("up " + voice);
        Assert.True(World.Until(() => b.fbpc._tInputStr.text == "(语音转)", 3));
        lock (World.Server.Lock) World.Server.Accounts["bob7777"] = new GameServer.Account { UserId = 7777, Name = "bob", NickName = "bob" };
        using var bob = new System.Net.Sockets.TcpClient("127.0.0.1", Global.Instance.NetworkManager.m_CurPort);
        var text = System.Text.Encoding.UTF8.GetBytes("hi all");
        RoomTests.Send(bob.GetStream(), 2, 200, new GameServer.Body().Short(text.Length).Short(0).Int(1).Int(7777).Int(0).Int(0).Int(0).Bytes(text));
        Assert.True(World.Until(() => rows.childCount == 3, 5));
        var his = World.PathOf(rows.GetChild(2)); // another player's row opens its buttons; silencing him goes through the room
        World.Run("click " + his, "click " + his + "/TwoButton/Silence");
        Assert.True(World.Until(() => Scene._MainUI._notice._text.text.StartsWith("bob silenced"), 5));
        RoomTests.Send(bob.GetStream(), 2, 200, new GameServer.Body().Short(text.Length).Short(0).Int(1).Int(7777).Int(0).Int(0).Int(0).Bytes(text));
        Assert.False(World.Until(() => rows.childCount > 3, 2));
    }

    /// <summary>A tide the room announces clears the fish while the background wipes, brings the tide's fish, and ends back in the normal state.</summary>
    [Fact]
    public void FishTideComesAndGoes()
    {
        FishBoomCtrler boom = null;
        try
        {
            EnterRoom();
            Assert.True(World.Until(() => Scene._elemCannon != null, 10)); // the tide pauses the cannon
            GameServer.Fishing.BoomEvery = 2;
            boom = Scene._fishBoomCtrler;
            Assert.True(World.Until(() => boom.GetCurStateID() == FishBoomCtrler.State.SwitchingEnter, 10));
        }
        finally { GameServer.Fishing.BoomEvery = 40; }
        Assert.True(World.Until(() => boom.GetCurStateID() == FishBoomCtrler.State.Booming, 10));
        Assert.Equal(0, Scene.fishManager.GetFishCount());
        Assert.True(World.Until(() => Scene.fishGroupMgr.GetFishGroupCount() > 0, 10));
        Assert.True(World.Until(() => boom.GetCurStateID() == FishBoomCtrler.State.None, 20));
    }

    /// <summary>A touch turns the cannon to it and dragging while held follows the point; holding fires shot after shot: each fire animation raises the
    /// cannon body's "Bullet" event, a bullet leaves the muzzle the way the cannon points and its cost leaves the player's coin;
    /// the bullet flies until its ray from the game camera meets a fish, its net names that fish to the room, which kills it for
    /// the bullet's cost × the fish's multiple; letting go stops the fire.</summary>
    [Fact]
    public void HoldingTheTouchFires()
    {
        EnterRoom();
        Assert.True(World.Until(() => Scene._TouchArea._actionOnTouchDown != null, 5));
        var touch = World.PathOf(Scene._TouchArea._triggerArea.transform);
        var cannon = Scene._elemCannon.transform;
        int coin = Scene.playerData.CoinCount, cost = Scene.playerData.GetBulletCostCoinCount(Scene.cannonData.Level), fired = 0, gain = 0, type = 0;
        Scene.cannonData._event._eventOnFire += () => fired++;
        Scene.fishManager._event._eventOnFishDead += (u, c) => { gain = c; type = FishDefineConfig.dic[Scene.fishManager.GetFish(u)._nDefineId].fishID[0]; };
        Vector3 aim = default;
        Assert.True(World.Until(() => { aim = Scene._camGame.WorldToScreenPoint(SwimmingFish().transform.position); return aim.x > 400 && aim.x < 880 && aim.y > 200; }, 20)); // a fish in front of the cannon
        void AimedAt(Vector3 p) { var to = Scene._uIRootCamera.ScreenToWorldPoint(p) - cannon.position; Assert.True(Vector3.Angle(cannon.up, new Vector3(to.x, to.y)) < 1, cannon.up + " " + to); }
        void Mouse(Vector3 p) => World.Run(System.FormattableString.Invariant($"mouse {p.x} {p.y}"));
        Mouse(Scene._uIRootCamera.WorldToScreenPoint(cannon.position) + new Vector3(0, 300)); // straight up
        World.Run("down " + touch);
        AimedAt(Input.mousePosition);
        Mouse(aim); // dragged onto the fish while held
        UnityEngine.EventSystems.ExecuteEvents.Execute(Program.FindPath(touch), new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current), UnityEngine.EventSystems.ExecuteEvents.dragHandler);
        AimedAt(aim);
        Object[] Bullets() => Object.FindObjectsOfType(typeof(FireThing_Bullet_RayCastMode));
        Assert.True(World.Until(() => Bullets().Length > 0, 5));
        Assert.Equal(coin - cost, Scene.playerData.CoinCount);
        var bullet = ((Component)Bullets()[0]).transform;
        var from = bullet.position;
        Engine.RunFrames(2);
        Assert.True(Vector3.Angle(cannon.up, bullet.position - from) < 1, bullet.position + " " + from);
        Assert.True(World.Until(() => type != 0, 10), World.Screen());
        World.Run("up " + touch);
        Assert.Equal((int)(cost * FishConfig.dic[type].multiple), gain);
        int shots = fired;
        Engine.RunSeconds(1);
        Assert.Equal(shots, fired);
        var up = cannon.up;
        World.Run("mouse 0 100", "down " + touch, "up " + touch); // beyond the cannon's turn limit
        Assert.Equal(up, cannon.up);
    }
}
