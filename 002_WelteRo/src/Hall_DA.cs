/*
 * Runs a hall screen with three panels and a top bar: a mode picker, a room list and a match list,
 * plus a bar showing the player's name and balances. Awake finds child objects by path and wires
 * their click handlers, and Start slides the top bar into view. A mode button writes scene and
 * room types into Player.Instance, builds the room or match items, and opens the panel after a
 * short bounce animation. m_CurType records which panel is showing, and ClickReturn reads it to
 * step back to the mode picker or leave the hall. Each room item keeps its server port, URI and
 * position in a BaseValue component. ClickConditionRoom checks the player's gold against
 * m_RoomData limits before ClickRoom loads the scene and raises ClickStart.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using protocol;
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;

public class Hall_DA : Hall_Base
{
    /// <summary>
    /// The mode picker shows m_ModeBg, while the room and match panels both show m_RoomBg instead.
    /// </summary>
    GameObject m_ModeBg;
    GameObject m_RoomBg;
    GameObject m_Panel_Room;
    Transform m_RoomParent; //房间父容器
    GameObject m_Prefab;//房间预设
    GameObject m_MatchItem;
    /// <summary>
    /// Holds the four mode buttons in order Button_0 to Button_3, and ShowMode relies on that index
    /// order.
    /// </summary>
    List<GameObject> m_BtnList = new List<GameObject>();

    Transform m_Move_Top;//顶部动画
    /// <summary>
    /// Both positions are read in Start: down is the Pos_Top marker, and up is where the top bar
    /// sits before its first tween.
    /// </summary>
    Vector3 pos_top_down;
    Vector3 pos_top_up;
    Text m_niceName;
    Text m_gold;
    Text m_Rmb;
    Text m_Exchage;
    GameObject m_Panel_Mode;
    GameObject m_Panel_Match;
    Transform m_MatchParent;
    GameObject m_NoneMatchTips = null;

    /// <summary>
    /// Filled by MoveImage with each mode button's original x, so the button can slide back there.
    /// </summary>
    private float[] Item_X = new float[3];

    /// <summary>
    /// Stays false until Start finishes, and until then ShowTop returns without animating or
    /// refreshing.
    /// </summary>
    bool bFirst;
    /// <summary>
    /// Panel_Game stands for the mode picker, because ShowMode sets that value, and ClickReturn
    /// branches on this field.
    /// </summary>
    Panel_Type m_CurType;
    /// <summary>
    /// Taken from the Pos_GameItem marker; MoveImage moves every mode button here before sliding it
    /// back.
    /// </summary>
    Vector3 pos_item;

    [Header("房间按钮背景图片")]
    public List<Image> _hall_Roomlist;

    private void Awake()
    {
        #region Panel_Room
        EventTriggerListener.Get(transform.Find("Room/QuikStart").gameObject).onClick = QuikStart;
        Assist.GetComponentForce<ButtonScal>(transform.Find("Room/QuikStart").gameObject);
        // The room template stays hidden, and ShowRoom activates each clone it makes.
        m_Prefab = transform.FindChild("Room/item").gameObject;
        m_Prefab.SetActive(false);
        m_Panel_Room = transform.FindChild("Room").gameObject;
        m_RoomParent = transform.FindChild("Room/List/Panel");
        m_RoomBg = transform.FindChild("Room_Bg").gameObject;
        #endregion

        #region Panel_Top
        m_Move_Top = transform.FindChild("Top");
        m_niceName = transform.FindChild("Top/Nickname").GetComponent<Text>();
        m_gold = transform.FindChild("Top/Fram/GoldNumber").GetComponent<Text>();
        m_Rmb = transform.FindChild("Top/Fram/RmbNum").GetComponent<Text>();
        m_Exchage = transform.FindChild("Top/Fram/ExchangeNum").GetComponent<Text>();

        GameObject set = transform.FindChild("Top/Fram/Set").gameObject;
        Assist.GetComponentForce<ButtonScal>(set);
        EventTriggerListener.Get(set).onClick = ClickSet;
        GameObject help = transform.FindChild("Top/Fram/Help").gameObject;
        Assist.GetComponentForce<ButtonScal>(help);
        EventTriggerListener.Get(help).onClick = ClickHelp;
        GameObject returnBtn = transform.FindChild("Top/Return").gameObject;
        Assist.GetComponentForce<ButtonScal>(returnBtn);
        EventTriggerListener.Get(returnBtn).onClick = ClickReturn;
        #endregion

        #region Panel_Mode
        m_ModeBg = transform.FindChild("Mode_Bg").gameObject;
        m_Panel_Mode = transform.FindChild("Mode").gameObject;
        // ClickFour switches on these exact object names, so renaming a button stops its handler
        // from matching.
        for (int i = 0; i < 4; i++)
            {
            GameObject obj = m_Panel_Mode.transform.FindChild("Button_" + i).gameObject;
            Assist.GetComponentForce<ButtonScal>(obj);
            EventTriggerListener.Get(obj).onClick = ClickFour;
            m_BtnList.Add(obj);
        }
        pos_item = transform.FindChild("Pos_GameItem").position;
        #endregion

        #region Panel_Match
        // The match template stays hidden, and InitMatchItem activates each clone it makes.
        m_MatchItem = transform.FindChild("Match/MatchItem").gameObject;
        m_MatchItem.SetActive(false);
        m_Panel_Match = transform.FindChild("Match").gameObject;
        m_MatchParent = transform.FindChild("Match/ItemList");
        m_NoneMatchTips = transform.FindChild("Match/None_Match_Tips").gameObject;
        #endregion
    }
    void Start()
    {
        pos_top_down = transform.FindChild("Pos_Top").position;
        pos_top_up = m_Move_Top.position;
        // The bar drops from its starting spot to Pos_Top's height over 0.3 s with an overshooting
        // ease.
        m_Move_Top.DOMoveY(pos_top_down.y, 0.3f).SetEase(Ease.OutBack);
        InitUserInfo();
        bFirst = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void ModeShader()
    {

    }
    void ShowTop()
    {
        if (!bFirst)
            return;
        // Pulls the bar up over 0.2 s and then drops it again over 0.3 s, which replays the
        // entrance on every panel change.
        var tweenerTop = m_Move_Top.DOMoveY(pos_top_up.y, 0.2f);
        tweenerTop.OnComplete(() =>
        {
            var _tweenerTop = m_Move_Top.DOMoveY(pos_top_down.y, 0.3f);
            _tweenerTop.SetEase(Ease.OutBack);
            return;
        });
        InitUserInfo();
    }

    void HideTop()
    {
        m_Move_Top.DOMoveY(pos_top_up.y, 0.3f);
    }
    public override void InitUserInfo()
    {
        // Only this object's own active flag is checked, and the texts stay unchanged while it is
        // off.
        if (!gameObject.activeSelf)
            return;
        m_niceName.text = Player.Instance.szNickName;
        m_gold.text = Define.GetFontText(Player.Instance.lUserScore);
        m_Rmb.text = Define.GetFontText(Player.Instance.m_RmbNum);
        m_Exchage.text = Define.GetFontText(Player.Instance.m_ExchangeNum);
    }

    #region 顶部按钮
    //设置
    void ClickSet(GameObject btn)
    {
        Global.Instance.Dialog.Show(DialogType.GameSet, 0);
    }
    //帮助
    void ClickHelp(GameObject btn)
    {
        Global.Instance.Dialog.Show(DialogType.GameRule, 2);
    }
    #endregion

    //返回
    void ClickReturn(GameObject btn)
    {
        // From the mode picker, Return hides every panel and this object, then raises
        // BackToHallEvent; from the match or room panel it goes back to the mode picker.
        if (m_CurType == Panel_Type.Panel_Game)
        {
            m_Panel_Room.SetActive(false);
            m_Panel_Mode.SetActive(false);
            m_Panel_Match.SetActive(false);
            m_CurType = Panel_Type.Panel_Game;
            gameObject.SetActive(false);
            if (null != BackToHallEvent)
            {
                BackToHallEvent(btn);
            }
        }
        else if (m_CurType == Panel_Type.Panel_Match)
        {
            ShowMode();
        }
        else if (m_CurType == Panel_Type.Panel_Room)
        {
            ShowMode();
        }
    }

    //展示模式选择面板
    public override void ShowMode()
    {
        gameObject.SetActive(true);
        m_ModeBg.SetActive(true);
        m_Panel_Mode.SetActive(true);
        m_Panel_Match.SetActive(false);
        m_Panel_Room.SetActive(false);
        m_RoomBg.SetActive(false);
        ShowTop();
        m_CurType = Panel_Type.Panel_Game;
        // With the layout off, the buttons keep positions set by hand; ResetGameItemPos turns the
        // layout back on when button 2's slide in MoveImage ends.
        m_Panel_Mode.GetComponent<HorizontalLayoutGroup>().enabled = false;
        for (var i = 0; i < m_BtnList.Count; i++)
        {
            Transform tr = m_BtnList[i].transform;
            CanvasGroup group = tr.GetComponent<CanvasGroup>();
            // Each button fades from fully clear to opaque over 0.5 s.
            group.alpha = 0;
            group.DOFade(1, 0.5f);
            Text joinNum = null;
            if (tr.FindChild("Text") != null)
            {
                joinNum = tr.FindChild("Text").GetComponent<Text>();
            }
            // type mirrors the scene types set in ClickFour, 4 for the match button and 2
            // otherwise. Only index 1 reaches the count below, so that count always uses type 2
            // with i - 1 = 0.
            int type = 2;
            if (i == 3)
            {
                type = 4;
            }
            if (i == 1 && joinNum != null)
            {
                // The room's player count is scaled by the hourly rate and truncated; for example,
                // 120 × 1.5 gives 180.
                int num = (int)(Player.Instance.GetAllRoomNum(Player.Instance.m_SceneID, type, i - 1) * GameMainWindowModule.GetLineRatByHour());
                joinNum.text = num.ToString() + "人";
            }
        }
    }

    void MoveImage()
    {
        for (var i = 0; i < m_BtnList.Count; i++)
        {
            Transform tr = m_BtnList[i].transform;
            // Records the button's x, jumps it to pos_item, then slides it back, starting each
            // button 0.2 s after the one before.
            Item_X[i] = tr.position.x;
            tr.position = pos_item;
            CanvasGroup group = tr.GetComponent<CanvasGroup>();
            var t = tr.DOMoveX(Item_X[i], 0.5f).SetEase(Ease.OutBack).SetDelay(i * 0.2f);
            // When the slide of button index 2 completes, the horizontal layout is turned back on.
            if (i == 2)
            {
                t.OnComplete(ResetGameItemPos);
            }
            if (group != null)
            {
                group.DOFade(1, 0.5f);
            }
        }
    }
    void ResetGameItemPos()
    {
        m_Panel_Mode.GetComponent<HorizontalLayoutGroup>().enabled = true;
    }

    private void ClickFour(GameObject btn)
    {
        switch (btn.name)
        {
            // Quick game uses scene type 2 and room type 0, the same values as room selection,
            // then joins at once.
            case "Button_0"://快速游戏
                Player.Instance.m_SceneType = 2;        //场类型
                Player.Instance.m_RoomType = 0;         //房间类型
                Debug.Log("QuickStart");
                QuikStart(null);
                break;
            case "Button_1"://选择房间
                Player.Instance.m_SceneType = 2;
                // ShowRoom filters on the room type just set, so the assignments must come first;
                // the list is built before the bounce, and the panel opens afterward.
                Player.Instance.m_RoomType = 0;
                ShowRoom();
                AnimationClick(btn, OpenPanelRoom);
                break;
            case "Button_3"://比赛
                // A match uses scene type 4 and room type 1, and its items are loaded with server
                // type 4.
                Player.Instance.m_SceneType = 4;
                Player.Instance.m_RoomType = 1;
                InitMatchItem(Player.Instance.m_SceneID, 4);
                AnimationClick(btn, OpenPanelMatch);

                break;
            case "Button_2"://钻石流水
                // 设置切换游戏场景类型
                Player.Instance.m_SceneType = 1;
                Player.Instance.m_RoomType = 4;
                AnimationClick(btn, delegate ()
                {
                    UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FramePersonalHall);
                 });
                break;
        }
    }

    private void AnimationClick(GameObject button, TweenCallback action)
    {
        // The button shrinks to 0.6 over 0.15 s, then grows back to 1 over 0.075 s after a 0.15 s
        // delay. The action therefore runs about 0.225 s after the click.
        float delay = 0.15f;
        button.transform.DOScale(0.6f, delay);
        var twe = button.transform.DOScale(1f, delay / 2).SetDelay(delay);
        twe.OnComplete(action);
    }
    private void ClickMode(GameObject btn)
    {

    }
    void PlayStand(string name, bool loop)
    {

    }
    void ChangeStand()
    {

    }

    void InitMatchItem(int id, int type, bool bDelete = true)
    {
        List<tagGameServer> list = Player.Instance.FindRoomList(id, type);
        // When no server is found, the tip is shown and the old items are left in place rather
        // than cleared.
        if (list == null || list.Count == 0)
        {
            m_NoneMatchTips.SetActive(true);
            return;
        }
        if (m_MatchItem == null)
            return;
        // Old items are cleared only when bDelete is true, which is the default.
        if (bDelete) Define.DeleteChild(m_MatchParent);      //先删除原来的
        m_NoneMatchTips.SetActive(false);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(m_MatchItem);
            obj.transform.SetParent(m_MatchParent, false);
            obj.SetActive(true);
            obj.transform.localScale = Vector3.one;
            // The item is parented before its position is set, so with an empty parent the y
            // values run 0, -145 and -290. The x of 1200 is the off-screen start that
            // OpenPanelMatch slides to 0.
            obj.transform.localPosition = new Vector3(1200, -145 * (m_MatchParent.childCount - 1), 0);
            GameObject btn_describle = obj.transform.FindChild("Describle").gameObject;
            EventTriggerListener.Get(btn_describle).onClick = GameMainWindowModule.ClickMatchDescrible;
            btn_describle = obj.transform.FindChild("Join").gameObject;
            EventTriggerListener.Get(btn_describle).onClick = GameMainWindowModule.ClickMatchJoin;

            var temp = list[i];
            Transform item = obj.transform;
            BaseValue tempValue = item.GetComponent<BaseValue>();
            Text m_name = item.FindChild("Name").GetComponent<Text>();
            Text m_condition = item.FindChild("Condition").GetComponent<Text>();
            Text m_time = item.FindChild("Time").GetComponent<Text>();
            Text m_num = item.FindChild("Num").GetComponent<Text>();
            Image m_image = item.FindChild("Join").GetComponent<Image>();

            // The join and description handlers read the server port, URI, kind ID and room type
            // from this BaseValue.
            short shortValue = (list[i].wServerPort);
            tempValue.BaseShort = shortValue;
            tempValue.BaseString = list[i].szUri;
            tempValue.BaseByte = 0;
            tempValue.BaseInt = 0;
            tempValue.BaseLong = temp.wKindID;
            tempValue.BaseInt_2 = temp.cbRoomType;

            // The online count is scaled by the same hourly rate as the room counts, and
            // maxOnlineCount is shown unscaled.
            int onlineAccount = (int)(list[i].dwOnLineCount * GameMainWindowModule.GetLineRatByHour());
            int maxOnlineCount = temp.dwMaxOnLineAccount;
            m_name.text = temp.szServerName;
            // szOrtherInfo is split on commas into a condition and a time; with fewer than two
            // parts, the template texts stay.
            string[] desArray = Define.GetSplitStrArr(temp.szOrtherInfo, ",");
            if (desArray.Length >= 2)
            {
                m_condition.text = desArray[0];
                m_time.text = desArray[1];
            }

            m_num.text = onlineAccount.ToString() + " / " + maxOnlineCount;
            m_image.material = null;
            tempValue.BaseBool = true; //用于判断是否已报名
        }
    }

    void OpenPanelMatch()
    {
        m_ModeBg.SetActive(false);
        m_RoomBg.SetActive(true);
        m_Panel_Mode.SetActive(false);
        m_Panel_Room.SetActive(false);
        m_Panel_Match.SetActive(true);
        ShowTop();
        m_CurType = Panel_Type.Panel_Match;
        int i = 0;
        // Each item slides from x 1200 to 0 in child order, starting 0.2 s after the one before.
        foreach (Transform tran in m_MatchParent)
        {
            var t = tran.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutBack).SetDelay(i * 0.2f);
            i += 1;
        }
    }

    void OpenPanelRoom()
    {
        m_ModeBg.SetActive(false);
        m_RoomBg.SetActive(true);
        m_Panel_Room.SetActive(true);
        m_Panel_Mode.SetActive(false);
        m_Panel_Match.SetActive(false);
        m_CurType = Panel_Type.Panel_Room;
        ShowTop();

    }

    /// <summary>
    /// 加载房间数据
    /// </summary>
    public void ShowRoom()
    {
        // A null list returns without touching the old rooms, while an empty list clears them and
        // builds nothing.
        List<tagGameServer> list = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
        if (list == null)
            return;
        Define.DeleteChild(m_RoomParent);      //先删除原来的
        int n = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Debug.Log("daA房间类型：" + Player.Instance.m_RoomType + ":" + list[i].cbRoomType);
            if (list[i].cbRoomType != Player.Instance.m_RoomType)
                continue;

            // The limit counts server-list positions, not rooms added, so entries from index 4 on
            // are dropped even if earlier ones were filtered out.
            if (i >= 4)
                break;
            GameObject obj = GameObject.Instantiate(m_Prefab);
            obj.transform.SetParent(m_RoomParent);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            obj.transform.FindChild("people").GetComponent<Text>().text = ((int)(list[i].dwOnLineCount * GameMainWindowModule.GetLineRatByHour())).ToString() + "人在线";
            // The object is named after the server-list index, while BaseInt_5 below holds the
            // room's position among the rooms shown.
            obj.name = i.ToString();
            Image image = obj.transform.GetComponent<Image>();
            image.overrideSprite = _hall_Roomlist[i].sprite;
            image.SetNativeSize();
            Text des = obj.transform.FindChild("Text").GetComponent<Text>();
            Text expense = obj.transform.FindChild("count").GetComponent<Text>();
            short shortValue = (list[i].wServerPort);
            BaseValue tempValue = obj.AddComponent<BaseValue>();
            tempValue.BaseShort = shortValue;
            tempValue.BaseString = list[i].szUri;
            // n counts rooms already added. With room types [1, 0, 0] and m_RoomType 0, list entry
            // 1 gets n = 0 and entry 2 gets n = 1. This value serves as the room level and as the
            // index into m_RoomData lists.
            tempValue.BaseInt_5 = n;
            tempValue.BaseInt_6 = 2;
            if (m_RoomData != null)
            {
                // n never exceeds i, so the bounds check on i also keeps n in range.
                if (i < m_RoomData.goldList.Count)
                {
                    // BaseInt is the room's minimum gold, which QuikStart compares against the
                    // player's gold.
                    tempValue.BaseInt = m_RoomData.goldList[n];
                }
                if (i < m_RoomData.describleList.Count)
                {
                    des.text = m_RoomData.describleList[n];
                }
                if (i < m_RoomData.expenseList.Count)
                {
                    expense.text = m_RoomData.expenseList[n];
                }
            }
            n += 1;
            EventTriggerListener.Get(obj).onClick = ClickConditionRoom;

            Transform tr = obj.transform;
            CanvasGroup group = tr.GetComponent<CanvasGroup>();
            if (group == null)
                group = obj.AddComponent<CanvasGroup>();
            group.alpha = 0;
            // Each room grows from zero size and fades in; both tweens run for 0.5 s after a 0.3 s
            // delay.
            tr.localScale = Vector3.zero;
            var tt1 = tr.DOScale(1, 0.5f);
            var tt2 = group.DOFade(1, 0.5f);
            tt1.SetDelay(0.3f);
            tt1.SetEase(Ease.OutBack);
            tt2.SetDelay(0.3f);
            tt2.SetEase(Ease.Linear);
            obj.SetActive(true);
        }
    }

    void ClickConditionRoom(GameObject btn)
    {

        // Holds the clicked room's BaseValue, whose BaseInt_5 indexes the gold lists in
        // m_RoomData.
        BaseValue random = btn.GetComponent<BaseValue>();
        List<tagGameServer> list = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
        // Without a server list or room data, the limits are not checked and the room is joined
        // directly.
        if (list == null || list.Count == 0 || m_RoomData == null)
        {
            ClickRoom(btn);
            return;
        }
        // Only rooms at positions 0 and 1 have an upper limit checked, and -1 means no limit. For
        // example, with goldList {0, 10000} and goldUpList {10000, -1}, a player with 15000
        // clicking room 0 fails the range at i = 0. At i = 1 the range is [10000, MaxValue), which
        // holds, so room 1 is offered.
        if (random.BaseInt_5 < 2 && Player.Instance.lUserScore > m_RoomData.goldUpList[random.BaseInt_5] && m_RoomData.goldUpList[random.BaseInt_5] != -1)
        {
            for (int i = 0; i < m_RoomParent.childCount; i++)
            {
                int j = m_RoomData.goldUpList[i] == -1 ? int.MaxValue : m_RoomData.goldUpList[i];
                if (i < list.Count && Player.Instance.lUserScore >= m_RoomData.goldList[i] && Player.Instance.lUserScore < j)
                {
                    string str = "土豪，请进入" + list[i].szServerName + "游戏";
                    Global.Instance.Dialog.ShowTwo(str, delegate ()
                    {
                        // The lambda captures i, and the return that follows ends the loop, so i
                        // still holds the matched index when the dialog's confirm runs.
                        ClickRoom(m_RoomParent.GetChild(i).gameObject);
                    },
                        null
                        );
                    return;
                }
            }
        }

        // A player below the clicked room's minimum is offered a top-up instead of being let in.
        if (Player.Instance.lUserScore < m_RoomData.goldList[random.BaseInt_5])
        {
            string str = "您的游戏金币低于" +
                m_RoomData.goldList[random.BaseInt_5] +
                "，    无法进入游戏，立即充值吗?";
            Global.Instance.Dialog.ShowTwo(str, delegate ()
             {
                 // The first call goes from the room panel back to the mode picker, which sets
                 // Panel_Game. The second call leaves the hall, and then the payment screen opens.
                 ClickReturn(null);
                 ClickReturn(null);
                 Global.Instance.m_UI_Hall.m_Main.ClickPay(null);
             },
            null
            );
            return;
        }
        ClickRoom(btn);
    }

    void ClickRoom(GameObject btn)
    {
        
        // The scene is always set to the DA scene with scene type 2 before RoomResolveData loads
        // it.
        Player.Instance.m_SceneID = Define.m_SceneID_DA;
        Player.Instance.m_SceneType = 2;
        RoomResolveData.Instance.LoadScene(null);
        if (null != ClickStart)
        {
            ClickStart(btn);
            // The room level is written only when ClickStart has a handler, and only after that
            // handler has run.
            Sing_SK<GDY_Data>.Instance.m_RoomLev = btn.GetComponent<BaseValue>().BaseInt_5;
        }
    }

    private void QuikStart(GameObject triger)
    {
        Debug.Log("快速开始吧");
        int gold = Player.Instance.lUserScore;
        // If no rooms exist yet, they are built first so the scan below has items to check.
        if (m_RoomParent.childCount == 0)
        {
            ShowRoom();
        }

        // The scan runs from the last room shown back to the first and joins the first one whose
        // minimum gold the player meets. With minimums 0, 1000 and 10000 and 5000 gold, it picks
        // the middle room.
        for (int i = m_RoomParent.childCount - 1; i >= 0; --i)
        {
            var item = m_RoomParent.GetChild(i).GetComponent<BaseValue>();
            if(gold >= item.BaseInt)
            {
                ClickRoom(m_RoomParent.GetChild(i).gameObject);
                return;
            }
        }
        //money不足
        GlobalLobby.ShowNoRoomEnter();
    }
    private void OnDestroy()
    {

    }
}
