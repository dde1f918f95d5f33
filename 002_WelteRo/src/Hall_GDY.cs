/*
 * Drives a game's lobby screen with three panels: mode buttons, a room list and a match list, plus
 * a top bar with the player's info. Awake wires the buttons, and Start records the tween positions
 * and sets bFirst, which lets later top-bar animations run. ShowMode fills GDY_Data's per-mode
 * enable flags once, from the server, a cached file or a built-in default, before OnShow draws the
 * modes. A mode click sets the Player scene and room type, and ShowRoom fills each room button's
 * BaseValue. Room clicks, quick start and QuickChoice all end in ClickRoom, which raises
 * ClickStart with that BaseValue. m_CurType records which panel ClickReturn steps back from.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class Hall_GDY : Hall_Base {


    private GameObject m_Icon_Man;
    private GameObject m_Icon_Woman;

    private Transform m_Move_Top;
    private Transform m_Move_QuickBtn;
    private Vector3 pos_top_down;
    private Vector3 pos_top_up;
    private Vector3 pos_btn_Up;
    private Vector3 pos_btn_Down;
    private Text m_niceName;
    private Text m_gold;
    private Text m_Rmb;
    private Text m_Exchage;
    /// <summary>
    /// Three mode buttons and four room buttons, found by the names "Btn_0" and onward. ClickFour
    /// tells the modes apart by those names.
    /// </summary>
    private GameObject[] m_ModeBtn = new GameObject[3];
    private GameObject[] m_RoomBtn = new GameObject[4];

    private GameObject m_Panel_Room;    

    private GameObject m_Panel_Mode;
    private GameObject m_Panel_Match;
    private Transform m_MatchParent;
    private GameObject m_MatchItem;
    private Transform m_GameParent;
    private Vector3 Pos_Mode;

    /// <summary>
    /// Comma-separated "name|flag" pairs used when neither the download nor the cached file is
    /// available. It parses to the flags true, false, false.
    /// </summary>
    private string defaultSetData = "\"经典模式\"|true, \"火拼模式\"|false, \"私人包厢\"|false";


    void Awake() {
        m_Panel_Room = transform.FindChild("Room").gameObject;
        for (int i = 0; i < 4; i++) {
            m_RoomBtn[i] = transform.FindChild("Room/RoomList/Btn_" + i).gameObject;
            EventTriggerListener.Get(m_RoomBtn[i]).onClick = ClickConditionRoom;
        }

        for (int i = 0; i < 3; i++) {
            m_ModeBtn[i] = transform.FindChild("Mode/Scroll/List/Btn_" + i).gameObject;
            EventTriggerListener.Get(m_ModeBtn[i]).onClick = ClickFour;
        }

        m_Move_QuickBtn = transform.FindChild("Button");
        EventTriggerListener.Get(m_Move_QuickBtn.gameObject).onClick = QuikStart;
        m_Move_Top = transform.FindChild("Top");

        m_niceName = transform.FindChild("Top/Nickname").GetComponent<Text>();
        m_gold = transform.FindChild("Top/Fram/GoldNumber").GetComponent<Text>();
        m_Rmb = transform.FindChild("Top/Fram/RmbNum").GetComponent<Text>();
        m_Exchage = transform.FindChild("Top/Fram/ExchangeNum").GetComponent<Text>();


        GameObject btn = transform.FindChild("Top/Fram/Set").gameObject;
        Assist.GetComponentForce<ButtonScal>(btn);
        EventTriggerListener.Get(btn).onClick = ClickSet;
        btn = transform.FindChild("Top/Fram/Help").gameObject;
        Assist.GetComponentForce<ButtonScal>(btn);
        EventTriggerListener.Get(btn).onClick = ClickHelp;
        btn = transform.FindChild("Top/Return").gameObject;
        Assist.GetComponentForce<ButtonScal>(btn);
        EventTriggerListener.Get(btn).onClick = ClickReturn;

        m_Icon_Man = transform.FindChild("Top/Icon_Man").gameObject;
        m_Icon_Woman = transform.FindChild("Top/Icon_Woman").gameObject;


        m_Panel_Mode = transform.FindChild("Mode").gameObject;
        m_GameParent = transform.FindChild("Mode/Scroll/List");


        m_Panel_Match = transform.FindChild("Match").gameObject;
        m_MatchParent = transform.FindChild("Match/ItemList");
        m_MatchItem = transform.FindChild("Match/MatchItem").gameObject;
        m_MatchItem.SetActive(false);
    }



    void Start() {
        // The positions must be read here, before any tween moves the objects. ShowTop and OnShow
        // slide between these stored points.
        pos_top_down = transform.FindChild("Pos_Top").position;
        pos_top_up = m_Move_Top.position;
        pos_btn_Up = transform.FindChild("Pos_QuickBtn").position;
        pos_btn_Down = m_Move_QuickBtn.position;
        m_Move_Top.DOMoveY(pos_top_down.y, 0.3f);

        Pos_Mode = transform.FindChild("Mode/Scroll/Pos_Mode").localPosition;        

        InitUserInfo();     

        bFirst = true;
        m_Move_QuickBtn.position = pos_btn_Down;
        m_Move_QuickBtn.DOMove(pos_btn_Up, 0.2f).SetDelay(0.3f);

        MoveModeBtn();
    }

    /// <summary>
    /// Stays false until Start has stored the tween positions. ShowTop, and the slide-in in OnShow,
    /// do nothing before then.
    /// </summary>
    bool bFirst = false;
    void ShowTop(bool bMoveTop = false) {
        if (!bFirst) {
            return;
        }
        if (bMoveTop) {
            m_Move_Top.DOMoveY(pos_top_up.y, 0.2f).OnComplete(() => {
                m_Move_Top.DOMoveY(pos_top_down.y, 0.3f);
            });
        }
        InitUserInfo();
    }

    public override void InitUserInfo() {
        // Skips the refresh while the hall is hidden, so the text is only refreshed when the hall
        // is active.
        if (!gameObject.activeSelf) {
            return;
        }
        m_niceName.text = Player.Instance.szNickName;
        m_gold.text = Define.GetFontText(Player.Instance.lUserScore);
        m_Rmb.text = Define.GetFontText(Player.Instance.m_RmbNum);
        m_Exchage.text = Define.GetFontText(Player.Instance.m_ExchangeNum);
    }

    void ClickSet(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.GameSet);
    }

    void ClickHelp(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.GameRule);
    }

    enum Panel_Type {
        Panel_Game,         //初始游戏选择界面
        Panel_Room,
        Panel_Line,
    }
    Panel_Type m_CurType = Panel_Type.Panel_Game;

    /// <summary>
    /// From the mode list the hall closes and BackToHallEvent fires. From either room view it goes
    /// back to the mode list.
    /// </summary>
    void ClickReturn(GameObject btn) {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        if (m_CurType == Panel_Type.Panel_Game) {
            m_Panel_Room.SetActive(false);
            m_Panel_Mode.SetActive(false);
            m_Panel_Match.SetActive(false);
            m_CurType = Panel_Type.Panel_Game;

            gameObject.SetActive(false);
            if (BackToHallEvent != null) {
                BackToHallEvent(btn);
            }
        } else {
            ShowMode();
        }
    }


    public override void ShowMode() {
        // An empty flag list means it has not been loaded yet. Every path below ends in
        // InitSetData, which calls OnShow, so the panel only appears once the flags exist.
        if (Sing_SK<GDY_Data>.Instance.m_MaskList.Count == 0) {
            System.String path = Application.persistentDataPath + "/localGdySet.txt";
            // On success, the downloaded text replaces the cached localGdySet.txt before it is
            // parsed.
            Global.Instance.ReadFileManager.DownLoadRes(LobbyCmd.ServerPath_GDY, delegate(WWW www) {
                if (Global.Instance != null && Global.Instance.LoginFile != null) {
                    System.IO.File.Delete(path);
                    Global.Instance.LoginFile.CreateFile(Application.persistentDataPath, "localGdySet.txt", www.text);
                }
                InitSetData(www);
            }, delegate() {
                // Failure path: the cached file's lines are joined and parsed. With no cache the
                // built-in default is used.
                System.Collections.ArrayList bytes = Global.Instance.LoginFile.LoadFile(Application.persistentDataPath, "localGdySet.txt");
                if (bytes != null) {
                    string str = null;
                    foreach (string item in bytes) {
                        str += item;
                    }
                    InitSetData(null, str);
                    return;
                }
                InitSetData(null, defaultSetData);
            });
        }
        else {
            OnShow();
        }
    }

    void OnShow() {
        SetModeBtnMask();
        gameObject.SetActive(true);
        m_Panel_Mode.SetActive(true);
        m_Panel_Match.SetActive(false);
        m_Panel_Room.SetActive(false);
        // Gender 1 shows the male icon, and any other value shows the female one.
        if (Player.Instance.cbGender == 1) {
            m_Icon_Woman.SetActive(false);
            m_Icon_Man.SetActive(true);
        } else {
            m_Icon_Woman.SetActive(true);
            m_Icon_Man.SetActive(false);
        }

        ShowTop(true);

        m_CurType = Panel_Type.Panel_Game;

        for (int i = 0; i < m_ModeBtn.Length; i++) {
            Transform btn = m_ModeBtn[i].transform;
            CanvasGroup can = Assist.GetComponentForce<CanvasGroup>(btn);
            can.alpha = 0;
            btn.localScale = Vector3.zero;
            Tweener t = btn.DOScale(1f, 0.5f).SetDelay(0.1f).SetEase(Ease.OutBack);
            can.DOFade(1, 0.5f).SetDelay(0.1f).SetEase(Ease.Linear);
            Text txt = btn.FindChild("Text").GetComponent<Text>();
            // The second argument to GetAllRoomNum is 2 for mode buttons 0 and 2 and 4 for button
            // 1. The result is scaled by the hourly rate and truncated to an int.
            int  triger = 2; 
            if (i == 1){
                triger =4;
            }

            int num = (int)(Player.Instance.GetAllRoomNum(Define.m_SceneID_GDY, triger, i) * GameMainWindowModule.GetLineRatByHour());
            txt.text = num.ToString() + "人在线";
        }

        if (bFirst) {
            m_Move_QuickBtn.position = pos_btn_Down;
            m_Move_QuickBtn.DOMove(pos_btn_Up, 0.2f).SetDelay(0.3f);
            Debug.Log("m_Move_QuickBtn.position = " + m_Move_QuickBtn.position + "  pos_btn_Up = " + pos_btn_Up);
            MoveModeBtn();
        }
    }
    /// <summary>
    /// Takes the downloaded text when www is given, otherwise str. It rebuilds m_MaskList from
    /// scratch so a reload does not append to old flags.
    /// </summary>
    public void InitSetData(WWW www, string str = null) {
        string data = null;
        if (www != null) {
            data = www.text;
        } else if (str != null) {
            data = str; 
        }
        Sing_SK<GDY_Data>.Instance.m_MaskList.Clear();
        string[] core = Define.GetSplitStrArr(data, ",");
        for (int i = 0; i < core.Length; i ++) {
            string[] item = Define.GetSplitStrArr(core[i], "|");
            // Only the part after "|" is kept, untrimmed. Entries with no "|" are skipped, which
            // shifts every later flag down by one index.
            if (item.Length > 1) {
                Sing_SK<GDY_Data>.Instance.m_MaskList.Add(item[1]);
            }
        }
        OnShow();
    }

    /// <summary>
    /// The highlight is cleared on every button. A button is grayed and masked only when its flag
    /// trims to "false", and buttons with no flag count as enabled.
    /// </summary>
    void SetModeBtnMask() {
        for (int i = 0; i < m_ModeBtn.Length; i++) {
            Transform btn = m_ModeBtn[i].transform;
            GameObject mask = btn.FindChild("Mask").gameObject;
            Text txt = btn.FindChild("Text").GetComponent<Text>();
            GameObject effect = btn.FindChild("Effect").gameObject;
            Image[] effectImages = effect.GetComponentsInChildren<Image>();
            effect.transform.FindChild("choice").gameObject.SetActive(false);

            if (i < Sing_SK<GDY_Data>.Instance.m_MaskList.Count && Sing_SK<GDY_Data>.Instance.m_MaskList[i].Trim() == "false") {
                mask.SetActive(true);
                btn.GetComponent<Image>().color = Color.gray;
                txt.color = Color.gray;
                foreach (Image item in effectImages) {
                    item.color = Color.gray;
                }
            } else {
                btn.GetComponent<Image>().color = Color.white;
                mask.SetActive(false);
                txt.color = Color.white;
                foreach (Image item in effectImages) {
                    item.color = Color.white;
                }
            }
        }

    }

    void MoveModeBtn() {
        // The layout group is turned off so it cannot snap the tweened children back. Each child
        // slides from Pos_Mode to its laid-out spot, 0.2 s later per index. The pos array holds
        // only as many slots as m_ModeBtn.
        m_GameParent.GetComponent<HorizontalLayoutGroup>().enabled = false;
        Vector3[] pos = new Vector3[m_ModeBtn.Length];
        for (int i = 0; i < m_GameParent.childCount; i++) {
            Transform trans = m_GameParent.GetChild(i);
            pos[i] = trans.localPosition;
            trans.localPosition = Pos_Mode;
            CanvasGroup can = trans.GetComponent<CanvasGroup>();
            trans.DOLocalMove(pos[i], 0.5f).SetDelay(i * 0.2f);
            can.DOFade(1, 0.5f).SetDelay(i * 0.2f);

        }
    }

    /// <summary>
    /// Disabled modes return before any state changes and before the highlight is shown. Btn_0
    /// picks room type 0 and the Panel_Room view; Btn_1 and Btn_2 pick room types 2 and 3 with the
    /// Panel_Line view.
    /// </summary>
    void ClickFour(GameObject btn) {
        int roomIndex = 0;
        switch (btn.name) {
            case "Btn_0":
                roomIndex = 0;
                if (roomIndex < Sing_SK<GDY_Data>.Instance.m_MaskList.Count && Sing_SK<GDY_Data>.Instance.m_MaskList[roomIndex].Trim() == "false") {
                    return;
                }
                Player.Instance.m_SceneType = 2;
                Player.Instance.m_RoomType = 0;
                Player.Instance.m_SceneID = Define.m_SceneID_GDY;
                m_CurType = Panel_Type.Panel_Room;
                // The room buttons are filled now, while the click animation plays, and revealed
                // by OpenPanelRoom.
                ShowRoom();
                AnimationClick(btn, OpenPanelRoom);

                // The quick-start button is parked low so OpenPanelRoom can slide it up again
                // after the scene loads.
                m_Move_QuickBtn.position = pos_btn_Down;
                break;
            case "Btn_1":
                roomIndex = 1;
                if (roomIndex < Sing_SK<GDY_Data>.Instance.m_MaskList.Count && Sing_SK<GDY_Data>.Instance.m_MaskList[roomIndex].Trim() == "false") {
                    return;
                }
                Player.Instance.m_SceneType = 2;
                Player.Instance.m_RoomType = 2;
                Player.Instance.m_SceneID = Define.m_SceneID_GDY;
                m_CurType = Panel_Type.Panel_Line;
                ShowRoom();
                AnimationClick(btn, OpenPanelRoom);

                m_Move_QuickBtn.position = pos_btn_Down;
                break;
            case "Btn_2":
                roomIndex = 2;
                if (roomIndex < Sing_SK<GDY_Data>.Instance.m_MaskList.Count && Sing_SK<GDY_Data>.Instance.m_MaskList[roomIndex].Trim() == "false") {
                    return;
                }
                Player.Instance.m_SceneType = 2;
                Player.Instance.m_RoomType = 3;
                Player.Instance.m_SceneID = Define.m_SceneID_GDY;
                m_CurType = Panel_Type.Panel_Line;
                ShowRoom();
                AnimationClick(btn, OpenPanelRoom);

                m_Move_QuickBtn.position = pos_btn_Down;
                break;

            default:
                break;
        }
        Transform choice = btn.transform.FindChild("Effect/choice");
        if (choice != null) {
            choice.gameObject.SetActive(true);
        }

    }

    //新增方法 按钮缩放动画    
    void AnimationClick(GameObject button, TweenCallback action) {
        // Shrinks to 0.6 over 0.15 s, then grows back over 0.075 s, so the callback fires about
        // 0.225 s after the click.
        float time = 0.15f;
        button.transform.DOScale(0.6f, time);
        button.transform.DOScale(1f, time / 2f).SetDelay(time).OnComplete(action);
    }






    void OpenPanelRoom() {
        Global.Instance.Dialog.Show(DialogType.Waiting);
        // Clears any earlier load callback before the new load. When the load finishes, the
        // waiting dialog is hidden and the room panel and top bar are shown.
        Global.Instance.SceneManager.LoadSceneCallBack = null;

        RoomResolveData.Instance.LoadScene(delegate {
            Global.Instance.Dialog.Hide(DialogType.Waiting);
            m_Panel_Room.SetActive(true);
            m_Panel_Mode.SetActive(false);
            m_Panel_Match.SetActive(false);
            ShowTop(true);
            m_Move_QuickBtn.DOMove(pos_btn_Up, 0.2f).SetDelay(0.3f);
        });

    }



    public void ShowRoom() {

        // Every room button starts at scale zero, so rooms that are missing or of another type
        // stay invisible.
        for (int i = 0; i < m_RoomBtn.Length; i++) {
            m_RoomBtn[i].transform.localScale = Vector3.zero;
        }
        List<tagGameServer> gameList = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
        if (gameList == null || gameList.Count == 0) {
            return;
        }

         
        GameObject choice = null;
        for (int i = 0; i < m_RoomBtn.Length; i++) {
            if (i < gameList.Count) {
                    // A button is shown only when the server at the same index has the chosen room
                    // type. The button index doubles as the server index.
                    if (gameList[i].cbRoomType == Player.Instance.m_RoomType) {
                        m_RoomBtn[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f);
                        BaseValue bash = m_RoomBtn[i].GetComponent<BaseValue>();
                        Text txt1 = m_RoomBtn[i].transform.FindChild("Text1").GetComponent<Text>();
                        Text txt4 = m_RoomBtn[i].transform.FindChild("Text2").GetComponent<Text>();
                        Text txt3 = m_RoomBtn[i].transform.FindChild("Text3").GetComponent<Text>();

                        bash.BaseShort = gameList[i].wServerPort;
                        bash.BaseString = gameList[i].szUri;
                        int engin = (int)(gameList[i].dwOnLineCount * GameMainWindowModule.GetLineRatByHour());
                        txt3.text = engin.ToString() + "人";
                        // BaseInt_5 keeps the room index, which ClickConditionRoom and ClickRoom
                        // read back later.
                        bash.BaseInt_5 = i;
                        bash.BaseInt_6 = 2;
                        if (m_RoomData != null) {

                            if (i < m_RoomData.goldList.Count) {
                                bash.BaseInt = m_RoomData.goldList[i];
                            }
                            if (i < m_RoomData.describleList.Count) {
                                txt1.text = m_RoomData.describleList[i];
                            }
                            if (i < m_RoomData.expenseList.Count) {
                                txt4.text = m_RoomData.expenseList[i];
                            } 
                            // Each affordable room hides its marker and is remembered, and only
                            // the last one is shown after the loop. With entry golds 0, 1000,
                            // 10000 and a score of 5000, room 1 gets the marker.
                            if (Player.Instance.lUserScore >= m_RoomData.goldList[i]) {
                                choice = m_RoomBtn[i].transform.FindChild("Image").gameObject;
                                choice.SetActive(false);
                            }
                        }

                    }

            }
        }
        if (choice != null) {
            choice.SetActive(true);
        }
    }


    //加入判断条件 金币小于一定量无法玩某些游戏场
    void ClickConditionRoom(GameObject btn) {

        BaseValue data = btn.GetComponent<BaseValue>();
        List<tagGameServer> gameList = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
        // With no server list or no room data there are no gold rules to apply, so the room is
        // entered directly.
        if (gameList == null || gameList.Count == 0 || m_RoomData == null) {
            ClickRoom(btn);
            return;
        }
        // A goldUpList value of -1 means there is no upper limit. A player above the clicked
        // room's cap is offered the first room whose range from goldList up to goldUpList holds
        // the score. With caps 2000, 20000, -1 and a score of 50000, room 2 is offered. If no
        // range fits, the minimum check below still runs.
        if (m_RoomData.goldUpList[data.BaseInt_5] != -1 && Player.Instance.lUserScore > m_RoomData.goldUpList[data.BaseInt_5]) {
            //弹框提示去高级场
            for (int i = 0; i < m_RoomBtn.Length; i++) {
                int max = m_RoomData.goldUpList[i] == -1 ? int.MaxValue : m_RoomData.goldUpList[i];
                if (i < gameList.Count && Player.Instance.lUserScore >= m_RoomData.goldList[i] && Player.Instance.lUserScore < max) {
                    string content = "土豪，请进入" + gameList[i].szServerName + "游戏";
                    Global.Instance.Dialog.ShowTwo(content, delegate { ClickRoom(m_RoomBtn[i]); }, null);
                    return;
                }
            }
        }
        // The two ClickReturn calls step back from the room list to the modes and then out of this
        // hall before the main hall's pay view opens. The second call leaves the hall only if
        // ShowMode has already reset m_CurType, which happens at once when the flags are loaded.
        if (Player.Instance.lUserScore < m_RoomData.goldList[data.BaseInt_5]) {
            string content = "您的游戏金币低于" + m_RoomData.goldList[data.BaseInt_5] + "，    无法进入游戏，立即充值吗?";
            Global.Instance.Dialog.ShowTwo(content, delegate {
                ClickReturn(null);
                ClickReturn(null);
                Global.Instance.m_UI_Hall.m_Main.ClickPay(null);
            }, null);
            return ;
        }
        ClickRoom(btn);
        
    }

    void ClickRoom(GameObject btn) {
        if (ClickStart != null) {
            ClickStart(btn);
            // The room level is recorded only when a ClickStart handler exists.
            Sing_SK<GDY_Data>.Instance.m_RoomLev = btn.GetComponent<BaseValue>().BaseInt_5;
        }
    }

    void QuikStart(GameObject triger) {
        m_Panel_Room.SetActive(false);
        int score = Player.Instance.lUserScore;
        Player.Instance.m_SceneType = 2;
        GameObject last = null;
        // The last room the player entered is reused only if it belongs to this game. A temporary
        // BaseValue copies its gold, port and address, and its index is found by matching port and
        // address in the current server list.
        if (RoomBtnData.Instance.data.sceneID == Define.m_SceneID_GDY) {
            last = new GameObject();
            last.AddComponent<BaseValue>();
            BaseValue qucikStar = last.GetComponent<BaseValue>();
            qucikStar.BaseInt = RoomBtnData.Instance.data.BaseInt;
            qucikStar.BaseShort = RoomBtnData.Instance.data.BaseShort;
            qucikStar.BaseString = RoomBtnData.Instance.data.BaseString;
            Player.Instance.m_SceneID = RoomBtnData.Instance.data.sceneID;
            List<tagGameServer> savedList = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
            for (int i = 0; savedList != null && i < savedList.Count; i++) {
                if (savedList[i].wServerPort == qucikStar.BaseShort && savedList[i].szUri == qucikStar.BaseString) {
                    qucikStar.BaseInt_5 = i;
                    break;
                }
            }
        }
        bool enableStart = false;
        if (last == null) {
            Player.Instance.m_SceneID = Define.m_SceneID_GDY;
            Player.Instance.m_RoomType = 0;
            enableStart = QuickChoice();
        } else {
            BaseValue last_luna = last.GetComponent<BaseValue>();
            // The player goes back to the saved room if they still meet its entry gold. Otherwise
            // a room is auto-picked, but only if they can afford the cheapest room.
            if (score >= last_luna.BaseInt) {
                ClickRoom(last);
                enableStart = true;
            } else if (m_RoomData != null && m_RoomData.goldList.Count > 0 && score >= m_RoomData.goldList[0]) {
                enableStart = QuickChoice();
            }
        }
        // When nothing could start, the temporary object is destroyed and the no-room notice is
        // shown.
        if (!enableStart) {
            if (last != null) {
                UnityEngine.Object.Destroy(last);
            }
            last = null;
            GlobalLobby.ShowNoRoomEnter();
        }
    }

    bool QuickChoice() {
        List<tagGameServer> gameList = Player.Instance.FindRoomList(Player.Instance.m_SceneID, 2);
        if (gameList == null || gameList.Count == 0 || m_RoomData == null) {
            //弹框提示没有房间
            return false;
        }

        // Scans from the highest index down, so the richest room the player can afford wins. With
        // entry golds 0, 1000, 10000, 100000 and a score of 5000, room 1 is chosen. The button's
        // BaseValue is filled the same way ShowRoom fills it.
        for (int i = m_RoomBtn.Length-1; i >= 0; i--) {
            if (i < gameList.Count && Player.Instance.lUserScore >= m_RoomData.goldList[i]) {
                BaseValue bash = m_RoomBtn[i].GetComponent<BaseValue>();
                bash.BaseShort = gameList[i].wServerPort;
                bash.BaseString = gameList[i].szUri;
                bash.BaseInt = m_RoomData.goldList[i];
                bash.BaseInt_5 = i;
                bash.BaseInt_6 = 2;
                ClickRoom(m_RoomBtn[i]);
                return true;
            }
        }

        return false;
    }

    void OnDestroy() {
        Define.DeleteChild(m_MatchParent);
    }
}
