using System.Linq;
using Xunit;
public class DaAScratch
{
    static string P(UnityEngine.Transform t) => t.parent == null ? t.name : P(t.parent) + "/" + t.name;
    [Fact]
    public void Explore()
    {
        var log = new System.Text.StringBuilder();
        GameServer.DaARoom.StandInMs = 20; GameServer.DaARoom.WaitMs = 1000;
        var me = World.ToHall();
        World.Until(() => Player.Instance.FindRoomList(Define.m_SceneID_DA, 2)?.Count > 0, 15);
        var room = Player.Instance.FindRoomList(Define.m_SceneID_DA, 2).First(r => r.cbRoomType == 0);
        Player.Instance.m_SceneID = Define.m_SceneID_DA; Player.Instance.m_SceneType = 2;
        RoomResolveData.Instance.LoadScene(null);
        Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(room.szUri);
        Global.Instance.NetworkManager.m_CurPort = room.wServerPort;
        RoomResolveData.Instance.ConnectRoom();
        var d = Singleton<DA_SceneDataMgr>.Instance;
        var ui = Singleton<DA_SceneUIMgr>.Instance;
        try {
        World.Until(() => World.InScene("DaDaA") && d.PlayerList[Player.Instance.nSeatID]?.StrNickName == me && ui.GameMainUI != null);
        log.AppendLine(World.Run("click UGUIManager/Panel0/Child6/Child0"));
        var t0 = System.DateTime.Now;
        for (int q = 0; q < 40 && !(d.GameStatus == 106 && d.wCurrentUser == d.wMeChairID); q++) { World.Until(() => false, 0.5f); log.AppendLine((System.DateTime.Now - t0).TotalSeconds.ToString("F1") + " st " + d.GameStatus + " hand " + ui.SceneCardMgrUI.HandCardList.Count + " disp " + d.m_cbRemantFullCardCount); }
        log.AppendLine("status " + d.GameStatus + " at " + (System.DateTime.Now - t0) + " me " + d.wMeChairID + " cur " + d.wCurrentUser);
        log.AppendLine("status " + d.GameStatus + " hand " + ui.SceneCardMgrUI.HandCardList.Count + " : " + string.Join(",", ui.SceneCardMgrUI.HandCardList.Select(c => c.CardValue.ToString("X2"))));
        log.AppendLine("main " + P(ui.GameMainUI.transform) + " cardpar " + (ui.SceneCardMgrUI.HandCardList.FirstOrDefault()?.Obj.transform.parent?.name ?? "null") + " objs " + UnityEngine.Object.FindObjectsOfType(typeof(DA_SceneGameUI)).Length);
        var btns = "UGUIManager/Panel1/Panel_GameWnd(Clone)/Child9/";
        log.AppendLine("buttons: " + string.Join(",", Enumerable.Range(0, 13).Select(i => World.Shown(btns + "Child" + i) ? "1" : "0")));
        for (int k = 0; k < 40 && d.GameStatus == 106; k++)
        {
            World.Until(() => d.GameStatus != 106 || d.wCurrentUser == d.wMeChairID && d.cbTurnCardCount == 0, 10);
            if (d.GameStatus != 106) break;
            var card = ui.SceneCardMgrUI.HandCardList.Last(c => c.Obj.transform.parent != null); log.AppendLine("parents " + string.Join(",", ui.SceneCardMgrUI.HandCardList.Select(c => c.Obj.transform.parent?.name ?? "-")));
            log.AppendLine(World.Run("click " + P(card.Obj.transform)));
            log.AppendLine("  sel pop " + card.bPop + " buttons: " + string.Join(",", Enumerable.Range(0, 13).Select(i => World.Shown(btns + "Child" + i) ? "1" : "0")));
            log.AppendLine(World.Run("click " + btns + "Child4"));
            World.Until(() => false, 0.3f);
            log.AppendLine(" hand " + ui.SceneCardMgrUI.HandCardList.Count + " status " + d.GameStatus + " cur " + d.wCurrentUser);
        }
        World.Until(() => false, 3);
        log.AppendLine("=== end\n" + World.Screen("UGUIManager"));
        } finally {
        System.IO.File.WriteAllText("/tmp/pdaa2/scr.txt", log.ToString()); }
    }
}
