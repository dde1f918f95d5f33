/*
 * Shows the end-of-hand result panel for a friend room of this game. Init caches the texts and
 * flags in the prefab's child hierarchy by fixed child indexes, then hides them through ResetData.
 * OnFrameShow arms a two-second countdown, and Update drains it each frame. When the countdown
 * ends, ShowClearing picks the win or lose panel from cbWinType and fills the header and the
 * player rows from DA_SceneDataMgr.ClearingList. It then arms a 0.8-second countdown that ends
 * with the score effect and a tween on the local score. The button handlers hide or reset the
 * panel and pass control on to the scene data manager, the network layer or another frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using DG.Tweening;

/// <summary>
/// 好友房结算界面
/// </summary>
public class DaAFriendGameEndPlane : UGUIBaseFrame
{
    /// <summary>
    /// m_BaseObj also serves as a loaded flag: UpdateTimer does nothing and ShowClearingUI stops
    /// early until Init has set it.
    /// </summary>
    private GameObject m_BaseObj;
    private Transform m_BaseTrans;

    private GameObject m_ScoreEffectObj;

    /// <summary>
    /// Countdowns in seconds, decremented by UpdateTimer, where zero means idle. m_DelayElapse
    /// gates ShowClearing and m_UIScaleElapse gates the score effect.
    /// </summary>
    private float m_DelayElapse;
    private float m_UIScaleElapse;

    /// <summary>
    /// Click guards for the buttons; ShowClearingUI clears m_bBackHall, m_bContinueGame and
    /// m_bSwitch for each new result.
    /// </summary>
    private bool m_bBackHall;

    private bool m_bContinueGame;
    private bool m_bSwitch;
    private bool m_bStandUp;

    [Header("-------------------------DaA好友房结算面板---------------------------")]
    public GameObject jixuButton;
    public GameObject totalReordButton;
    public bool planeIsLoad = false;
    /// <summary>
    /// 刷新用户头象
    /// </summary>
    public List<Elem_PlayerFace> _winfacelist;
    public List<Elem_PlayerFace> _losefacelist;
    #region 结算数据
    /// <summary>
    /// Cached widgets of one result panel, indexed by EClearingType. These are structs held in an
    /// array, so writes like m_ClearingData[i].m_DiZhuText = ... change the array element in place;
    /// copying an element into a local first would change only the copy.
    /// </summary>
    struct Clearing_Data
    {
        public GameObject m_WinLosObj;
        public Text m_DiZhuText;
        public Text m_GameTypeText;
        public Text m_MingText;
        public Text m_DuText;
        public Clearing_UserInfo[] UserInfo;
    }
    /// <summary>
    /// One player row. m_OrderImage holds the five rank images under the row's child 3, and
    /// ShowClearing turns on the one chosen by m_wWinOrder.
    /// </summary>
    struct Clearing_UserInfo
    {
        public GameObject m_PartnerFlag;
        public GameObject m_GoldIconObj;
        public GameObject m_ScoreIconObj;
        public Text m_SocreText;
        public Text m_NickNameText;
        public GameObject m_TaoPaoFlag;
        public GameObject[] m_OrderImage;
    }
    private Clearing_Data[] m_ClearingData = new Clearing_Data[2];
    /// <summary>
    /// Two marks on the win panel: ShowClearing turns on index 1 for a draw (cbWinType 0) and index
    /// 0 for any other win.
    /// </summary>
    private GameObject[] m_WinPingObj = new GameObject[2];
    #endregion
    public override void OnFrameLoad()
    {
        Init();
    }

    public override void OnFrameShow()
    {
        base.OnFrameShow();
        ShowClearingUI();
    }

    //初始化数据
    public void Init()
    {
        m_BaseObj = this.gameObject;
        m_BaseTrans = transform;
        // Root child 2 is the score effect. The root children from 0 up to Clearing_max - 1 are
        // the result panels, in EClearingType order.
        m_ScoreEffectObj = m_BaseTrans.GetChild(2).gameObject;
        for (byte i = 0; i < (int)EClearingType.Clearing_max; i++)
        {
            Transform tf = m_BaseTrans.GetChild(i);
            m_ClearingData[i].m_WinLosObj = tf.gameObject;
            // Inside a panel, child 1 holds the content. Its child 0 holds animations and win
            // marks, children 1 to 4 the header texts, children from 5 one row per player, and
            // children 10 and 11 are toggled by ShowClearing.
            m_ClearingData[i].m_DiZhuText = tf.GetChild(1).GetChild(1).GetComponent<Text>();
            m_ClearingData[i].m_GameTypeText = tf.GetChild(1).GetChild(2).GetComponent<Text>();
            m_ClearingData[i].m_MingText = tf.GetChild(1).GetChild(3).GetComponent<Text>();
            m_ClearingData[i].m_DuText = tf.GetChild(1).GetChild(4).GetComponent<Text>();
            m_ClearingData[i].UserInfo = new Clearing_UserInfo[(int)EGameData.GameData_PlayerNum];
            for (byte j = 0; j < (int)EGameData.GameData_PlayerNum; j++)
            {
                // Row j sits at content child j + 5; for example, player 2 is child 7.
                Transform userTf = tf.GetChild(1).GetChild(j + 5);
                m_ClearingData[i].UserInfo[j].m_PartnerFlag = userTf.GetChild(0).GetChild(3).gameObject;
                m_ClearingData[i].UserInfo[j].m_GoldIconObj = userTf.GetChild(1).GetChild(0).gameObject;
                m_ClearingData[i].UserInfo[j].m_ScoreIconObj = userTf.GetChild(1).GetChild(1).gameObject;
                m_ClearingData[i].UserInfo[j].m_SocreText = userTf.GetChild(1).GetChild(2).GetComponent<Text>();
                m_ClearingData[i].UserInfo[j].m_NickNameText = userTf.GetChild(2).GetComponent<Text>();
                m_ClearingData[i].UserInfo[j].m_TaoPaoFlag = userTf.GetChild(4).gameObject;
                m_ClearingData[i].UserInfo[j].m_OrderImage = new GameObject[5];
                Transform orderTf = userTf.GetChild(3);
                for (byte k = 0; k < 5; k++)
                {
                    m_ClearingData[i].UserInfo[j].m_OrderImage[k] = orderTf.GetChild(k).gameObject;
                }
            }
            if (i == (int)EClearingType.Clearing_win)
            {          
                for (byte k = 0; k < 2; k++)
                {
                    m_WinPingObj[k] = tf.GetChild(1).GetChild(0).GetChild(k + 2).gameObject;
                }
            }
            // Setting the shader on sharedMaterial changes the material shared by every renderer
            // that uses it, not a per-object copy.
            tf.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);
            tf.GetChild(1).GetChild(0).GetChild(1).GetComponent<MeshRenderer>().sharedMaterial.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);
        }
        // Everything starts hidden, and ShowClearing turns on only what one result needs.
        ResetData();
    }

    //重置数据
    public void ResetData()
    {
        // The partner flags, icons and rank images are turned on only in ShowClearing, so this
        // loop is what clears the previous hand's marks.
        for (byte i = 0; i < (int)EClearingType.Clearing_max; i++)
        {
            m_ClearingData[i].m_WinLosObj.SetActive(false);
            for (byte j = 0; j < (int)EGameData.GameData_PlayerNum; j++)
            {
                m_ClearingData[i].UserInfo[j].m_PartnerFlag.SetActive(false);
                m_ClearingData[i].UserInfo[j].m_GoldIconObj.SetActive(false);
                m_ClearingData[i].UserInfo[j].m_ScoreIconObj.SetActive(false);
                m_ClearingData[i].UserInfo[j].m_TaoPaoFlag.SetActive(false);
                for (byte k = 0; k < (int)EGameData.GameData_PlayerNum; k++)
                {
                    m_ClearingData[i].UserInfo[j].m_OrderImage[k].SetActive(false);
                }
            }
        }
        for (byte i = 0; i < 2; i++)
        {
            m_WinPingObj[i].SetActive(false);
        }
        m_ScoreEffectObj.SetActive(false);
    }

    public void Update()
    {
        // Moving to the last sibling on every frame keeps the panel drawn above UI opened later
        // under the same parent.
        this.transform.SetAsLastSibling();
        // Time.deltaTime is scaled time, so a zero time scale also freezes both countdowns.
        UpdateTimer(Time.deltaTime);
    }

    public void UpdateTimer(float deltaTime)
    {
        if (m_BaseObj != null)
        {
            // Each countdown fires once: it is clamped to zero, and the > 0 test then keeps it
            // idle until it is armed again.
            if (m_DelayElapse > 0.0f)
            {
                m_DelayElapse -= deltaTime;
                if (m_DelayElapse <= 0.0f)
                {
                    m_DelayElapse = 0.0f;
                    ShowClearing();
                }
            }
            if (m_UIScaleElapse > 0.0f)
            {
                m_UIScaleElapse -= deltaTime;
                // This fires when under 0.01 seconds remain, so at worst slightly early rather
                // than a frame late.
                if (m_UIScaleElapse < 0.01f)
                {
                    m_UIScaleElapse = 0.0f;

                    m_ScoreEffectObj.SetActive(true);
                    int nIndex = 0;
                    // Same split as ShowClearing: cbWinType 0 to 3 uses the win panel and any
                    // higher value uses the lose panel.
                    if (Singleton<DA_SceneDataMgr>.Instance.cbWinType <= 3)
                    {
                        nIndex = (int)EClearingType.Clearing_win;
                    }
                    else
                    {
                        nIndex = (int)EClearingType.Clearing_lose;
                    }
                    // Only row 0, the local player's score, is animated: DOScale tweens it to 0.8
                    // of its size over 0.8 seconds with an elastic overshoot.
                    Tweener tween = m_ClearingData[nIndex].UserInfo[0].m_SocreText.transform.DOScale(0.8f, 0.8f);
                    tween.SetEase(Ease.OutElastic);
                }
            }
        }
    }

    //显示结算界面
    public void ShowClearingUI()
    {
        // Starts the first stage; the result appears only when UpdateTimer has run this down, for
        // example after about 120 frames at 60 fps.
        m_DelayElapse = 2.0f;
        if (m_BaseObj == null)
        { return; }

        // Clearing the guards lets the button handlers run again for this result.
        m_bBackHall = false;
        m_bContinueGame = false;
        m_bSwitch = false;
    }

    /// <summary>
    /// 显示结算
    /// </summary>
    void ShowClearing()
    {
        // Chains the second stage: UpdateTimer counts this down to start the score effect and
        // tween.
        m_UIScaleElapse = 0.8f;
        int nIndex = 0;
        if (Singleton<DA_SceneDataMgr>.Instance.cbWinType <= 3)
        {
            nIndex = (int)EClearingType.Clearing_win;
            if (Singleton<DA_SceneDataMgr>.Instance.cbWinType == 0)
                m_WinPingObj[1].SetActive(true);
            else
                m_WinPingObj[0].SetActive(true);
        }
        else
        {
            nIndex = (int)EClearingType.Clearing_lose;
        }
        m_ClearingData[nIndex].m_WinLosObj.SetActive(true);
        // The header shows the cell score, the label from GetWinLosType and fixed multiplier
        // labels for the bMingDa and bDuDa flags.
        m_ClearingData[nIndex].m_DiZhuText.text = Singleton<DA_SceneDataMgr>.Instance.lCellScore.ToString();
        m_ClearingData[nIndex].m_GameTypeText.text = GetWinLosType();
        if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
        {
            m_ClearingData[nIndex].m_MingText.text = "明x2";
        }
        else
        {
            m_ClearingData[nIndex].m_MingText.text = "明x0";
        }
        if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
        {
            m_ClearingData[nIndex].m_DuText.text = "独x8";
        }
        else
        {
            m_ClearingData[nIndex].m_DuText.text = "独x0";
        }

        // The entry whose chair equals the local chair goes to row 0; every other entry fills rows
        // 1, 2 and so on in list order through nIndexArray. For example, with chairs 3, 0, 1 and
        // local chair 0, chair 3 goes to row 1, chair 0 to row 0 and chair 1 to row 2.
        int nMeID = Singleton<DA_SceneDataMgr>.Instance.wMeChairID;
        int nIndexArray = 1;
        Elem_PlayerFace playerFace = null;
        for (byte i = 0; i < Singleton<DA_SceneDataMgr>.Instance.ClearingList.Count; i++)
        {
            DA_tagScoreInfo pScoreInfo = Singleton<DA_SceneDataMgr>.Instance.ClearingList[i];
            if (pScoreInfo.m_ChairID == nMeID)
            {
                playerFace = nIndex == (int)EClearingType.Clearing_win ? _winfacelist[0] : _losefacelist[0];
                // The local player's head URL comes from Player, not from the room user list.
                playerFace.Init(pScoreInfo.m_StrUserName, pScoreInfo.m_nGender, Player.Instance.m_strFaceURL);
                m_ClearingData[nIndex].UserInfo[0].m_NickNameText.text = pScoreInfo.m_StrUserName;
                m_ClearingData[nIndex].UserInfo[0].m_SocreText.text = pScoreInfo.m_GameScore.ToString();
                // m_wWinOrder indexes the five rank images, so it must be 0 to 4.
                m_ClearingData[nIndex].UserInfo[0].m_OrderImage[pScoreInfo.m_wWinOrder].SetActive(true);
                Debug.Log("结算界面显示名次： " + pScoreInfo.m_wWinOrder.ToString());
                m_ClearingData[nIndex].UserInfo[0].m_ScoreIconObj.SetActive(true);
                m_ClearingData[nIndex].UserInfo[0].m_TaoPaoFlag.SetActive(false);
            }
            else
            {
                playerFace = nIndex == (int)EClearingType.Clearing_win   ? _winfacelist[nIndexArray] : _losefacelist[nIndexArray];             
                // Other players' head URLs are looked up by chair in the room user list; a chair
                // that isn't found gives an empty URL.
                tagUserInfoHead userIndex = FindRoomUserBySitID(pScoreInfo.m_ChairID);
                string url = userIndex == null?string.Empty: userIndex.strUserHeadURL;            
                playerFace.Init(pScoreInfo.m_StrUserName, pScoreInfo.m_nGender, url);
                Debug.Log(string.Format("<color=red>name = {0} headurl = {1}</color>", pScoreInfo.m_StrUserName.TrimEnd('\0'), url));
                m_ClearingData[nIndex].UserInfo[nIndexArray].m_NickNameText.text = pScoreInfo.m_StrUserName;
                m_ClearingData[nIndex].UserInfo[nIndexArray].m_SocreText.text = pScoreInfo.m_GameScore.ToString();
                m_ClearingData[nIndex].UserInfo[nIndexArray].m_OrderImage[pScoreInfo.m_wWinOrder].SetActive(true);
                Debug.Log("结算界面显示名次： " + pScoreInfo.m_wWinOrder.ToString());
                m_ClearingData[nIndex].UserInfo[nIndexArray].m_ScoreIconObj.SetActive(true);
                // The partner flag is only ever turned on here; ResetData is what turns it off.
                if (pScoreInfo.m_bPartner)
                {
                    m_ClearingData[nIndex].UserInfo[nIndexArray].m_PartnerFlag.SetActive(true);
                }
                m_ClearingData[nIndex].UserInfo[nIndexArray].m_TaoPaoFlag.SetActive(false);
                nIndexArray++;
            }
        }
        int curRound = DaAFriendResolveData.Instance._data._friendRule.m_iCurRound;
        int Round = DaAFriendResolveData.Instance._data._friendRule.wFriendRound;
        int dissgame = DaAFriendResolveData.Instance._data._dissgame.mDissGame;
        Debug.LogFormat("<color=red>显示结算界面的按钮 m_iCurRound = {0} m_iRound = {1}</color>",curRound,Round);

        for (byte i = 0; i < (int)EClearingType.Clearing_max; i++)
        {
            Transform tf = m_BaseTrans.GetChild(i);
            // A positive dissgame or a reached round count shows content child 11 instead of child
            // 10 on every panel. For example, curRound 8 with Round 8 shows child 11, while
            // curRound 3 with Round 8 and dissgame 0 shows child 10; a zero in either round count
            // never counts as reached.
            if (dissgame > 0 || (curRound > 0 && Round > 0 && curRound>=Round))
            {
                tf.GetChild(1).GetChild(10).gameObject.SetActive(false);
                tf.GetChild(1).GetChild(11).gameObject.SetActive(true);
            }
            else
            {
                tf.GetChild(1).GetChild(10).gameObject.SetActive(true);
                tf.GetChild(1).GetChild(11).gameObject.SetActive(false);
            }
        }
    }

    //获取胜负类型
    string GetWinLosType()
    {
        // Values 0 to 3 are a draw and wins and 4 to 6 are losses; the *3 suffix is dropped when
        // bDuDa is set, and any other value gives an empty label.
        switch (Singleton<DA_SceneDataMgr>.Instance.cbWinType)
        {
            case 0://平局
                return "平局";
            case 1://险胜
                return "险胜*1";
            case 2://大胜
                return "大胜*2";
            case 3://完胜
                if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
                {
                    return "完胜";
                }
                return "完胜*3";
            case 4:   //惜败
                return "惜败*1";
            case 5://大败
                return "大败*2";
            case 6://完败
                if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
                {
                    return "完败";
                }
                return "完败*3";
        }
        return string.Empty;
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void OnContinueGame() //继续游戏
    {
		if(m_bContinueGame)
		{return;}
		m_bContinueGame = true;
        // The panel hides first, then asks the scene data manager to start the next hand, then
        // hides all widgets ready for the next result.
        OnFrameHide();
        Singleton<DA_SceneDataMgr>.Instance.OnMessageStart();
        ResetData();
    }
    /// <summary>
    /// 显示 结算
    /// </summary>
    public void OnShowTotalRecord() //显示 总结界面
    {
        OnFrameHide();
        // Hides this panel and opens the total record frame with no argument.
        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_UIFrameFriendTotalRecord_DA, null);
    }

    private void OnSwitchTable(GameObject go)
    {
        if (m_bSwitch)
        {
            return;
        }
        m_bSwitch = true;
        ResetData();
        // In a normal match the reset flag is cleared, a loading dialog is shown and a match
        // sit-down is sent; any other room type asks the scene data manager to switch tables.
        if (Player.Instance.m_SceneType == (int)EnumRoomType.NORMAL_MATCH)
        {
            Player.Instance.m_bMatchReset = false;
            Global.Instance.Dialog.Show(DialogType.Loading, 1);
            RoomResolveData.Instance.Send_SitDown_Match();
        }
        else
        {
            Singleton<DA_SceneDataMgr>.Instance.OnMessageSwitchTable();
        }
    }

    private void OnBackHall(GameObject go)
    {
        if (m_bBackHall)
        {
            return;
        }
        m_bBackHall = true;
        Singleton<DA_SceneDataMgr>.Instance.OnMessageBackHall();
    }

    public void OnLeaveDesk()
    {
        m_bStandUp = true;
    }
    public tagUserInfoHead FindRoomUserBySitID(int sitID)
    {
        tagUserInfoHead _head = null;
        // Visits every entry of the room user dictionary. If several entries share the chair, the
        // last one visited wins, and null is returned when none matches.
        evleren.ToolsUseful.TravelDict<int,tagUserInfoHead>(Player.Instance.m_RoomUserList,(tagUserInfoHead itemlist) =>
        {
            if(itemlist.wChairID == sitID)
            {
                _head = itemlist;
            }
        } );
        return _head;
    }
}
