/*
 * Drives the lobby's main hall screen. Awake looks up each child widget by path and binds its
 * click and press handlers. Start records the resting and target positions of the moving sections
 * and builds paused, reusable tweens. The game-list component then calls back into
 * AfterItemsLoaded to play the entrance animation. Header, background and bottom bar visibility
 * follow m_CurTop, and ResetTop re-applies that state after every change. Shop, Task and User
 * views sit on the m_TypeList stack so ClickReturn can unwind them, while m_CurType tells whether
 * the game list or a game's mode panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DRAVOLIN.UI;

/// <summary>
/// Must sit on a root whose children match the paths used in Awake and Start. A missing child makes
/// FindChild return null, and the member access that follows throws.
/// </summary>
public class GameMainWindowModule : MonoBehaviour {
    /// <summary>
    /// Header states. m_CurTop holds the current one and ResetTop switches on it. Top_Active and
    /// Top_GameItem have no case of their own and fall to its default branch.
    /// </summary>
    public enum Top_Type {
        Top_Shop,
        Top_Task,
        Top_Active,
        Top_User,
        Top_VIP,
        Top_Hall,
        Top_GameItem
    }
    /// <summary>
    /// 工具条Tip
    /// </summary>
    public static Transform Rmb { get; private set; }
    /// <summary>
    /// Rmb and Gold are assigned in Awake from the tip trigger nodes so other code can locate the
    /// currency counters. They stay null until an instance has run Awake.
    /// </summary>
    public static Transform Gold { get; private set; }
    /// <summary>
    /// World position captured once in Awake, before the entrance tween moves the header. It is not
    /// refreshed afterwards.
    /// </summary>
    public static Vector3 CupWordPosition { get; private set; }
    /// <summary>
    /// Game list component. Awake hands it ClickRoom, ClickReturn, GotoMode and AfterItemsLoaded as
    /// callbacks, so list clicks and load completion come back into this class.
    /// </summary>
    public Elem_PannelGame _elemPannelGame; //游戏列表元素
    Transform m_GameListParent; //游戏列表元素

    //top ****************************************   
    GameObject m_notice;//Button  
    GameObject m_ImageList;
    GameObject m_Top_List_Shop;
    GameObject m_Top_List_Task;
    GameObject m_Top_List_User;
    Text m_niceName;//text
    GameObject m_Btn_Return;//Button 
    GameObject m_Btn_Add_Glod;
    GameObject m_Btn_Add_Rmb;

    GameObject m_Bg_0;//Image
    GameObject m_Top_Bg_0;
    GameObject m_Top_Bg_1;

    Elem_PlayerFace m_FaceList;
    Image m_TitleImage;
    //ButtonList
    Text m_gold, m_Rmb, m_Exchage;//Text 
    Transform m_BtnList;//Transform
    /// <summary>
    /// Header state read by ResetTop and ResetBg. Callers set it first, then call ResetTop.
    /// </summary>
    Top_Type m_CurTop = Top_Type.Top_Hall;
    GameObject m_Panel_Game;
    GameObject m_Mask;
    Image m_Bg_Mask_0;
    GameObject m_Bg_Mask_1;
    GameObject m_NoticeTag;

    GameObject m_btn_PaPaLe;
    GameObject m_Effect_PapaLe;
    GameObject m_Icon_Papale;
    PapaleView papaleView;

    GameObject m_Btn_QRcode;
    GameObject m_Icon_QRcode;

    GameObject m_MatchRoomLace_Left;
    GameObject m_MatchRoomLace_Right;
    //动画相关
    Transform m_Move_Top, m_Move_Title, m_Move_Bottom_Image, m_Move_Bottom_Btn, m_Move_More;
    /// <summary>
    /// Paired positions for the title, bottom bar and header. Values read in Start from the live
    /// transforms are where each section starts. Values read from the Pos_* marker children are
    /// where each section is moved to.
    /// </summary>
    Vector3 pos_title_down, pos_title_up;
    Vector3 pos_bottom_up, pos_bottom_down;
    Vector3 pos_top_down, pos_top_up;
    Vector3 pos_item, pos_btns, pos_gamelist;
    /// <summary>
    /// Toggled by ClickMore; true while the extra button row is slid out.
    /// </summary>
    bool m_bClickMore = false;

    /// <summary>
    /// Panel_Game while the game list is shown and Panel_Mode after OpenPanelMode. ClickReturn
    /// branches on it.
    /// </summary>
    Panel_Type m_CurType = Panel_Type.Panel_Game;

    List<GameObject> m_HideBtnList = new List<GameObject>();//当前隐藏的按钮列表

    List<int> m_listGray = new List<int>() { 0 };

    /// <summary>
    /// Stack of opened Shop, Task and User views. Each type is pushed at most once, because every
    /// push checks IndexOf first, and ClickReturn pops from the end. VIP is never pushed.
    /// </summary>
    List<Top_Type> m_TypeList = new List<Top_Type>();
    GameObject rmbTip;
    GameObject goldTip;
    GameObject cupTip;

    bool m_bChoiceGameMode = false;

    Image vipIcon;

    VipView m_Panel_Vip;

    GameObject m_Effect_Gold;

    /// <summary>
    /// Prefab instances created by ClickPapale and ClickVIP; OnDestroy destroys them.
    /// </summary>
    List<GameObject> m_CopyList = new List<GameObject>();

    /// <summary>
    /// Caches widgets and wires handlers. Start and several click handlers read these fields, so
    /// they assume Awake has completed.
    /// </summary>
    void Awake() {
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open("");
        keyboard.active = false;
        m_HideBtnList.Clear();
        //top ****************************************      
        GameObject obj = transform.FindChild("Top/Face").gameObject;
        if (obj != null)
            m_FaceList = obj.GetComponent<Elem_PlayerFace>();

        obj = transform.FindChild("Top/Face/Image").gameObject;
        // Define.m_bShow gates many widgets here. When it is false, the face image, help, more,
        // notice, activity, VIP, exchange and share buttons stay hidden, and the press tips never
        // appear.
        obj.SetActive(Define.m_bShow);

        m_niceName = transform.FindChild("Top/Nickname").GetComponent<Text>();
        //ButtonList********************************
        m_gold = transform.FindChild("Top/Fram/GoldNumber").GetComponent<Text>();
        m_Rmb = transform.FindChild("Top/Fram/RmbNum").GetComponent<Text>();
        m_Exchage = transform.FindChild("Top/Fram/ExchangeNum").GetComponent<Text>();
        obj = transform.FindChild("Top/Fram/Set").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj);
        EventTriggerListener.Get(obj).onClick = ClickSet;

        obj = transform.FindChild("Top/Fram/Help").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj);
        obj.SetActive(Define.m_bShow);
        EventTriggerListener.Get(obj).onClick = ClickHelp;

        m_Btn_Return = transform.FindChild("Top/Return").gameObject;
        EventTriggerListener.Get(m_Btn_Return).onClick = ClickReturn;

        rmbTip = transform.FindChild("Top/Fram/RmbTip").gameObject;
        goldTip = transform.FindChild("Top/Fram/GoldTip").gameObject;
        cupTip = transform.FindChild("Top/Fram/CupTip").gameObject;

        m_Effect_Gold = transform.FindChild("Top/Fram/coin_all").gameObject;
        m_Effect_Gold.SetActive(false);

        rmbTip.SetActive(false);
        goldTip.SetActive(false);
        cupTip.SetActive(false);
        //货币提示
        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowRmbTip").gameObject).onDown = (GameObject f) =>
        {
            if (rmbTip != null) rmbTip.SetActive(Define.m_bShow);
        };
        Rmb = transform.FindChild("Top/Fram/ShowRmbTip");
        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowRmbTip").gameObject).onUp = (GameObject f) =>
        {
            if (rmbTip != null) rmbTip.SetActive(false);
        };

        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowGoldTip").gameObject).onDown = (GameObject f) =>
         {
             if (goldTip != null) goldTip.SetActive(Define.m_bShow);
         };
        Gold = transform.FindChild("Top/Fram/ShowGoldTip");
        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowGoldTip").gameObject).onUp = (GameObject f) =>
         {
             if (goldTip != null) goldTip.SetActive(false);
         };
        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowCupTip").gameObject).onDown = (GameObject f) =>
         {
             if (cupTip != null) cupTip.SetActive(Define.m_bShow);
         };
        CupWordPosition = transform.FindChild("Top/Fram/ShowCupTip").position;
        EventTriggerListener.Get(transform.FindChild("Top/Fram/ShowCupTip").gameObject).onUp = (GameObject f) =>
         {
             if (cupTip != null) cupTip.SetActive(false);
         };

        // Both add buttons lead into the shop: gold through ClickAddGlod, rmb through ClickAddRmb,
        // which forwards to ClickPay.
        m_Btn_Add_Glod = transform.FindChild("Top/Fram/Add_Glod").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_Btn_Add_Glod);
        EventTriggerListener.Get(m_Btn_Add_Glod).onClick = ClickAddGlod;
        m_Btn_Add_Rmb = transform.FindChild("Top/Fram/Add_Rmb").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_Btn_Add_Rmb);
        EventTriggerListener.Get(m_Btn_Add_Rmb).onClick = ClickAddRmb;
        //顶部背景
        m_Top_Bg_0 = transform.FindChild("Top/Bg_0").gameObject;
        m_Top_Bg_1 = transform.FindChild("Top/Bg_1").gameObject;

        m_ImageList = transform.FindChild("Top/ImageList").gameObject;
        m_Top_List_Shop = transform.FindChild("Top/ImageList/Shop").gameObject;
        m_Top_List_Task = transform.FindChild("Top/ImageList/Task").gameObject;
        m_Top_List_User = transform.FindChild("Top/ImageList/User").gameObject;

        /*****************************按钮区域******************/
        m_BtnList = transform.FindChild("Bottom/Scroll/BtnList");
        Assist.GetComponentForce<MyMask>(transform.FindChild("Bottom/Scroll").gameObject).showMaskGraphic = true;
        obj = transform.FindChild("Bottom/More").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_5;
        obj.SetActive(Define.m_bShow);
        EventTriggerListener.Get(obj).onClick = ClickMore;
        m_Move_More = transform.FindChild("Bottom/More/Image");
        m_NoticeTag = transform.FindChild("Bottom/More/Tag").gameObject;

        m_notice = transform.FindChild("Bottom/Scroll/BtnList/Notice").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_notice).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(m_notice).onClick = ClickNotice;
        m_notice.SetActive(Define.m_bShow);

        obj = transform.FindChild("Bottom/Scroll/BtnList/Activity").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        obj.SetActive(Define.m_bShow);
        EventTriggerListener.Get(obj).onClick = ClickActive;

        obj = transform.FindChild("Bottom/Scroll/BtnList/VIP").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickVIP;
        obj.SetActive(Define.m_bShow);

        obj = transform.FindChild("Bottom/Scroll/BtnList/Bank").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickBank;
        obj.SetActive(false);
        // The pay button's click target is its PayBg child, not the Pay node itself.
        obj = transform.FindChild("Bottom/Scroll/BtnList/Pay/PayBg").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj);
        EventTriggerListener.Get(obj).onClick = ClickPay;

        obj = transform.FindChild("Bottom/Scroll/BtnList/Task").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickTask;

        obj = transform.FindChild("Bottom/Scroll/BtnList/Exchange").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickExchange;
        obj.SetActive(Define.m_bShow);

        obj = transform.FindChild("Bottom/Scroll/BtnList/Share").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickShare;
        obj.SetActive(Define.m_bShow);

        obj = transform.FindChild("Bottom/Scroll/BtnList/Sign").gameObject;
        Assist.GetComponentForce<ButtonScal>(obj).type = ButtonScal.ButtonType.TYPE_MIN;
        EventTriggerListener.Get(obj).onClick = ClickSign;

        obj = transform.FindChild("BottomImage/Room/RoomBtn").gameObject;
        EventTriggerListener.Get(obj).onClick = ClickPersonalRoom;

        //Panel
        m_Bg_0 = transform.FindChild("Backround").gameObject;
        m_Bg_Mask_0 = transform.FindChild("Backround/Image").GetComponent<Image>();

        m_Bg_Mask_1 = transform.FindChild("Backround_1/Image").gameObject;

        m_Mask = transform.FindChild("Mask").gameObject;

        m_Panel_Game = transform.FindChild("Center/Panel_Game").gameObject;
        m_GameListParent = transform.FindChild("Center/Panel_Game/GameList");
        _elemPannelGame = m_Panel_Game.GetComponent<Elem_PannelGame>();
        // From here on the list drives flow through these callbacks. AfterItemsLoaded later reads
        // m_GameListParent, m_Mask and _elemPannelGame, which are all set by this point.
        _elemPannelGame.Init(this, ClickRoom, ClickReturn, GotoMode, AfterItemsLoaded);
        //动画相关
        m_Move_Top = transform.FindChild("Top");
        m_Move_Title = transform.FindChild("Title");
        m_TitleImage = transform.FindChild("Title/Image").GetComponent<Image>();
        m_Move_Bottom_Image = transform.FindChild("BottomImage");
        m_Move_Bottom_Btn = transform.FindChild("Bottom");

        //巴巴乐
        m_btn_PaPaLe = transform.FindChild("Papale").gameObject;
        EventTriggerListener.Get(m_btn_PaPaLe).onClick = ClickPapale;
        EventTriggerListener.Get(transform.FindChild("Papale/papaleEffect/Button").gameObject).onClick = ClickPapale;
        m_Effect_PapaLe = transform.FindChild("Papale/papaleEffect").gameObject;
        m_Icon_Papale = transform.FindChild("Papale/Image").gameObject;

        m_Btn_QRcode = transform.FindChild("Qrcode").gameObject;
        EventTriggerListener.Get(m_Btn_QRcode).onClick = ClickQRcode;
        m_Icon_QRcode = transform.FindChild("Qrcode/Image").gameObject;
        // The QR button starts hidden, and ResetTop keeps it hidden in every state.
        m_Btn_QRcode.gameObject.SetActive(false);

        // ResetTop controls this icon's sprite and alpha according to the player's VIP state.
        vipIcon = transform.FindChild("Top/Face/VIPIcon").GetComponent<Image>();
    }
    /// <summary>
    /// Runs after Awake. It captures positions before any tween moves a section, because the
    /// current positions become the return targets used later by ClickReturn and OpenPanelMode.
    /// </summary>
    void Start() {
        //配置动画参数
        pos_title_down = transform.FindChild("Pos_Title").position;
        pos_bottom_up = transform.FindChild("Pos_Bottom").position;
        pos_top_down = transform.FindChild("Pos_Top").position;
        pos_item = transform.FindChild("Pos_GameItem").position;
        pos_title_up = m_Move_Title.position;
        pos_btns = transform.Find("Pos_Btns").position;
        pos_bottom_down = m_Move_Bottom_Btn.position;
        pos_gamelist = m_GameListParent.position;
        pos_top_up = m_Move_Top.position;

        //初始化
        m_Btn_Add_Glod.SetActive(true);
        m_Btn_Add_Rmb.SetActive(true);
        ResetTop();
        // Fades the background mask image to transparent over 1 s. This tween plays immediately
        // and is not kept for replay.
        var t_bg = m_Bg_Mask_0.DOFade(0, 1);
        t_bg.SetEase(global::DG.Tweening.Ease.InExpo);
        // Moves BtnList to local X -530 over 0.5 s. Auto-kill is off and the tween is paused, so
        // ClickMore's DOPlayForward and DOPlayBackwards on the same target can replay it in either
        // direction any number of times.
        var t_btnList = m_BtnList.DOLocalMoveX(-530, 0.5f);
        t_btnList.SetEase(Ease.InOutElastic);
        t_btnList.SetAutoKill(false);
        t_btnList.Pause();
        // Reusable tween for the bottom image toward pos_bottom_up. MoveImage, the Hall state and
        // ClickReturn play it forward; Shop, Task, User, VIP and GotoMode play it backwards.
        var t_bottomImage = m_Move_Bottom_Image.DOMoveY(pos_bottom_up.y, 0.3f);
        t_bottomImage.SetEase(global::DG.Tweening.Ease.InOutBack);
        t_bottomImage.SetAutoKill(false);
        t_bottomImage.Pause();
        // The More arrow rotates 180° over 0.2 s and is toggled together with BtnList.
        var t_RotateMore = m_Move_More.DORotate(new Vector3(0, 0, 180), 0.2f);
        t_RotateMore.SetAutoKill(false);
        t_RotateMore.Pause();
        //监听巴巴乐
        LobbyResolveData.Instance.m_PapaleFreeTimeEvent += SetPapaEffect;
    }
    /// <summary>
    /// 加载后执行的动作
    /// </summary>
    void AfterItemsLoaded() {
        MoveGameUI_Start();
        Invoke("MoveImage", 0.2f);
        UpdateLineNum();
        m_Mask.SetActive(true);
    }

    /// <summary>
    /// Timeline after the call: the header drops over 0.3 s, the buttons start at 0.2 s, and the
    /// title starts at 0.3 s and lands at about 0.5 s. The bottom image replays its paused tween
    /// from Start.
    /// </summary>
    void MoveImage() {
        //游戏item的动画
        MoveGameUI_Moveing();

        //顶部区域
        var t_Top = m_Move_Top.DOMoveY(pos_top_down.y, 0.3f);
        t_Top.SetEase(Ease.OutBack);
        //标题区域+*
        var t_Title = m_Move_Title.DOMoveY(pos_title_down.y, 0.2f);
        t_Title.SetEase(Ease.OutBack);
        t_Title.SetDelay(0.3f);
        //按钮区域
        var t_Btns = m_Move_Bottom_Btn.DOMoveY(pos_btns.y, 0.3f);
        t_Btns.SetEase(Ease.OutBack);
        t_Btns.SetDelay(0.2f);
        //下面的图片
        m_Move_Bottom_Image.DOPlayForward();
    }

    /// <summary>
    /// The background is on for Hall, Shop, Task, User and VIP, and off for Top_Active and
    /// Top_GameItem.
    /// </summary>
    void ResetBg() {
        if (m_CurTop == Top_Type.Top_Hall || m_CurTop == Top_Type.Top_Shop || m_CurTop == Top_Type.Top_Task || m_CurTop == Top_Type.Top_User || m_CurTop == Top_Type.Top_VIP)
            m_Bg_0.SetActive(true);
        else
            m_Bg_0.SetActive(false);
    }

    /// <summary>
    /// Hides every header part first, then turns on only the parts for m_CurTop and moves the
    /// bottom bar and Center to match. Because of the reset, calling it twice in a row gives the
    /// same visible result.
    /// </summary>
    void ResetTop() {
        m_ImageList.SetActive(false);
        m_FaceList.gameObject.SetActive(false);
        m_Btn_Return.SetActive(false);
        m_niceName.gameObject.SetActive(false);
        m_Top_Bg_0.SetActive(false);
        m_Top_Bg_1.SetActive(false);

        // In the hall the papale button follows Define.m_bShow. The QR button ends hidden in every
        // branch.
        if (m_CurTop == Top_Type.Top_Hall) {
            m_btn_PaPaLe.SetActive(Define.m_bShow);
            m_Btn_QRcode.SetActive(Define.m_bShow);
            m_Btn_QRcode.SetActive(false);
        }
        else {
            m_btn_PaPaLe.SetActive(false);
            m_Btn_QRcode.SetActive(false);
        }
        m_TitleImage.gameObject.SetActive(false);

        // The icon is shown only with remaining VIP time and a level from 1 to 10; the sprite
        // arrives through a callback. With time left but a level outside that range, the icon
        // keeps its previous sprite and alpha.
        if (Player.Instance.VIP_ResidueTime > 0) {
            if (Player.Instance.VIP_Level > 0 && Player.Instance.VIP_Level < 11) {
                Global.Instance.NumList.FindVipTip(Player.Instance.VIP_Level, (icon) =>
                {
                    this.vipIcon.sprite = icon;
                    this.vipIcon.color = new Color(1, 1, 1, 1);
                });
            }
        }
        else {
            this.vipIcon.color = new Color(1, 1, 1, 0);
        }

        switch (m_CurTop) {
            // Requires m_Panel_Vip to be set, which ClickVIP ensures before selecting this state.
            // The currency add buttons hidden here are turned back on by ClickReturn. Center is
            // moved to world y 1 and restored in ClickReturn.
            case Top_Type.Top_VIP:
                m_Btn_Add_Glod.gameObject.SetActive(false);
                m_Btn_Add_Rmb.gameObject.SetActive(false);
                m_FaceList.gameObject.SetActive(false);
                m_niceName.gameObject.SetActive(false);
                m_Top_Bg_0.SetActive(false);
                m_Top_Bg_1.SetActive(true);
                m_ImageList.SetActive(true);
                m_ImageList.transform.FindChild("Shop").gameObject.SetActive(false);
                m_ImageList.transform.FindChild("Task").gameObject.SetActive(false);
                m_ImageList.transform.FindChild("User").gameObject.SetActive(false);
                m_ImageList.transform.FindChild("vip").gameObject.SetActive(true);
                m_Btn_Return.SetActive(true);

                transform.FindChild("Center").DOMoveY(1, 0.3f);
                m_Move_Bottom_Image.DOPlayBackwards();
                m_Move_Bottom_Btn.DOMoveY(pos_bottom_down.y, 0.5f);
                m_Panel_Vip.Show();
                break;
            // HideMask releases the input mask raised during loading or a click. The buttons rise
            // with the same 0.3 s OutBack and 0.2 s delay that MoveImage uses.
            case Top_Type.Top_Hall:
                m_niceName.gameObject.SetActive(true);
                m_TitleImage.gameObject.SetActive(true);
                HideMask();
                m_FaceList.gameObject.SetActive(true);
                m_Top_Bg_0.SetActive(true);
                var t_up = m_Move_Bottom_Btn.DOMoveY(pos_btns.y, 0.3f);
                t_up.SetEase(Ease.OutBack);
                t_up.SetDelay(0.2f);
                m_Move_Bottom_Image.DOPlayForward();
                break;
            // Shop also starts a 0.5 s move of the bottom buttons. The block after the switch then
            // starts a 0.3 s move to the same y for Shop, Task and User.
            case Top_Type.Top_Shop:
                HideAllImageList();
                m_Top_List_Shop.SetActive(true);
                m_Top_Bg_1.SetActive(true);
                m_ImageList.SetActive(true);
                m_Btn_Return.SetActive(true);
                m_Top_List_Shop.SetActive(true);
                m_Move_Bottom_Btn.DOMoveY(pos_bottom_down.y, 0.5f);
                break;
            case Top_Type.Top_Task:
                HideAllImageList();
                m_Top_List_Task.SetActive(true);
                m_Top_Bg_1.SetActive(true);
                m_ImageList.SetActive(true);
                m_Btn_Return.SetActive(true);
                m_Top_List_Task.SetActive(true);
                break;
            case Top_Type.Top_User:
                HideAllImageList();
                m_Top_List_User.SetActive(true);
                m_Top_Bg_1.SetActive(true);
                m_ImageList.SetActive(true);
                m_Btn_Return.SetActive(true);
                m_Top_List_User.SetActive(true);

                break;
            // Reached for Top_Active and Top_GameItem: shows the return button, nickname, Bg_0 and
            // the title image.
            default:
                m_Btn_Return.SetActive(true);
                m_niceName.gameObject.SetActive(true);
                m_Top_Bg_0.SetActive(true);
                m_TitleImage.gameObject.SetActive(true);
                break;
        }
        // The shop, task and user views cover the lower area, so the bottom buttons slide down and
        // the bottom image plays backwards.
        if (m_CurTop == Top_Type.Top_Shop || m_CurTop == Top_Type.Top_Task || m_CurTop == Top_Type.Top_User) {
            var t_down = m_Move_Bottom_Btn.DOMoveY(pos_bottom_down.y, 0.3f);
            t_down.SetEase(Ease.OutBack);
            m_Move_Bottom_Image.DOPlayBackwards();//下面的图片
        }
        ResetBg();
    }

    /// <summary>
    /// Turns off every header label before one is switched on. The vip label is found by name on
    /// each call rather than cached.
    /// </summary>
    void HideAllImageList() {
        m_Top_List_Shop.SetActive(false);
        m_ImageList.transform.FindChild("vip").gameObject.SetActive(false);
        m_Top_List_Task.SetActive(false);
        m_Top_List_User.SetActive(false);
    }

    #region 点击拼装
    /// <summary>
    /// The id is not read; the state always becomes Top_GameItem, which ResetTop handles in its
    /// default branch and ResetBg treats as having no background.
    /// </summary>
    void SetTopTypeBySceneID(int id) {
        m_CurTop = Top_Type.Top_GameItem;
    }

    /// <summary>
    /// Completion step for the title rising in ClickReturn: it drops the title back to
    /// pos_title_down.
    /// </summary>
    void MoveTitleImage() {
        var t_Title = m_Move_Title.DOMoveY(pos_title_down.y, 0.2f);
        t_Title.SetEase(Ease.OutBack);
    }

    /// <summary>
    /// The null check lets other code call these before Awake has cached the mask. While active,
    /// the mask covers the screen and blocks clicks.
    /// </summary>
    public void ShowMask() {
        if (m_Mask != null) {
            m_Mask.SetActive(true);
        }
    }
    public void HideMask() {
        if (m_Mask != null) {
            m_Mask.SetActive(false);
        }
    }

    /// <summary>
    /// Button that AnimationClick scales when GotoMode runs. It is assigned from outside and must
    /// be non-null by then.
    /// </summary>
    public GameObject m_ClickBtn;

    /// <summary>
    /// Shrinks the button to 0.6 over 0.2 s, then after a 0.2 s delay grows it back to 1 over 0.1
    /// s. The action runs when the second tween ends, about 0.3 s after the click. The mask goes up
    /// at once so no other click lands meanwhile; ConnectRoom lowers it afterwards.
    /// </summary>
    void AnimationClick(GameObject button, TweenCallback action) {
        //做个放大的动画效果
        float d_time = 0.2f;
        button.transform.DOScale(0.6f, d_time);
        var t = button.transform.DOScale(1f, d_time / 2).SetDelay(d_time);
        t.OnComplete(action);
        m_Mask.SetActive(true);
    }

    public void SetPanelGame(bool v) {
        m_Panel_Game.SetActive(v);
    }
    /// <summary>
    /// Maps a header type to the hall dialog it opened and hides that dialog: Shop to Pay, Task to
    /// Task, and any other type to PlayerSet.
    /// </summary>
    void CloseTop(Top_Type type) {
        DialogType t_dialogType = DialogType.PlayerSet;
        if (type == Top_Type.Top_Shop) {
            t_dialogType = DialogType.Pay;
        } else if (type == Top_Type.Top_Task) {
            t_dialogType = DialogType.Task;
        }
        Global.Instance.m_UI_Hall.Hide(t_dialogType);
    }
    #endregion 
    #region 顶部点击
    /// <summary>
    /// Back button handler, also called with null by HideOtherPanel and GotoShop. It unwinds one
    /// stack level, or leaves VIP or the mode panel.
    /// </summary>
    private void ClickReturn(GameObject btn) {
        Global.Instance.PlaySound(SoundType.Sound_Back);
        // Pops the newest stack entry into m_CurTop. With an empty stack m_CurTop is unchanged,
        // which is how the VIP state reaches the cleanup further down.
        int index = m_TypeList.Count - 1;
        if (index >= 0) {
            m_CurTop = m_TypeList[index];
            m_TypeList.RemoveAt(index);
        }
        var t = m_Move_Top.DOMoveY(pos_top_down.y, 0.3f).SetEase(Ease.OutBack);
        m_Move_Title.gameObject.SetActive(true);

        // Example: stack [Shop] sets m_CurTop to Shop and empties the stack; the Pay dialog is
        // hidden, the state returns to Hall and the game panel shows. Stack [Task, Shop] closes
        // Shop and makes Task current, and Task stays on the stack.
        if (m_CurTop == Top_Type.Top_Shop || m_CurTop == Top_Type.Top_Task || m_CurTop == Top_Type.Top_User) {
            CloseTop(m_CurTop);
            if (m_TypeList.Count == 0) {
                m_CurTop = Top_Type.Top_Hall;
                SetPanelGame(true);
            }
            else {
                m_CurTop = m_TypeList[m_TypeList.Count - 1];
            }
            ResetTop();
        }

        // ****************************************   
        if (m_CurType == Panel_Type.Panel_Game) {
            if (m_CurTop == Top_Type.Top_VIP) {
                m_ImageList.transform.FindChild("vip").gameObject.SetActive(false);
                m_FaceList.gameObject.SetActive(true);
                m_niceName.gameObject.SetActive(true);
                m_Top_Bg_0.SetActive(true);
                m_Top_Bg_1.SetActive(false);
                m_Btn_Return.SetActive(false);
                m_ImageList.SetActive(false);

                // Undoes the Center move from ResetTop's VIP case by zeroing its anchored offset
                // and size.
                transform.FindChild("Center").GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                transform.FindChild("Center").GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                m_Move_Bottom_Image.DOPlayForward();
                var t_up = m_Move_Bottom_Btn.DOMoveY(pos_btns.y, 0.3f);
                t_up.SetEase(Ease.OutBack);
                t_up.SetDelay(0.2f);
                m_Panel_Vip.Close();
                m_CurTop = Top_Type.Top_Hall;
                ResetTop();
                m_Btn_Add_Glod.SetActive(true);
                m_Btn_Add_Rmb.SetActive(true);
            }
        }
        else if (m_CurType == Panel_Type.Panel_Mode) {
            m_Btn_Add_Glod.SetActive(true);
            m_Btn_Add_Rmb.SetActive(true);
            m_Panel_Game.SetActive(true);
            m_CurTop = Top_Type.Top_Hall;
            ResetTop();
            m_GameListParent.position = pos_gamelist;
            MoveGameUI_Moveing();
            m_Move_Bottom_Image.DOPlayForward();//下面的图片
            var t_up = m_Move_Bottom_Btn.DOMoveY(pos_btns.y, 0.3f);
            t_up.SetEase(Ease.OutBack);
            t_up.SetDelay(0.2f);
            m_CurType = Panel_Type.Panel_Game;
            var t_title = m_Move_Title.DOMoveY(pos_title_up.y, 0.2f).OnComplete(MoveTitleImage);
        }
    }

    /// <summary>
    /// Relies on the paused tweens created in Start; the first click plays them forward and the
    /// next one reverses them.
    /// </summary>
    void ClickMore(GameObject btn) {
        m_bClickMore = !m_bClickMore;
        if (m_bClickMore) {
            m_BtnList.DOPlayForward();
            m_Move_More.DOPlayForward();
        }
        else {
            m_BtnList.DOPlayBackwards();
            m_Move_More.DOPlayBackwards();
        }
    }
    void ClickQRcode(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.QRcode);
        m_Icon_QRcode.SetActive(false);
    }
    /// <summary>
    /// Loads the prefab asynchronously. The first call instantiates it under this object at local z
    /// -200, caches the view and registers the instance for destruction; later calls reuse the
    /// cached view.
    /// </summary>
    void ClickPapale(GameObject btn) {
        //加载巴巴乐
        Global.Instance.PrefabManager.Load_Papale((GameObject item) =>
        {
            if (papaleView == null) {
                GameObject papale = GameObject.Instantiate<GameObject>(item);
                papale.SetActive(true);
                papale.transform.SetParent(transform, false);
                papale.transform.localPosition = new Vector3(0, 0, -200);
                papale.transform.localScale = Vector3.one;
                papaleView = papale.AddComponent<PapaleView>();
                m_CopyList.Add(papale);
                papaleView.Show();
            }
            else {
                papaleView.Show();
            }
        });
    }
    void ClickShare(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.Share);
    }
    void ClickSign(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.Sign);
    }
    /// <summary>
    /// Reached from the face click bound in InitUserInfo, and ignored when Define.m_bShow is false.
    /// </summary>
    private void ClickUser(GameObject btn) {
        if (!Define.m_bShow) return;
        HideOtherPanel();
        m_CurTop = Top_Type.Top_User;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);
        ResetTop();
        Global.Instance.m_UI_Hall.Show(DialogType.PlayerSet);
    }
    private void ClickHelp(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.GameRule, 5);
    }
    /// <summary>
    /// 进入约战房
    /// </summary>
    private void ClickPersonalRoom(GameObject btn) {
        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FramePersonalHall);
    }
    /// <summary>
    /// Top_VIP is set inside the load callback, so m_Panel_Vip exists before ResetTop calls Show on
    /// it. The instance is parented under the Panel_vip child.
    /// </summary>
    void ClickVIP(GameObject button) {
        Global.Instance.PlaySound(SoundType.Sound_Btn);
        Global.Instance.PrefabManager.Load_VIP((GameObject item) =>
        {
            if (m_Panel_Vip == null) {
                GameObject vip = GameObject.Instantiate<GameObject>(item);
                vip.SetActive(true);
                vip.transform.SetParent(transform.FindChild("Panel_vip"), false);
                vip.transform.localPosition = new Vector3(0, 0, 0);
                vip.transform.localScale = Vector3.one;
                m_Panel_Vip = vip.AddComponent<VipView>();
                m_CopyList.Add(vip);
                m_CurTop = Top_Type.Top_VIP;
                ResetTop();
            }
            else {
                m_CurTop = Top_Type.Top_VIP;
                ResetTop();
            }
        });
    }


    /// <summary>
    /// A zero bBankExists opens the password creation dialog before the bank itself can be used.
    /// </summary>
    private void ClickBank(GameObject btn) {
        if (Player.Instance.bBankExists == 0) {
            Global.Instance.Dialog.Show(DialogType.Bank_CreatPassword);
        }
        else {
            Global.Instance.Dialog.Show(DialogType.Bank_Main);
        }
    }

    /// <summary>
    /// If Task, Shop or User is on the stack, one ClickReturn pops the newest entry. With two
    /// entries stacked, the older one remains underneath the view that is opened next.
    /// </summary>
    void HideOtherPanel() {
        if (m_TypeList.IndexOf(Top_Type.Top_Task) >= 0 || m_TypeList.IndexOf(Top_Type.Top_Shop) >= 0 || m_TypeList.IndexOf(Top_Type.Top_User) >= 0) {
            ClickReturn(null);
        }
    }
    /// <summary>
    /// The header is updated and the waiting dialog shown only when the hall accepts the Task
    /// dialog. Otherwise Task stays pushed and current without a ResetTop.
    /// </summary>
    private void ClickTask(GameObject btn) {
        HideOtherPanel();
        m_CurTop = Top_Type.Top_Task;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);

        if (Global.Instance.m_UI_Hall.Show(DialogType.Task)) {
            Global.Instance.Dialog.Show(DialogType.Waiting);
            ResetTop();
        }
    }
    private void ClickActive(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.Active, 1);
    }
    private void ClickSet(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.GameSet);
    }
    /// <summary>
    /// Clears the tag on the More button and asks the server for a user message update.
    /// </summary>
    private void ClickNotice(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.Active);
        UpdateNoticeImage(false);
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserMsg_Update);
    }
    /// <summary>
    /// ClickPay, ClickRoomCard, ClickExchange and ClickAddGlod share one pattern: close other
    /// views, push Shop, reset the header and open the Pay dialog. Only the page argument differs:
    /// 3 here, 7, 1 and 2 in the others.
    /// </summary>
    public void ClickPay(GameObject btn) {
        HideOtherPanel();
        m_CurTop = Top_Type.Top_Shop;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);
        ResetTop();
        Global.Instance.m_UI_Hall.Show(DialogType.Pay, 3);
    }
    public void ClickRoomCard() {
        HideOtherPanel();
        m_CurTop = Top_Type.Top_Shop;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);
        ResetTop();
        Global.Instance.m_UI_Hall.Show(DialogType.Pay, 7);
    }
    void ClickExchange(GameObject btn) {
        HideOtherPanel();
        m_CurTop = Top_Type.Top_Shop;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);
        ResetTop();
        Global.Instance.m_UI_Hall.Show(DialogType.Pay, 1);
    }
    void ClickAddGlod(GameObject btn) {
        HideOtherPanel();
        m_CurTop = Top_Type.Top_Shop;
        if (m_TypeList.IndexOf(m_CurTop) < 0) m_TypeList.Add(m_CurTop);
        ResetTop();
        Global.Instance.m_UI_Hall.Show(DialogType.Pay, 2);
    }
    void ClickAddRmb(GameObject btn) {
        ClickPay(btn);
    }

    #endregion
    //游戏列表动画
    int m_MoveNum = 4;
    /// <summary>
    /// Items below index m_MoveNum start transparent so they can fade in; the rest are made fully
    /// visible. Items without a CanvasGroup are left as they are.
    /// </summary>
    void MoveGameUI_Start() {
        for (int i = 0; i < m_GameListParent.childCount; i++) {
            Transform obj = m_GameListParent.GetChild(i);
            var cg = obj.GetComponent<CanvasGroup>();
            if (i >= m_MoveNum) {
                if (cg != null)
                    cg.alpha = 1;
            }
            else
                if (cg != null)
                    cg.alpha = 0;
        }
    }
    /// <summary>
    /// Each of the first four items records its layout x, jumps to pos_item and slides back over
    /// 0.5 s, with a delay of 0.2 s per index while fading in. The item at moveCount gets
    /// MoveGameUI_End: index 3 normally, index 1 with two children. With no children, moveCount is
    /// -1 and no item carries the callback.
    /// </summary>
    void MoveGameUI_Moveing() {
        _elemPannelGame.cg.alpha = 1;
        // The layout group is disabled during the tweens so it does not snap the items back.
        // MoveGameUI_End re-enables it.
        m_GameListParent.GetComponent<HorizontalLayoutGroup>().enabled = false;
        float[] positions = new float[m_MoveNum];
        int moveCount = 3;
        if (m_GameListParent.childCount < m_MoveNum)
            moveCount = m_GameListParent.childCount - 1;
        for (int i = 0; i < m_GameListParent.childCount; i++) {
            if (i >= m_MoveNum)
                break;
            Transform obj = m_GameListParent.GetChild(i);
            positions[i] = obj.position.x;
            obj.position = pos_item;
            var cg = obj.GetComponent<CanvasGroup>();
            Tweener t_i = obj.DOMoveX(positions[i], 0.5f);
            t_i.SetEase(Ease.OutBack);
            t_i.SetDelay(i * 0.2f);
            if (i == moveCount)
                t_i.OnComplete(MoveGameUI_End);
            //透明度
            if (cg != null)
                cg.DOFade(1, 0.5f);
        }
    }
    /// <summary>
    /// Runs when the last animated item lands: hands positions back to the layout and asks for the
    /// sign-in display.
    /// </summary>
    void MoveGameUI_End() {
        m_GameListParent.GetComponent<HorizontalLayoutGroup>().enabled = true;
        LobbyResolveData.Instance.ShowSign();
    }


    /// <summary>
    /// Orders game kinds by ascending wKindID, in the shape List.Sort accepts as a Comparison.
    /// </summary>
    int CompareByIndex(tagGameKind x, tagGameKind y) {
        int result = x.wKindID.CompareTo(y.wKindID);
        return result;
    }
    /// <summary>
    /// Completion step of AnimationClick started by GotoMode. It hides the list, switches to
    /// Panel_Mode and shows the current scene's mode panel. With no hall base for the scene it
    /// returns before lowering the mask.
    /// </summary>
    void OpenPanelMode() {
        m_Panel_Game.SetActive(false);
        m_Bg_Mask_1.SetActive(false);
        ResetTop();
        m_Btn_Add_Glod.SetActive(false);
        m_Btn_Add_Rmb.SetActive(false);
        m_CurType = Panel_Type.Panel_Mode;

        Hall_Base mode = _elemPannelGame.GetHallBase(Player.Instance.m_SceneID);
        if (mode == null)
            return;
        HideMask();
        // Snaps the title and header back to their starting positions so the entrance can replay
        // when ClickReturn leaves the mode panel.
        m_Move_Title.position = pos_title_up;
        m_Move_Top.position = pos_top_up;
        mode.ShowMode();
    }
    /// <summary>
    /// Called by the game list. The bottom parts slide away while the click animation runs, and the
    /// room list request is cleared before the mode panel opens.
    /// </summary>
    void GotoMode() {
        SetTopTypeBySceneID(Player.Instance.m_SceneID);
        AnimationClick(m_ClickBtn, OpenPanelMode);

        //下面的图片
        m_Move_Bottom_Image.DOPlayBackwards();
        m_Move_Bottom_Btn.DOMoveY(pos_bottom_down.y, 0.5f);
        LobbyResolveData.Instance.RequestRoomList = null;
    }
    #region 游戏Item点击***************************
    /// <summary>
    /// Room item click. It offers a higher room when one applies. Otherwise it checks gold against
    /// the room's BaseInt, stores the room and its IP and port, and connects after the click
    /// animation.
    /// </summary>
    private void ClickRoom(GameObject btn) {
        BaseValue attr = btn.GetComponent<BaseValue>(); ;
        if (attr == null)
            return;

        // When a higher room is offered, this click ends here and the dialog's callback handles
        // the connection.
        if (IsToNewRoom(attr))
            return;

        if (Player.Instance.lUserScore >= attr.BaseInt) {
            int t_rank = 0;
            // The rank passed here is always 0.
            RoomBtnData.Instance.SetBtn(Player.Instance.m_SceneID, attr, t_rank);
            Player.Instance.m_RoomGoldCondition = attr.BaseInt;
            Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(attr.BaseString);
            Global.Instance.NetworkManager.m_CurPort = attr.BaseShort;
            AnimationClick(btn, ConnectRoom);
        }
        else {
            GlobalLobby.ShowNoEnoughGoldRoomEnter();
        }
    }
    #endregion
    /// <summary>
    /// 是否跳转到更大的场
    /// </summary>
    bool IsToNewRoom(BaseValue v) {
        //步聚1：根据金币筛选出比较合适的场
        if (v == null) return false;

        if (Player.Instance.lUserScore < v.BaseInt) return false;

        //当前游戏的所有场列表
        List<tagGameServer> l_RoomList = Player.Instance.FindRoomList(Player.Instance.m_SceneID, v.BaseInt_6);

        //当前的场是在列表中，且不是最后一个
        if (v.BaseInt_5 >= l_RoomList.Count - 1) return false;

        UI_RoomData roomData = RoomBtnData.Instance.GetRoomData(Player.Instance.m_SceneID);
        //---没有服务端配置数据
        if (roomData == null) return false;

        //必须满足点击的场，即是当前场（未开放场不能进入）
        if (v.BaseInt_5 >= roomData.goldUpList.Count) return false;

        if (Player.Instance.lUserScore < roomData.goldUpList[v.BaseInt_5])
            return false;

        //步聚2：是否在可进入时间之内
        int l_StartTime = Player.Instance.m_RoomStartTime * 3600;
        int l_EndTime = l_StartTime + Player.Instance.m_RoomContinueTime;
        int curTime = DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60 + DateTime.Now.Second;

        if (curTime < l_StartTime || curTime >= l_EndTime)
            return false;

        //查找可进入的场，提示并进入
        for (int index = l_RoomList.Count - 1; index >= v.BaseInt_5 + 1; index--) {
            if (roomData.roomTimeList.IndexOf(index) < 0) continue;

            if (index < roomData.goldList.Count && Player.Instance.lUserScore >= roomData.goldList[index]) {
                string mes = string.Empty;
                // Scene 13 gets a fixed message; other scenes name the target server.
                if (Player.Instance.m_SceneID == 13) {
                    mes = "金币超出房间上限，请前往高倍场";
                }
                else {
                    mes = "土豪，请进入" + l_RoomList[index].szServerName + "游戏";
                }
                // The lambda captures the loop variable index. The method returns right after, so
                // the callback still sees the matched room's index.
                Global.Instance.Dialog.ShowTwo(mes, () =>
                {
                    Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(l_RoomList[index].szUri);
                    Global.Instance.NetworkManager.m_CurPort = l_RoomList[index].wServerPort;
                    ConnectRoom();
                });
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 比赛的详细介绍
    /// </summary>
    public static void ClickMatchDescrible(GameObject btn) {
        Global.Instance.Dialog.Show(DialogType.MatchItem);
    }
    /// <summary>
    /// 比赛开始
    /// </summary>
    public static void ClickMatchJoin(GameObject btn) {
        BaseValue obj = btn.transform.parent.GetComponent<BaseValue>();
        if (obj == null)
            return;
        if (!obj.BaseBool) {
            Global.Instance.m_UI_Hall.ShowNotice("人数已满！");
            return;
        }
        if (obj.BaseByte == 2 && Player.Instance.lUserScore < obj.BaseInt) {
            Global.Instance.m_UI_Hall.ShowNotice("金币不足！");
            return;
        }
        if (obj.BaseByte == 3 && Player.Instance.m_RmbNum < obj.BaseInt) {
            Global.Instance.m_UI_Hall.ShowNotice("元宝不足！");
            return;
        }
        Global.Instance.NetworkManager.m_CurIp = Define.DnsToIp(obj.BaseString);
        Global.Instance.NetworkManager.m_CurPort = obj.BaseShort;
        // The connection starts before the config lookup, so a missing or zero-check config only
        // skips the scene switch.
        RoomResolveData.Instance.ConnectRoom();

        if (!GameHallPrefabConfig.dic.ContainsKey((int)obj.BaseLong)) {
            Debug.Log("<color=green>[log]</color>---点击比赛，找不到场景为" + obj.BaseLong.ToString() + "的配置");
            return;
        }

        // BaseLong is cast to int and used as the config key. A non-zero clickMatchJoinCheck
        // switches the player's scene and loads it.
        GameHallPrefabConfig gameHallPrefabConfig = GameHallPrefabConfig.dic[(int)obj.BaseLong];
        if (gameHallPrefabConfig.clickMatchJoinCheck == 0) return;

        Player.Instance.m_SceneID = gameHallPrefabConfig.SceneID;

        RoomResolveData.Instance.LoadScene(null);
    }
    /// <summary>
    /// Connects to the IP and port set before the click animation and lowers the mask that
    /// AnimationClick raised.
    /// </summary>
    void ConnectRoom() {
        RoomResolveData.Instance.ConnectRoom();
        HideMask();
    }
    /// <summary>
    /// Pushes the hour-based ratio into the game list's online counts.
    /// </summary>
    public void UpdateLineNum() {
        _elemPannelGame.UpdateLineNum(GetLineRatByHour());
    }
    /// <summary>
    /// Returns 1 plus an offset chosen by local hour. Every hour from 0 to 23 has a case, so the
    /// result ranges from 1.01 to 2.0: hour 3 gives 1.01, hour 12 gives 1.55 and hour 19 gives 2.0.
    /// </summary>
    public static float GetLineRatByHour() {
        //player line number change
        int hour = DateTime.Now.Hour;//0--23
        float rates = 1;//人数比例
        switch (hour) {
            case 0:
                rates += 0.1f;
                break;
            case 1:
                rates += 0.06f;
                break;
            case 2:
                rates += 0.03f;
                break;
            case 3:
                rates += 0.01f;
                break;
            case 4:
                rates += 0.03f;
                break;
            case 5:
                rates += 0.05f;
                break;
            case 6:
                rates += 0.06f;
                break;
            case 7:
                rates += 0.08f;
                break;
            case 8:
                rates += 0.1f;
                break;
            case 9://高峰期
                rates += 0.2f;
                break;
            case 10:
                rates += 0.4f;
                break;
            case 11:
                rates += 0.5f;
                break;
            case 12:
                rates += 0.55f;
                break;
            case 13://午饭后
                rates += 0.6f;
                break;
            case 14:
                rates += 0.65f;
                break;
            case 15:
                rates += 0.7f;
                break;
            case 16:
                rates += 0.7f;
                break;
            case 17:
                rates += 0.8f;
                break;
            case 18:
                rates += 0.9f;
                break;
            case 19://高峰期
                rates += 1f;
                break;
            case 20:
                rates += 0.9f;
                break;
            case 21:
                rates += 0.7f;
                break;
            case 22:
                rates += 0.5f;
                break;
            case 23:
                rates += 0.3f;
                break;
        }
        return rates;
    }
    /// <summary>
    /// Shows or hides the notice tag on the More button.
    /// </summary>
    public void UpdateNoticeImage(bool v) {
        m_NoticeTag.SetActive(v);
    }

    /// <summary>
    /// Refreshes the currency counters, face and nickname from Player and forwards the refresh to
    /// the game list.
    /// </summary>
    public void InitUserInfo() {
        m_gold.text = Define.GetFontText(Player.Instance.lUserScore, true, false);
        m_Rmb.text = Define.GetFontText(Player.Instance.m_RmbNum, true, false);
        m_Exchage.text = Define.GetFontText(Player.Instance.m_ExchangeNum, true, false);
        // Clicking the face opens the user view through ClickUser.
        m_FaceList.Init(Player.Instance.szNickName, Player.Instance.cbGender, Player.Instance.m_strFaceURL, () =>
         {
             ClickUser(null);
         }, true);

        // The VIP panel is refreshed only while it exists and is active.
        if (m_Panel_Vip != null && m_Panel_Vip.gameObject.activeSelf) {
            m_Panel_Vip.ResetView();
        }

        _elemPannelGame.InitHallUserInfo();
    }
    #region DailyGift
    /// <summary>
    /// Sets every object in m_HideBtnList to the given active state.
    /// </summary>
    public void IsHideBtnList(bool v) {
        for (int i = 0; i < m_HideBtnList.Count; i++) {
            m_HideBtnList[i].SetActive(v);
        }
    }
    /// <summary>
    /// Uses an exact, case-sensitive name comparison.
    /// </summary>
    public bool IsFindHideBtn(string name) {
        for (int i = 0; i < m_HideBtnList.Count; i++) {
            if (m_HideBtnList[i].name.Equals(name))
                return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Pops the gold counter from zero scale to (1, 0.7, 1) over 0.5 s, so it ends squashed
    /// vertically.
    /// </summary>
    public void PlayGoldEffect() {
        m_gold.transform.localScale = Vector3.zero;
        var t = m_gold.transform.DOScale(new Vector3(1, 0.7f, 1), 0.5f);
        t.SetEase(Ease.OutElastic);
    }

    #region VIP接收VIP返回
    public void Receive_VipGift(CMD_GR_GetVipPackage data) {
        if (m_Panel_Vip != null) {
            m_Panel_Vip.Receive_VipGift(data);
        }
    }
    public void Receive_VipSign(int score) {
        if (m_Panel_Vip != null) {
            m_Panel_Vip.Receive_VipSign(score);
        }

    }
    #endregion
    #region 巴巴乐

    /// <summary>
    /// Handler for the free-time event subscribed in Start.
    /// </summary>
    public void SetPapaEffect() {
        IsShowPapaEffect(true);
    }

    /// <summary>
    /// The effect and the static icon are never shown together.
    /// </summary>
    public void IsShowPapaEffect(bool v) {
        m_Effect_PapaLe.SetActive(v);
        m_Icon_Papale.SetActive(!v);
    }

    /// <summary>
    /// Closes the open dialog, unwinds one header level, then opens the shop on the same page as
    /// ClickPay.
    /// </summary>
    public void GotoShop() {
        Global.Instance.Dialog.Hide();
        ClickReturn(null);
        ClickPay(null);
    }
    #endregion

    #region 显示商店购买后的特效动画
    /// <summary>
    /// Only the gold, exchange and rmb shop types react. Turning the effect off and on restarts it;
    /// it is then moved to the local x of the matching counter, whose Animator plays coin_number.
    /// </summary>
    public void ShwoGoldEffect(ShopType type) {
        if (type != ShopType.Gold && type != ShopType.Exchange && type != ShopType.Rmb) return;
        m_Effect_Gold.SetActive(false);
        m_Effect_Gold.SetActive(true);

        Vector3 pos = Vector3.zero;
        Animator ani = null;
        if (type == ShopType.Gold) {
            pos = new Vector3(-286, 0, -20);
            ani = m_gold.GetComponent<Animator>();
        }
        else if (type == ShopType.Rmb) {
            pos = new Vector3(-30, 0, -20);
            ani = m_Rmb.GetComponent<Animator>();
        }
        else if (type == ShopType.Exchange) {
            pos = new Vector3(209, 0, -20);
            ani = m_Exchage.GetComponent<Animator>();
        }
        m_Effect_Gold.transform.localPosition = pos;
        if (ani != null) ani.Play("coin_number");
    }
    #endregion
    /// <summary>
    /// Unsubscribing keeps the singleton's event from calling into a destroyed window. Instances
    /// created here are destroyed, and null entries are skipped.
    /// </summary>
    void OnDestroy() {
        Debug.Log("------------------GameManiWindowMoule Destory---------------------");
        LobbyResolveData.Instance.m_PapaleFreeTimeEvent -= SetPapaEffect;

        for (int i = m_CopyList.Count - 1; i >= 0; i--) {
            if (m_CopyList[i] != null)
                GameObject.Destroy(m_CopyList[i]);
        }
    }
}
