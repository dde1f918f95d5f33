/*
 * Drives the whole table screen of this card game. Start attaches the card, center, bottom and
 * effect modules to named children, caches anchor transforms and wires the top buttons, then Init
 * sets up either an idle table or a reconnect. Server messages arrive through the Receive methods
 * and SetWinDialogData, which copy fields into the shared Sing_SK<GDY_Data> singleton and then
 * tell the modules what to show; ChangeUserOutCard decides whose turn is displayed. Dealing and
 * drawing are DOTween animations: cards are popped from a local draw pile built by InitAllCard,
 * staggered by PlayOtherCard, and chained through tween callbacks that finally unmask the table
 * and hand over the turn. Every instance made from an on-demand prefab is recorded through
 * AddCopyItem and destroyed in OnDestroy.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GDY_UI_Main : MonoBehaviour {

    /// <summary>
    /// 手牌管理
    /// </summary>
    [HideInInspector]
    public GDY_UI_Card m_cardMoudle;
    /// <summary>
    /// 中间的管理模块
    /// </summary>
    [HideInInspector]
    public GDY_UI_Center m_centerModule;
    /// <summary>
    /// 底部按钮
    /// </summary>
    [HideInInspector]
    public GDY_UI_Bottom m_bottonModule;
    /// <summary>
    /// 赛场外的数据
    /// </summary>
    [HideInInspector]
    public GameMatch m_PanelMatch;
    /// <summary>
    /// 特效
    /// </summary>
    [HideInInspector]
    public GDY_UI_Effect m_EffectMoudle;

    /// <summary>
    /// Found by name in Start and may stay null. The broadcast, exit, help and settings buttons are
    /// only wired when it exists, while OpenEndMatch and the rule and settings loaders parent their
    /// panels under it.
    /// </summary>
    private GameObject topCanvas;

    /// <summary>
    /// The y and z of this anchor are the baseline for every hand card position. GetBottomCardPos
    /// also lays hands out from its x once they reach LimitNum cards.
    /// </summary>
    private Transform m_DownLeftPos;//手牌的左边
    private Transform m_DownRightPos;//手牌的右边
    /// <summary>
    /// Hands shorter than LimitNum are centred on this x, and ExtendMyCard gathers the freshly
    /// dealt hand here before spreading it out again.
    /// </summary>
    private Transform m_DownMidPos;//手牌的中间
    /// <summary>
    /// GetSendCardPos centres the own played cards on this anchor.
    /// </summary>
    private Transform m_OutPos_My;//自己出牌位置中心
    /// <summary>
    /// A drawn card lands here, flips face up, and only then slides into its hand slot (see
    /// SendOneCard_My).
    /// </summary>
    private Transform m_MidOnePos;//自己单发牌位置中心
    /// <summary>
    /// Filled in Start for direction values 1 to m_MaxUserCount - 1. GetSendCardPos falls back to
    /// the origin for a direction with no entry.
    /// </summary>
    private Dictionary<DirectionType_GDY, Transform> m_OutPos_Other = new Dictionary<DirectionType_GDY, Transform>();//其它人打出位置中心   
    /// <summary>
    /// Read by GetOtherPos, which returns Vector3.zero for a direction that has no entry.
    /// </summary>
    private Dictionary<DirectionType_GDY, Transform> m_OtherPos = new Dictionary<DirectionType_GDY, Transform>();//其它人的位置
    private float sumLen;

    private GameObject m_Scene_Bg;
    private GameObject m_EffectPanel;

    /// <summary>
    /// Created on the first game end by ShowWinDialog and reused afterwards; until then
    /// HideWindDialogTime and CloseWinDialogPanel do nothing.
    /// </summary>
    private GDY_UI_Account m_winDiaLogHandler;//结算窗口
    private MatchReward m_MatchReward;
    /// <summary>
    /// Parent for the opponents' leftover cards shown at game end; ClearPanelEnd empties it four
    /// seconds later.
    /// </summary>
    private Transform m_Panel_End;//打到最后剩余的牌
    private MenuButtonList m_ButtonList;

    private Transform m_Pos_Effect;
    /// <summary>
    /// Each instance made from a loaded prefab is registered here through AddCopyItem, so OnDestroy
    /// can destroy it together with the table.
    /// </summary>
    private List<GameObject> m_CopyList = new List<GameObject>();

    /// <summary>
    /// Local counter set to 0 by Init and by every turn change. The round count shown on screen
    /// comes from GDY_Data.m_SendTimes instead.
    /// </summary>
    private int m_SendTime;         //几次了

    public int SortType {
        get {
            return m_SortType;
        }

        set {
            m_SortType = value;
        }
    }

    /// <summary>
    /// MaxNum only feeds the fixed offset in InitBottomCardPos. LimitNum is the hand size at which
    /// GetBottomCardPos stops centring and runs cards left to right from m_DownLeftPos.
    /// </summary>
    private int MaxNum = 27;
    private int LimitNum = 20;

    /// <summary>
    /// Parent of the draw-pile card objects; InitAllCard destroys its children before rebuilding
    /// the pile, and CreatCard puts new cards under it.
    /// </summary>
    private Transform m_BgCard;
    /// <summary>
    /// Base local position of the pile. CreatCard and InitAllCard place cards at fixed x offsets
    /// from it.
    /// </summary>
    private Vector3 m_Bg_CardPos;
    /// <summary>
    /// Landing spot for cards dealt to each opponent, indexed by seat direction minus one, so only
    /// directions 1 to 4 have a slot.
    /// </summary>
    private Vector3[] m_Bg_NumPos = new Vector3[4];
    /// <summary>
    /// One icon per room level; Init activates only the one whose index equals GDY_Data.m_RoomLev,
    /// so a level outside 0 to 3 leaves all hidden.
    /// </summary>
    private GameObject[] m_RoomLevIcon = new GameObject[4];

    private Text m_Text_Floor;//底分
    private Text m_Text_SendTime;//发到几次
    private Text m_Text_Reward;//奖金倍数
    /// <summary>
    /// Created lazily by UpdateBombTimes; while it is shown the plain multiplier text stays hidden.
    /// </summary>
    private GameObject m_Effect_Reward;//No.1
    private Text m_EffectText_Reward;

    /// <summary>
    /// Created lazily by PlaySendTimesEffect and hidden two seconds after each showing.
    /// </summary>
    private GameObject m_Effect_Round;//round特效
    private Text m_EffectText_Round;

    /// <summary>
    /// Loaded only when a spring has to be shown; ShowWinDialog hides it once the result dialog has
    /// its data.
    /// </summary>
    private GameObject m_Effect_Spring;//春天特效

    private Text m_Text_LeftCard;//剩余牌的数量

    /// <summary>
    /// Per-direction count of dealt cards that have reached an opponent. It is reset when a deal to
    /// that seat starts, and shown as that seat's card count while it climbs.
    /// </summary>
    private int[] m_Bg_NumCount = new int[4];

    /// <summary>
    /// The draw pile, with the top card stored last. GetCard removes from the end, and InitAllCard
    /// stores the cards in reverse creation order, so the highest-placed card comes out first.
    /// </summary>
    private List<GameObject> m_AllCard = new List<GameObject>();
    /// <summary>
    /// Moved by GetCard so that its height follows the number of cards still in the pile.
    /// </summary>
    private Transform m_CardPushItem;

    /// <summary>
    /// SortCard reads this through SortType; any value other than 2 keeps the plain grouped order.
    /// </summary>
    private int m_SortType = 1; //1从大到小，2按张数
    /// <summary>
    /// Active while a deal or an own draw animation runs; EndMySend and EndMyOneCard turn it off
    /// when their chain finishes.
    /// </summary>
    private GameObject m_Mask;
    private int m_IEnumeratorCount;

    /// <summary>
    /// Maps a seat index to the start delays of that seat's cards, entry i being the delay of its
    /// i-th card. PlayOtherCard rebuilds it before every deal and GetTime reads it.
    /// </summary>
    private Dictionary<int, List<float>> m_TempTime = new Dictionary<int, List<float>>();
    /// <summary>
    /// Counts completed deal tweens of the own cards. Each completion callback adds m_MyTempCard at
    /// this index, so cards enter the hand in deal order: the per-seat delays rise with the card
    /// index and all tweens last equally long.
    /// </summary>
    private int m_MyTempIndex;
    private List<GameObject> m_MyTempCard = new List<GameObject>();
    /// <summary>
    /// Server id of the card being drawn in SendOneCard_My. Its chained tween callbacks look the
    /// card up again by this id, so it must not change until that chain ends.
    /// </summary>
    private int m_TempID;
    /// <summary>
    /// Hand slot that DrawMyCard returned for the drawn card; the last tween of the draw moves the
    /// card there.
    /// </summary>
    private Vector3 m_TempPos;

    /// <summary>
    /// Set once any player is down to exactly one card, so the music switches to the alert track
    /// only once per game. It is cleared at game start, when ReceiveSendCard sees the game end, and
    /// in EndReset.
    /// </summary>
    private bool m_IsChangeOneMusic = false;


    /// <summary>
    /// Assigned in Start, so Instance is null before the first Start and afterwards points to the
    /// most recently started table.
    /// </summary>
    private static GDY_UI_Main _instance;

    /// <summary>
    /// Set at the end of Receive_ResetGamePhase. The next own play echoed by the server then
    /// removes the played cards from the rebuilt hand, and ReceiveSendCard clears the flag after
    /// any play.
    /// </summary>
    public bool bBreakEnter = false;

    #region   顶部
    /// <summary>
    /// Both panels are loaded on the first click by onClickRuler and onClickSet and then only shown
    /// or hidden.
    /// </summary>
    private GameObject m_Rule;//规则
    private GameObject m_Set;//设置
    private GDY_UI_Set m_SetScript;
    #endregion

    private void Start() {
        // Set before the modules are attached, so code they run while being added can already
        // reach Instance.
        _instance = this;

        GameObject tempObject = null;
        // The four modules are attached at run time to children with these exact names. A missing
        // child makes FindChild return null, and reading gameObject then throws a
        // NullReferenceException.
        m_cardMoudle = transform.FindChild("CardModule").gameObject.AddComponent<GDY_UI_Card>();
        m_centerModule = transform.FindChild("CenterModule").gameObject.AddComponent<GDY_UI_Center>();
        m_bottonModule = transform.FindChild("BottomModule").gameObject.AddComponent<GDY_UI_Bottom>();
        m_EffectMoudle = transform.FindChild("EffectMoudule").gameObject.AddComponent<GDY_UI_Effect>();

        m_DownLeftPos = transform.FindChild("CenterModule/m_DownLeftPos");
        m_DownRightPos = transform.FindChild("CenterModule/m_DownRightPos");
        m_DownMidPos = transform.FindChild("CenterModule/m_DownMidPos");
        m_OutPos_My = transform.FindChild("CenterModule/m_OutPos_My");
        m_MidOnePos = transform.FindChild("CenterModule/m_MidOnePos");
        // Starts at 1 because the own seat uses m_OutPos_My. The other indexes are cast straight
        // to directions and paired with the children numbered the same way.
        for (int i = 1; i < GDY_Define.m_MaxUserCount; i++) {
            Transform tempTrans = transform.FindChild("CenterModule/m_OutPos_Other_" + i);
            Transform tempTrans1 = transform.FindChild("CenterModule/m_OtherPos_" + i);
            m_OutPos_Other.Add((DirectionType_GDY)i, tempTrans);
            m_OtherPos.Add((DirectionType_GDY)i, tempTrans1);
        }

        //点击手牌区域
        tempObject = transform.FindChild("Bg").gameObject;
        // A click on the table background outside the hand lowers every raised card through
        // OnClickCardDown.
        EventTriggerListener.Get(tempObject).onClick = OnClickCardDown;

        m_BgCard = transform.FindChild("Bg/Card_Bg");

        // Fills four level icons and four opponent deal spots; the spot children are numbered from
        // 1 while the arrays are indexed from 0.
        for (int i = 0; i < 4; i++) {
            tempObject = transform.FindChild("Bg/List/z_" + i).gameObject;
            m_RoomLevIcon[i] = tempObject;
            m_Bg_NumPos[i] = transform.FindChild("Bg/m_NumPos_" + (i + 1)).localPosition;

        }

        m_Text_Floor = transform.FindChild("Bg/Image_Reward/FloorText").GetComponent<Text>();
        m_Text_SendTime = transform.FindChild("Bg/Image_Reward/SendText").GetComponent<Text>();
        m_Text_Reward = transform.FindChild("Bg/Image_Reward/RewardText").GetComponent<Text>();

        m_Text_LeftCard = transform.FindChild("Bg/Text").GetComponent<Text>();

        m_Bg_CardPos = transform.FindChild("Bg/Card").localPosition;
        m_CardPushItem = transform.FindChild("Bg/Card/Image");

        sumLen = m_DownRightPos.localPosition.x - m_DownLeftPos.localPosition.x;

        // Publishes the hand baseline through a static field, so it only holds this table's value
        // after this Start has run.
        GDY_CardDef.CARD_TARGET_Y = m_DownLeftPos.localPosition.y;

        // Looked up globally by name. Init parents the match panel under one of its children, and
        // ShowWinDialog parents the result dialog under another.
        m_EffectPanel = GameObject.Find("FinshCanvas");
     
        m_Pos_Effect = m_EffectMoudle.transform.FindChild("Pos_Effect");

        #region   顶部按钮列表
        topCanvas = GameObject.Find("TopCanvas");
        if (topCanvas != null) {
            topCanvas.SetActive(true);
            // The broadcast prefab arrives through a callback, so it appears some time after
            // Start. It is tracked for destruction like every other loaded item.
            GDY_Prefab.Instance.Load_Broadcast(m => {
                GameObject go = Instantiate(m);
                go.transform.SetParent(topCanvas.transform.FindChild("Pos_Broad"), false);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);

                AddCopyItem(go);

                go.AddComponent<BrodcastorView>();
            });

            tempObject = topCanvas.transform.FindChild("Exit").gameObject;
            tempObject.AddComponent<ButtonScal>();
            EventTriggerListener.Get(tempObject).onClick = onClickExit;

            tempObject = topCanvas.transform.FindChild("Help").gameObject;
            tempObject.AddComponent<ButtonScal>();
            EventTriggerListener.Get(tempObject).onClick = onClickRuler;

            tempObject = topCanvas.transform.FindChild("Set").gameObject;
            tempObject.AddComponent<ButtonScal>();
            EventTriggerListener.Get(tempObject).onClick = onClickSet;

        }
        #endregion

        // Stops the lobby sound before starting this game's music through the game's own sound
        // manager.
        Global.Instance.SoundManager.StopSound(false);
        GDY_Sound.Instance.PlayMusic_SK(SoundTypeGDY.Music_None);

        m_Panel_End = transform.FindChild("Panel_End");

        m_Mask = transform.FindChild("Mask").gameObject;
        m_Mask.SetActive(false);

        // Runs last because it needs the texts, icons and effect panel found above.
        Init();

        // Unsubscribed again in OnDestroy.
        LobbyResolveData.Instance.Event_RoomSoundSet += GDY_Sound.Instance.ResetVolume  ;
    }

    public int SendTime {
        get {
            return m_SendTime;
        }

        set {
            m_SendTime = value;
        }
    }

    //测试代码start --
    void Test() {
        byte cbCardCount = 6;
        byte[] bytes = new byte[GDY_Define.m_MaxSingleCard];
        bytes[0] = 0x02;
        bytes[1] = 0x01;
        bytes[2] = 0x0A;
        bytes[3] = 0x08;
        bytes[4] = 0x04;
        bytes[5] = 0x03;

        m_cardMoudle.GamePlay(bytes, cbCardCount, 0);

        Player.Instance.nSeatID = 1;

        for (int i = 0; i < 5; i++) {
            Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] = 5;
            if (i == Player.Instance.nSeatID)
                Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] = 6;
        }

        StartCoroutine(PlayOtherCard());
    }
    //测试代码end --

    public static GDY_UI_Main Instance {
        get {
            return _instance;
        }
    }

    public void SetOtherChat(int id, int sitID, int sex) {
        m_EffectMoudle.SetOtherChat(id, sitID, sex);
    }

    /// <summary>
    /// 切换到下一个应该显示玩家出牌
    /// </summary>
    /// <param name="sitID"></param>
    public void ChangeUserOutCard(int sitID) {
        // Shows whose turn it is. Any seat outside 0 to m_MaxUserCount - 1, including the -1 that
        // ReceiveSendCard passes at game end, is only logged and changes nothing else.
        if (sitID < 0 || sitID >= GDY_Define.m_MaxUserCount) {
            string msg1 = "切换玩家时，转换后坐位号 = " + sitID;
            RoomResolveData.Instance.RecordMsg(msg1);
            Debug.Log(msg1);
            return;
        }
      
        if (SendTime != 0)
            SendTime = 0;

        // The new current player's earlier desk cards are cleared from GDY_Data before the turn is
        // shown.
        Sing_SK<GDY_Data>.Instance.ClearDeskCard(sitID);

        // On the own turn, if trusteeship is on, the panel stays shut and the card module plays or
        // passes at once. Otherwise ShowBtnState picks the buttons, and its result is not needed
        // here.
        if (sitID == Player.Instance.nSeatID) {
            if (Sing_SK<GDY_Data>.Instance.m_bTurstee) {
                m_bottonModule.CloseSendPanel();
                m_cardMoudle.BottomOutCardOrNoCard();
            }
            else {
                bool have = ShowBtnState();
            }
            m_centerModule.HideMyNoOut();

        }
        else {
            // On another player's turn the own panel and the cannot-play hint are hidden, that
            // seat's timer is shown and its pass marker cleared.
            m_bottonModule.CloseSendPanel();
            m_centerModule.ShowOtherTime(sitID, true, false);
            m_cardMoudle.hideDontCard();
            m_centerModule.ShowOtherNotSend(sitID, false);
        }

      
    }

    /// <summary>
    /// 隐藏所有玩家时间
    /// </summary>
    public void HideAllTime() {
        m_bottonModule.CloseSendPanel();
        m_centerModule.HideAllTime();       
    }
    
    /// <summary>
    ///收到游戏开始
    /// </summary>
    /// <param name="gameStart"></param>
    public void ReceiveGameStart(CMD_S_GameStart_GDY gameStart) {

        // Resets the shared game state from the start packet and kicks off the deal animation.
        GDY_Sound.Instance.PlayMusic_SK(SoundTypeGDY.Music_Play);

        Instance.SetTrusteeMask(true);

        Instance.m_cardMoudle.m_bottomCards.SetTrustee(false);
        
        // Clears the delay flag, so card clicks and trusteeship are not ignored in the new game.
        Sing_SK<GDY_Data>.Instance.m_bDelay = false;
        Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Play;

        Sing_SK<GDY_Data>.Instance.m_Banker = gameStart.m_Banker;

        Sing_SK<GDY_Data>.Instance.m_LeftCount = gameStart.m_LeftCardCount;
        Sing_SK<GDY_Data>.Instance.m_SendTimes = gameStart.m_SendTimes;
        Sing_SK<GDY_Data>.Instance.m_BaseScore = gameStart.m_iBasePoint;
        Sing_SK<GDY_Data>.Instance.m_CurUser = gameStart.m_CurrentUser;
        Sing_SK<GDY_Data>.Instance.m_OutCardUser = gameStart.m_OutCardUser;
        // The multiplier starts at 1 each game, and ReceiveSendCard only ever raises it.
        Sing_SK<GDY_Data>.Instance.m_BombTimes = 1;

        // These per-seat hand counts drive PlayOtherCard: seats with 0 get no cards, and the
        // largest count sets how many deal rounds run.
        gameStart.m_AllUserCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_PlayingUser, 0);

        Sing_SK<GDY_Data>.Instance.InitDeskCard();

        m_IsChangeOneMusic = false;//单张警报，客户端本地的数据

        Sing_SK<GDY_Data>.Instance.InitSoundOne();
        // The hand data goes to the card module first, then PlayOtherCard animates the deal. The
        // own deal ends in EndMySend, which shows the first turn.
        m_cardMoudle.GamePlay(gameStart.m_CardData, gameStart.m_CardCount, 0);//播放手牌
        StartCoroutine(PlayOtherCard());//发牌动画
        m_centerModule.UpdateBanker();

        Debug.Log("100.100.----------游戏开始");
        RoomResolveData.Instance.RecordMsg("100.100.----------游戏开始");
    }

    /// <summary>
    /// 收到不出
    /// </summary>
    /// <param name="outCard"></param>
    public void ReceiveNotCard(CMD_S_PassCard_GDY outCard) {

        // Handles a pass. The shared state is updated first, so the later round and turn logic
        // reads the server's values.
        Sing_SK<GDY_Data>.Instance.FirstNotice = true;
 
        int mSitID = outCard.m_PassUser;

        Sing_SK<GDY_Data>.Instance.m_LeftCount = outCard.m_LeftCardCount;
        Sing_SK<GDY_Data>.Instance.m_SendTimes = outCard.m_SendTimes;
        Sing_SK<GDY_Data>.Instance.m_CurUser = outCard.m_CurrentUser;

        // Desk counts and cards are copied whole, so after a pass GDY_Data mirrors the server's
        // desk snapshot.
        outCard.m_DeskCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardCount, 0);
        outCard.m_DeskCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardData, 0);
        HideAllTime();


        UpdateSendTime(Sing_SK<GDY_Data>.Instance.m_SendTimes);

        bool ChangeUser = false;

        // A new round begins. The desk and all pass markers are cleared, and the own pass marker
        // too unless this client was the one passing.
        if (outCard.m_bNewTurn > 0) {
            Sing_SK<GDY_Data>.Instance.ClearAllDeskCard();
            m_centerModule.HideAllNotSend();

            if (outCard.m_PassUser != Player.Instance.nSeatID)
                m_centerModule.HideMyNoOut();

            // Whenever the round count lands on a multiple of 10, such as 10 or 20, the round
            // effect plays. The shown multiplier then becomes m_BombTimes times GetSendTimes of
            // that count.
            if (Sing_SK<GDY_Data>.Instance.m_SendTimes % 10 == 0) {
                PlaySendTimesEffect(Sing_SK<GDY_Data>.Instance.m_SendTimes);
                UpdateBombTimes(Sing_SK<GDY_Data>.Instance.m_BombTimes * GDY_Define.GetSendTimes(Sing_SK<GDY_Data>.Instance.m_SendTimes));
            }

            // The new leader draws one card only while m_LeftCount is not negative and the local
            // pile still holds cards. The draw coroutines change the turn themselves when their
            // animation ends, so ChangeUser stops the direct call below.
            if (Sing_SK<GDY_Data>.Instance.m_LeftCount >= 0 && m_AllCard.Count > 0) {
                if (outCard.m_CurrentUser == Player.Instance.nSeatID) {
                    StartCoroutine(SendOneCard_My(outCard.m_SendCard));
                    ChangeUser = true;
                }
                else {
                    StartCoroutine(SendOneCard_Other(outCard.m_CurrentUser));
                    ChangeUser = true;
                }
            }

            RoomResolveData.Instance.RecordMsg("当一个出牌其它人都不要时，清理桌面! 下一玩家 = " + outCard.m_CurrentUser);
        }

        // Only other seats get a pass marker, and the pass sound plays only when that seat's info
        // is known.
        if (mSitID != Player.Instance.nSeatID) {
            m_centerModule.ShowOtherNotSend(mSitID, true);
            tagUserInfoHead other = Sing_SK<GDY_Data>.Instance.GetOtherData(mSitID);
            if (other != null) {
                GDY_Sound.Instance.PlaySound_Pass(other.cbGender);
                RoomResolveData.Instance.RecordMsg("对方不出 sitID = " + mSitID + " Name = " + other.szNickName);
            }
        }
        else {
            RoomResolveData.Instance.RecordMsg("已方不出 sitID = " + Player.Instance.nSeatID + " Name = " + Player.Instance.szNickName);
        }

        // Without a draw animation the turn changes at once.
        if (!ChangeUser)
            ChangeUserOutCard(outCard.m_CurrentUser);
    }

    /// <summary>
    /// 收到出牌信息
    /// </summary>
    /// <param name="outCard"></param>
    public void ReceiveSendCard(CMD_S_OutCard_GDY outCard) {

        // Handles a play, from either this client or another seat, and detects game end through a
        // current user of -1.
        Sing_SK<GDY_Data>.Instance.FirstNotice = true;
        int mSitID = outCard.m_OutCardUser;

        Sing_SK<GDY_Data>.Instance.m_CurUser = outCard.m_CurrentUser;
        Sing_SK<GDY_Data>.Instance.m_OutCardUser = outCard.m_OutCardUser;

        // The multiplier only grows. A server value at or below the current one is ignored and the
        // display is left alone.
        if (outCard.m_BombTime > Sing_SK<GDY_Data>.Instance.m_BombTimes) {
            Sing_SK<GDY_Data>.Instance.m_BombTimes = outCard.m_BombTime;
            UpdateBombTimes(Sing_SK<GDY_Data>.Instance.m_BombTimes * GDY_Define.GetSendTimes(Sing_SK<GDY_Data>.Instance.m_SendTimes));
        }

        outCard.m_DeskCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardCount, 0);
        outCard.m_DeskCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardData, 0);
        HideAllTime();

        //其它用户发牌的，自己发牌的不走这里
        if (mSitID != Player.Instance.nSeatID) {
            GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Out);
            // The played cards go to the desk through the card module. The seat's remaining count
            // comes from the server array, not from local counting.
            m_cardMoudle.AddOtherCards(mSitID, outCard);
            m_centerModule.SetCardNumer_Other(mSitID, outCard.m_AllUserCardCount[mSitID]);


            tagUserInfoHead other = Sing_SK<GDY_Data>.Instance.GetOtherData(mSitID);
            if (other != null) {
                string msg = "对方出牌：sitID = " + mSitID + " 牌= " + Sing_SK<GDY_Data>.Instance.GetRecordText(outCard.m_OutCardData, outCard.m_OutCardCount) + " Name = " + other.szNickName;
                RoomResolveData.Instance.RecordMsg(msg);
            }
        }
        else {
            // Right after a reconnect the server can echo an own play. The matching hand objects
            // are looked up and removed, so the rebuilt hand stays in step.
            if (bBreakEnter) {
                Debug.Log("-----------------------断线重连后，马上又收到自己出牌，-----------------" + Sing_SK<GDY_Data>.Instance.GetRecordText(outCard.m_OutCardData, outCard.m_OutCardCount));

                List<GameObject> tempList = Sing_SK<GDY_Data>.Instance.GetSendObjList(outCard.m_OutCardData, outCard.m_OutCardCount);
                m_cardMoudle.m_bottomCards.OutCard(tempList, false);
            }

            RoomResolveData.Instance.RecordMsg("已方出牌 sitID = " + Player.Instance.nSeatID + " 牌= " 
                + Sing_SK<GDY_Data>.Instance.GetRecordText(outCard.m_OutCardData, outCard.m_OutCardCount) + " Name = " + Player.Instance.szNickName);
        }

        // Runs before the end check; with a current user of -1 it stops at its range check.
        ChangeUserOutCard(outCard.m_CurrentUser);

        // A current user of -1 ends the game locally: the state goes back to Free, trusteeship is
        // switched off, and the alert flag is cleared for the next game.
        if (outCard.m_CurrentUser == -1) {
            Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Free;
            m_cardMoudle.m_bottomCards.SetTrustee(false);
            SetTrusteeMask(true);

            m_IsChangeOneMusic = false;

        } else {
            // Scans every seat for exactly one card left. Once one is found the flag stops further
            // scans, and the alert music starts only this once.
            if (!m_IsChangeOneMusic) {
                for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
                    if (outCard.m_AllUserCardCount[i] == 1) {
                        m_IsChangeOneMusic = true;
                        break;
                    }
                }

                if (m_IsChangeOneMusic) {
                    GDY_Sound.Instance.PlayMusic_SK(SoundTypeGDY.Music_Bomb);
                }
            }
        }

        // Cleared after every play, so only the first own play after a reconnect takes the removal
        // path above.
        bBreakEnter = false;
    }

    /// <summary>
    /// 游戏结束，将所有的牌翻出来
    /// </summary>
    /// <param name="gameEnd"></param>
    public void ShowEndOtherCard(CMD_S_GameEnd_GDY gameEnd) {
        // Shows the opponents' leftover cards at once, then logs the end of the game.
        DelayShowEndOtherCard(gameEnd);
        RoomResolveData.Instance.RecordMsg("游戏结束 \n");
    }

    /// <summary>
    /// 显示牌型
    /// </summary>
    /// <param name="gameEnd"></param>
    private void DelayShowEndOtherCard(CMD_S_GameEnd_GDY gameEnd) {

        //把其它玩家剩余的牌显示出来

        List<int> tempList = new List<int>();
        // Walks every other seat that still holds cards and lays its hand out under m_Panel_End.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            if (i == Player.Instance.nSeatID)
                continue;

            int HandCount = gameEnd.m_HandCardCount[i];
            if (HandCount <= 0)
                continue;

            byte[] HandCardData = new byte[HandCount];
            // m_HandCardData is flat, with m_MaxSingleCard slots per seat. Seat 2 holding 3 cards
            // reads indexes 2*m_MaxSingleCard through 2*m_MaxSingleCard + 2.
            int index = GDY_Define.m_MaxSingleCard * i;
            int cardIndex = index;
            int CardCountIndex = 0;
            while (cardIndex < index + HandCount) {
                HandCardData[CardCountIndex] = gameEnd.m_HandCardData[cardIndex];
                cardIndex++;
                CardCountIndex++;
            }

            Debug.Log("显示最后玩家的牌: ID = " + i + " 牌张数量 = " + HandCount);
            m_cardMoudle.AddDeskCards(i, HandCardData, HandCount, m_Panel_End, false);
            // Scheduled once per seat shown. ClearPanelEnd cancels every pending call of itself,
            // so one run four seconds later empties the panel for all seats.
            Invoke("ClearPanelEnd", 4);
        }
    }
    private void ClearPanelEnd() {
        CancelInvoke("ClearPanelEnd");
        Define.DeleteChild(m_Panel_End);
    }


    /// <summary>
    /// 剩余牌的数量
    /// </summary>
    /// <param name="score"></param>
    public void SetLeftCardText(int score) {
        // Formats the number through Define.GetFontText before showing it as the pile count.
        m_Text_LeftCard.text = Define.GetFontText(score, true, false);
    }

    /// <summary>
    /// 退出游戏回大厅
    /// </summary>
    public void GameBackLobby() {
        // Tells the server the seat is being left, then switches to the hall, hides this table and
        // releases the game prefabs.
        Sing_SK<GDY_Packet>.Instance.Send_LeaveDesk();
        Global.Instance.SceneManager.ToHallScene();
        gameObject.SetActive(false);

        GDY_Prefab.Instance.FreePrefab();
    }
    /// <summary>
    /// 强制退出
    /// </summary>
    public void GameForcedBackLobby() {
        // Sends an exit instead of a leave and puts the state back to Free before the same scene
        // switch and clean-up.
        Sing_SK<GDY_Packet>.Instance.Send_ExitGame();
        Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Free;
        Global.Instance.SceneManager.ToHallScene();
        gameObject.SetActive(false);
        GDY_Prefab.Instance.FreePrefab();
    }

    private void GameScale() {
        // Scale factors against an 1136 by 640 layout, keeping the smaller one so the layout fits
        // both ways. At 1920 by 1080 the width factor is about 1.690 and the height factor 1.6875,
        // so fGameScale becomes 1.6875.
        GDY_Define.fGameScaleWidth = Screen.width / 1136f;
        GDY_Define.fGameScaleHeight = Screen.height / 640f;
        if (GDY_Define.fGameScaleWidth > GDY_Define.fGameScaleHeight) {
            GDY_Define.fGameScale = GDY_Define.fGameScaleHeight;
        }
        else {
            GDY_Define.fGameScale = GDY_Define.fGameScaleWidth;
        }
    }

    /// <summary>
    /// 结束时，一些数据的重置
    /// </summary>
    public void EndReset() {
        // Puts the table back to an idle look after a game. The desk, buttons, trusteeship and
        // hand objects are cleared, and a full pile is rebuilt.
        m_centerModule.HideOtherExtraMsg();



        Sing_SK<GDY_Data>.Instance.ClearAllDeskCard();
        m_bottonModule.CloseSendPanel();
        m_cardMoudle.m_bottomCards.SetTrustee(false);
        m_cardMoudle.hideDontCard();

        SetTrusteeMask(true);

        Sing_SK<GDY_Data>.Instance.InitDeskCard();

        m_cardMoudle.ClearCardObj();

        m_IsChangeOneMusic = false;

        // A fresh pile always has 54 cards, the same count Init uses for an idle table.
        Sing_SK<GDY_Data>.Instance.m_LeftCount = 54;

        InitAllCard(Sing_SK<GDY_Data>.Instance.m_LeftCount);

        Sing_SK<GDY_Data>.Instance.InitSoundOne();

    }

    private void BreakLineReset() {

        // Clears the modules and hides waiting, ready and timer markers before a reconnect redraws
        // the table.
        m_cardMoudle.Reset();
        m_bottonModule.Reset();

        m_centerModule.ShowAllNumObj(true);
        m_centerModule.ResetOtherCardNum();
        m_centerModule.ShowAllReady(false);
        m_centerModule.hideWaitPlayer();
        m_cardMoudle.hideDontCard();
        HideAllTime();

        Sing_SK<GDY_Data>.Instance.m_bDelay = false;

        Sing_SK<GDY_Data>.Instance.InitSoundOne();
    }

    /// <summary>
    /// 断线重连后的游戏阶段设置数据
    /// </summary>
    /// <param name="statusPlay"></param>
    public void Receive_ResetGamePhase(CMD_S_StatusPlay_GDY statusPlay) {
        // Rebuilds a running game after a reconnect. The shared state is copied from the status
        // packet, then the pile, hand, seat states, desk cards and card counts are redrawn in that
        // order.
        Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Play;

        Sing_SK<GDY_Data>.Instance.m_Banker = statusPlay.m_Banker;

        Sing_SK<GDY_Data>.Instance.m_LeftCount = statusPlay.m_LeftCardCount;
        Sing_SK<GDY_Data>.Instance.m_SendTimes = statusPlay.m_SendTimes;
        Sing_SK<GDY_Data>.Instance.m_BaseScore = statusPlay.m_iBasePoint;
        Sing_SK<GDY_Data>.Instance.m_CurUser = statusPlay.m_CurrentUser;
        Sing_SK<GDY_Data>.Instance.m_OutCardUser = statusPlay.m_OutCardUser;
        // Unlike a fresh start, the multiplier is taken straight from the server, since bombs may
        // already have raised it.
        Sing_SK<GDY_Data>.Instance.m_BombTimes = statusPlay.m_BombTime;

        statusPlay.m_AllUserCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_PlayingUser, 0);

        statusPlay.m_DeskCardCount.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardCount, 0);
        statusPlay.m_DeskCardData.CopyTo(Sing_SK<GDY_Data>.Instance.m_DeskCardData, 0);

        m_centerModule.UpdateBanker();

        int mySitID = Player.Instance.nSeatID;

        // Clears the modules before anything is redrawn, so nothing left from before the
        // disconnect stays on screen.
        BreakLineReset();      
        // Rebuilds the pile with only the cards the server says remain.
        InitAllCard(Sing_SK<GDY_Data>.Instance.m_LeftCount);
        m_cardMoudle.m_bottomCards.SetTrustee(false);


        UpdateFloorGold(Sing_SK<GDY_Data>.Instance.m_BaseScore);
        UpdateSendTime(Sing_SK<GDY_Data>.Instance.m_SendTimes);
        UpdateBombTimes(Sing_SK<GDY_Data>.Instance.m_BombTimes * GDY_Define.GetSendTimes(Sing_SK<GDY_Data>.Instance.m_SendTimes), false);
        //手牌
        Sing_SK<GDY_Data>.Instance.AddStartData(statusPlay.m_HandCardData, statusPlay.m_HandCardCount);
        // AddStartData above must run first, because the hand is built from the data it stores.
        m_cardMoudle.CreateBreakLineMyCard();

        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            // An own seat with no cards left only gets SetChangeBtn(true, 2). For other seats a
            // trusteeship flag wins over an empty hand: trustee means BreakLine, no cards means
            // Look, otherwise Playing.
            if (i == Player.Instance.nSeatID) {
                if (statusPlay.m_AllUserCardCount[i] <= 0)
                    Instance.m_bottonModule.SetChangeBtn(true, 2);
            }
            else {
                PlayerState_GDy state = PlayerState_GDy.Playing;
                if (statusPlay.m_AllUserTrustee[i] > 0) {
                    state = PlayerState_GDy.BreakLine;
                }
                else if (statusPlay.m_AllUserCardCount[i] <= 0) {
                    state = PlayerState_GDy.Look;
                }
                m_centerModule.UpdateUserState(i, state);
            }
        }

        int outCardID = statusPlay.m_OutCardUser;

        string msg1 = "本人坐位号 = " + mySitID + " 压牌玩家坐位号 = " + statusPlay.m_OutCardUser + " 下一玩家 = " + statusPlay.m_CurrentUser;
        RoomResolveData.Instance.RecordMsg(msg1);
        Debug.Log(msg1);

        // Redraws each seat's current desk cards. Seats without hand cards are skipped even if
        // desk data exists for them.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            if (statusPlay.m_AllUserCardCount[i] <= 0)
                continue;

            int HandCount = statusPlay.m_DeskCardCount[i];

            if (HandCount > 0) {
                byte[] HandCardData = new byte[HandCount];
                int index = i * GDY_Define.m_MaxSingleCard;
                int cardIndex = index;
                int CardCountIndex = 0;

                // m_DeskCardData is flat with m_MaxSingleCard slots per seat. The copy stops at
                // the seat's desk count or at the end of the array, whichever comes first.
                while (cardIndex < statusPlay.m_DeskCardData.Length) {
                    if (CardCountIndex >= HandCount)
                        break;

                    HandCardData[CardCountIndex] = statusPlay.m_DeskCardData[cardIndex];
                    cardIndex++;
                    CardCountIndex++;
                }
                outCardID = i;
                // Desk cards go under the card module's default parent, since no parent is passed.
                m_cardMoudle.AddDeskCards(outCardID, HandCardData, statusPlay.m_DeskCardCount[i], null, true);

                string sss = "桌面牌:sitID = " + outCardID + "---";

                string sendName = Player.Instance.szNickName;
                if (outCardID != mySitID) {
                    tagUserInfoHead other = Sing_SK<GDY_Data>.Instance.GetOtherData(outCardID);
                    if (other != null) {
                        sendName = other.szNickName;
                    }
                }
                sss += Sing_SK<GDY_Data>.Instance.GetRecordText(HandCardData, statusPlay.m_DeskCardCount[i]) + " name = " + sendName;

                RoomResolveData.Instance.RecordMsg(sss);
                Debug.Log(sss);
            }
        }

        // Card counters are set only for seats that still hold cards.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            int sitID = i;

            if (statusPlay.m_AllUserCardCount[i] <= 0)
                continue;
            m_centerModule.SetCardNumer_Other(sitID, statusPlay.m_AllUserCardCount[i]);
        }

        // The turn is shown before bBreakEnter is set, so the flag only affects later plays.
        ChangeUserOutCard(statusPlay.m_CurrentUser);

        bBreakEnter = true;

        string str = "重新设置（游戏阶段）：" + Sing_SK<GDY_Data>.Instance.GetRecordText(statusPlay.m_HandCardData, statusPlay.m_HandCardCount);
        RoomResolveData.Instance.RecordMsg(str);

    }

    /// <summary>
    /// Decides which action buttons the own turn offers and returns whether a playable hint exists.
    /// FindCurNotice compares the own hand with the cards now on the desk.
    /// </summary>
    private bool ShowBtnState() {
        bool isNotice = true;
        Sing_SK<GDY_Data>.Instance.FirstNotice = true;

        List<Card_GDY> leftCardList = Sing_SK<GDY_Data>.Instance.GetOutListData();
        List<Card_GDY> tempCardData = Sing_SK<GDY_Data>.Instance.GetMyCardData();
        List<Card_GDY> NoticeCard = Sing_SK<GDY_Data>.Instance.FindCurNotice(tempCardData, leftCardList);

        if (NoticeCard == null || NoticeCard.Count == 0) {
            isNotice = false;
            // With no playable hint and a single card in hand, the panel stays shut and
            // DelaySendNotCard passes automatically after one second; the method returns before
            // OpenSendPanel.
            if (tempCardData.Count == 1) {
                m_bottonModule.CloseSendPanel();
                StartCoroutine(DelaySendNotCard());
                return isNotice;
            }
            else {
                // With no playable hint and more cards, the cannot-play hint shows and only the
                // pass button is offered.
                m_cardMoudle.showDontCard();
                m_bottonModule.EnabledNoCard(true);
                m_bottonModule.ShowOnlyBtn(BtnType_GDY.NoCard);
            }
        }
        else {
            m_cardMoudle.hideDontCard();

            //显示出牌//有没有提示
            m_bottonModule.EnabledPrompt(true);

            // An empty desk means this player leads, so only the play button is offered. Otherwise
            // the prompt button is shown and passing is allowed.
            if (leftCardList == null || leftCardList.Count == 0) {
                m_bottonModule.ShowOnlyBtn(BtnType_GDY.OutCard);
            }
            else {
                m_bottonModule.EnabledNoCard(true);
                m_bottonModule.ShowOnlyBtn(BtnType_GDY.Prompt);
            }

            //只显示出牌按钮
            m_cardMoudle.m_bottomCards.IsShowOutCard();
        }

        // Opens the panel with the hint result, so it knows whether a prompt exists.
        m_bottonModule.OpenSendPanel(isNotice);
        return isNotice;

    }

    IEnumerator DelaySendNotCard() {
        // Waits one second before the card module passes for the player.
        yield return new WaitForSeconds(1);
        m_cardMoudle.NoCard();
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    private void Init() {
        // Sets up the table once after the scene loads: match or normal mode, player info, room
        // level icon, then either an idle table or a reconnect.
        string msg = "加载场景成功并初始化 房间类型 = " + Player.Instance.m_SceneType + " 场景状态 = " + Player.Instance.m_SceneState + " 是否需要重新加载数据 = " + Sing_SK<GDY_Data>.Instance.m_bReLoad;

        Debug.Log(msg);
        RoomResolveData.Instance.RecordMsg(msg);

        SendTime = 0;
        // In a match the extra buttons are turned on and the match panel loads asynchronously. Its
        // score is filled only if order data already exists.
        if (Player.Instance.m_SceneType == 4) {//比赛
            m_bottonModule.SetBtn(true);
            m_centerModule.SetBtn(true);
            GDY_Prefab.Instance.Load_Match(m => {
                GameObject go = Instantiate(m);
                go.transform.SetParent(m_EffectPanel.transform.FindChild("Pos_Match"), false);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);

                AddCopyItem(go);
                m_PanelMatch = go.AddComponent<GameMatch>();
                m_PanelMatch.Init();

                if (Sing_SK<GDY_Data>.Instance.m_OrderData != null)
                    m_PanelMatch.UpdateScore(Sing_SK<GDY_Data>.Instance.m_OrderData.lScore);
            });
        }
        else {
            // Outside a match the match panel is hidden if one exists, and the own gold and any
            // stored score data are shown.
            m_bottonModule.SetBtn(false);
            m_centerModule.SetBtn(false);
            if (m_PanelMatch != null)
                m_PanelMatch.gameObject.SetActive(false);

            m_centerModule.UpdateMyGold(Player.Instance.lUserScore);


            //top数据
            if (Sing_SK<GDY_Data>.Instance.m_UserScore != null)
                m_bottonModule.OnData(Sing_SK<GDY_Data>.Instance.m_UserScore);
        }

        // Stored opponent data is cleared before GetOtherUser fills the seats again.
        Sing_SK<GDY_Data>.Instance.ClearOtherData();

        m_centerModule.HideAllOtherInfo();

        m_bottonModule.Init();

        // Resets the multiplier, base score and round texts to their starting look.
        InitBaseInfo();

        m_centerModule.ShowMyMode();
        m_centerModule.hideWaitPlayer();

        m_centerModule.GetOtherUser();
        m_centerModule.ShowAllReady(false);
        m_centerModule.HideAllTime();

        for (int i = 0; i < 4; i++) {
            if (i == Sing_SK<GDY_Data>.Instance.m_RoomLev)
                m_RoomLevIcon[i].SetActive(true);
            else
                m_RoomLevIcon[i].SetActive(false);
        }


        // A scene state of 0 gives an idle table: the start panel opens and a full 54-card pile is
        // built. Any other state marks a disconnect, and the pile is left for
        // Receive_ResetGamePhase to build.
        if (Player.Instance.m_SceneState == 0) {//非游戏阶段
            m_bottonModule.OpenStartPanel();

            Sing_SK<GDY_Data>.Instance.m_bBreakLine = false;

            Sing_SK<GDY_Data>.Instance.m_State = SceneType_GDY.Free;
            Sing_SK<GDY_Data>.Instance.m_LeftCount = 54;
            InitAllCard(Sing_SK<GDY_Data>.Instance.m_LeftCount);
        }
        else {
            Sing_SK<GDY_Data>.Instance.m_bBreakLine = true;
        }

        //比赛第一局不用准备，直接开始
        if (Player.Instance.m_SceneType == 4 && Player.Instance.m_bMatchFirst) {
            // The first match game starts without a ready click. The flag is cleared, so later
            // games wait for the player.
            m_bottonModule.OnClickPlay(null);
            Player.Instance.m_bMatchFirst = false;
        }

        // Only a pending reload goes further. Scene state 101 replays the stored status packet,
        // and the reload flag is cleared whether or not it was replayed.
        if (!Sing_SK<GDY_Data>.Instance.m_bReLoad)
            return;

        if (Player.Instance.m_SceneState == 101) {
            Receive_ResetGamePhase(Sing_SK<GDY_Data>.Instance.m_Data_Play);
        }
        Sing_SK<GDY_Data>.Instance.m_bReLoad = false;
    }

    /// <summary>
    /// Spacing between neighbouring cards is a fixed 80 units for every count.
    /// </summary>
    private float GetAddLen(int count) {
        float len = 80;
        return len;
    }

    public void InitBottomCardPos() {
        // Does nothing when the hand list is missing or empty.
        if (Sing_SK<GDY_Data>.Instance.m_MyCardList == null || Sing_SK<GDY_Data>.Instance.m_MyCardList.Count == 0)
            return;

        int count = Sing_SK<GDY_Data>.Instance.m_MyCardList.Count;

        // MaxNum / 2 is integer division, giving 13, so x lies 80 * 12.5 = 1000 units right of
        // m_DownLeftPos. Cards are then spaced 80 apart, centred on x: with 5 cards, card 0 gets x
        // - 160 and card 4 x + 160.
        float x = m_DownLeftPos.localPosition.x - GetAddLen(MaxNum) * (0.5f - MaxNum / 2);
        for (int i = 0; i < count; i++) {
            Transform tranform = Sing_SK<GDY_Data>.Instance.m_MyCardList[i].transform;
            float addLen = GetAddLen(count);
            float localX = addLen * (i - count / 2f + 0.5f) + x;
            tranform.localPosition = new Vector3(localX, m_DownLeftPos.localPosition.y, m_DownLeftPos.localPosition.z);
        }
    }

    /// <summary>
    /// Returns the hand slot for a card index, at the baseline y and z of m_DownLeftPos.
    /// </summary>
    public Vector3 GetBottomCardPos(int index, int count, float scal = 1) {

        float addLen = GetAddLen(count);
        float localX = m_DownLeftPos.localPosition.x + index * addLen;

        // Below LimitNum cards the hand is centred on m_DownMidPos and the spacing is multiplied
        // by scal: with 5 cards and scal 1, index 0 lands 160 left of centre and index 4 160
        // right. From LimitNum cards on, slots run right from m_DownLeftPos with no scaling.
        if (count < LimitNum) {
            localX = m_DownMidPos.localPosition.x + addLen * (index * 1f - (count - 1) / 2f) * scal;
        }

        return new Vector3(localX, m_DownLeftPos.localPosition.y, m_DownLeftPos.localPosition.z);
    }

    public Vector3 GetSendCardPos(int sitID, int index, int count, float scal = 0.75f) {
        //根据打牌的人确定出牌位置
        Vector3 pos = Vector3.zero;
        // The seat's screen direction picks the anchor. An opponent direction without an anchor
        // returns the origin.
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (dir == DirectionType_GDY.Down) {
            pos = m_OutPos_My.localPosition;
        }
        else {
            if (!m_OutPos_Other.ContainsKey(dir))
                return pos;

            pos = m_OutPos_Other[dir].localPosition;
        }

        float addLen = GetAddLen(count);
        float localX = 0;
        // Own plays are centred on their anchor: 3 cards at scal 0.75 give offsets -60, 0 and 60.
        if (dir == DirectionType_GDY.Down) {
            localX = addLen * (index - count / 2f + 0.5f) * scal;
        }
        else {
            // Up_1 and Right seats end on the anchor, so the last card sits on it and earlier
            // cards extend left. Left and Up_2 seats start on it and extend right. Any other
            // direction gets no offset.
            if (dir == DirectionType_GDY.Up_1 || dir == DirectionType_GDY.Right)
                localX = addLen * (index - (count - 1)) * scal;
            else if (dir == DirectionType_GDY.Left || dir == DirectionType_GDY.Up_2)
                localX = addLen * index * scal;
        }
        return new Vector3(localX + pos.x, pos.y, pos.z);
    }

    /// <summary>
    /// Returns the seat's on-screen anchor, or Vector3.zero when its direction has no entry.
    /// </summary>
    public Vector3 GetOtherPos(int sitID) {
        Vector3 pos = Vector3.zero;

        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtherPos.ContainsKey(dir))
            return pos;

        pos = m_OtherPos[dir].localPosition;

        return pos;
    }

    #region 外部调用接口
    /// <summary>
    /// 玩家数据进入
    /// </summary>
    /// <param name="sitID"></param>
    /// <param name="tagUserInfo"></param>
    public void ShowOtherData(int sitID, tagUserInfoHead tagUserInfo) {
        // Null info is ignored. Otherwise the seat's info and chat are set up at once.
        if (tagUserInfo == null)
            return;

        m_centerModule.ShowOtherInfo(sitID, tagUserInfo);
        SetOtherChat(tagUserInfo.dwUserID, sitID, tagUserInfo.cbGender);

        Debug.Log("--------------显示玩家信息----------------");
    }

    /// <summary>
    /// Same as ShowOtherData, but half a second later and with no null check.
    /// </summary>
    IEnumerator DelayOtherData(int sitID, tagUserInfoHead tagUserInfo) {
        yield return new WaitForSeconds(0.5f);
        m_centerModule.ShowOtherInfo(sitID, tagUserInfo);
        SetOtherChat(tagUserInfo.dwUserID, sitID, tagUserInfo.cbGender);
    }

    /// <summary>
    /// 有玩家退出
    /// </summary>
    /// <param name="otherId"></param>
    public void HidOtherMsg(int otherId) {
        // Removes a leaving player from the table, unless that player is still in a running game.
        int otherSitID = Sing_SK<GDY_Data>.Instance.GetOtherSitIDByUserID(otherId);

        // -1 means the user id is not in the stored seat list, so only a log line is written.
        if (otherSitID == -1) {
            Debug.Log("对方站起时，在保存列表中找不到!");
            return;
        }


        // A player still holding cards in a running game is not removed yet. The id is queued in
        // m_ForceOut, and SetWinDialogData calls this method again for each queued id after the
        // game ends.
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Free && Sing_SK<GDY_Data>.Instance.m_PlayingUser[otherSitID] > 0) {
            Sing_SK<GDY_Data>.Instance.m_ForceOut.Add(otherId);
            Debug.Log("游戏中有玩家退出， id = " + otherId);
            return;
        }

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Player_Leave);

        m_centerModule.HideOtherAllMsg(otherSitID);
        Sing_SK<GDY_Data>.Instance.RemoveOtherData(otherSitID);

        m_EffectMoudle.HideOtherChat(otherSitID);

        // The direction is looked up only for the log line.
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(otherSitID);
        Debug.Log("dir = " + dir + " sitID = " + otherSitID + " otherId = " + otherId + " mySitID = " + Player.Instance.nSeatID + " myUserID = " + Player.Instance.dwUserID);
    }

    /// <summary>
    /// 其它玩家进入
    /// </summary>
    /// <param name="data"></param>
    public void ReceiveOtherEnter(tagUserInfoHead data) {
        // Adds the seat's info only if nothing is stored for that chair yet, then sets the seat
        // state.
        tagUserInfoHead tagHead = Sing_SK<GDY_Data>.Instance.GetOtherData(data.wChairID);

        if (tagHead == null) {
            Instance.m_centerModule.OnData(data.wChairID, data, true);
        }

        PlayerState_GDy state = PlayerState_GDy.Playing;
        // A player who enters while still holding cards is shown as BreakLine. One with no cards
        // during a running game is shown as Look, and anyone else as Playing.
        if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[data.wChairID] > 0) {
            state = PlayerState_GDy.BreakLine;
        }
        else if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[data.wChairID] <= 0 && Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Free) {
            state = PlayerState_GDy.Look;
        }
        m_centerModule.UpdateUserState(data.wChairID, state);
    }

    /// <summary>
    /// 播放翻倍特效 2,3,4
    /// </summary>
    /// <param name="times"></param>
    public void PlaySendTimesEffect(int times) {
        // Plays the doubling sound, then shows the round effect, loading it first if needed.
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Double);

        if (m_Effect_Round == null) {
            GDY_Prefab.Instance.LoadEffect_Round(m => {
                // Guards against a second load finishing after the first, so only one effect
                // object is ever created.
                if (m_Effect_Round != null)
                    return;
                m_Effect_Round = Instantiate(m);
                m_Effect_Round.transform.SetParent(transform.FindChild("Bg/Pos_Round"), false);
                m_Effect_Round.transform.localScale = Vector3.one;
                m_Effect_Round.transform.localPosition = Vector3.zero;
                m_EffectText_Round = m_Effect_Round.transform.FindChild("round_dh/Text").gameObject.GetComponent<Text>();
                AddCopyItem(m_Effect_Round);


                ShowEffectRound(times);
            });
        }
        else {
            ShowEffectRound(times);
        }

    }

    private void ShowEffectRound(int times) {
        // The text may be missing, but the effect is still shown and hidden two seconds later by
        // Invoke.
        if (m_EffectText_Round != null)
            m_EffectText_Round.text = Define.GetFontText(times, true, false);

        m_Effect_Round.SetActive(true);
        Invoke("HideEffectRound", 2);
    }

    void HideEffectRound() {
        m_Effect_Round.SetActive(false);
    }

    /// <summary>
    /// 播放出牌、炸弹特效
    /// </summary>
    /// <param name="nKind"></param>
    public void PlayCardEffect(int sitID_Send, int nKind, int count) {
        // Shows a short effect for certain play kinds at m_Pos_Effect. The seat's direction is
        // looked up, but the position used is always the effect anchor.
        Vector3 pos = Vector3.zero;
        int index = -1;
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID_Send);
        // Kinds 3, 4, 5, 7 and 9 map to effect slots 0, 1, 3, 4 and 5. Any other kind shows
        // nothing.
        switch (nKind) {
            case 3:
                index = 0;
                break;
            case 4:
                index = 1;
                break;
            case 5:
                index = 3;
                break;
            case 7:
                index = 4;
                break;

            case 9:
                index = 5;

                break;
            default:break;
        }

        if (index == -1)
            return;


        // Each effect instance destroys itself after five seconds instead of being tracked in
        // m_CopyList.
        GDY_Prefab.Instance.FindEffect(index, o => {
            GameObject go = Instantiate(o);
            go.SetActive(true); 
            go.transform.SetParent(m_Pos_Effect, false);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            Destroy(go, 5);
            go = null;
        });

    }

    public void HideWindDialogTime() {
        if (m_winDiaLogHandler != null) {
            m_winDiaLogHandler.hideCountDownBackLobby();
        }
    }

    /// <summary>
    /// 弹出结算窗口
    /// </summary>
    /// <param name="data"></param>
    /// <param name="isQiangTui"></param>
    public void SetWinDialogData(CMD_S_GameEnd_GDY data, bool isQiangTui) {
        // Resets the table first, then removes the players who left mid-game, then shows the
        // result, after a spring effect when there is one.
        EndReset();

        // Each queued leave is replayed through HidOtherMsg now that the game is over, then the
        // seat data is refreshed once.
        if (Sing_SK<GDY_Data>.Instance.m_ForceOut.Count > 0) {
            foreach (int id in Sing_SK<GDY_Data>.Instance.m_ForceOut) {
                HidOtherMsg(id);
            }
            m_centerModule.ResetOtherData();
        }


        Sing_SK<GDY_Data>.Instance.m_MySitID = Player.Instance.nSeatID;
        float delay = 0;
        // A spring for the own seat shows the spring effect and pushes the result dialog back by
        // three seconds.
        if (data.m_Spring[Player.Instance.nSeatID] > 0) {
            ShowSpring(true);
            delay = 3;
        }
        else {
            ShowSpring(false);
        }
        StartCoroutine(ShowWinDialog(data, delay));
    }

    //显示春天
    public void ShowSpring(bool bShow) {
        // Nothing is loaded just to hide it. The load callback checks again, so two loads in
        // flight create only one effect.
        if (m_Effect_Spring == null) {
            if (!bShow)
                return;

            GDY_Prefab.Instance.LoadEffect_Spring(m => {
                if (m_Effect_Spring != null)
                    return;
                m_Effect_Spring = Instantiate(m);
                m_Effect_Spring.transform.SetParent(m_Pos_Effect, false);
                m_Effect_Spring.transform.localScale = Vector3.one;
                m_Effect_Spring.transform.localPosition = Vector3.zero;
                AddCopyItem(m_Effect_Spring);

                m_Effect_Spring.SetActive(bShow);
            });
        }
        else {
            m_Effect_Spring.SetActive(bShow);
        }
       
    }

    IEnumerator ShowWinDialog(CMD_S_GameEnd_GDY data, float time) {
        // The delay lets the spring effect play before the result dialog covers it.
        yield return new WaitForSeconds(time);
        if (m_winDiaLogHandler == null) {
            GDY_Prefab.Instance.Load_End_SK4(m => {
                GameObject prefab = Instantiate(m);
                prefab.transform.SetParent(m_EffectPanel.transform.FindChild("Pos_End"), false);
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localPosition = Vector3.zero;
                prefab.SetActive(true);

                AddCopyItem(prefab);

                m_winDiaLogHandler = prefab.AddComponent<GDY_UI_Account>();

                // Match games get the match button set on the dialog.
                if (Player.Instance.m_SceneType == 4)
                    m_winDiaLogHandler.SetBtn(true);
                else
                    m_winDiaLogHandler.SetBtn(false);

                m_winDiaLogHandler.OnData(data, false);
                if (m_Effect_Spring != null)
                    m_Effect_Spring.SetActive(false);
            });
        }
        else {

            m_winDiaLogHandler.OnData(data, false);
            if (m_Effect_Spring != null)
                m_Effect_Spring.SetActive(false);
        }

    }

    /// <summary>
    /// 关闭结算面板
    /// </summary>
    public void CloseWinDialogPanel() {
        if (m_winDiaLogHandler != null) {
            m_winDiaLogHandler.ClosePanel();
        }
    }

    /// <summary>
    /// 打开比赛结束领取界面
    /// </summary>
    public void OpenEndMatch() {
        // Loads the reward panel once, created inactive; later calls reuse it. OpenEndMatch runs
        // on it in both cases.
        if (m_MatchReward == null) {
            GDY_Prefab.Instance.Load_MatchReward(m => {
                GameObject go = Instantiate(m);
                go.transform.SetParent(topCanvas.transform.FindChild("Pos_Reward"), false);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.SetActive(false);

                AddCopyItem(go);
                m_MatchReward = go.AddComponent<MatchReward>();
                m_MatchReward.OpenEndMatch();
            });
        }
        else {
            m_MatchReward.OpenEndMatch();
        }
    }


    /// <summary>
    /// 更新炸弹倍数
    /// </summary>
    /// <param name="times"></param>
    public void UpdateBombTimes(int times, bool bPlay = true) {
        // Replaces the plain multiplier text with the animated effect, creating it on first use.
        m_Text_Reward.gameObject.SetActive(false);       
        if (m_Effect_Reward == null) {
            GDY_Prefab.Instance.LoadEffect_Double(m => {
                if (m_Effect_Reward != null)
                    return;
                m_Effect_Reward = Instantiate(m);
                m_Effect_Reward.transform.SetParent(transform.FindChild("Bg/Image_Reward/Pos_Double"), false);
                m_Effect_Reward.transform.localScale = Vector3.one;
                m_Effect_Reward.transform.localPosition = Vector3.zero;
                AddCopyItem(m_Effect_Reward);

                m_EffectText_Reward = m_Effect_Reward.transform.FindChild("double_dh/double_number").gameObject.GetComponent<Text>();
                m_EffectText_Reward.text = "x" + times;
                m_Effect_Reward.SetActive(false);
                // Switching it off and on again re-enables the object, so whatever runs on enable
                // starts over for each new value.
                m_Effect_Reward.SetActive(true);
            });
        }
        else {
            m_Effect_Reward.SetActive(false); 
            m_Effect_Reward.SetActive(true);
            // Shown as "x" plus the number, so 4 becomes "x4".
            m_EffectText_Reward.text = "x" + times;
        }

    }

    /// <summary>
    /// 只显示一个倍数
    /// </summary>
    public void InitBaseInfo() {
        // Undoes UpdateBombTimes. The effect is hidden, the plain text shows x1, the base score is
        // blank and the round text is 1.
        if (m_Effect_Reward != null)
            m_Effect_Reward.SetActive(false);
        m_Text_Reward.gameObject.SetActive(true);


        m_Text_Reward.text = "x1";

        m_Text_Floor.text = string.Empty;
        m_Text_SendTime.text = "1";

    }

    /// <summary>
    /// 更新底分
    /// </summary>
    /// <param name="nGold"></param>
    public void UpdateFloorGold(int nGold) {
        m_Text_Floor.text = nGold.ToString();
        Debug.Log("收到底分 = " + nGold);
    }

    public void UpdateSendTime(int times) {
        m_Text_SendTime.text = times.ToString();
    }
    #endregion

    #region 手牌点击区外取消选中
    //--------------------点击手牌区域外边取消已选中的牌-----------------------
    public void OnClickCardDown(GameObject go) {
        Debug.Log("1433");
        // Clicks are ignored while a delay runs, under trusteeship, or outside the Play state.
        // Otherwise every raised card is lowered and the play button is disabled.
        if (Sing_SK<GDY_Data>.Instance.m_bDelay)
            return;

        if (Sing_SK<GDY_Data>.Instance.m_bTurstee)
            return;
        
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Play)
            return;

        Debug.Log("11");
        m_cardMoudle.m_bottomCards.SetAllCardBottomPos();
        m_bottonModule.EnabledOutCard(false);
    }

    public void SetMatchOrder() {
        if (m_MatchReward != null) {
            m_MatchReward.SetMatchOrder();
        }
    }

    public void SetTrusteeMask(bool v) {
        if (m_ButtonList != null) {
            m_ButtonList.SetTrusteeMask(v);
        }
    }
    #endregion

    #region 顶部功能区

    private void onClickExit(GameObject btn) {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_MenuClick);
        // Leaving is refused while a game is running and the own seat still holds cards.
        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Free && Sing_SK<GDY_Data>.Instance.m_PlayingUser[Player.Instance.nSeatID] > 0) {
            Global.Instance.Dialog.ShowOne("游戏中不能强退！！！", null);
            return;
        }

        ExitGame();
    }

    private void onClickRuler(GameObject btn) {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_MenuClick);
        // The rules panel loads once and is then only shown or hidden. If two loads overlap, the
        // later item is destroyed and the existing panel kept.
        if (m_Rule == null) {
            Loader.Instance.LoadPrefab("GanDengYan", "Rule_GDY", item => {
                if (item == null)
                    return;

                if (m_Rule != null)
                    Destroy(item);
                else
                    m_Rule = item;

                m_Rule.transform.SetParent(topCanvas.transform, false);
                m_Rule.transform.localScale = Vector3.one;
                m_Rule.transform.localPosition = new Vector3(0, 0, 0);

                GameObject btnClose = m_Rule.transform.FindChild("Close").gameObject;
               
                // Clicking anywhere on the panel, or on its close button, hides it.
                EventTriggerListener.Get(m_Rule).onClick = CloseRule;
                EventTriggerListener.Get(btnClose).onClick = CloseRule;
                AddCopyItem(m_Rule);
                m_Rule.SetActive(true);
            }, null, true);
        }
        else {
            m_Rule.SetActive(true);
        }

        // The chat panel is closed whichever way the rules panel was shown.
        m_EffectMoudle.HideChatPanel();
    }

    private void CloseRule(GameObject btn) {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        if (m_Rule != null) {
            m_Rule.SetActive(false);
        }
    }

    private void onClickSet(GameObject btn) {
        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_MenuClick);
        // Loaded once like the rules panel. A GDY_UI_Set is attached on load and Show runs every
        // time the panel opens.
        if (m_Set == null) {
            Loader.Instance.LoadPrefab("GanDengYan", "Set_GDY", item => {
                if (item == null)
                    return;

                if (m_Set != null) {
                    Destroy(item);
                }
                else {
                    m_Set = item;                  
                }
                m_Set.transform.SetParent(topCanvas.transform, false);
                m_Set.transform.localScale = Vector3.one;
                m_Set.transform.localPosition = new Vector3(0, 0, 0);
                m_SetScript = m_Set.AddComponent<GDY_UI_Set>();
                AddCopyItem(m_Set);
                m_Set.SetActive(true);
                m_SetScript.Show();
            }, null, true);
        }
        else {
            m_Set.SetActive(true);
            m_SetScript.Show();
        }

        m_EffectMoudle.HideChatPanel();

    }

    /// <summary>
    /// Ignored while a delay runs or outside the Play state; otherwise the bottom module plays
    /// automatically.
    /// </summary>
    private void ClickTrustee() {

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_MenuClick);

        Debug.Log("------点击托管-----------m_bStart = " + Sing_SK<GDY_Data>.Instance.m_State);
        if (Sing_SK<GDY_Data>.Instance.m_bDelay)
            return;

        if (Sing_SK<GDY_Data>.Instance.m_State != SceneType_GDY.Play)
            return;

        Instance.m_bottonModule.AutoOutCard();

    }

    /// <summary>
    /// Both exit paths also deactivate the singleton's object after the lobby switch.
    /// </summary>
    private void ExitGame() {
        Instance.GameBackLobby();
        Instance.gameObject.SetActive(false);
    }

    private void ForcedExitGame() {
        Instance.GameForcedBackLobby();
        Instance.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 手牌整理
    /// </summary>
    /// <param name="iCardList"></param>
    /// <param name="iCardCount"></param>
    /// <returns></returns>
    public bool SortCard(List<GameObject> iCardList, int iCardCount, Transform parent = null, bool bmove = false) {
        // Reorders hand card objects by the grouping from GDY_Define.ListToMap, optionally
        // reparents them, and moves each to its slot. It returns false only for a null or empty
        // list.
        if (iCardList == null || iCardList.Count == 0)
            return false;

        List<Card_GDY> iCards = new List<Card_GDY>();

        foreach (GameObject card in iCardList) {
            Card_GDY newcard = card.GetComponent<CardList_GDY>().m_cardInfo;
            iCards.Add(newcard);

            CardList_GDY myCardItem = card.GetComponent<CardList_GDY>();
        }

        // If ListToMap returns null, iCards keeps the list's current order and the sort below
        // leaves it unchanged.
        List<CardMap_GDY> Map = GDY_Define.ListToMap(iCards);
        if (Map != null) {
            iCards.Clear();
            if (Instance.SortType == 2) {
                // With sort type 2 the groups are sorted by count. Groups whose index runs from
                // m_Index_L2 down to m_Index_L1 come first, then every other group in its sorted
                // order.
                Map.Sort(GDY_Define.CompareByCount);

                //2张
                for (int i = GDY_Define.m_Index_L2; i >= GDY_Define.m_Index_L1; i--) {
                    foreach (CardMap_GDY item in Map) {
                        if (item.index == i) {
                            foreach (Card_GDY card in item.cardlist) {
                                iCards.Add(card);
                            }
                        }
                    }
                }

                //其它
                for (int i = 0; i < Map.Count; i++) {
                    CardMap_GDY item = Map[i];
                    if (item.index == GDY_Define.m_Index_L1 || item.index == GDY_Define.m_Index_L2)
                        continue;
                    foreach (Card_GDY card in item.cardlist) {
                        iCards.Add(card);
                    }
                }
            }
            else {
                foreach (CardMap_GDY item in Map) {
                    foreach (Card_GDY card in item.cardlist) {
                        iCards.Add(card);
                    }
                }
            }

        }

        // A bubble sort over the first iCardCount objects, comparing their positions in iCards. If
        // iCards is A, B, C and the list holds C, A, B, the first pass gives A, C, B and then A,
        // B, C.
        for (int m = iCardCount - 1; m > 0; m--) {
            for (int n = 0; n < m; n++) {
                int index1 = iCards.IndexOf(iCardList[n].GetComponent<CardList_GDY>().m_cardInfo);
                int index2 = iCards.IndexOf(iCardList[n + 1].GetComponent<CardList_GDY>().m_cardInfo);
                if (index1 > index2) {
                    GameObject temp = iCardList[n];
                    iCardList[n] = iCardList[n + 1];
                    iCardList[n + 1] = temp;
                }
            }
        }


        for (int i = 0; i < iCardList.Count; i++) {
            GameObject iCard = iCardList[i];
            if (parent != null) {
                // Detaching and reattaching moves each card to the end of the parent's children,
                // so after the loop the sibling order follows the sorted order.
                iCard.transform.SetParent(null, false);
                iCard.transform.SetParent(parent, false);
            }

            Card_GDY card = iCard.GetComponent<CardList_GDY>().m_cardInfo;
            int index = iCards.IndexOf(card);
            // The slot comes from the card's place in iCards, so positions are right even where
            // the first iCardCount limit left list entries unsorted.
            Vector3 pos = Instance.GetBottomCardPos(index, iCardList.Count, GDY_Define.m_EndCardScal);
            if (bmove)
                iCard.transform.DOLocalMoveX(pos.x, 0.2f);
            else {
                iCard.transform.localPosition = pos;
            }
        }

        return true;
    }


    public void AddCopyItem(GameObject item) {
        // Null items are skipped, so every entry is a real object when added.
        if (item != null)
            m_CopyList.Add(item);
    }

    private void RepeatUpdate() {

    }

    private void OnDestroy() {
        // Destroys every tracked object that still exists, then empties the list and drops the
        // sound subscription.
        for (int i = m_CopyList.Count - 1; i >= 0; i--) {
            if (m_CopyList[i] != null) {
                Destroy(m_CopyList[i]);
            }
        }
        for (int i = m_CopyList.Count - 1; i >= 0; i--) {
            if (m_CopyList[i] != null) {
                m_CopyList[i] = null;
            }
        }

        m_CopyList.Clear();
        LobbyResolveData.Instance.Event_RoomSoundSet -= GDY_Sound.Instance.ResetVolume;

        Debug.Log("------------------SK_4 UI destory---------------------");
    }

    /// <summary>
    /// 开始，加载所有的手牌放在桌面上
    /// </summary>
    /// <param name="count"></param>
    private void InitAllCard(int count) {
        // Rebuilds the draw pile with count face-down cards and shows that count.
        m_AllCard.Clear();

        Define.DeleteChild(m_BgCard);

        List<GameObject> tempCardList = new List<GameObject>();

        // With 54 cards firstY is 20. Cards 0 and 1 sit 20 units above the base y, each further
        // pair one unit lower (i / 2 is integer division), down to -6 for cards 52 and 53.
        float firstY = 1f * count / 2 - 7;
        for (int i = 0; i < count; i++) {
            GameObject go = CreatCard();
            int add = i / 2;
            go.transform.localPosition = new Vector3(m_Bg_CardPos.x + 25, m_Bg_CardPos.y + firstY - add, m_Bg_CardPos.z);

            tempCardList.Add(go);
        }

        // Stored in reverse, so the last entry, the first one GetCard takes, is card 0 at the top
        // of the stack.
        for (int i = tempCardList.Count - 1; i >= 0; i--) {
            m_AllCard.Add(tempCardList[i]);
        }

        tempCardList.Clear();

        SetLeftCardText(m_AllCard.Count);

    }

    /// <summary>
    /// 获取牌
    /// </summary>
    /// <returns></returns>
    private GameObject GetCard() {
        // Takes the top card from the pile. If the pile is empty, a new card is made at the pile
        // spot and the count text is left unchanged.
        if (m_AllCard.Count == 0) {
            return CreatCard();
        }
        else {
            GameObject go = m_AllCard[m_AllCard.Count - 1];
            m_AllCard.RemoveAt(m_AllCard.Count - 1);

            // The text is only updated while the shared left count is not negative.
            if (Sing_SK<GDY_Data>.Instance.m_LeftCount >= 0)
                SetLeftCardText(m_AllCard.Count);

            // The push item follows the remaining count: with 53 left it moves to y = 5 + 26 = 31.
            int y = 5 + m_AllCard.Count / 2;
            m_CardPushItem.localPosition = new Vector3(0, y, 0);

            return go;
        }
    }

    /// <summary>
    /// Masks the table, waits a second, then works out a round-robin deal order. The coroutine ends
    /// once every seat's tweens are started; the rest happens in tween callbacks.
    /// </summary>
    public IEnumerator PlayOtherCard() {
        m_Mask.SetActive(true);

        yield return new WaitForSeconds(1);
        int max = 0;
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] > max) {
                max = Sing_SK<GDY_Data>.Instance.m_PlayingUser[i];
            }
        }

        int count = 0;
        float delayTime = 0.05f;
        m_TempTime.Clear();
        // Each round hands one card to every seat that still has one due, and each card waits 0.05
        // seconds longer than the previous one. If seats 0 and 2 each get 2 cards, seat 0 gets
        // delays 0 and 0.10, and seat 2 gets 0.05 and 0.15.
        for (int i = 0; i < max; i++) {
            for (int j = 0; j < GDY_Define.m_MaxUserCount; j++) {

                if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[j] == 0)
                    continue;

                if (i >= Sing_SK<GDY_Data>.Instance.m_PlayingUser[j])
                    continue;

                if (m_TempTime.ContainsKey(j)) {
                    m_TempTime[j].Add(delayTime * count);
                }
                else {
                    List<float> tempList = new List<float>();
                    tempList.Add(delayTime * count);
                    m_TempTime.Add(j, tempList);
                }
                count++;
            }
        }

        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++) {
            if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] == 0)
                continue;
            SendOtherCard(i, Sing_SK<GDY_Data>.Instance.m_PlayingUser[i]);
        }


    }

    /// <summary>
    /// 获取当前人第i次的延时时间
    /// </summary>
    /// <param name="sitID"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private float GetTime(int sitID, int index) {
        // A seat or card index without an entry gets no delay.
        if (m_TempTime.ContainsKey(sitID)) {
            if (index < m_TempTime[sitID].Count)
                return m_TempTime[sitID][index];
        }

        return 0;
    }

    /// <summary>
    /// Starts the deal tweens for one seat. Own cards fly face down into hand slots; opponent cards
    /// fly to the seat's counter spot and shrink away.
    /// </summary>
    private void SendOtherCard(int sitiD, int count) {
        Vector3 pos = Vector3.zero;
        float time = 0.2f;
        if (Player.Instance.nSeatID == sitiD) {
            m_MyTempIndex = 0;
            m_MyTempCard.Clear();
            // The own deal uses m_MyStartData, not count. Each pile card is named after its card
            // id and given a Card_GDY built from that id.
            for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyStartData.Count; i++) {
                int newCard = Sing_SK<GDY_Data>.Instance.m_MyStartData[i];

                GameObject go = GetCard();
                go.name = "Card_" + newCard;
                CardList_GDY card = go.AddComponent<CardList_GDY>();
                card.m_cardInfo = new Card_GDY(newCard);

                m_MyTempCard.Add(go);


                pos = Instance.GetBottomCardPos(i, Sing_SK<GDY_Data>.Instance.m_MyStartData.Count, GDY_Define.m_EndCardScal);

                Tweener t3 = go.transform.DOScale(GDY_Define.m_EndCardScal, time);
                Tweener t = go.transform.DOLocalMove(pos, time);
                Tweener t2 = go.transform.DORotate(new Vector3(0, 0, 0), time);


                float tempTime = GetTime(sitiD, i);

                t.SetDelay(tempTime);
                t2.SetDelay(tempTime);
                t3.SetDelay(tempTime);

                t.OnComplete(() => {
                    GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Deal);
                    // The card taken is the next one in deal order, not the one this tween moved.
                    // When the last one arrives, RoteMyCard starts the flip.
                    Sing_SK<GDY_Data>.Instance.AddMyCard(m_MyTempCard[m_MyTempIndex]);
                    m_MyTempIndex++;
                    if (m_MyTempIndex >= Sing_SK<GDY_Data>.Instance.m_MyStartData.Count) {
                        RoteMyCard();
                    }
                });


            }
        }
        else {
            int dir = 0;
            // Directions 1 to 4 become counter indexes 0 to 3. A seat outside that range keeps the
            // origin as its target.
            dir = (int)Sing_SK<GDY_Data>.Instance.GetSitDirection(sitiD) - 1;

            if (dir >= 0 && dir < 4) {
                m_Bg_NumCount[dir] = 0;
                pos = m_Bg_NumPos[dir];
            }

            for (int i = 0; i < count; i++) {
                GameObject tempObject = GetCard();
                Vector3 v3 = pos;
                Vector3 rote = Vector3.zero;
                // The first two directions get cards turned 180 degrees and lifted 54 units above
                // their spot.
                if (dir <= 1) {
                    rote = new Vector3(0, 0, 180);
                    v3 = new Vector3(pos.x, pos.y + 54, pos.z);
                }

                Tweener t = tempObject.transform.DOLocalMove(v3, time);
                Tweener t2 = tempObject.transform.DORotate(rote, time);
                Tweener t3 = tempObject.transform.DOScale(0.6f, time);

                float tempTime = GetTime(sitiD, i);

                t.SetDelay(tempTime);
                t2.SetDelay(tempTime);
                t3.SetDelay(tempTime);

                // Each arrival raises the seat's counter and shows it, so the number climbs to the
                // final count. The card is then shrunk to zero scale.
                t.OnComplete(() => {
                    GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Deal);
                    m_Bg_NumCount[dir]++;
                    tempObject.transform.DOScale(0, 0.1f);
                    m_centerModule.SetCardNumer_Other(sitiD, m_Bg_NumCount[dir]);
                });
            }
        }

    }

    /// <summary>
    /// Clones the card template under the pile at the start scale, 29 units right of the base spot,
    /// turned 90 degrees on z.
    /// </summary>
    private GameObject CreatCard() {
        GameObject go = Instantiate(m_cardMoudle.m_Card);
        go.transform.SetParent(m_BgCard, false);
        go.SetActive(true);
        go.transform.localScale = new Vector3(GDY_Define.m_StartCardScal, GDY_Define.m_StartCardScal, GDY_Define.m_StartCardScal);
        go.transform.localPosition = new Vector3(m_Bg_CardPos.x + 29, m_Bg_CardPos.y, m_Bg_CardPos.z);

        go.transform.localEulerAngles = new Vector3(0,0,90);
        return go;
    }

    /// <summary>
    /// Turns every hand card edge-on. Only the first card's tween gets the follow-up, so the step
    /// after it runs once.
    /// </summary>
    private void RoteMyCard() {
        bool notOut = true;
        foreach (GameObject card in Sing_SK<GDY_Data>.Instance.m_MyCardList) {

            Tweener t = card.transform.DORotate(new Vector3(0, 90, 0), 0.3f);

            //移动到手牌牌堆，清理掉桌面的牌，开始出牌
            if (notOut) {
                // While the cards are edge-on, each one moves to the hand parent and its slot and
                // gets its face sprite, then turns flat again. The last card's tween continues to
                // ExtendMyCard.
                t.OnComplete(() => {
                    for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++) {
                        GameObject tempCard = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
                        tempCard.transform.SetParent(m_cardMoudle.m_Parent, false);

                        tempCard.transform.localPosition = Instance.GetBottomCardPos(i, Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, GDY_Define.m_EndCardScal);
                        tempCard.GetComponent<Image>().overrideSprite = GDY_Prefab.Instance.FindCard(tempCard.GetComponent<CardList_GDY>().m_cardInfo.m_Sprite);
                        Tweener t2 = tempCard.transform.DORotate(Vector3.zero, 0.3f);

                        if (i == Sing_SK<GDY_Data>.Instance.m_MyCardList.Count - 1) {
                            t2.OnComplete(ExtendMyCard);
                        }
                    }

                });
                notOut = false;
            }
        }


    }

    /// <summary>
    /// Slides every hand card to the centre x. When the first arrives, all spread back to their
    /// slots, and the first card's spread ends the deal in EndMySend.
    /// </summary>
    private void ExtendMyCard() {
        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++) {
            GameObject tempCard = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
            Tweener t = tempCard.transform.DOLocalMoveX(m_DownMidPos.transform.localPosition.x, 0.2f);
            if (i == 0) {
                t.OnComplete(() => {
                    for (int j = 0; j < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; j++) {

                        GameObject tempCard2 = Sing_SK<GDY_Data>.Instance.m_MyCardList[j];

                        Vector3 v3 = Instance.GetBottomCardPos(j, Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, GDY_Define.m_EndCardScal);
                        Tweener t2 = tempCard2.transform.DOLocalMove(v3, 0.3f);
                        if (j == 0) {
                            t2.OnComplete(EndMySend);
                        }
                    }
                });
            }

        }
    }



    private void EndMySend() {
        // Re-enables card actions, shows the current turn and removes the mask.
        m_cardMoudle.m_bottomCards.CardALLActionComplete();
        ChangeUserOutCard(Sing_SK<GDY_Data>.Instance.m_CurUser);
        m_Mask.SetActive(false);
        Debug.Log("发牌结束 ");

        RoomResolveData.Instance.RecordMsg("发牌结束");
    }

    /// <summary>
    /// Animates drawing one card into the own hand after a new round. It waits 1.5 seconds under
    /// the mask, and all raised cards are lowered and card actions disabled during the draw.
    /// </summary>
    IEnumerator SendOneCard_My(int id) {
        m_Mask.SetActive(true);
        yield return new WaitForSeconds(1.5f);

        m_TempID = id;
        float time = 0.2f;

        Sing_SK<GDY_Data>.Instance.SetAllCardDown();
        m_cardMoudle.m_bottomCards.CardALLActionNull();

        // The pile card becomes the drawn card: it is named after its id, given a Card_GDY and
        // added to the shared hand list.
        GameObject tempObject = GetCard();
        tempObject.name = "Card_" + id;

        CardList_GDY card = tempObject.AddComponent<CardList_GDY>();
        card.m_cardInfo = new Card_GDY(id);

        Sing_SK<GDY_Data>.Instance.AddMyCard(tempObject);

        Tweener t3 = tempObject.transform.DOScale(GDY_Define.m_EndCardScal, time);
        Tweener t = tempObject.transform.DOLocalMove(m_MidOnePos.localPosition, time);
        Tweener t2 = tempObject.transform.DORotate(new Vector3(0, 0, 0), time);

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Deal);


        // The chain flips the card edge-on, moves it to the hand parent with its face sprite, asks
        // DrawMyCard for its slot while the others slide aside, turns it flat, and moves it into
        // place before EndMyOneCard.
        t.OnComplete(() => {
            GameObject myCard = Sing_SK<GDY_Data>.Instance.FindCardByServerId(m_TempID);
            Tweener t4 = myCard.transform.DORotate(new Vector3(0, 90, 0), 0.3f);
            t4.OnComplete(() => {
                GameObject tempCard = Sing_SK<GDY_Data>.Instance.FindCardByServerId(m_TempID);

                tempCard.transform.SetParent(m_cardMoudle.m_Parent, false);

                tempCard.transform.localPosition = m_MidOnePos.localPosition;

                tempCard.GetComponent<Image>().overrideSprite = GDY_Prefab.Instance.FindCard(tempCard.GetComponent<CardList_GDY>().m_cardInfo.m_Sprite);

                m_TempPos = DrawMyCard();
               
                Tweener t5 = tempCard.transform.DORotate(Vector3.zero, 0.3f);

                t5.OnComplete(() => {
                    GameObject tempCard2 = Sing_SK<GDY_Data>.Instance.FindCardByServerId(m_TempID);
                    Tweener t6 = tempCard2.transform.DOLocalMove(m_TempPos, time);
                    t6.OnComplete(EndMyOneCard);
                });
            });

        });
    }

    /// <summary>
    /// Animates a draw for another seat without masking the table. A seat outside directions 1 to 4
    /// stops after the wait, with no card drawn and no turn change.
    /// </summary>
    IEnumerator SendOneCard_Other(int sitID) {
        yield return new WaitForSeconds(1.5f);

        int dir = (int)Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID) - 1;

        if (dir < 0 || dir >= 4)
            yield break;

        float time = 0.2f;
        Vector3 pos = m_Bg_NumPos[dir];

        GameObject tempObject = GetCard();

        tempObject.transform.DOLocalMove(pos, time);
        tempObject.transform.DORotate(Vector3.one, time);
        Tweener t3 = tempObject.transform.DOScale(0.6f, time);

        GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Card_Deal);
        // When the card reaches the seat's spot, the seat's count goes up by one, the card shrinks
        // away and the turn is shown.
        t3.OnComplete(() => {
            m_centerModule.AddCardNumber(sitID, 1);
            tempObject.transform.DOScale(0, 0.1f);
            ChangeUserOutCard(Sing_SK<GDY_Data>.Instance.m_CurUser);
        });

    }

    private void EndMyOneCard() {
        // Re-enables card actions, removes the mask and shows the current turn.
        m_cardMoudle.m_bottomCards.CardALLActionComplete();
        m_Mask.SetActive(false);
        ChangeUserOutCard(Sing_SK<GDY_Data>.Instance.m_CurUser);
    }

    /// <summary>
    /// Re-sorts the shared hand list by ListToMap order and slides every card except the selected
    /// one to its new x. It returns the selected card's slot, or the origin if it was not found.
    /// </summary>
    private Vector3 DrawMyCard() {
        Vector3 pos = Vector3.zero;
        Card_GDY selectCard = null;
        List<Card_GDY> tempCardList = new List<Card_GDY>();
        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++) {
            GameObject go = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
            Card_GDY newCard = go.GetComponent<CardList_GDY>().m_cardInfo;
            tempCardList.Add(newCard);

            // The selected card is the last list entry before sorting, so SendOneCard_My can move
            // it into place itself.
            if (i == Sing_SK<GDY_Data>.Instance.m_MyCardList.Count - 1) {
                selectCard = newCard;
            }
        }


        List<CardMap_GDY> Map = GDY_Define.ListToMap(tempCardList);
        if (Map != null) {
            tempCardList.Clear();
            foreach (CardMap_GDY item in Map) {

                foreach (Card_GDY card in item.cardlist) {
                    tempCardList.Add(card);
                }
            }
        }

        GameObject tempObj = null;
        // Bubble sort of the hand list itself, always in plain grouped order regardless of
        // SortType.
        for (int i = Sing_SK<GDY_Data>.Instance.m_MyCardList.Count - 1; i > 0; i--) {
            for (int j = 0; j < i; j++) {
                int index1 = tempCardList.IndexOf(Sing_SK<GDY_Data>.Instance.m_MyCardList[j].GetComponent<CardList_GDY>().m_cardInfo);
                int index2 = tempCardList.IndexOf(Sing_SK<GDY_Data>.Instance.m_MyCardList[j + 1].GetComponent<CardList_GDY>().m_cardInfo);
                if (index1 > index2) {
                    tempObj = Sing_SK<GDY_Data>.Instance.m_MyCardList[j];
                    Sing_SK<GDY_Data>.Instance.m_MyCardList[j] = Sing_SK<GDY_Data>.Instance.m_MyCardList[j + 1];
                    Sing_SK<GDY_Data>.Instance.m_MyCardList[j + 1] = tempObj;
                }
            }
        }
        // tempObj is only set by a swap, so reparenting happens only when the order changed. It
        // moves each card to the end of the children, so the sibling order follows the list.
        if (tempObj != null) {
            for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++) {
                GameObject iCard = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];
                iCard.transform.SetParent(null, false);
                iCard.transform.SetParent(m_cardMoudle.m_Parent, false);

            }
        }


        for (int i = 0; i < Sing_SK<GDY_Data>.Instance.m_MyCardList.Count; i++) {
            GameObject iCard = Sing_SK<GDY_Data>.Instance.m_MyCardList[i];

            Card_GDY card = iCard.GetComponent<CardList_GDY>().m_cardInfo;
            int index = tempCardList.IndexOf(card);
            Vector3 tempPos = Instance.GetBottomCardPos(index, Sing_SK<GDY_Data>.Instance.m_MyCardList.Count, GDY_Define.m_EndCardScal);

            if (selectCard == card) {
                pos = tempPos;
            }
            else {
                iCard.transform.DOLocalMoveX(tempPos.x, 0.3f);
            }
        }

        return pos;
    }
}
