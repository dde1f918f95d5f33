/*
 * Builds the in-game control panel. OnFrameLoad picks the personal-room or gold-room setup, and
 * both cache children 0–4 as seat parents, 5–8 as waiting markers, thirteen buttons under child 9,
 * the trust mask at 12 and the tip at 13. Both then register the panel with DA_SceneUIMgr. The
 * Active and Set methods show, hide, enable or gray groups of buttons. Every button click goes
 * through OnBnClickedMessage, which maps the clicked index to a DA_SceneDataMgr action, and the
 * properties expose the cached objects.
 */
using DRAVOLIN.DaA;
using UnityEngine;
using UnityEngine.UI;

public class DA_SceneGameUI : DRAVOLIN.UI.UGUIBaseFrame
{
    //快速设置，代替之前的数组
    [Header("----------------------好友房相关---------------------------")]
    public DaAPersonalRoomLoad _roomLoad;
    // transform
    private Transform m_BaseTrans;
    // gameobject
    private GameObject m_BaseObj;
    // image
    private GameObject m_NoBiggerTipsObj;
    /// <summary>
    /// Clicking it calls OnMessageTrust; SetCancelTrust toggles it.
    /// </summary>
    private GameObject m_TrustMaskObj;
    /// <summary>
    /// Seat parents, children 0–4.
    /// </summary>
    private Transform[] m_UserParentTans = new Transform[5];
    /// <summary>
    /// Button slots: 0 chat, 1 recorder, 2 pass, 3 prompt, 4 play, 5–8 suits, 9/10 ci A and pass,
    /// 11/12 fan and pass; OnBnClickedMessage uses the same indices.
    /// </summary>
    private GameObject[] m_BtnObj = new GameObject[13];
    private Button[] m_Button = new Button[13];
    /// <summary>
    /// Waiting markers from children 5–8; ActiveShowCardFrame drives element 0.
    /// </summary>
    private GameObject[] m_WaiteShowObj = new GameObject[4];

    #region init

    /// <summary>
    /// Personal rooms get their own setup; every other scene type uses the gold-room setup.
    /// </summary>
    public override void OnFrameLoad()
    {
        //判断两个场景的init
        if (Player.Instance.m_SceneType == PublicDefine.SUBGAME_PERSONAL)
        {
            //调用去
            PersonalRoomInit();
        }
        else
        {
            GlodRoomInit();
        }
    }

