using System.IO;
using System.Linq;
using UnityEngine;
using WelteRo;
using Xunit;

public class FishingTests
{
    static void Fresh() => Program.Setup(Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N")));

    /// <summary>Job 3: a fish's motor (from the path table through FishPathManager) carries it along its path over its life, and holds while paused.</summary>
    [Fact]
    public void FishSwimAlongTheirPath()
    {
        Fresh();
        FishingPathConfig.load();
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

    /// <summary>Job 9: a curve target steers its agent through the target and on along the curve's end; a TLAS sequence loaded from its table runs its acts in turn and then ends.</summary>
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

    /// <summary>Jobs 1, 2: the fishing hall shows a card per room type; a room above the player's gold is refused; a click
    /// centres another card and quick start takes its room, which brings the Fishing scene: the round reaches Gaming with its music, the room's cost table (base × the room's cell)
    /// and the fish the room makes arrive.</summary>
    [Fact]
    public void EnterTheFishingScene()
    {
        ToFishingHall();
        ClickCard(4);
        Assert.True(World.Until(() => World.Shown("GlobalObj/Message(Clone)/Canvas/Panel_Msg/MsgDialog(Clone)"), 3));
        Assert.Equal(Elem_FishingRoomItem.State.OnCenter, Program.FindPath(Card + 4).GetComponent<Elem_FishingRoomItem>().GetCurStateID());
        Engine.RunSeconds(1);
        Assert.True(World.InScene("Lobby"));
        World.Run("click " + Card + 2); // centres it; quick start takes the centred room
        Assert.Equal(Elem_FishingRoomItem.State.NotOnCenter, Program.FindPath(Card + 4).GetComponent<Elem_FishingRoomItem>().GetCurStateID());
        World.Run("click Canvas_Lobby/Panel/Panel_Main/Hall_Fishing(Clone)/QuickStart");
        Assert.True(World.Until(() => World.InScene("Fishing") && Scene != null && Scene.fishManager.GetFishCount() > 0, 20), World.Screen());
        Assert.True(World.Until(() => Scene._welteRoGame.GetCurStateID() == WelteRoGame.State.Gaming && Scene._gAudioController != null, 5));
        Assert.Equal(5 * 10, Scene.playerData.GetBulletCostCoinCount(3));
        int uid = 0;
        Scene.fishManager.TravelFishData(f => { uid = f._nUid; return true; });
        Assert.True(FishDefineConfig.dic.ContainsKey(Scene.fishManager.GetFish(uid)._nDefineId));
    }

    /// <summary>Jobs 4, 5: a hit request naming a fish kills it; the room pays the bullet's cost × the fish's multiple.</summary>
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
    }

    /// <summary>Job 6: the cannon level goes up through the room and an out-of-range level is refused; a skill costs its
    /// price, runs, and ends when the room says so.</summary>
    [Fact]
    public void CannonLevelAndSkills()
    {
        EnterRoom();
        Scene.cannonData.Req_ChangetCannonLevel(3);
        Assert.True(World.Until(() => Scene.cannonData.Level == 3, 5));
        Scene.cannonData.Req_ChangetCannonLevel(9);
        Engine.RunSeconds(0.5f);
        Assert.Equal(3, Scene.cannonData.Level);
        int coin = Scene.playerData.CoinCount;
        Scene.skillManager.Req_CastSkill(1);
        Assert.True(World.Until(() => Scene.skillManager.IsInCD(1), 5));
        Assert.Equal(coin - FishingSkillConfig.dic[1].costCount, Scene.playerData.CoinCount);
        Assert.True(World.Until(() => !Scene.skillManager.IsInCD(1), 6));
    }

    /// <summary>Job 8: the room's first task reaches the task list and its panel (which fish, how many); catching its fish
    /// moves the panel's count; the back window takes the player back to the hall.</summary>
    [Fact]
    public void TaskAndBackToHall()
    {
        GameServer.Fishing.SpawnMs = 300;
        try { EnterRoom(); } finally { GameServer.Fishing.SpawnMs = 1500; }
        Assert.True(World.Until(() => FishingTaskMoudleManager.Instance.ReturnTheTaskList().Count > 0, 5));
        var task = FishingTaskMoudleManager.Instance.GetATask(0);
        Assert.Equal(1, task.TaskeIndex);
        Assert.True(FishConfig.dic.ContainsKey(task.FishId) && task.FishCount > 0);
        FishingTaskUIContiner panel = null;
        Assert.True(World.Until(() => (panel = Object.FindObjectOfType<FishingTaskUIContiner>()) != null, 3));
        Assert.Equal(task.FishCount.ToString(), panel._fishingProcess.text);
        var fish = SwimmingFish(task.FishId);
        Scene.fishManager.Req_HitFish(1, 1, new[] { fish.Uid });
        Assert.True(World.Until(() => panel._alreadyKillFish.text == "1", 5));
        SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.ShowUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameFishingBackWindow_BY, null);
        FishingFrameBack back = null;
        Assert.True(World.Until(() => (back = Object.FindObjectOfType<FishingFrameBack>()) != null, 3));
        back.OnBnClickBackToHall();
        Assert.True(World.Until(World.InHall, 10));
    }

