/*
 * Shows the match result dialog with the player's rank and rewards, and closes it. OpenEndMatch
 * first sets the rank text, then looks up the reward for Player.Instance.m_MatchOrder and picks
 * the success or fail title. ClickEnd runs any registered CloseAction and hides the dialog. If the
 * whole match has ended, it also clears that flag, leaves the desk and returns to the hall scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MatchReward : BaseDialog {

    public delegate void CloseMatchReward();
    /// <summary>
    /// Invoked on the confirm click before the dialog hides; it stays null unless a caller sets it.
    /// </summary>
    public CloseMatchReward CloseAction;


    private Text m_Text_End;
    private Text m_Num_End;
    private GameObject m_End_Succeed;
    private GameObject m_End_Fail;

    void Awake()
    {
        // The UI lookups below need BaseDialog's own setup to have run first.
        base.Awake();

        //结算界面
        m_Text_End = transform.FindChild("Image/Reward").GetComponent<Text>();							//结束界面奖励
        m_Num_End = transform.FindChild("Image/Row").GetComponent<Text>();							//结束界面排名
        GameObject btn_end_tuichu = transform.FindChild("Image/Button").gameObject;			//确定按钮
        EventTriggerListener.Get(btn_end_tuichu).onClick = ClickEnd;
        btn_end_tuichu.AddComponent<ButtonScal>();
        m_End_Succeed = transform.FindChild("Image/Title/Succeed").gameObject;
        m_End_Fail = transform.FindChild("Image/Title/Fail").gameObject;
    }

    //点击退出游戏结算界面
    private void ClickEnd(GameObject btn)
    {
        if (CloseAction != null)
        {
            CloseAction.Invoke();
        }
        Hide();
        // The flag is cleared before leaving, so a later close of this dialog does not send a
        // second leave request or change scene again.
        if (Player.Instance.m_bMatchAllEnd)
        {
            Player.Instance.m_bMatchAllEnd = false;
            RoomResolveData.Instance.Send_LeaveDesk();
            Global.Instance.SceneManager.ToHallScene();
        }
    }

    //比赛场结算界面数据
    public void OpenEndMatch()
    {
        // The rank text is set even when no reward entry is found.
        Show();
        SetMatchOrder();
        tagMatchRankData t2 = Player.Instance.FindMatchReward(Player.Instance.m_MatchOrder);
        if (t2 != null)
        {
            Debug.Log("order = " + Player.Instance.m_MatchOrder + " t2.dwRank = " + t2.dwRank + " 奖券 = " + t2.dwRewardLottery + " 银子" + t2.dwRewardScore);
        }
        // No reward entry for this order counts as a loss: the fail title shows and the reward
        // text reads "none".
        if (t2 == null)
        {
            if (m_End_Fail != null)
                m_End_Fail.SetActive(true);
            if (m_End_Succeed != null)
                m_End_Succeed.SetActive(false);
            if(m_Text_End != null)
                m_Text_End.text = "无";
            return;
        }
        string str = "获得:" + t2.dwRewardIngot + "元宝， " + t2.dwRewardLottery + "奖券， " + t2.dwRewardScore + " 银子";
        if(m_Text_End != null)
            m_Text_End.text = str;
        // Only rank 1 shows the success title. For example, with dwRank 2 the fail title shows
        // even though rewards are listed.
        if (t2.dwRank == 1)
        {
            if (m_End_Fail != null)
                m_End_Fail.SetActive(false);
            if (m_End_Succeed != null)
                m_End_Succeed.SetActive(true);
        }
        else
        {
            if (m_End_Fail != null)
                m_End_Fail.SetActive(true);
            if (m_End_Succeed != null)
                m_End_Succeed.SetActive(false);
        }
    }

    //开关显示第几名
    public void SetMatchOrder()
    {
        if (null == m_Num_End)
            return;
       // With no rank text object the method returns early and does not log.
       m_Num_End.text = Define.GetFontText(Player.Instance.m_MatchOrder, true);
       Debug.Log("Player.Instance.m_MatchOrder = " + Player.Instance.m_MatchOrder + " time = " + Time.time);
    }
}
