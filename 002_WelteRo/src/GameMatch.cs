/*
 * Drives the match screen: it finds its child widgets once in Awake, wires the rank, sign-up and
 * close buttons, and counts down the remaining match time. SetTime turns a seconds count into a
 * deadline on the real-time clock, and LateUpdate redraws the minute:second text only when the
 * whole-second value changes. Opening the rank panel sends two requests and locks the rank button
 * until the panel is closed. UpdateRankScore fills the panel from Player data, but only while the
 * panel is visible. Start runs after Awake, so Init and the tween can use the references cached
 * there.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class GameMatch : MonoBehaviour
{
    private Text m_Text_Time;
    private Text m_Text_Score;
    private GameObject m_Panel_Rank;
    private Transform m_Parent_Rank;
    private Transform m_MyRank;
    private Image m_Image_Rank;
    private Transform m_TimeObj;
    private Transform m_Scroll;
    private Vector3 m_Pos_Down;

    /// <summary>
    /// A deadline in Time.realtimeSinceStartup seconds, not a duration.
    /// </summary>
    private float m_MaxTime;
    /// <summary>
    /// Last whole second drawn; -1 never matches a real second, so the next LateUpdate always
    /// redraws.
    /// </summary>
    private int m_CurIndex = -1;

    void Awake()
    {
        // UI赛事时间初始化
        m_Text_Time = transform.FindChild("MatchFram/Time/Text").GetComponent<Text>();
        // Kept for the drop-in tween in MoveImage and for replaying that tween in CtrlTimeCount.
        m_TimeObj = transform.FindChild("MatchFram/Time");       

        // 排名按钮
        GameObject btn = transform.FindChild("Btn_Rank").gameObject;
        EventTriggerListener.Get(btn).onClick = ClickRank;
        btn.AddComponent<ButtonScal>();
        // This BaseValue carries the BaseBool flag that ClickRank sets and ClickClockRank clears
        // to mark the panel as open.
        btn.AddComponent<BaseValue>();
        m_Image_Rank = btn.GetComponent<Image>();

        // 报名按钮
        btn = transform.FindChild("Match").gameObject;
        EventTriggerListener.Get(btn).onClick = ClickMatch;
        btn.AddComponent<ButtonScal>();

        // 积分
        m_Text_Score = transform.FindChild("Image_Score/Gold").GetComponent<Text>();       

        // 赛事排行
        m_Parent_Rank = transform.FindChild("Rank/Scroll/RankList");
        m_Scroll = transform.FindChild("Rank/Scroll"); 
        m_MyRank = transform.FindChild("Rank/MyRank");
        m_Panel_Rank = transform.FindChild("Rank").gameObject;

        // 排行榜关闭按钮
        btn = transform.FindChild("Rank/Button").gameObject;
        EventTriggerListener.Get(btn).onClick = ClickClockRank;
        btn.AddComponent<ButtonScal>();
    }

    // Use this for initialization
    void Start()
    {
        // The deadline is set first, and Init then resets m_CurIndex, so the first LateUpdate
        // draws the full remaining time.
        SetTime(Player.Instance.m_MatchTime.dwCurrentTimes);
        Init();

        // The target position is read here, before the delayed MoveImage call uses it one second
        // later.
        m_Pos_Down = transform.FindChild("MatchFram/Pos_Down").position;
        Invoke("MoveImage", 1f);
    }

    private void MoveImage()
    {
        // SetAutoKill(false) keeps the tween alive after it finishes, so CtrlTimeCount can play it
        // backwards and forwards again; OutBack overshoots slightly before settling at the target
        // Y.
        Tweener tw = m_TimeObj.DOMoveY(m_Pos_Down.y, 0.5f).SetAutoKill(false).SetEase(Ease.OutBack);
    }

    public void UpdateScore(int score)
    {
        if (m_Text_Score != null) m_Text_Score.text = Define.GetFontText(score, true);
    }

    private void SetUITime(int time)
    {
        if (m_Text_Time == null) return;

        // Only the Minutes and Seconds parts are shown, each padded to two digits; for example,
        // 125 seconds gives "02 : 05".
        TimeSpan tmp = new TimeSpan(0, 0, time);

        string sMinute = tmp.Minutes.ToString();
        string sSecond = tmp.Seconds.ToString();

        if (tmp.Minutes < 10) sMinute = "0" + sMinute;
        if (tmp.Seconds < 10) sSecond = "0" + sSecond;

        m_Text_Time.text = sMinute + " : " + sSecond;
    }

    #region -- Click事件 --

    private void ClickRank(GameObject btn)
    {
        // While the flag is set the panel is already open and its requests have gone out, so
        // repeated clicks do nothing until ClickClockRank clears it.
        if (m_Image_Rank.GetComponent<BaseValue>().BaseBool) return;

        m_Panel_Rank.SetActive(true);

        // 发包
        RoomResolveData.Instance.Send_Match_SelfOrder();
        RoomResolveData.Instance.Send_Match_Rank();

        // 置灰标志
        if (Global.Instance.NumList.m_Material_Gray != null)
            m_Image_Rank.material = Global.Instance.NumList.m_Material_Gray;

        // 设置标志位
        m_Image_Rank.GetComponent<BaseValue>().BaseBool = true;        
    }

    /// <summary>
    /// 关闭排名（直接关闭即可）
    /// </summary>
    /// <param name="btn"></param>
    private void ClickClockRank(GameObject btn)
    {
        // Clearing the material removes the gray look applied in ClickRank.
        m_Image_Rank.material = null;
        m_Image_Rank.GetComponent<BaseValue>().BaseBool = false;
        m_Panel_Rank.SetActive(false);       
    }

    /// <summary>
    /// 报名页面
    /// </summary>
    /// <param name="btn"></param>
    private void ClickMatch(GameObject btn)
    {
        Global.Instance.Dialog.Show(DialogType.MatchItem);
    }

    /// <summary>
    /// 开始赛事
    /// </summary>
    public void ClickStartMatch()
    {
        // 防止一秒内连续请求
        if (!Player.Instance.m_bMatchReset)
        {
            // This method clears the flag before sending, so any later call returns here until
            // other code sets it true again.
            return;
        }
        // 将bool值置为非法,等复选赛开始后再置为合法.
        Player.Instance.m_bMatchReset = false;

        // The loading dialog is shown before the sit-down request goes out.
        Global.Instance.Dialog.Show(DialogType.Loading, 1);
        RoomResolveData.Instance.Send_SitDown_Match();
    }

    #endregion

    #region -- 外部调用函数 --

    /// <summary>
    /// 赛事界面初始化
    /// </summary>
    public void Init()
    {
        m_Panel_Rank.SetActive(false);
        // Forces the countdown text to be redrawn on the next LateUpdate.
        m_CurIndex = -1;
        UpdateScore(Player.Instance.m_MatchScore);

        // Unlocks the rank button, since the panel has just been hidden.
        m_Image_Rank.GetComponent<BaseValue>().BaseBool = false;
    }

    /// <summary>
    /// 设置剩余时间
    /// </summary>
    /// <param name="remainTime"></param>
    public void SetTime(int remainTime)
    {
        // Example: with realtimeSinceStartup at 100.0 and remainTime 90, the deadline becomes
        // 190.0.
        m_MaxTime = Time.realtimeSinceStartup + remainTime;
    }

    /// <summary>
    /// 更新分数(主界面)
    /// </summary>
    public void UpdateRankScore()
    {
        // Data that arrives while the panel is hidden is ignored, and nothing is drawn until a
        // later call finds the panel open.
        if (!m_Panel_Rank.activeSelf) return;

        List<tagOrderData> list = Player.Instance.m_MatchScoreList;
        if (list == null || list.Count == 0) return;

        // Fallback rank from Player, replaced when the player's own entry appears among the first
        // ten rows.
        int iOrder = Player.Instance.m_MatchOrder;
        tagOrderData selfData = null;
        for (int i = 0; i < m_Parent_Rank.childCount; i++)
        {
            Transform child = m_Parent_Rank.GetChild(i);
            // Rows past the list length are hidden, so the number of rows shown is the smaller of
            // the child count and the list length.
            if (i < list.Count)
            {
                child.gameObject.SetActive(true);
                Text name = child.FindChild("Name").GetComponent<Text>();
                Text score = child.FindChild("Score").GetComponent<Text>();
                GameObject imgWomen = child.FindChild("Woman").gameObject;
                GameObject imgMan = child.FindChild("Man").gameObject;

                tagOrderData data = list[i];
                if (data == null) continue;

                // 添加自己的成绩
                if (i < 10 && data.dwUserID == Player.Instance.dwUserID)
                {
                    selfData = data;
                    if (Player.Instance.cbGender == 1) { imgWomen.SetActive(false); imgMan.SetActive(true); }
                    else { imgWomen.SetActive(true); imgMan.SetActive(false); }
                    iOrder = data.lOrder;
                }
                else
                {
                    // Range(0, 200) returns 0 to 199, so dividing by 100 gives 0 or 1 with about
                    // equal odds; other players' avatars are picked at random.
                    int iRan = UnityEngine.Random.Range(0, 200) / 100;
                    if (iRan == 1) { imgWomen.SetActive(false); imgMan.SetActive(true); }
                    else { imgWomen.SetActive(true); imgMan.SetActive(false); }
                }

                name.text = Define.FilterText(data.czNickName);
                score.text = data.lScore.ToString();
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        // 设置rankList大小和位置
        int _count = list.Count > 10 ? 10 : list.Count;
        // Each row is 90 units tall and at most ten rows count, so 3 entries give a height of 270.
        float _height = 90 * _count;
        RectTransform rt = m_Parent_Rank.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.rect.width, _height);
        VerticalLayoutGroup vg = m_Parent_Rank.GetComponent<VerticalLayoutGroup>();
        // Short lists are shifted up: 3 entries give pad 50 (top -50, bottom 50), 4 give 10, and 5
        // or more compute a negative value that is clamped to 0.
        int pad = (4 - list.Count) * 40 + 10;
        if (pad < 0) pad = 0;
        vg.padding.top = -pad;
        vg.padding.bottom = pad;

        // myRank
        GameObject goOne = m_MyRank.FindChild("Num/N_1").gameObject;
        GameObject goTwo = m_MyRank.FindChild("Num/N_2").gameObject;
        GameObject goTree = m_MyRank.FindChild("Num/N_3").gameObject;
        GameObject goNum = m_MyRank.FindChild("Num/N_4").gameObject;
        GameObject goWomen = m_MyRank.FindChild("Woman").gameObject;
        GameObject goMan = m_MyRank.FindChild("Man").gameObject;
        Text goName = m_MyRank.FindChild("Name").GetComponent<Text>();
        Text goScore = m_MyRank.FindChild("Score").GetComponent<Text>();
        // All four rank markers are hidden first, so only the one chosen below is shown.
        goOne.SetActive(false);
        goTwo.SetActive(false);
        goTree.SetActive(false);
        goNum.SetActive(false);
        if(selfData != null)
        {
            iOrder = selfData.lOrder;
        }
        // Ranks 1 to 3 have their own marker objects; any other value, including 0, is written as
        // text into N_4.
        if (iOrder == 1) goOne.SetActive(true);
        else if (iOrder == 2) goTwo.SetActive(true);
        else if (iOrder == 3) goTree.SetActive(true);
        else { goNum.SetActive(true); goNum.GetComponent<Text>().text = Define.GetFontText(iOrder, true); }
        if (Player.Instance.cbGender == 1) { goWomen.SetActive(false); goMan.SetActive(true); }
        else { goWomen.SetActive(true); goMan.SetActive(false); }
        // The bottom row always shows the player's own name and Player.m_MatchScore, not the score
        // from the list entry.
        goName.text = Define.FilterText(Player.Instance.szNickName);
        goScore.text = Player.Instance.m_MatchScore.ToString();
    }

    /// <summary>
    /// 赛事奖励
    /// </summary>
    public void ShowMatchReward()
    { }

    /// <summary>
    /// 控制赛事规则显示界面
    /// </summary>
    /// <param name="bShow"></param>
    public void CtrlRuleRankBtn(bool bShow)
    {
        transform.FindChild("Btn_Rank").gameObject.SetActive(bShow);
        transform.FindChild("Match").gameObject.SetActive(bShow);
    }

    #endregion

    #region -- 时间相关 --

	public void CtrlTimeCount(bool bCmdShow)
	{
		// 控制UI倒计时
		if (!bCmdShow)
		{
			// Both calls act on the tween that MoveImage created on m_TimeObj.
			m_TimeObj.DOPlayBackwards();
		}
		else
		{
			m_TimeObj.DOPlayForward();
		}
	}

    void LateUpdate()
    {
        float rTime = m_MaxTime - Time.realtimeSinceStartup;

        // Once the deadline passes, updates stop and the text keeps the last value drawn, normally
        // "00 : 00".
        if (rTime < 0)
        {
            return;
        }

        // Truncation keeps the text at 59 for the whole span from 59.99 down to 59.0 seconds left.
        int curSec = (int)rTime;
        if (m_CurIndex != curSec)
        {
            m_CurIndex = curSec;

            SetUITime(curSec);
        }
    }

    #endregion
}
