/*
 * Runs a one-line broadcast banner using two text containers stacked 50 units apart. System and
 * all-game messages arrive through RoomResolveData events. AddContent formats them as colored rich
 * text, and SetText writes them into the current container. LateUpdate moves through three phases.
 * In Up, both containers slide up 50 units to bring in a new line. In Left, text wider than the
 * 540-unit view scrolls from m_Right to m_Left. In Stop, the line is held for ten seconds and then
 * blanked. A message that arrives while a line is showing swaps containers; otherwise it appears
 * in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrodcastorView : MonoBehaviour
{
    /// <summary>
    /// Up, Left and Stop are the banner's phases; AddContent and LateUpdate switch between them,
    /// and the banner is idle when none is set.
    /// </summary>
    private bool m_bRun_Left = false;
    private bool m_bRun_Stop = false;
    private bool m_bRun_Up = false;
    private RectTransform m_Scroll_1;
    private RectTransform m_Scroll_2;
    private RectTransform m_Scroll_Cur;

    private float m_Left = 0f;
    private float m_Right = 0f;
    /// <summary>
    /// Visible width; text whose measured width exceeds it scrolls left.
    /// </summary>
    private float m_Width = 540f;
    private float m_CurTextLen = 0f;

    /// <summary>
    /// Seconds spent in the Stop phase; the line is cleared at 10.
    /// </summary>
    private float m_CurTime = 0f;

    private string m_Color_Yellow = "FDE732";

    void Awake()
    {
        m_Scroll_1 = transform.FindChild("Content/ScrollContaint_1").GetComponent<RectTransform>();
        m_Scroll_2 = transform.FindChild("Content/ScrollContaint_2").GetComponent<RectTransform>();
        m_Scroll_Cur = m_Scroll_1;

        m_Scroll_1.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        // The second container waits one line below, at y = -50, ready to scroll up.
        m_Scroll_2.anchoredPosition3D = new Vector3(0f, -50f, 0f);

        // Subscribed here and removed again in OnDestroy.
        RoomResolveData.Instance._event._eventOnSystemMessage += GetSME;
        RoomResolveData.Instance._event._eventOnSystemAdtionMessage += GetSAME;

        GameObject BtnGo = transform.FindChild("Btn").gameObject;

        EventTriggerListener.Get(BtnGo).onClick = ClickBoardcast;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (m_bRun_Up)
        {
            // Both containers rise at 50 units per second, so a swap takes about one second.
            m_Scroll_1.anchoredPosition3D += new Vector3(0f, Time.deltaTime * 50, 0f);
            m_Scroll_2.anchoredPosition3D += new Vector3(0f, Time.deltaTime * 50, 0f);

            // When either container reaches 50, the current one snaps to y = 0 and the other
            // returns to x 0, y -50 for the next swap.
            if (m_Scroll_1.anchoredPosition3D.y >= 50 || m_Scroll_2.anchoredPosition3D.y >= 50)
            {
                m_bRun_Up = false;
                if (m_Scroll_Cur == m_Scroll_1)
                {
                    m_Scroll_1.anchoredPosition3D = new Vector3(m_Scroll_1.anchoredPosition3D.x, 0f, 0f);
                    m_Scroll_2.anchoredPosition3D = new Vector3(0f, -50f, 0f);
                }
                else
                {
                    m_Scroll_2.anchoredPosition3D = new Vector3(m_Scroll_2.anchoredPosition3D.x, 0f, 0f);
                    m_Scroll_1.anchoredPosition3D = new Vector3(0f, -50f, 0f);
                }

                // After the swap, the same scroll-or-hold choice is made as when a line is shown
                // in place.
                if (m_CurTextLen > m_Width)
                {
                    m_bRun_Left = true;
                    m_bRun_Stop = false;
                }
                else
                {
                    m_bRun_Left = false;
                    m_bRun_Stop = true;
                    m_CurTime = 0f;
                }
            }
            // The Stop countdown never advances in a frame spent in the Up phase.
            return;
        }
        else if (m_bRun_Left)
        {
            // Example: text 740 wide gives m_Right 100, so the line moves from x 100 to -100 in
            // about four seconds, then holds.
            m_Scroll_Cur.anchoredPosition3D -= new Vector3(Time.deltaTime * 50, 0f, 0f);
            if (m_Scroll_Cur.anchoredPosition3D.x < m_Left)
            {
                m_bRun_Left = false;
                m_bRun_Stop = true;
                m_CurTime = 0f;
            }
        }

        if (m_bRun_Stop)
        {
            m_CurTime += Time.deltaTime;
            float t = (m_CurTime / 10);
            if (t >= 1f)
            {
                m_bRun_Stop = false;
                m_CurTime = 0f;

                // Only the text is blanked; the container keeps its position until the next
                // message.
                Text_Inlie cTextCur = m_Scroll_Cur.transform.FindChild("TalkText").GetComponent<Text_Inlie>();
                if (cTextCur == null)
                {
                    return;
                }
                cTextCur.text = string.Empty;
            }
        }
    }

    void OnDestroy()
    {
        RoomResolveData.Instance._event._eventOnSystemMessage -= GetSME;
        RoomResolveData.Instance._event._eventOnSystemAdtionMessage -= GetSAME;
    }

    void GetSME(CMD_GR_Message msg, int type = 0)
    {
        AddContent(type, msg.szContent);
    }

    void GetSAME(CMD_All_GameMsg msg)
    {
        // A loop count below 1 is raised to 1.
        AddContent(msg.dwMsgType, msg.szContent, msg.dwMsgUserID, msg.wMessageLoopCount < 1 ? 1 : msg.wMessageLoopCount, msg.szNickName, msg.dwUserVip, msg.bBigSpeaker, msg.bVipOverTime);
    }

    /// <summary>
    /// Formats by type: positive types are player or big-speaker lines, -1 is shown in red, and
    /// anything else is shown as given. Null or empty text is ignored.
    /// </summary>
    void AddContent(int type, string str, int dwUserID = 0, int count = 1, string nickname = "", int vip = 0, byte bBig = 0, byte reduceTime = 0)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        string str_text = string.Empty;
        if (type > 0)
        {
            // With bBig 1 the line is a yellow system notice; type 4 puts the nickname before the
            // text.
            if (bBig == 1)
            {
                str_text = Define.GetText_Color("系统公告:", m_Color_Yellow , 30);

                if (type == 4)
                {
                    str_text += Define.GetName_Color(nickname + str, m_Color_Yellow, 30);
                }
                else
                {
                    str_text += Define.GetName_Color(str, m_Color_Yellow, 30);
                }
            }
            else
            {
                string c = UserChatDialog.GetColorByVip(vip);
                // With reduceTime 0 the nickname takes the VIP color and a VIP icon; otherwise it
                // is plain white.
                if (reduceTime == 0)
                {
                    str_text += (Define.GetName_Color(nickname, c, 30) + Define.GetText_VipIcon(vip) + Define.GetName_Color(":", c, 30) + " ");
                }
                else
                {
                    str_text += (Define.GetName_Color(nickname + ":", "ffffff", 30) + " ");
                }
                str_text += str;
            }
        }
        else if (type == -1)
        {
            str_text = Define.GetName_Color(str, "ff0000", 30);
        }
        else
        {
            str_text = str;
        }

        // A line is showing, so the new text goes into the other container at y = -50 and scrolls
        // up; LateUpdate decides between scrolling and holding once the Up phase ends.
        if (m_bRun_Left || m_bRun_Stop)
        {
            m_bRun_Up = true;
            m_bRun_Left = false;
            m_bRun_Stop = false;

            if (m_Scroll_Cur == m_Scroll_1)
            {
                m_Scroll_Cur = m_Scroll_2;
                m_Scroll_1.anchoredPosition3D = new Vector3(m_Scroll_1.anchoredPosition3D.x, 0f, 0f);
                m_Scroll_2.anchoredPosition3D = new Vector3(m_Scroll_2.anchoredPosition3D.x, -50f, 0f);
            }
            else
            {
                m_Scroll_Cur = m_Scroll_1;
                m_Scroll_2.anchoredPosition3D = new Vector3(m_Scroll_2.anchoredPosition3D.x, 0f, 0f);
                m_Scroll_1.anchoredPosition3D = new Vector3(m_Scroll_1.anchoredPosition3D.x, -50f, 0f);
            }

            SetText(str_text);
        }
        else
        {
            m_bRun_Up = false;
            SetText(str_text);

            if (m_CurTextLen > m_Width)
            {
                m_bRun_Left = true;
                m_bRun_Stop = false;
            }
            else
            {
                m_bRun_Left = false;
                m_bRun_Stop = true;
                m_CurTime = 0f;
            }
        }

        // The start position is derived from the width difference. Text narrower than 540 gives a
        // negative value; for example, 440 wide gives -50.
        m_Right = (m_CurTextLen - m_Width) / 2;
        m_Left = -m_Right;
        m_Scroll_Cur.anchoredPosition3D = new Vector3(m_Right, m_Scroll_Cur.anchoredPosition3D.y, 0f);

        UnityEngine.Debug.Log("textLen = " + m_CurTextLen + " right = " + m_Right);
    }

    public void SetText(string s)
    {
        // Writes into the current container, so AddContent must switch m_Scroll_Cur before calling
        // this.
        Text_Inlie cText = m_Scroll_Cur.transform.FindChild("TalkText").GetComponent<Text_Inlie>();
        if (cText == null)
        {
            return;
        }

        cText.text = s;

        // The width is the text's preferred width plus 50; the height comes from the first
        // container even when the second is current.
        Vector2 v = new Vector2(cText.preferredWidth + 50, m_Scroll_1.rect.height + 10);
        cText.GetComponent<RectTransform>().sizeDelta = v;

        cText.enabled = false;
        cText.enabled = true;

        // This width is compared with m_Width to decide whether the line scrolls.
        m_CurTextLen = v.x;
    }

    /// <summary>
    /// The banner's button opens the chat dialog.
    /// </summary>
    private void ClickBoardcast(GameObject btn)
    {
        Global.Instance.Dialog.Show(DialogType.Chat, 0);
    }
}
