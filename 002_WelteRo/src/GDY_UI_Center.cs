/*
 * Drives the table's centre layer: the local player's info panel, banker mark and "pass" feedback,
 * plus one GDY_UI_OtherPlayer slot for every other seat. Nearly every per-seat method turns a seat
 * ID into a screen direction through GDY_Data.GetSitDirection, looks that direction up in
 * m_OtheList, and does nothing if it is not there. Effect prefabs are loaded on first use through
 * GDY_Prefab callbacks, then reused by toggling them on and off. Banker updates for the local
 * player wait until the entry tween started by ShowMyMode has finished; until then they are held
 * in EndMoveAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using Spine;

public class GDY_UI_Center : MonoBehaviour
{

    /// <summary>
    /// Matching effect, created by showWaitPlayer on its first call and only toggled on and off
    /// after that.
    /// </summary>
    GameObject m_go_WaitPlayer;//等待玩家

    /// <summary>
    /// Indexed by direction value; Awake fills only indexes 1 and up, so slot 0 stays null.
    /// </summary>
    GDY_UI_OtherPlayer[] m_UI_Other = new GDY_UI_OtherPlayer[GDY_Define.m_MaxUserCount];
    /// <summary>
    /// Same slots as m_UI_Other, keyed by direction. A direction missing from this map makes every
    /// per-seat method return early.
    /// </summary>
    Dictionary<DirectionType_GDY, GDY_UI_OtherPlayer> m_OtheList = new Dictionary<DirectionType_GDY, GDY_UI_OtherPlayer>();

    GameObject m_Effect_MyNotSend;

    Sprite m_Sprite_Man;
    Sprite m_Sprite_Woman;

    GameObject m_MyUserInfo; //我自己的信息
    Text m_My_UserName;       //名字
    Text m_My_UserGold;       //金币值
    Transform m_My_Mode;      //模型
    GameObject m_My_Bank;     //庄家
    Vector3 m_My_UserPos;
    CanvasGroup m_My_Group;

    GameObject m_Mode_NotSend;
    SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Handle from TimerManager.AddTimer, kept so the timer callback can remove its own timer.
    /// </summary>
    string timer;

    /// <summary>
    /// Holds at most one pending callback to run when the entry tween ends. A newer assignment
    /// replaces an older one.
    /// </summary>
    Action EndMoveAction;
    /// <summary>
    /// Set once the entry tween completes; before that, UpdateMyBanker defers itself.
    /// </summary>
    bool m_bEndMove = false;

    void Awake()
    {
        m_Sprite_Man = transform.FindChild("man").GetComponent<Image>().sprite;
        m_Sprite_Woman = transform.FindChild("woman").GetComponent<Image>().sprite;

        // Starts at 1 because direction 0 gets no slot. With a maximum of 4 users, children
        // Other_1..Other_3 become directions 1..3.
        for (int i = 1; i < GDY_Define.m_MaxUserCount; i++)
        {
            m_UI_Other[i] = this.transform.FindChild("Other_" + i).gameObject.AddComponent<GDY_UI_OtherPlayer>();
            m_UI_Other[i].m_Sprite_Man = m_Sprite_Man;
            m_UI_Other[i].m_Sprite_Woman = m_Sprite_Woman;
            m_UI_Other[i].m_Dir = (DirectionType_GDY)i;
            m_OtheList.Add((DirectionType_GDY)i, m_UI_Other[i]);
        }

        m_MyUserInfo = transform.FindChild("My/Pos_UserInfo/UserInfo").gameObject;
        m_My_Group = m_MyUserInfo.GetComponent<CanvasGroup>();
        m_My_UserPos = m_MyUserInfo.transform.localPosition;
        m_My_UserName = m_MyUserInfo.transform.FindChild("NiceName").GetComponent<Text>();
        m_My_UserGold = m_MyUserInfo.transform.FindChild("Gold").GetComponent<Text>();
        m_My_Mode = m_MyUserInfo.transform.FindChild("Image");
        // The own info panel starts invisible; ShowMyMode fades it in.
        m_My_Group.alpha = 0;
    }

    //显示等待玩家
    public void showWaitPlayer()
    {
        // Nothing is shown unless the scene is in the InGame state.
        if (Sing_SK<GDY_Data>.Instance.m_State != App_GameScene_State.InGame)
        {
            return;
        }
        if (m_go_WaitPlayer == null)
        {
            GDY_Prefab.Instance.LoadEffect_PiPei((m) =>
            {
                // The load callback can arrive after another call has already created the object,
                // so it checks again to avoid making a second copy.
                if (m_go_WaitPlayer != null)
                {
                    return;
                }
                m_go_WaitPlayer = GameObject.Instantiate(m);
                m_go_WaitPlayer.transform.SetParent(transform.FindChild("My/WaitPlayer"), false);
                m_go_WaitPlayer.transform.localScale = Vector3.one;
                m_go_WaitPlayer.transform.localPosition = Vector3.zero;
                GDY_UI_Main.Instance.AddCopyItem(m_go_WaitPlayer);
                m_go_WaitPlayer.SetActive(true);
            });
        }
        else
        {
            m_go_WaitPlayer.SetActive(true);
        }
    }

    //隐藏等待玩家
    public void hideWaitPlayer()
    {
        if (m_go_WaitPlayer != null)
        {
            m_go_WaitPlayer.SetActive(false);
        }
    }

    //隐藏所有倒计时
    public void HideAllTime()
    {
        // Loops over every seat, including the local one; its direction is not in m_OtheList and
        // is skipped inside ShowOtherTime.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            ShowOtherTime(i, false);
        }
    }

    //显示倒计时
    public void ShowOtherTime(int sitID, bool bShow, bool bReady = false)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].ShowTime(bShow, bReady);
    }


    //隐藏不出
    public void HideMyNoOut()
    {
        if (m_Effect_MyNotSend != null)
        {
            m_Effect_MyNotSend.SetActive(false);
        }
        if (m_Mode_NotSend != null)
        {
            m_Mode_NotSend.SetActive(false);
        }
        Debug.Log("=================隐藏不出=====================" + Time.time);
    }

    //显示不出
    public void ShowMyNoOut()
    {
        // On the first call the Spine model is loaded, created hidden, and then shown through
        // ShowNoSendIcon. Later calls go straight to ShowNoSendIcon.
        if (m_Mode_NotSend == null)
        {
            GDY_Prefab.Instance.LoadMode_NotSend((m) =>
            {
                if (m_Mode_NotSend != null)
                {
                    return;
                }
                m_Mode_NotSend = GameObject.Instantiate(m);
                m_Mode_NotSend.transform.SetParent(transform.FindChild("My/Pos_NotSend"), false);
                // The skeleton is scaled up by 100 and pushed to z -100 under the UI parent, so it
                // renders at UI size in front of the panel.
                m_Mode_NotSend.transform.localScale = new Vector3(100, 100, 100);
                m_Mode_NotSend.transform.localPosition = new Vector3(0, 0, -100);
                skeletonAnimation = m_Mode_NotSend.GetComponent<SkeletonAnimation>();
                GDY_UI_Main.Instance.AddCopyItem(m_Mode_NotSend);
                m_Mode_NotSend.SetActive(false);
                ShowNoSendIcon();
            });
        }
        else
        {
            ShowNoSendIcon();
        }
    }

    /// <summary>
    /// Replays the gender-specific "pass" animation for one second, then swaps the model for the
    /// pass effect (loading that effect the first time).
    /// </summary>
    void ShowNoSendIcon()
    {
        Debug.Log("=================显示不出=====================" + Time.time);
        if (skeletonAnimation != null)
        {
            // Clearing AnimationName and resetting to the setup pose before assigning again makes
            // the same animation start from its first frame.
            skeletonAnimation.AnimationName = null;
            skeletonAnimation.Skeleton.SetToSetupPose();
            // Gender 1 plays "boy"; any other value plays "girl".
            var animation = (Player.Instance.cbGender == 1 ? "boy" : "girl");
            skeletonAnimation.AnimationName = animation;
        }
        m_Mode_NotSend.SetActive(true);
        // After 1.0 second, the callback hides the model, shows the effect, and removes its own
        // timer through the stored handle.
        timer = TimerManager.AddTimer(1.0f, (c) =>
        {
            m_Mode_NotSend.SetActive(false);
            if (m_Effect_MyNotSend == null)
            {
                GDY_Prefab.Instance.LoadEffect_NotSend((m) =>
                {
                    if (m_Effect_MyNotSend != null)
                    {
                        return;
                    }
                    m_Effect_MyNotSend = GameObject.Instantiate(m);
                    m_Effect_MyNotSend.transform.SetParent(transform.FindChild("My/Pos_NotSend"), false);
                    m_Effect_MyNotSend.transform.localScale = Vector3.one;
                    m_Effect_MyNotSend.transform.localPosition = Vector3.zero;
                    GDY_UI_Main.Instance.AddCopyItem(m_Effect_MyNotSend);
                    m_Effect_MyNotSend.SetActive(true);
                });
            }
            else
            {
                m_Effect_MyNotSend.SetActive(true);
            }
            TimerManager.RemoveTimer(timer);
        }, 1);
    }

    //隐藏所有不出
    public void HideAllNotSend()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            ShowOtherNotSend(i, false);
        }
    }

    //显示别人不出
    public void ShowOtherNotSend(int sitID, bool bShow)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].ShowNotSendEffect(bShow);
    }

    //显示准备特效
    public void ShowZhunbei(int sitID)
    {
        if (Sing_SK<GDY_Data>.Instance.m_State != App_GameScene_State.InGame)
        {
            return;
        }
        // Takes the seat's record from GDY_Data, but prefers the table-user entry with the same
        // user ID when one exists.
        tagUserInfoHead userData = Sing_SK<GDY_Data>.Instance.GetOtherData(sitID);
        if (userData == null)
        {
            return;
        }
        if (Player.Instance.m_TableUserList.ContainsKey(userData.dwUserID))
        {
            userData = Player.Instance.m_TableUserList[userData.dwUserID];
        }
        Debug.Log(" 显示准备特效 state = " + userData.cbUserStatus + " sitID = " + sitID + " time = " + Time.time);
        // The chair ID stored in the record picks the slot, not the sitID argument. The effect is
        // shown only when cbUserStatus equals 3 and hidden otherwise.
        showZhunBei(userData.wChairID, userData.cbUserStatus == 3);
    }

    //显示所有玩家准备特效状态
    public void ShowAllReady(bool bShow)
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            showZhunBei(i, bShow);
        }
    }

    //显示准备特效
    public void showZhunBei(int sitID, bool bShow)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].ShowReadyEffect(bShow);
    }

    //设置其他人牌数量
    public void SetCardNumer_Other(int sitID, int nValue)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].CurNum = nValue;
    }

    //添加其他人牌数量
    public void AddCardNumber(int sitID, int nValue)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].CurNum += nValue;
    }

    //重置别人牌数量
    public void ResetOtherCardNum()
    {
        // Goes straight over directions 1..max-1 rather than over seats, so every slot is zeroed
        // whatever the seat mapping is.
        for (int i = 1; i < GDY_Define.m_MaxUserCount; i++)
        {
            m_OtheList[(DirectionType_GDY)i].CurNum = 0;
        }
    }

    //显示/隐藏所有玩家牌数量
    public void ShowAllNumObj(bool bShow)
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            // Seats whose m_PlayingUser entry is zero or negative are left unchanged.
            if (Sing_SK<GDY_Data>.Instance.m_PlayingUser[i] <= 0)
            {
                continue;
            }
            ShowOtherCardNum(i, bShow);
        }
    }

    //显示/隐藏玩家牌的数量
    private void ShowOtherCardNum(int sitID, bool bShow)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].ShowCardNum(bShow);
    }

    public void GetOtherUser()
    {
        // Sends every non-null table user through OnData, which registers the user and shows them.
        foreach (KeyValuePair<int, tagUserInfoHead> pair in Player.Instance.m_TableUserList)
        {
            if (pair.Value == null)
            {
                continue;
            }
            OnData(pair.Value.wChairID, pair.Value);
        }
    }

    //重置其他玩家数据
    public void ResetOtherData()
    {
        foreach (KeyValuePair<int, tagUserInfoHead> pair in Player.Instance.m_TableUserList)
        {
            if (pair.Value == null)
            {
                continue;
            }
            int userID = pair.Value.dwUserID;
            // Only users that GDY_Data does not know yet (lookup returns -1) are added. Users
            // already registered are not touched.
            if (Sing_SK<GDY_Data>.Instance.GetOtherSitIDByUserID(userID) == -1)
            {
                OnData(pair.Value.wChairID, pair.Value);
                Debug.Log("结算时有新玩家 在里面 name = " + pair.Value.szNickName);
            }
        }
    }

    //处理其他玩家
    public void OnData(int sitID, tagUserInfoHead data, bool bAdd = true)
    {
        if (data == null)
        {
            return;
        }

        // With bAdd false, the method does nothing after the null check.
        if (bAdd)
        {
            // Plays the enter sound, stores the data in GDY_Data, then asks GDY_UI_Main to show
            // it. GDY_UI_Main may call back into ShowOtherInfo.
            GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Player_Enter);
            Sing_SK<GDY_Data>.Instance.AddOtherData(data);
            GDY_UI_Main.Instance.ShowOtherData(sitID, data);
        }
    }


    //显示其他玩家信息
    public void ShowOtherInfo(int sitID, tagUserInfoHead tagUserInfo)
    {
        if (tagUserInfo == null)
        {
            return;
        }
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        // Refreshes the ready effect from stored user status before showing the info.
        ShowZhunbei(sitID);
        m_OtheList[dir].ShowOtherInfo(tagUserInfo);
    }
    //隐藏玩家信息
    private void HideOtherInfo(int sitID)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].HideUserInfo();
    }
    //隐藏所有玩家信息
    public void HideAllOtherInfo()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            HideOtherInfo(i);
        }
    }

    //更新玩家状态
    public void UpdateUserState(int sitID, PlayerState_GDy type)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        // Only the Look state shows the look mark; every other state hides it. HideAllLook relies
        // on this by passing Playing.
        bool bShow = type == PlayerState_GDy.Look;
        m_OtheList[dir].SetUserLook(bShow);
        Debug.Log("dir = " + dir + " bShwo = " + bShow);
    }

    //隐藏所有看牌
    public void HideAllLook()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            UpdateUserState(i, PlayerState_GDy.Playing);
        }
    }

    //更新玩家金币值(积分)
    public void UpdateOtherUserGold(int sitID, int gold)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].UpdateOtherUserGold(gold);
    }
    //更新自己的金币值
    public void UpdateMyGold(int nGold)
    {
        if (m_My_UserGold != null)
        {
            m_My_UserGold.text = Define.GetFontText(nGold, true, false);
        }
    }


    //显示自己的头像
    public void ShowMyMode()
    {
        m_My_Group.alpha = 0;
        // The panel starts 200 units left of its saved position and fully transparent. Over 0.5 s
        // it slides back with an InBack ease while fading to opaque.
        m_MyUserInfo.transform.localPosition = new Vector3(m_My_UserPos.x - 200, m_My_UserPos.y, m_My_UserPos.z);
        Tweener MyTweener = m_MyUserInfo.transform.DOLocalMoveX(m_My_UserPos.x, 0.5f);
        // When the slide ends, EndUserMove opens the gate for deferred banker updates.
        MyTweener.SetEase(Ease.InBack)
            .OnComplete(EndUserMove);
        m_My_Group.DOFade(1, 0.5f);

        m_My_UserName.text = Player.Instance.szNickName;
        m_My_Mode.GetComponent<Image>().overrideSprite = (Player.Instance.cbGender == 1 ? m_Sprite_Man : m_Sprite_Woman);
    }

    /// <summary>
    /// Runs the deferred action at most once, then clears it so a later tween cannot fire it again.
    /// </summary>
    void EndUserMove()
    {
        m_bEndMove = true;
        if (EndMoveAction != null)
        {
            EndMoveAction();
            EndMoveAction = null;
        }
    }

    //小结算控制开始按钮是否显示
    public void SetBtn(bool bMatch)
    {
        // Passes the match flag to each other-player slot. The local seat is skipped because its
        // direction is not in the map.
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(i);
            if (!m_OtheList.ContainsKey(dir))
            {
                continue;
            }
            m_OtheList[dir].SetBtn(bMatch);
        }
    }

    //更新庄家
    public void UpdateBanker()
    {
        UpdateMyBanker();
        UpdateOtherBanker();
    }
    //更新自己庄家
    void UpdateMyBanker()
    {
        if (!m_bEndMove)
        {
            // Before the entry tween ends, this method registers itself and returns. It runs again
            // from EndUserMove, reading the banker value current at that time.
            EndMoveAction = UpdateMyBanker;
            return;
        }
        // The local player is banker when GDY_Data's banker seat equals the player's own seat ID.
        bool bShow = (Sing_SK<GDY_Data>.Instance.m_Banker == Player.Instance.nSeatID);
        Debug.Log("-------------------自己庄家-----------------show = " + bShow + " GDY_Data.Instance.m_Banker = " + Sing_SK<GDY_Data>.Instance.m_Banker);
        if (m_My_Bank == null)
        {
            // No prefab is loaded just to keep it hidden.
            if (!bShow)
            {
                return;
            }
            GDY_Prefab.Instance.LoadEffect_Bank((m) =>
            {
                if (m_My_Bank != null)
                {
                    return;
                }
                m_My_Bank = GameObject.Instantiate(m);
                m_My_Bank.transform.SetParent(transform.FindChild("My/Pos_UserInfo/Pos_Banker"), false);
                m_My_Bank.transform.localScale = Vector3.one;
                m_My_Bank.transform.localPosition = Vector3.zero;
                // Kept inactive until after AddCopyItem, then set to the banker state worked out
                // when the load began.
                m_My_Bank.SetActive(false);
                GDY_UI_Main.Instance.AddCopyItem(m_My_Bank);
                m_My_Bank.SetActive(bShow);
            });
        }
        else
        {
            if (bShow)
            {
                // Turning it off before on makes a visible banker mark re-enter the active state,
                // so Unity's OnEnable logic runs again.
                m_My_Bank.SetActive(false);
            }
            m_My_Bank.SetActive(bShow);
        }
    }
    //更新其他人的庄家
    void UpdateOtherBanker()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(i);
            if (!m_OtheList.ContainsKey(dir))
            {
                continue;
            }
            m_OtheList[dir].UpdateBanker();
        }
    }

    //显示别人的预警
    public void ShowOtherWarm(int sitID, bool bShow)
    {
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }
        m_OtheList[dir].ShowCardWarm(bShow);
    }

    //隐藏所有预警
    public void HideAllWarm()
    {
        for (int i = 0; i < GDY_Define.m_MaxUserCount; i++)
        {
            ShowOtherWarm(i, false);
        }
    }

    //隐藏别人的所有提示消息
    public void HideOtherAllMsg(int sitID)
    {
        // If the seat has no slot, none of the clears below run.
        DirectionType_GDY dir = Sing_SK<GDY_Data>.Instance.GetSitDirection(sitID);
        if (!m_OtheList.ContainsKey(dir))
        {
            return;
        }

        // Clears everything shown for one seat: info, look mark, card count (display and value),
        // ready, pass, timer and warning.
        HideOtherInfo(sitID);
        UpdateUserState(sitID, PlayerState_GDy.Playing);
        ShowOtherCardNum(sitID, false);
        m_OtheList[dir].CurNum = 0;
        showZhunBei(sitID, false);
        ShowOtherNotSend(sitID, false);
        ShowOtherTime(sitID, false);
        ShowOtherWarm(sitID, false);
    }

    //隐藏场景所有额外元素
    public void HideOtherExtraMsg()
    {
        // Clears the round's extra elements for all seats and for the local player, including the
        // wait-player effect and the card module's pass prompt.
        ShowAllNumObj(false);
        ResetOtherCardNum();
        ShowAllReady(false);
        HideAllNotSend();
        HideMyNoOut();
        HideAllTime();
        hideWaitPlayer();
        GDY_UI_Main.Instance.m_cardMoudle.hideDontCard();
        HideAllWarm();
        HideAllLook();
    }


    /// <summary>
    /// Asks the global network manager to break the client's connection.
    /// </summary>
    void ReConnect()
    {
        Global.Instance.NetworkManager.BreakLine_Client();
    }
}