    static FireThing_BaseFish SwimmingFish(int type = 0)
    {
        FireThing_BaseFish fish = null;
        bool Fits(FireThing_BaseFish f) => f.GetCurStateID() == FireThing_BaseFish.State.Normal && (type == 0 || f.FishTypeId == type);
        Assert.True(World.Until(() => { fish = null; Scene._fishEntityManager.TravelFishEntity(f => Fits(fish = f)); return fish != null && Fits(fish); }, 20));
        return fish;
    }

    /// <summary>Job 5: the fish the room kills dies, its coins fly to the player, and the coin lands in the player's count.</summary>
    [Fact]
    public void KilledFishPaysThroughFlyingCoins()
    {
        EnterRoom();
        var fish = SwimmingFish();
        int coin = Scene.playerData.CoinCount, cost = Scene.playerData.GetBulletCostCoinCount(2);
        Scene.fishManager.Req_HitFish(2, 1, new[] { fish.Uid });
        Assert.True(World.Until(() => Object.FindObjectsOfType(typeof(BaseCoinEffect)).Length > 0, 5));
        Assert.Equal(coin, Scene.playerData.CoinCount);
        Assert.True(World.Until(() => Scene.playerData.CoinCount > coin, 5));
        Assert.Equal(coin + (int)(cost * FishConfig.dic[fish.FishTypeId].multiple), Scene.playerData.CoinCount);
        Assert.True(World.Until(() => Scene._fishEntityManager.GetFishEntity(fish.Uid) == null, 3));
    }

