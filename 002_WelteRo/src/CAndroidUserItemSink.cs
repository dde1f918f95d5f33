/*
 * Drives a card table from an on-screen IMGUI panel that fakes server events: seating the local
 * player, other users joining and leaving, a card play and a card take. The play, pass and take
 * handlers write the round state into the shared DA_SceneDataMgr singleton (current user, turn
 * cards, turn winner, hand counts). They then refresh the seat views in DA_SceneUIMgr.PlayerUIList
 * and start animations and sounds. Data arrays are indexed by the raw chair number, while the view
 * list is indexed by the value SwitchChairID returns. IsCanOutCard runs a separate DA_GameLogic
 * instance over the inspector arrays below, not over the shared scene data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAVOLIN.DaA;

public class CAndroidUserItemSink : MonoBehaviour
{
    #region Members

    public List<string> tempList;

    // 玩家基本信息

    public List<tagUserInfoHead> infolist = new List<tagUserInfoHead>();

    // 出牌玩家
    private string wOutCardUserStr = String.Empty;
    [Header("")]
    [Header("测试出牌")]
    public List<int> _texttaskCard;
    public List<int> _textOutCard;

    private int wOutCardUserInt;

    // 当前玩家
    private string wCurrentUserStr = String.Empty;

    private int wCurrentUserInt;

    // 逻辑变量
    // 逻辑对象
    private DA_GameLogic m_GameLogic = new DA_GameLogic();

    /// <summary>
    /// Hand handed to SearchOutCard by IsCanOutCard; m_cbHandCardCount must not exceed this array's
    /// length, and 23 matches the 23 bytes here.
    /// </summary>
    public byte[] m_cbHandCardData = new byte[] {78,51,35,35,18,18,2,33,49,17,60,59,42,25,8,40,23,7,39,23,21,5,5};
    public byte m_cbHandCardCount =23;

    /// <summary>
    /// Cards the hand must answer in IsCanOutCard; m_cbTurnCardCount is 2 to match the two entries.
    /// </summary>
    public byte[] m_cbTurnCardData = new byte[] {78,79};
    public byte m_cbTurnCardCount =2;
    #endregion

    // 初始化
    private void Start()
    {

    }
  

    // 刷新
    private void Update()
    {

    }

    #region OnGUI 显示

    /// <summary>
    /// Unity calls this for every GUI event, so each button block runs on the event where it is
    /// clicked, and the labels and fields are redrawn each time.
    /// </summary>
    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 100, 25), "wOutCardUser：");
        GUI.Label(new Rect(0, 25, 100, 25), "wCurrentUser：");

        // The returned string must be stored back, or typed text would be lost on the next GUI
        // event; input is capped at 15 characters.
        wOutCardUserStr = GUI.TextField(new Rect(100, 0, 100, 25), wOutCardUserStr, 15);
        wCurrentUserStr = GUI.TextField(new Rect(100, 25, 100, 25), wCurrentUserStr, 15);

        // Seats the local player at seat 0 and writes a six-card hand straight into the shared
        // arrays; slots past index 5 of cbHandCardData keep whatever they held before.
        if (GUI.Button(new Rect(0, 100, 100, 50), "自己加入"))
        {
            // Set before OnMyselfSitDown, so the seat number is already in place when that call
            // runs.
            Player.Instance.nSeatID = 0;
            Singleton <DA_SceneDataMgr> .Instance.OnMyselfSitDown();

            byte[] tt = new byte[] {20, 20, 36, 23, 23, 41};

            Singleton <DA_SceneDataMgr> .Instance.cbHandCardCount[0] = (byte) tt.Length;
            for (int i = 0; i < tt.Length; i++)
            {
                Singleton <DA_SceneDataMgr> .Instance.cbHandCardData[i] = tt[i];
            }
        }

        // Builds a fake user with random name and ID and registers it in three places: the local
        // list, the resolver and the Player table list.
        if (GUI.Button(new Rect(0, 150, 100, 50), "加入"))
        {
            tagUserInfoHead Userdata = new tagUserInfoHead();
            // Random.Range on ints excludes the upper bound, so the suffix is 1000 to 1999 and
            // user IDs below are 100 to 199; two users can end up with the same ID.
            Userdata.szNickName = "好名字" + UnityEngine.Random.Range(1000, 2000);
            Userdata.wTableID = (short) Player.Instance.nTableID;
            // Chairs follow the local seat and wrap over five seats; with seat 0 and two users
            // already listed the new chair is (0 + 2 + 1) % 5 = 3.
            Userdata.wChairID = (short) ((Player.Instance.nSeatID + infolist.Count + 1) % 5);
            Userdata.lScore = 0;
            Userdata.cbUserStatus = 3;
            Userdata.cbGender = (byte) UnityEngine.Random.Range(0, 1);
            Userdata.dwUserID = UnityEngine.Random.Range(100, 200);

            // The check runs after the user is built; once five users are listed, further clicks
            // add nothing.
            if (infolist.Count > 4)
            {
                return;
            }

            infolist.Add(Userdata);
            DaAFriendResolveData.Instance.OnOrtherUserJoin(Userdata);
            Player.Instance.AddTableList(Userdata);
        }

        // Removes one random listed user, other than the first, and reports it as a status change
        // through a command built on a zeroed 12-byte buffer.
        if (GUI.Button(new Rect(0, 200, 100, 50), "离开"))
        {
            var buffer = new ByteBuffer(new byte[12]);
            var UserStatus = new CMD_GR_UserStatus(buffer);

            // Index 0 is never picked, so at least two entries are needed for the loop to end;
            // with exactly two, only index 1 qualifies.
            if (infolist.Count > 1)
            {
                int index = 0;
                do
                {
                    index = UnityEngine.Random.Range(0, infolist.Count);
                } while (infolist[index] == null || index == 0);

                // The user's ID, chair and table are copied before removal; infolist.RemoveAt
                // comes last because the earlier calls still read infolist[index].
                UserStatus.dwUserID = infolist[index].dwUserID;
                UserStatus.wChairID = infolist[index].wChairID;
                UserStatus.wTableID = infolist[index].wTableID;
                DaAFriendResolveData.Instance.OnUserFreeStatus(UserStatus);
                Player.Instance.RemoveTableList(infolist[index].dwUserID);
                infolist.RemoveAt(index);
            }

        }

        // Int16.Parse throws on empty or non-numeric text, and both fields start empty, so chair
        // numbers must be typed before clicking.
        if (GUI.Button(new Rect(0, 250, 100, 50), "用户出牌"))
        {
            var _data = new CMD_S_OutCard_DA();
            _data.wOutCardUser = Int16.Parse(wOutCardUserStr);
            _data.wCurrentUser = Int16.Parse(wCurrentUserStr);
            // The count is 4 to match the four bytes copied below; OnSubOutCard reads exactly
            // cbCardCount cards.
            _data.cbCardCount = 4;

            byte[] card_1 = new byte[] {28, 28, 44, 44};

            for (int i = 0; i < card_1.Length; i++)
            {
                _data.cbCardData[i] = card_1[i];
            }

            OnSubOutCard(_data);
        }

        // The out-card user is read from the current-user field, and the current and take users
        // from the out-card field.
        if (GUI.Button(new Rect(0, 300, 100, 50), "用户取牌"))
        {
            var _data = new CMD_S_TakeCard_DA();
            _data.wOutCardUser = Int16.Parse(wCurrentUserStr);
            _data.wCurrentUser = Int16.Parse(wOutCardUserStr);
            _data.wTakeUser = Int16.Parse(wOutCardUserStr);

            byte[] tt = new byte[] {28, 28, 44, 44};
            // Four cards taken and three played, so OnSubTakeCard changes the out-card user's hand
            // count by -3 + 4 = +1.
            _data.cbTakeCout = 4;
            for (int i = 0; i < tt.Length; i++)
            {
                _data.cbTakeData[i] = tt[i];
            }

            byte[] card_1 = new byte[] {20, 20, 36};
            _data.cbCardCount = 3;
            for (int i = 0; i < card_1.Length; i++)
            {
                _data.cbCardData[i] = card_1[i];
            }

            OnSubTakeCard(_data);
        }

        // Clears view 0, then views 0 to infolist.Count - 1, so view 0 is cleared twice and the
        // number of views cleared follows the list size, not chair numbers.
        if (GUI.Button(new Rect(0, 350, 100, 50), "重新开始"))
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ClearOutCardData();
            for (int i = 0; i < infolist.Count; i++)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[i].ClearOutCardData();
            }
        }

        // Logs whether the inspector hand can answer the inspector turn cards.
        if (GUI.Button(new Rect(100, 400, 100, 50), "测试出牌逻辑"))
        {
            var _data = IsCanOutCard();
            Debug.Log($"<color=red>[能不能出牌] IsCanOutCard = {_data.ToString()} </color>");
        }
    }

    #endregion

    // 打出扑克
    bool OnSubOutCard(CMD_S_OutCard_DA pOutCard)
    {
        // The local chair and the raw out-card chair are compared against each other; the switched
        // index is used only for PlayerUIList.
        int _meChairID = DA_SceneRuntime.GetMeChairID();
        int _logicOutCardID = DA_SceneRuntime.SwitchChairID(pOutCard.wOutCardUser);
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;
        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        // Only other players' counts drop here; the local count is not changed by this method.
        if (pOutCard.wOutCardUser != _meChairID)
        {
            Singleton <DA_SceneDataMgr> .Instance.cbHandCardCount[pOutCard.wOutCardUser] -= pOutCard.cbCardCount;
        }

        // A turn count of zero means this play leads a new round, so earlier plays on other seats
        // still holding cards are cleared; this must be checked before cbTurnCardCount is
        // overwritten below.
        if (Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount == 0)
        {
            for (byte i = 0; i < 5; ++i)
            {
                if (i != pOutCard.wOutCardUser && Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[i] > 0)
                {
                    var _logicChiardId = DA_SceneRuntime.SwitchChairID(i);
                    if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicChiardId] != null)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicChiardId].ClearOutCardData();
                    }
                }
            }
        }

        // 出牌记录
        var lTmpWiner = Singleton<DA_SceneDataMgr>.Instance.wTurnWiner;
        // The previous winner and card type are read before being overwritten, because the
        // red-screen and hit checks below compare the old play with the new one.
        var lTmpCardType = Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType;

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pOutCard.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pOutCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pOutCard.wOutCardUser;

        // Only cbCardCount slots are written; later slots in cbTurnCardData keep older cards.
        for (int i = 0; i < pOutCard.cbCardCount; i++)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData[i] = pOutCard.cbCardData[i];
        }

        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pOutCard.cbCardData, pOutCard.cbCardCount);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID].OnEventOutCard(pOutCard.cbCardData, pOutCard.cbCardCount);
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pOutCard.wOutCardUser], false);
        }

        byte cbCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pOutCard.cbCardData, pOutCard.cbCardCount);

        // Relies on DA_CardType ordering: any type at or above CT_BOMB gets the card animation and
        // the PlayCard_2 role animation.
        if (cbCardType >= (byte) DA_CardType.CT_BOMB)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayOutCardAnim(cbCardType, pOutCard.wOutCardUser);
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pOutCard.wOutCardUser, AnimationType.PlayCard_2);
        }
        else
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pOutCard.wOutCardUser, AnimationType.PlayCard);
        }

        // Keyed on the previous winner, not the player now playing: the effect shows when the
        // local player had won the turn and is beaten by a red-screen-level play.
        if ((lTmpWiner == _meChairID) && (cbCardType >= (byte) DA_CardType.CT_RED_SCREEN))
        {
            Debug.Log("播放红屏特效***********************************");

            Singleton<DA_SceneUIMgr>.Instance.SceneSkillUIMgr.PlayRedScreenEft();
        }

        //播放声音
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_OutCard);
        Singleton<DA_SceneSoundPlay>.Instance.PlayOutCard(cbCardType, pOutCard.cbCardData, pOutCard.cbCardCount,
            pOutCard.wOutCardUser);

        // 被关红心调
        if (lTmpCardType >= (byte) DA_CardType.CT_RED_SCREEN && cbCardType >= (byte) DA_CardType.CT_RED_SCREEN)
        {
            if (lTmpWiner == _meChairID)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(lTmpWiner, AnimationType.BeHit2);
            }
            else
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(lTmpWiner, AnimationType.BeHit);
            }
        }

        return true;
    }

    // 用户放弃
    bool OnSubPassCard(CMD_S_PassCard_DA pPassCard)
    {
        Debug.Log("收到放弃消息");

        int _meChairID = DA_SceneRuntime.GetMeChairID();
        int _logicPassID = DA_SceneRuntime.SwitchChairID(pPassCard.wPassCardUser);

        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = false;
        // Stops the timer with ID 100 for the passing user; this same ID is started for the next
        // user at the end of this method.
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(100, pPassCard.wPassCardUser);

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicPassID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicPassID].ShutDownTimeCount();
        }

        // The local player's own pass hides the play frame; for other players the pass is shown
        // with sound and animation below.
        if (pPassCard.wPassCardUser == _meChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
            }
        }

        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pPassCard.wCurrentUser;

        //播放声音
        if (pPassCard.wPassCardUser != _meChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicPassID] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicPassID].OnEventPassCard();
            }
            Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Pass);
            Singleton<DA_SceneSoundPlay>.Instance.PlaySingleSound(DA_SoundType.Sound_PassCard, pPassCard.wPassCardUser);

            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pPassCard.wPassCardUser, AnimationType.NotSend);
        }

        //用户设置
        if (pPassCard.wCurrentUser != -1)
        {
            var _switchUser = DA_SceneRuntime.SwitchChairID(pPassCard.wCurrentUser);

            if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_switchUser] != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_switchUser].ClearOutCardData();
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_switchUser].ShowTimeCount(20);
            } 
        }

        // Ending the turn clears turn count, winner and cards, so the next play leads a fresh
        // round and OnSubOutCard's clearing branch runs.
        if (pPassCard.cbTurnOver == 1)
        {
            Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = 0;
            Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = -1;
            DA_SceneRuntime.ZeroMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData);
        }

        //设置界面
        if (pPassCard.wCurrentUser == _meChairID)
        {

            // In trusteeship the seat-0 countdown is stopped and timer 105 is set with 2,
            // returning before the regular timer and the play frame are set.
            if (Singleton<DA_SceneDataMgr>.Instance.bStustee)
            {
                Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[0].ShutDownTimeCount();
                Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(105, 2, _meChairID);
                return true;
            }

            bool enableOut = false;
            // Pass is enabled by VerdictPassCard alone; play is enabled if either a play or a take
            // is valid.
            bool enablePass = Singleton<DA_SceneDataMgr>.Instance.VerdictPassCard();

            if (Singleton<DA_SceneDataMgr>.Instance.VerdictOutCard() || Singleton<DA_SceneDataMgr>.Instance.VerdictTakeCard())
            {
                enableOut = true;
            }

            Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(true, enableOut, enablePass);

            // Returns before the regular timer when IsCanOutCard on the scene data gives false.
            if (Singleton<DA_SceneDataMgr>.Instance.IsCanOutCard() == false)
            {
                return true;
            }
        }

        // Uses the stored current user just set from the message; the 20 here matches the
        // ShowTimeCount(20) above.
        if (Singleton<DA_SceneDataMgr>.Instance.wCurrentUser != -1)
        {
            Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(100, 20, pPassCard.wCurrentUser);
            Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(Singleton<DA_SceneDataMgr>.Instance.wCurrentUser, AnimationType.Think_0);
        }

        return true;
    }

    // 用户取牌
    bool OnSubTakeCard(CMD_S_TakeCard_DA pTakeCard)
    {
        // The take message and flag stay in the shared data until OnSubOutCard or OnSubPassCard
        // sets isTakeCard back to false.
        Singleton<DA_SceneDataMgr>.Instance.takeCardData = pTakeCard;
        Singleton<DA_SceneDataMgr>.Instance.isTakeCard = true;

        int _meChairID = DA_SceneRuntime.GetMeChairID();
        int _logicOutCardID = DA_SceneRuntime.SwitchChairID(pTakeCard.wOutCardUser);
        int _logicTakeUserID = DA_SceneRuntime.SwitchChairID(pTakeCard.wTakeUser);

        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(100, pTakeCard.wOutCardUser);


        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID].ShutDownTimeCount();
        }

        if (pTakeCard.wOutCardUser == _meChairID)
        {
            if (Singleton<DA_SceneUIMgr>.Instance.GameMainUI != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.GameMainUI.ActiveOutCardFrame(false, true, true);
            }
        }

        Singleton<DA_SceneDataMgr>.Instance.ClearPromptList();

        Singleton<DA_SceneDataMgr>.Instance.wCurrentUser = pTakeCard.wCurrentUser;
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardCount = pTakeCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.wTurnWiner = pTakeCard.wOutCardUser;

        // Copies exactly cbCardCount cards into the turn data; the type is then worked out from
        // the same cards.
        DA_SceneRuntime.Instance.CopyMemory(Singleton<DA_SceneDataMgr>.Instance.cbTurnCardData, pTakeCard.cbCardData, pTakeCard.cbCardCount);
        Singleton<DA_SceneDataMgr>.Instance.cbTurnCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pTakeCard.cbCardData, pTakeCard.cbCardCount);

        // The played cards are removed and the taken cards added, e.g. a count of 10 with 3 played
        // and 4 taken becomes 11.
        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser] -= pTakeCard.cbCardCount;
        Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser] += pTakeCard.cbTakeCout;

        if (Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID] != null)
        {
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID].OnEventOutCard(pTakeCard.cbCardData, pTakeCard.cbCardCount);
            Singleton<DA_SceneUIMgr>.Instance.PlayerUIList[_logicOutCardID].SetHandCardCount(Singleton<DA_SceneDataMgr>.Instance.cbHandCardCount[pTakeCard.wOutCardUser], false);
        }

        Debug.Log(string.Format("取牌的人：{0} 被取牌的人{1}", pTakeCard.wOutCardUser, pTakeCard.wTakeUser));
        byte cbCardType = Singleton<DA_SceneDataMgr>.Instance.GameLogic.GetCardType(pTakeCard.cbCardData, pTakeCard.cbCardCount);

        // The play animation goes to wCurrentUser, not the out-card user, and unlike OnSubOutCard
        // no sound is played.
        Singleton<DA_SceneUIMgr>.Instance.PlayRoleAnimation(pTakeCard.wCurrentUser, AnimationType.PlayCard);
        //这里没有音效

        return true;
    }

    /// <summary>
    /// Returns true only when SearchOutCard finds a play from the inspector hand against the
    /// inspector turn cards; the found play in OutCardResult is discarded.
    /// </summary>
    public bool IsCanOutCard()
    {
        var OutCardResult = new tagOutCardResult_DA();

        // 搜索出牌
        bool bSearchOut = m_GameLogic.SearchOutCard
        (m_cbHandCardData, m_cbHandCardCount, m_cbTurnCardData, m_cbTurnCardCount, ref OutCardResult,true);

        if (bSearchOut == false)
        {
            return false;
        }

        return true;
    }
}