    /// <summary>
    /// room init
    /// </summary>
    private void GlodRoomInit()
    {
        //重置位置
        Init();

        for (byte index = 0; index < m_UserParentTans.Length; ++index)
        {
            m_UserParentTans[index] = m_BaseTrans.GetChild(index);
        }

        // Each button starts hidden and routes clicks to OnBnClickedMessage; the Button component
        // is cached for the interactable checks.
        for (byte index = 0; index < m_BtnObj.Length; ++index)
        {
            m_BtnObj[index] = m_BaseTrans.GetChild(9).GetChild(index).gameObject;
            m_BtnObj[index].SetActive(false);
            m_Button[index] = m_BtnObj[index].GetComponent<Button>();

            EventTriggerListener.Get(m_BtnObj[index]).onClick = OnBnClickedMessage;
        }

        for (byte index = 0; index < m_WaiteShowObj.Length; ++index)
        {
            m_WaiteShowObj[index] = m_BaseTrans.GetChild(5 + index).gameObject;
            m_WaiteShowObj[index].SetActive(false);
        }

        m_NoBiggerTipsObj = m_BaseTrans.GetChild(13).gameObject;
        m_TrustMaskObj = m_BaseTrans.GetChild(12).gameObject;
        EventTriggerListener.Get(m_TrustMaskObj).onClick = OnMessageTrust;

        Singleton<DA_SceneUIMgr>.Instance.GameMainUI = this;

        //在没有收到服务端准备状态之前，所有玩家都为非准备状态
        Singleton<DA_SceneUIMgr>.Instance.UpdateGameView();

        // Unlike the personal setup, the gold setup shows the chat and recorder buttons at once.
        ActiveChatFrame();

        // Before play starts the recorder button is disabled and grayed.
        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus < PublicDefine.GAME_PLAY)
        {
            SetRecordCardBtn(false);
        }
    }
    /// <summary>
    /// 好友局初始化
    /// </summary>
    private void PersonalRoomInit()
    {
        //状态来自，player  GetSceneState
        PersonalRoomData.PersonalGameState _s = DA_SceneRuntime.PlayStateToPersonalState(Player.Instance.m_UserState);
        // The personal-room prefab is loaded under _roomLoad first, using the player's state
        // converted to a personal game state.
        _roomLoad.LoadInPersonalRoomPrefab(_roomLoad.transform, _s);
        //重置位置
        Init();

        for (byte index = 0; index < m_UserParentTans.Length; ++index)
        {
            m_UserParentTans[index] = m_BaseTrans.GetChild(index);
        }

        for (byte index = 0; index < m_BtnObj.Length; ++index)
        {
            m_BtnObj[index] = m_BaseTrans.GetChild(9).GetChild(index).gameObject;
            //全部设置为false
            m_BtnObj[index].SetActive(false);
            m_Button[index] = m_BtnObj[index].GetComponent<Button>();

            EventTriggerListener.Get(m_BtnObj[index]).onClick = OnBnClickedMessage;
        }

        for (byte index = 0; index < m_WaiteShowObj.Length; ++index)
        {
            m_WaiteShowObj[index] = m_BaseTrans.GetChild(5 + index).gameObject;
            m_WaiteShowObj[index].SetActive(false);
        }

        m_NoBiggerTipsObj = m_BaseTrans.GetChild(13).gameObject;
        m_TrustMaskObj = m_BaseTrans.GetChild(12).gameObject;
        // The trust mask starts hidden here; the gold setup leaves it as authored.
        m_TrustMaskObj.SetActive(false);
        EventTriggerListener.Get(m_TrustMaskObj).onClick = OnMessageTrust;
        //单例 本场景
        Singleton<DA_SceneUIMgr>.Instance.GameMainUI = this;

        //在没有收到服务端准备状态之前，所有玩家都为非准备状态
        Singleton<DA_SceneUIMgr>.Instance.UpdateGameView();
        //此时喊大i和出牌都没有
        m_BtnObj[0].SetActive(false);  //快速聊天的开关
        // Chat and recorder stay hidden in personal rooms at this point, where the gold setup
        // shows them.
        m_BtnObj[1].SetActive(false);   //查看记牌器

        if (Singleton<DA_SceneDataMgr>.Instance.GameStatus < PublicDefine.GAME_PLAY)//游戏中不显示按钮
        {
            SetRecordCardBtn(false);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        m_BaseObj = this.gameObject;
        m_BaseTrans = m_BaseObj.transform;

        RectTransform activeRect = m_BaseTrans.GetComponent<RectTransform>();
        // Zero anchored position and size delta make the rect match its anchor area exactly.
        activeRect.anchoredPosition = Vector2.zero;
        activeRect.sizeDelta = Vector2.zero;
    }

    #endregion
    #region *-------激活交互按钮界面-------*
    /// <summary>
    /// 激活 聊天 和 记牌器 按钮 子枚举界面
    /// </summary>
    public void ActiveChatFrame()
    {
        m_BtnObj[0].SetActive(true);
        m_BtnObj[1].SetActive(true);
    }

    /// <summary>
    /// 激活 喊大A 按钮 子枚举界面
    /// </summary>
    /// <param name="bCmdShow">背景是否显示</param>
    /// <param name="bHeartEnable">红心是否可点</param>
    /// <param name="bSpadeEnable">黑桃是否可点</param>
    /// <param name="bClubsEnable">梅花是否可点</param>
    /// <param name="bDiamondEnable">方块是否可点</param>
    public void ActiveShowCardFrame(bool bCmdShow, bool bHeartEnable = false, bool bSpadeEnable = false, bool bClubsEnable = false, bool bDiamondEnable = false)
    {
        // A missing suit button makes this report SetShowABtn(true) and show nothing; otherwise
        // SetShowABtn(false) is sent and the four suit buttons are configured.
        if (m_BtnObj[5] == null)
        {
            Singleton<DA_SceneUIMgr>.Instance.SetShowABtn(true);
            return;
        }

        Singleton<DA_SceneUIMgr>.Instance.SetShowABtn(false);
        m_BtnObj[5].SetActive(bCmdShow);
        m_BtnObj[6].SetActive(bCmdShow);
        m_BtnObj[7].SetActive(bCmdShow);
        m_BtnObj[8].SetActive(bCmdShow);

        // Indices are 5 heart, 6 clubs, 7 spade, 8 diamond, matching the click switch, so the
        // parameter order differs from the index order.
        m_Button[5].interactable = bHeartEnable;
        m_Button[6].interactable = bClubsEnable;
        m_Button[7].interactable = bSpadeEnable;
        m_Button[8].interactable = bDiamondEnable;

        //显示等待某玩家喊A或过牌
        m_WaiteShowObj[0].SetActive(bCmdShow);
    }

    /// <summary>
    /// 设置亮牌按钮是否可用
    /// </summary>
    /// <param name="type">枚举类型</param>
    /// <param name="bEnable">是否可用</param>
    public void EnableWindow(DA_BUTTON_TYPE type, bool bEnable = true)
    {
        //单张
        m_Button[(byte)type].interactable = bEnable;
    }

    /// <summary>
    /// 设置亮牌按钮是否可用
    /// </summary>
    /// <param name="type">枚举类型</param>
    /// <param name="bEnable">是否可用</param>
    public void ActiveShowCardSingleBn(DA_BUTTON_TYPE type, bool bEnable)
    {
        //单张
        m_Button[(byte)type].interactable = bEnable;
    }

    /// <summary>
    /// 激活 过牌 + 提示 + 出牌 按钮 子界面
    /// </summary>
    /// <param name="bCmdShow">背景是否显示</param>
    /// <param name="bOutCardEnable">出牌是否可点</param>
    /// <param name="bPassCardEnable">过牌是否可点</param>
    public void ActiveOutCardFrame(bool bCmdShow, bool bOutCardEnable = true, bool bPassCardEnable = true)
    {
        // Same pattern as the suit buttons: a missing play button is reported with
        // SetOutCardBtn(true) and nothing is shown.
        if (m_BtnObj[4] == null)
        {
            Singleton<DA_SceneUIMgr>.Instance.SetOutCardBtn(true);
            return;
        }

        Singleton<DA_SceneUIMgr>.Instance.SetOutCardBtn(false);
        m_BtnObj[4].SetActive(bCmdShow);
        m_BtnObj[2].SetActive(bCmdShow);
        // The prompt button at index 3 is hidden whatever bCmdShow is.
        m_BtnObj[3].SetActive(false);

        //判断置灰
        if (Global.Instance.NumList.m_Material_Gray != null)
        {
            // A null material restores the Image's default UI material; gray is applied only when
            // a gray material exists, while interactable is set regardless.
            if (bOutCardEnable)
                m_BtnObj[4].GetComponent<Image>().material = null;
            else
                m_BtnObj[4].GetComponent<Image>().material = Global.Instance.NumList.m_Material_Gray;

            if (bPassCardEnable)
                m_BtnObj[2].GetComponent<Image>().material = null;
            else
                m_BtnObj[2].GetComponent<Image>().material = Global.Instance.NumList.m_Material_Gray;
        }
        m_Button[4].interactable = bOutCardEnable;
        m_Button[2].interactable = bPassCardEnable;
    }
    /// <summary>
    /// setbutton gray
    /// </summary>
    /// <param name="bOutCardEnable"></param>
    public void ActiveSingleCardOut(bool bOutCardEnable)
    {
        if (Global.Instance.NumList.m_Material_Gray != null)
        {
            if (bOutCardEnable)
                m_BtnObj[4].GetComponent<Image>().material = null;
            else
                m_BtnObj[4].GetComponent<Image>().material = Global.Instance.NumList.m_Material_Gray;
        }
        m_Button[4].interactable = bOutCardEnable;
    }
    /// <summary>
    /// 激活 次A 按钮 界面
    /// </summary>
    /// <param name="bCmdShow">背景是否显示</param>
    public void ActiveShowCiAFrame(bool bCmdShow)
    {
        // Missing button reported with SetShowCiABtn(true); otherwise buttons 9 and 10 follow
        // bCmdShow.
        if (m_BtnObj[9] == null)
        {
            Singleton<DA_SceneUIMgr>.Instance.SetShowCiABtn(true);
            return;
        }

        Singleton<DA_SceneUIMgr>.Instance.SetShowCiABtn(false);
        m_BtnObj[9].SetActive(bCmdShow);
        m_BtnObj[10].SetActive(bCmdShow);
    }

    public void ActiveFanDaAFrame(bool bCmdShow)
    {
        // Missing button reported with SetShowFanABtn(true); otherwise buttons 11 and 12 follow
        // bCmdShow.
        if (m_BtnObj[11] == null)
        {
            Singleton<DA_SceneUIMgr>.Instance.SetShowFanABtn(true);
            return;
        }

        Singleton<DA_SceneUIMgr>.Instance.SetShowFanABtn(false);
        m_BtnObj[11].SetActive(bCmdShow);
        m_BtnObj[12].SetActive(bCmdShow);
    }

    /// <summary>
    /// 设置是否显示 ’大不过‘ 图片
    /// </summary>
    /// <param name="bCmdShow">是否显示</param>
    public void SetDaBuGuoTip(bool bCmdShow)
    {
        if (m_NoBiggerTipsObj == null)
        {
            m_NoBiggerTipsObj.SetActive(bCmdShow);
        }
        else
        {
            m_NoBiggerTipsObj.SetActive(bCmdShow);
        }
    }

    /// <summary>
    /// 设置显示取消托管按钮
    /// </summary>
    /// <param name="bCmdShow">是否显示</param>
    public void SetCancelTrust(bool bCmdShow)
    {
        m_TrustMaskObj.SetActive(bCmdShow);
    }

    /// <summary>
    /// 记牌器按钮灰色是否显示
    /// </summary>
    /// <param name="bEnable">是否显示</param>
    public void SetRecordCardBtn(bool bEnable)
    {
        // interactable is set first, so the button is disabled even when no gray material exists.
        m_Button[1].interactable = bEnable;
        if (Global.Instance.NumList.m_Material_Gray != null)
        {
            if (bEnable)
                m_BtnObj[1].GetComponent<Image>().material = null;
            else
                m_BtnObj[1].GetComponent<Image>().material = Global.Instance.NumList.m_Material_Gray;
        }
    }

    #endregion
    /// <summary>
    /// 按钮监听
    /// </summary>
    /// <param name="go"></param>
    private void OnBnClickedMessage(GameObject go)
    {
        // 0xff matches no case, so a click from an object outside m_BtnObj does nothing; a
        // matching button that is not interactable returns before any action. Example: an
        // interactable m_BtnObj[7] calls OnMessageShowSpadeA.
        int i = 0xff;
        for (byte index = 0; index < m_BtnObj.Length; ++index)
        {
            if (m_BtnObj[index] == go)
            {
                i = index;
                if (m_Button[index].interactable == false)
                {
                    return;
                }
            }
        }

        switch (i)
        {
            case 0://快速聊天的开关
                {
                    Singleton<DA_SceneUIMgr>.Instance.ShowChatDlg();
                    break;
                }
            case 1://查看记牌器
                {
                    if (m_Button[1].interactable)
                    {
                        Singleton<DA_SceneUIMgr>.Instance.OnShowMessageRecordApp();
                    }
                    break;
                }
            case 2://过牌
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessagePassCard();
                    break;
                }
            case 3://提示
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageOutPrompt();
                    break;
                }
            case 4://出牌
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageOutCard();
                    break;
                }
            case 5://设置为红桃
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageShowHeartsA();
                    break;
                }
            case 7://设置为 黑桃
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageShowSpadeA();

                    break;
                }
            case 6://设置为 梅花
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageShowClubsA();
                    break;
                }
            case 8://设置为 方块
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageDiamondA();
                    break;
                }
            case 9: //次A
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageShowCiA();
                    break;
                }
            case 10: //不次A
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessagePassShowCiA();
                    break;
                }
            case 11: //反大A
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessageFan();
                    break;
                }
            case 12: //不反A
                {
                    Singleton<DA_SceneDataMgr>.Instance.OnMessagePassFan();
                    break;
                }
        }
    }



    /// <summary>
    /// 一键托管按钮路径
    /// </summary>
    /// <param name="go"></param>
    private void OnMessageTrust(GameObject go)
    {
        Singleton<DA_SceneDataMgr>.Instance.OnMessageTrust();
    }

    #region 取得自身脚本
    public GameObject BaseObj
    {
        get
        {
            return m_BaseObj;
        }
    }
    public Transform BaseTrans
    {
        get
        {
            return m_BaseTrans;
        }
    }
    /// <summary>
    /// Returns the cached array itself, so writes through it change this panel's own references.
    /// </summary>
    public Transform[] UserParentTans
    {
        get
        {
            return m_UserParentTans;
        }
    }
    public GameObject[] WaiteShowObj
    {
        get
        {
            return m_WaiteShowObj;
        }
    }
    /// <summary>
    /// Same array instance the click handler checks, so changing interactable through it affects
    /// which clicks act.
    /// </summary>
    public Button[] ButtonHandle
    {
        get
        {
            return m_Button;
        }
    }
    #endregion
}