    /// <summary>Job 8: the settings window's sliders save the volume when released; the help window turns its pages.</summary>
    [Fact]
    public void SettingsAndHelpWindows()
    {
        EnterRoom();
        SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.ShowUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameFishingOptionWindow_BY, null);
        FishingFrameSetting set = null;
        Assert.True(World.Until(() => (set = Object.FindObjectOfType<FishingFrameSetting>()) != null, 3));
        var path = PathOf(set._sldMusic.transform);
        World.Run("slide " + path + " 0.25", "up " + path);
        Assert.Equal(0.25f, Player.Instance.m_Music);
        Assert.Equal(0.25f, SoundManager.Instance.Volume_Music);
        SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.ShowUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameFishingHelpWindow_BY, null);
        FishingFrameHelp help = null;
        Assert.True(World.Until(() => (help = Object.FindObjectOfType<FishingFrameHelp>()) != null, 3));
        help.OnToggleFish(true);
        Assert.True(help._trPageFish.gameObject.activeSelf);
    }

    /// <summary>Job 8: a player who does nothing is warned with a countdown; a touch cancels it, and when it runs out the room sends him back to the hall.</summary>
    [Fact]
    public void IdlePlayerIsWarnedThenSentBack()
    {
        EnterRoom(1, () => GameDefine.dic[Define.GameDefineID_FishingPlayerAFKCheckDur].defineNum = new[] { 5f, 2f });
        var afk = Scene._MainUI._frameAFK;
        Assert.True(World.Until(() => afk.gameObject.activeSelf && afk._lbMainTips.text.Contains("1"), 6));
        afk.OnTouchFrame();
        Assert.False(afk.gameObject.activeSelf);
        Assert.True(World.Until(() => afk.gameObject.activeSelf, 5));
        Assert.True(World.Until(World.InHall, 10));
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>Job 8: typed chat and a quick phrase go through the room to everyone, scroll over the screen as barrage lines
    /// with the sender's name and stay in the history panel as rows.</summary>
    [Fact]
    public void ChatRunsAsBarrage()
    {
        EnterRoom();
        var b = FishingBarrageManager.Instance;
        bool Shown(string text) => b.GetBiListMethod().Any(x => x._strContent.text.Contains(Player.Instance.szNickName + "：" + text));
        World.Run("type " + PathOf(b.fbpc._tInputStr.transform) + " hello fish", "click " + PathOf(b.fbpc.chatPanel.transform) + "/SendButton");
        Assert.True(World.Until(() => Shown("hello fish"), 5));
        b.fbpc.OnShortCuntMessageButton("2");
        Assert.True(World.Until(() => Shown(Chator.GetContent(2)), 5));
        var rows = b.fbpc._tranContent; // the history panel's rows, own lines on the right
        Assert.True(World.Until(() => rows.childCount == 2, 3));
        var row = rows.GetChild(0).GetComponent<FishingHistoryTalkPre>();
        Assert.Equal(BubbleType.Me, row.fcb._tType);
        Assert.Equal(Player.Instance.szNickName, row.nickName.text);
        Assert.Contains("hello fish", row.fcb.content.text);
    }

    /// <summary>Job 7: a tide the room announces clears the fish while the background wipes, brings the tide's fish, and ends back in the normal state.</summary>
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

    /// <summary>Job 4: holding a touch on a fish turns the cannon to it and fires shot after shot: each fire animation raises the
    /// cannon body's "Bullet" event, a bullet leaves the muzzle the way the cannon points and its cost leaves the player's coin;
    /// the bullet flies until its ray from the game camera meets a fish, its net names that fish to the room, which kills it for
    /// the bullet's cost × the fish's multiple; letting go stops the fire.</summary>
    [Fact]
    public void HoldingTheTouchFires()
    {
        EnterRoom();
        Assert.True(World.Until(() => Scene._TouchArea._actionOnTouchDown != null, 5));
        var touch = PathOf(Scene._TouchArea._triggerArea.transform);
        var cannon = Scene._elemCannon.transform;
        int coin = Scene.playerData.CoinCount, cost = Scene.playerData.GetBulletCostCoinCount(Scene.cannonData.Level), fired = 0, gain = 0, type = 0;
        Scene.cannonData._event._eventOnFire += () => fired++;
        Scene.fishManager._event._eventOnFishDead += (u, c) => { gain = c; type = FishDefineConfig.dic[Scene.fishManager.GetFish(u)._nDefineId].fishID[0]; };
        Vector3 aim = default;
        Assert.True(World.Until(() => { aim = Scene._camGame.WorldToScreenPoint(SwimmingFish().transform.position); return aim.x > 400 && aim.x < 880 && aim.y > 200; }, 20)); // a fish in front of the cannon
        Input.mousePosition = aim;
        World.Run("down " + touch);
        var toAim = Scene._uIRootCamera.ScreenToWorldPoint(aim) - cannon.position;
        Assert.True(Vector3.Angle(cannon.up, new Vector3(toAim.x, toAim.y)) < 1, cannon.up + " " + toAim);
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
        Input.mousePosition = new Vector3(0, 100); // beyond the cannon's turn limit
        World.Run("down " + touch, "up " + touch);
        Assert.Equal(up, cannon.up);
    }
}
