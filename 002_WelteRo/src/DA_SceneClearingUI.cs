/*
 * Runs the end-of-round settlement panel. Init caches two result panels once: child 0 is used for
 * cbWinType 0–3 and child 1 for higher values. ResetData hides them, and a countdown in
 * UpdateTimer reveals one. ShowClearing reads the round result from DA_SceneDataMgr and fills the
 * chosen panel, with the local player in row 0 and the other players in the following rows. A
 * second countdown then shows the score effect and tweens the local score. The continue,
 * switch-table and back-to-hall buttons are each guarded by a flag that ShowClearingUI clears, and
 * DA_SceneEffect is a separate timed holder that destroys its GameObject on shutdown.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DA_SceneClearingUI : DRAVOLIN.UI.UGUIBaseFrame
{
    private GameObject m_BaseObj;
    private Transform m_BaseTrans;
    private GameObject m_ScoreEffectObj;
    /// <summary>
    /// Seconds left before ShowClearing fills the panel; UpdateTimer counts it down and acts only
    /// while it is positive.
    /// </summary>
    private float m_DelayElapse;
    /// <summary>
    /// Second countdown, started at 0.8 s by ShowClearing; when it drops under 0.01 the score
    /// effect appears and the local score text is tweened.
    /// </summary>
    private float m_UIScaleElapse;
    /// <summary>
    /// Re-entry guards for the three panel buttons, so repeated clicks send one request;
    /// ShowClearingUI clears them for the next settlement.
    /// </summary>
    private bool m_bBackHall;
    private bool m_bContinueGame;
    private bool m_bSwitch;
    /// <summary>
    /// Set by OnLeaveDesk; OnContinueGame consumes it to choose switching tables over returning to
    /// the hall when the player has no table in a gold scene.
    /// </summary>
    private bool m_bStandUp;

    #region mmo

    [Header("-------------------------DaA普通房结算面板---------------------------")]
    public bool planeIsLoad;
    /// <summary>
    /// Portraits for panel 0, indexed like the rows: element 0 is the local player, 1 onwards the
    /// other players in ClearingList order.
    /// </summary>
    public List<Elem_PlayerFace> _winfacelist;
    /// <summary>
    /// Portraits for panel 1, indexed the same way as _winfacelist.
    /// </summary>
    public List<Elem_PlayerFace> _losefacelist;
    private static System.Action mu;
    /// <summary>
    /// One entry per result panel, indexed by the same i that ShowClearing and UpdateTimer derive
    /// from cbWinType.
    /// </summary>
    private Clearing_Data[] m_ClearingData = new Clearing_Data[2];
    /// <summary>
    /// Two result markers taken only from panel 0; ShowClearing lights [1] for cbWinType 0 and [0]
    /// for 1–3.
    /// </summary>
    private GameObject[] m_WinPingObj = new GameObject[2];
    #endregion


    #region 加载iniit

    /// <summary>
    /// Registers with DA_SceneUIMgr, caches and hides everything, then arms a 1.8 s delay so
    /// UpdateTimer populates the panel even without a ShowClearingUI call.
    /// </summary>
    public override void OnFrameLoad()
    {
        Singleton<DA_SceneUIMgr>.Instance.SceneClearingUI = this;
        Init();
        m_DelayElapse = 1.8f;
    }

    ///初始化
    public void Init()
    {
        m_BaseObj = this.transform.gameObject;
        m_BaseTrans = this.transform;

        // Every lookup here walks a fixed child layout, so reordering prefab children breaks them:
        // children 0 and 1 are the result panels, child 2 the score effect.
        m_ScoreEffectObj = m_BaseTrans.GetChild(2).gameObject;

        for (byte index = 0; index < 2; ++index)
        {
            // Inside each panel, child 1 holds the texts at 1–4, five player rows at 5–9 and the
            // continue, switch and back buttons at 10–12.
            Transform tans = m_BaseTrans.GetChild(index);

            m_ClearingData[index].m_WinLosObj = tans.gameObject;
            m_ClearingData[index].m_DiZhuText = tans.GetChild(1).GetChild(1).GetComponent<Text>();
            m_ClearingData[index].m_GameTypeText = tans.GetChild(1).GetChild(2).GetComponent<Text>();
            m_ClearingData[index].m_MingText = tans.GetChild(1).GetChild(3).GetComponent<Text>();
            m_ClearingData[index].m_DuText = tans.GetChild(1).GetChild(4).GetComponent<Text>();

            m_ClearingData[index].UserInfo = new Clearing_UserInfo[5];

            for (byte i = 0; i < 5; ++i)
            {
                // Row layout: partner flag under child 0/3, gold icon, score icon and score text
                // under child 1, nickname at child 2, five rank images under child 3, m_TaoPaoFlag
                // at child 4.
                Transform userTans = tans.GetChild(1).GetChild(i + 5);

                m_ClearingData[index].UserInfo[i].m_PartnerFlag = userTans.GetChild(0).GetChild(3).gameObject;
                m_ClearingData[index].UserInfo[i].m_GoldIconObj = userTans.GetChild(1).GetChild(0).gameObject;
                m_ClearingData[index].UserInfo[i].m_ScoreIconObj = userTans.GetChild(1).GetChild(1).gameObject;
                m_ClearingData[index].UserInfo[i].m_SocreText = userTans.GetChild(1).GetChild(2).GetComponent<Text>();
                m_ClearingData[index].UserInfo[i].m_NickNameText = userTans.GetChild(2).GetComponent<Text>();
                m_ClearingData[index].UserInfo[i].m_TaoPaoFlag = userTans.GetChild(4).gameObject;

                m_ClearingData[index].UserInfo[i].m_OrderImage = new GameObject[5];
                Transform orderTans = userTans.GetChild(3);
                for (byte j = 0; j < 5; ++j)
                {
                    m_ClearingData[index].UserInfo[i].m_OrderImage[j] = orderTans.GetChild(j).gameObject;
                }
            }
            if (index == 0)
            {
                for (byte i = 0; i < 2; ++i)
                {
                    // Positions 2 and 3 under child 1/0 exist only in panel 0's usage, so the
                    // markers are cached from that panel alone.
                    m_WinPingObj[i] = tans.GetChild(1).GetChild(0).GetChild(i + 2).gameObject;
                }
            }
            // Setting the shader on sharedMaterial changes the material asset, so every renderer
            // that shares it is affected, not only these two.
            tans.GetChild(1).GetChild(0).GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);
            tans.GetChild(1).GetChild(0).GetChild(1).GetComponent<MeshRenderer>().sharedMaterial.shader = Global.Instance.FindShader(ShaderType.Spine_Skeleton);

            //按钮监听
            // goon game
            EventTriggerListener.Get(tans.GetChild(1).GetChild(10).gameObject).onClick = OnContinueGame;
            // switch desk
            EventTriggerListener.Get(tans.GetChild(1).GetChild(11).gameObject).onClick = OnSwitchTable;
            // back hall
            EventTriggerListener.Get(tans.GetChild(1).GetChild(12).gameObject).onClick = OnBackHall;
        }

        // Leaves the panel hidden; ResetData dereferences the references cached above, so it
        // cannot run before Init.
        ResetData();
    }

    /// <summary>
    /// 重置所有数据
    /// </summary>
    public void ResetData()
    {
        // Hides both panels and every per-row flag, icon and rank image so last round's markers
        // cannot show; texts are left as they are.
        for (byte index = 0; index < 2; ++index)
        {
            m_ClearingData[index].m_WinLosObj.SetActive(false);

            for (byte i = 0; i < 5; ++i)
            {
                m_ClearingData[index].UserInfo[i].m_PartnerFlag.SetActive(false);
                m_ClearingData[index].UserInfo[i].m_GoldIconObj.SetActive(false);
                m_ClearingData[index].UserInfo[i].m_ScoreIconObj.SetActive(false);
                m_ClearingData[index].UserInfo[i].m_TaoPaoFlag.SetActive(false);

                for (byte j = 0; j < 5; ++j)
                {
                    m_ClearingData[index].UserInfo[i].m_OrderImage[j].SetActive(false);
                }
            }
        }

        for (byte i = 0; i < 2; ++i)
        {
            m_WinPingObj[i].SetActive(false);
        }

        m_ScoreEffectObj.SetActive(false);
    }
    #endregion

    /// 每帧调用
    public void UpdateTimer(float deltaTime)
    {
        // Two independent countdowns driven by the caller's deltaTime: the first ends by filling
        // the panel and starting game timer 109 for the local chair, the second by showing the
        // score effect.
        if (m_BaseObj != null)
        {
            if (m_DelayElapse > 0.0f)
            {
                m_DelayElapse -= deltaTime;
                if (m_DelayElapse <= 0.0f)
                {
                    // Clamped to zero so the outer check keeps this branch from firing again.
                    m_DelayElapse = 0.0f;
                    ShowClearing();
                    // Starts the timer that OnContinueGame later kills with the same id and chair.
                    Singleton<DA_SceneDataMgr>.Instance.SetGameTimer(109, 15, Singleton<DA_SceneDataMgr>.Instance.wMeChairID);
                }
            }

            if (m_UIScaleElapse > 0.0f)
            {
                m_UIScaleElapse -= deltaTime;

                // Ends the wait up to 0.01 s early instead of spending one more frame on a tiny
                // remainder.
                if (m_UIScaleElapse < 0.01f)
                {
                    m_UIScaleElapse = 0.0f;

                    m_ScoreEffectObj.SetActive(true);

                    //计算自己的i 位置
                    int i = 0;
                    // Same panel choice as ShowClearing: cbWinType 0–3 selects panel 0, anything
                    // higher panel 1.
                    if (Singleton<DA_SceneDataMgr>.Instance.cbWinType <= 3)
                    {
                        i = 0;
                    }
                    else
                    {
                        i = 1;
                    }

                    // Row 0 always holds the local player, so this scales the local score text to
                    // 0.8 over 0.8 s with an elastic overshoot.
                    Tweener scaleToAction = m_ClearingData[i].UserInfo[0].m_SocreText.transform.DOScale(0.8f, 0.8f);
                    scaleToAction.SetEase(Ease.OutElastic);
                }
            }
        }
    }

    #region 结算显示的ui

    public void ShowClearingUI()
    {
        // The delay is armed before the null check, so it is set even on an uninitialised panel,
        // but UpdateTimer counts it down only once m_BaseObj exists.
        m_DelayElapse = 2f;
        if (m_BaseObj == null)
        {
            return;
        }

        m_bBackHall = false;
        m_bContinueGame = false;
        m_bSwitch = false;
    }
    #endregion
    private void ShowClearing()
    {
        // Starts the score-pop countdown that UpdateTimer finishes.
        m_UIScaleElapse = 0.8f;

        //自己的盘为0
        int i = 0;
        // Example: cbWinType 5 gives i = 1, so panel 1 shows the label from GetWinLosType case 5
        // and no marker is lit; cbWinType 0 gives i = 0 and lights m_WinPingObj[1].
        if (Singleton<DA_SceneDataMgr>.Instance.cbWinType <= 3)
        {
            //自己是0
            i = 0;
            //0平 1 自赢
            if (Singleton<DA_SceneDataMgr>.Instance.cbWinType == 0)
            {
                m_WinPingObj[1].SetActive(true);
            }
            else
            {
                m_WinPingObj[0].SetActive(true);
            }
        }
        else
        {
            //小于3胜平输 输为1
            i = 1;
        }
        //0赢盘
        m_ClearingData[i].m_WinLosObj.SetActive(true);
        //底分
        m_ClearingData[i].m_DiZhuText.text = Singleton<DA_SceneDataMgr>.Instance.lCellScore.ToString();
        //打姓
        m_ClearingData[i].m_GameTypeText.text = GetWinLosType();

        //明倍度=> add
        if (Singleton<DA_SceneDataMgr>.Instance.bMingDa)
        {
            //明x2
            m_ClearingData[i].m_MingText.text = "明x2";
        }
        else
        {
            m_ClearingData[i].m_MingText.text = "明x0";
        }

        //趴倍度
        if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
        {
            //独x8
            m_ClearingData[i].m_DuText.text = "独x8";
        }
        else
        {
            m_ClearingData[i].m_DuText.text = "独x0";
        }
        //self chairid
        int myChair = Singleton<DA_SceneDataMgr>.Instance.wMeChairID;
        //好友list 位置
        int index = 1;

        // Row 0 and face 0 are reserved for the local player; others take rows from the running
        // index in ClearingList order. Example: chairs [2, me, 0] put chair 2 in row 1, me in row
        // 0, chair 0 in row 2.
        Elem_PlayerFace _playerFace = null;

        //每遍历客户端的新的list
        for (byte j = 0; j < Singleton<DA_SceneDataMgr>.Instance.ClearingList.Count; ++j)
        {
            //临时客户端list
            DA_tagScoreInfo scoreinfo = Singleton<DA_SceneDataMgr>.Instance.ClearingList[j];
            //位置状态
            if (scoreinfo.m_ChairID == myChair)
            {
                // The face list follows the panel choice: _winfacelist for panel 0, _losefacelist
                // for panel 1.
                _playerFace = i == 0 ? _winfacelist[0] : _losefacelist[0];

                //初始化1vs1结算的头像
                _playerFace.Init(scoreinfo.m_StrUserName, scoreinfo.m_nGender, Player.Instance.m_strFaceURL, null, true);
                //名字
                m_ClearingData[i].UserInfo[0].m_NickNameText.text = scoreinfo.m_StrUserName;
                //积分
                m_ClearingData[i].UserInfo[0].m_SocreText.text = scoreinfo.m_GameScore.ToString();
                //名次
                m_ClearingData[i].UserInfo[0].m_OrderImage[scoreinfo.m_wWinOrder].SetActive(true);
                Debug.Log("结算界面显示名次： " + scoreinfo.m_wWinOrder);
                //jinb or jiif
                if (Player.Instance.m_SceneType == PublicDefine.SUBGAME_MATCH)
                {
                    // Match scenes show the score icon, every other scene the gold icon.
                    m_ClearingData[i].UserInfo[0].m_ScoreIconObj.SetActive(true);
                }
                else
                {
                    m_ClearingData[i].UserInfo[0].m_GoldIconObj.SetActive(true);
                }

                if (scoreinfo.m_bTaoPoaFlag == true)
                {
                    m_ClearingData[i].UserInfo[0].m_TaoPaoFlag.SetActive(true);
                }
            }
            else
            {
                // Other players take the next free row and the face at the same index.
                _playerFace = i == 0 ? _winfacelist[index] : _losefacelist[index];

                //通过服务端同步chair 去客户端查找同步数据返回
                tagUserInfoHead userInfoHead = FindRoomUserBySitID(scoreinfo.m_ChairID);
                // Players missing from the room user list get an empty head URL rather than null.
                string _httpUrl = userInfoHead == null ? string.Empty : userInfoHead.strUserHeadURL;

                //初始化结算头像
                _playerFace.Init(scoreinfo.m_StrUserName, scoreinfo.m_nGender, _httpUrl, null, true);
                // Only this log trims trailing nul characters; the nickname text below uses the
                // name as received.
                Debug.Log(string.Format("<color=red>name = {0} headurl = {1}</color>", scoreinfo.m_StrUserName.TrimEnd('\0'), _httpUrl));


                m_ClearingData[i].UserInfo[index].m_NickNameText.text = scoreinfo.m_StrUserName;
                m_ClearingData[i].UserInfo[index].m_SocreText.text = scoreinfo.m_GameScore.ToString();
                // m_wWinOrder indexes the five rank images, so it must lie in 0–4.
                m_ClearingData[i].UserInfo[index].m_OrderImage[scoreinfo.m_wWinOrder].SetActive(true);
                Debug.Log("结算界面显示名次： " + scoreinfo.m_wWinOrder);
                if (Player.Instance.m_SceneType == PublicDefine.SUBGAME_MATCH)
                {
                    m_ClearingData[i].UserInfo[index].m_ScoreIconObj.SetActive(true);
                }
                else
                {
                    m_ClearingData[i].UserInfo[index].m_GoldIconObj.SetActive(true);
                }
                //pengyou
                if (scoreinfo.m_bPartner == true)
                {
                    // The partner flag is set only on other players' rows, never on row 0.
                    m_ClearingData[i].UserInfo[index].m_PartnerFlag.SetActive(true);
                }
                //趴标志
                if (scoreinfo.m_bTaoPoaFlag == true)
                {
                    m_ClearingData[i].UserInfo[index].m_TaoPaoFlag.SetActive(true);
                }
                // Advances only for other players, so the local player's position in ClearingList
                // leaves no gap in the rows.
                index++;
            }
        }
    }

    /// <summary>
    /// Maps cbWinType 0–6 to the result label; cases 3 and 6 drop the "*3" suffix when bDuDa is
    /// set, and any other value yields an empty label.
    /// </summary>
    private string GetWinLosType()
    {
        switch (Singleton<DA_SceneDataMgr>.Instance.cbWinType)
        {
            case 0:
                return "平局";
            case 1:
                return "险胜*1";
            case 2:
                return "大胜*2";
            case 3:
                {
                    if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
                    {
                        return "完胜";
                    }
                    else
                    {
                        return "完胜*3";
                    }
                }
            case 4:
                return "惜败*1";
            case 5:
                return "大败*2";
            case 6:
                {
                    if (Singleton<DA_SceneDataMgr>.Instance.bDuDa)
                    {
                        return "完败";
                    }
                    else
                    {
                        return "完败*3";
                    }
                }
            default:
                return string.Empty;
        }
    }

    #region 按钮

    /// <summary>
    /// Kills the settlement timer and clears the panel. It then stops if money is short, leaves a
    /// tableless gold scene, continues through StartUI, or re-sits in a match.
    /// </summary>
    private void OnContinueGame(GameObject go)
    {
        if (m_bContinueGame)
        {
            return;
        }
        m_bContinueGame = false;
        //停计时
        Singleton<DA_SceneDataMgr>.Instance.KillGameTimer(109, Singleton<DA_SceneDataMgr>.Instance.wMeChairID);
        //重置信息
        ResetData();

        //判断是否结算房，是，钱不足
        if (Player.Instance.m_SceneType != PublicDefine.SUBGAME_MATCH)
        {
            // PlayMyGold returns true once it has shown a money dialog, and continuing stops
            // there.
            if (PlayMyGold())
            {
                return;
            }
        }
        // With no table in a gold scene, a prior OnLeaveDesk means switch tables, otherwise go to
        // the hall; the stand-up flag is cleared once used.
        if (Player.Instance.nTableID == -1 && Player.Instance.m_SceneType == PublicDefine.SUBGAME_GOLD)
        {
            if (m_bStandUp)
            {
                //回到换个场？
                Singleton<DA_SceneDataMgr>.Instance.OnMessageSwitchTable();
                m_bStandUp = false;
            }
            else
            {
                //回大厅
                Global.Instance.SceneManager.ToHallScene();
            }
            return;
        }

        // m_bMatchReset chooses between the StartUI continue callback, invoked only when every
        // link in that chain exists, and a loading dialog plus a match sit-down request.
        if (Player.Instance.m_bMatchReset == false)
        {
            if (Singleton<DA_SceneUIMgr>.Instance != null && Singleton<DA_SceneUIMgr>.Instance.StartUI != null && Singleton<DA_SceneUIMgr>.Instance.StartUI.continueGameDelegate != null)
            {
                Singleton<DA_SceneUIMgr>.Instance.StartUI.continueGameDelegate.Invoke(null);
            }
        }
        else
        {
            // Cleared before sending, so the next continue takes the callback route.
            Player.Instance.m_bMatchReset = false;

            //再来一局  保留位置就显示loading
            Global.Instance.Dialog.Show(DialogType.Loading, (int)LOADING_TYPE.LOADING_MATCH_SITDOWN);

            RoomResolveData.Instance.Send_SitDown_Match();
        }
    }

    /// <summary>
    /// 判断钱够不够
    /// </summary>
    /// <returns></returns>
    private bool PlayMyGold()
    {
        //钱为空
        if (Player.Instance.m_SceneType != PublicDefine.SUBGAME_MATCH && Player.Instance.lUserScore <= 0)
        {
            //显示钱不够
            Global.Instance.Dialog.Show(DialogType.NeedGold, (int)ENTERNEEDGOLD.NOENOUGH);
            return true;
        }
        //发送房间玩法
        UI_RoomData _RoomBtnData = RoomBtnData.Instance.GetRoomData(Player.Instance.m_SceneID);
        // No room data, or a room level at or past the end of goldList, skips the check. Example:
        // goldList [1000, 5000], m_RoomLev 1, lUserScore 3000 needs 5000, so the recharge dialog
        // appears and true is returned.
        if (_RoomBtnData != null)
        {
            //房间列表的钥匙
            if (Sing_SK<GDY_Data>.Instance.m_RoomLev < _RoomBtnData.goldList.Count)
            {
                //当前房间对应的银子
                int nNeedGold = _RoomBtnData.goldList[Sing_SK<GDY_Data>.Instance.m_RoomLev];
                //房间银子小当前房间
                if (Player.Instance.lUserScore < nNeedGold)
                {
                    //显示钱不够
                    Global.Instance.Dialog.ShowTwo("您的游戏银子少于" + nNeedGold + ", 不能继续游戏! 立即充值吗?", delegate ()
                    {
                        // Confirming goes to the hall with m_bEnterShop set; the cancel callback
                        // is null.
                        Global.Instance.SceneManager.ToHallScene();
                        LobbyResolveData.Instance.m_bEnterShop = true;
                    }, null);
                    return true;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// 换桌
    /// </summary>
    /// <param name="go"></param>
    private void OnSwitchTable(GameObject go)
    {
        if (m_bSwitch)
        {
            return;
        }
        // Set here and not cleared by this method; ShowClearingUI resets it for the next
        // settlement.
        m_bSwitch = true;

        //重置信息
        ResetData();

        //if是结算场，换桌就是继续玩
        if (Player.Instance.m_SceneType == PublicDefine.SUBGAME_MATCH)
        {
            Player.Instance.m_bMatchReset = false;

            //显示加载
            Global.Instance.Dialog.Show(DialogType.Loading, (int)LOADING_TYPE.LOADING_MATCH_SITDOWN);

            //发送再来一局
            RoomResolveData.Instance.Send_SitDown_Match();
        }
        else
        {
            //玩家换桌
            Singleton<DA_SceneDataMgr>.Instance.OnMessageSwitchTable();
        }
    }

    private void OnBackHall(GameObject go)
    {
        if (m_bBackHall)
        {
            return;
        }
        // Set once so only the first click sends the back-to-hall message; ShowClearingUI resets
        // it.
        m_bBackHall = true;

        Singleton<DA_SceneDataMgr>.Instance.OnMessageBackHall();
    }
    #endregion

    public void OnLeaveDesk()
    {
        // Read by OnContinueGame to switch tables instead of returning to the hall.
        m_bStandUp = true;
    }

    #region  old

    //得到userinfo
    public tagUserInfoHead FindRoomUserBySitID(int sitID)
    {
        // The callback overwrites _head on every matching entry, so with duplicate chairs the last
        // one visited is returned; null when none match.
        tagUserInfoHead _head = null;
        evleren.ToolsUseful.TravelDict(Player.Instance.m_RoomUserList, delegate (tagUserInfoHead itemlist)
        {

            if (itemlist.wChairID == sitID)
            {
                _head = itemlist;
            }
        });
        return _head;
    }


    #endregion
}

/// <summary>
/// Timed holder for a spawned GameObject: Update counts down m_LifeTime and ShutDown destroys the
/// object.
/// </summary>
public class DA_SceneEffect
{
    public GameObject m_BaseObject;
    public Vector3 m_Pos;
    public float m_LifeTime;
    public Action onShutDownEvent;

    public DA_SceneEffect() { }

    /// <summary>
    /// Returns true while the lifetime was positive on entry, including the call that drives it
    /// below zero. Example: 0.05 left and deltaTime 0.1 returns true and leaves -0.05; the next
    /// call returns false.
    /// </summary>
    public bool Update(float deltaTime)
    {
        if (m_LifeTime > 0.0f)
        {
            m_LifeTime -= deltaTime;
            return true;
        }
        return false;
    }

    public void ShutDown()
    {
        // The callback runs before Destroy, and nulling m_BaseObject makes later calls do nothing,
        // so it fires once per object.
        if (m_BaseObject != null)
        {
            if (onShutDownEvent != null)
                onShutDownEvent();
            Debug.Log(string.Format("<color=red>[uncle_Log]</color>销毁特效：{0}", m_BaseObject.name));
            UnityEngine.Object.Destroy(m_BaseObject);
            m_BaseObject = null;
        }
    }
}
