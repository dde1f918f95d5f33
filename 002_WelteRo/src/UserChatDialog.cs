/*
 * Runs a chat and broadcast dialog: it shows the player's horn count, sends typed text as a
 * broadcast, and lists every received message in one scrolling text block. show() refreshes the
 * send button state from the horn count and rebuilds the text from Player.Instance's stored
 * history. ReceiveBoardcast always stores each incoming message in that history, but only appends
 * it to the text while the dialog is active. Each text change calls ResetHeight, which resizes and
 * repositions the content so the scroll view fits the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserChatDialog : BaseDialog
{
    /// <summary>
    /// The BaseValue added to this button in Awake stores its BaseBool, which is the flag that lets
    /// a send go through; ResetBroadcast sets it and onClickSend clears it.
    /// </summary>
    GameObject m_Btn_Send;
    InputField m_Input;
    Text m_Text_Broadcast;
    Text_Inlie m_Text_Scroll;
    Transform m_Parent;
    RectTransform m_Rect_Parent;
    RectTransform m_Rect_Scroll;

    /// <summary>
    /// Hex color without a leading '#', used for both the prefix and the body of system
    /// announcements.
    /// </summary>
    string m_Color_Yellow = "FDE732";



    void Awake()
    {
        base.Awake();

        GameObject temp = null;

        m_Btn_Send = transform.FindChild("BackGround/btn_Send").gameObject;
        EventTriggerListener.Get(m_Btn_Send).onClick = onClickSend;
        // onClickSend returns early when this component is missing, so it must be added before any
        // click can send.
        m_Btn_Send.AddComponent<BaseValue>();


        temp = transform.FindChild("btn_Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(temp);
        EventTriggerListener.Get(temp).onClick = onClickClose;


        // Clicking the dialog's root object closes it, just like the close button.
        EventTriggerListener.Get(gameObject).onClick = onClickClose;



        //Info
        m_Text_Broadcast = transform.FindChild("BackGround/Image/Image/Text").GetComponent<Text>();
        m_Input = gameObject.transform.FindChild("BackGround/InputBK/InputField").GetComponent<InputField>();

        m_Rect_Scroll = transform.FindChild("BackGround/ScrollContent/Viewport").GetComponent<RectTransform>();
        m_Parent = transform.FindChild("BackGround/ScrollContent/Viewport/Content");
        m_Rect_Parent = m_Parent.GetComponent<RectTransform>();
        m_Text_Scroll = m_Parent.transform.FindChild("TalkText").GetComponent<Text_Inlie>();

        gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);
        base.Show();
        // The horn count and button state are refreshed, then the whole history is rebuilt each
        // time the dialog opens.
        ResetBroadcast();
        ShowMsg();
    }


    void onClickClose(GameObject go)
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

   void onClickSend(GameObject go)
    {
        BaseValue comp = go.GetComponent<BaseValue>();

        if (comp == null)
        {
            return;
        }

        if (comp.BaseBool == false)
        {
            return;
        }
        if (string.IsNullOrEmpty(m_Input.text))
        {
            Global.Instance.Dialog.ShowOne("消息内容不能为空!", null);
            return;
        }

        // After sending, the button is grayed and its flag cleared; only the next ResetBroadcast
        // (on show or on a received broadcast) can enable it again.
        RoomResolveData.Instance.SendBroadcast(m_Input.text);

        Image[] imagelist = m_Btn_Send.GetComponentsInChildren<Image>();
        foreach (Image image in imagelist)
        {
            image.material = Global.Instance.NumList.m_Material_Gray;
        }

        comp.BaseBool = false;
    }

    public void ReceiveBoardcast(CMD_All_GameMsg data)
    {
        if (data == null)
        {
            return;
        }

        // The history is appended even while hidden, so ShowMsg can rebuild it later; while
        // visible, only the new line is added instead of rebuilding everything.
        Player.Instance.AddUserChatData(data);

        if (gameObject.activeSelf == true)
        {
            //重置大喇叭参数
            ResetBroadcast();

            string s = string.Empty;
            s = GetChatContent(data);
            AddText(s);
        }
    }

    void ShowMsg()
    {
        // With an empty history the existing text is left as it is, not cleared.
        if (Player.Instance.m_UserChatDataList.Count == 0)
        {
            return;
        }

        string a = string.Empty;

        foreach (CMD_All_GameMsg data in Player.Instance.m_UserChatDataList)
        {
            a += GetChatContent(data);
            a += "\n";
        }

        SetText(a);
    }


    string GetChatContent(CMD_All_GameMsg data)
    {
        string a = string.Empty;

        // A value of 1 gives a yellow system line, and message type 4 also puts the nickname
        // before the content. Any other value gives a player line: VIP color and VIP icon while
        // bVipOverTime is 0, otherwise a plain white name with no icon.
        if (data.bBigSpeaker == 1)
        {
            a = Define.GetText_Color("系统公告:", m_Color_Yellow, 30);

            //游戏发出的黄色公告
            if (data.dwMsgType == 4)
            {
                a += Define.GetName_Color(data.szNickName + data.szContent, m_Color_Yellow, 30);
            }
            else
            {
                a += Define.GetName_Color(data.szContent, m_Color_Yellow, 30);
            }
        }
        else
        {

            string color = GetColorByVip(data.dwUserVip);
            if (data.bVipOverTime == 0)
            {

                a += Define.GetName_Color(data.szNickName, color, 30) + Define.GetText_VipIcon(data.dwUserVip) +
                    Define.GetName_Color(":", color, 30) + " ";
            }
            else
            {
                a += Define.GetName_Color(data.szNickName + ":", "ffffff", 30) + " ";
            }

            a += data.szContent;
        }

        return a;
    }



    /// <summary>
    /// Levels share colors in pairs (1–2, 3–4, 5–6, 7–8, 9–10); any other value, including 0, gives
    /// white.
    /// </summary>
    public static string GetColorByVip(int lev)
    {
        string color = "ffffff";

        switch (lev)
        {
            case 1:
                color = "369922";
                break;
            case 2:
                color = "369922";
                break;
            case 3:
                color = "30B9C7";
                break;
            case 4:
                color = "30B9C7";
                break;
            case 5:
                color = "BB36E3";
                break;
            case 6:
                color = "BB36E3";
                break;
            case 7:
                color = "C78B30";
                break;
            case 8:
                color = "C78B30";
                break;
            case 9:
                color = "B72D2F";
                break;
            case 10:
                color = "B72D2F";
                break;
            default:
                break;
        }

        return color;
    }

    void ResetBroadcast()
    {

        // Clears the input, shows the horn count, and sets the send flag and button gray material
        // together: enabled with no material when the count is above 0, grayed otherwise.
        m_Input.text = string.Empty;;
        
        m_Text_Broadcast.text = Player.Instance.lHornCount.ToString();

        Image[] imagelist = m_Btn_Send.GetComponentsInChildren<Image>();
        BaseValue comp = m_Btn_Send.GetComponent<BaseValue>();
        if (Player.Instance.lHornCount > 0)
        {
            comp.BaseBool = true;
        }
        else
        {
            comp.BaseBool = false;
        }

        foreach (Image image in imagelist)
        {
            if(Player.Instance.lHornCount > 0)
            {
                image.material = null;
            }
            else
            {
                image.material = Global.Instance.NumList.m_Material_Gray;
            }
        }

    }



    public void ClearText()
    {
        if (m_Text_Scroll != null)
        {
            m_Text_Scroll.text = string.Empty;
        }
    }

    public void AddText(string s)
    {
        if (m_Text_Scroll == null)
        {
            return;
        }
        // Appends with a trailing newline, matching the line format ShowMsg builds.
        string temp = m_Text_Scroll.text;
        temp += s;
        temp += "\n";

        m_Text_Scroll.text = temp;

        ResetHeight();
    }

    public void SetText(string s)
    {
        if (m_Text_Scroll == null)
        {
            return;
        }
       
        m_Text_Scroll.text = s;

        ResetHeight();
    }


    void ResetHeight()
    {
        // The text rect takes the content width and the text's preferred height.
        Vector2 v2Content = new Vector2(m_Rect_Parent.rect.width, m_Text_Scroll.preferredHeight);
        m_Text_Scroll.GetComponent<RectTransform>().sizeDelta = v2Content;


        // Taller text makes the content match the text and moves it up by half the excess: with a
        // 500 high text and a 300 high viewport, y = 100.
        if (v2Content.y - m_Rect_Scroll.rect.height > 0)
        {
            float fHeight = (v2Content.y - m_Rect_Scroll.rect.height) / 2;

            m_Parent.GetComponent<RectTransform>().sizeDelta = v2Content;
            m_Parent.localPosition = new Vector3(0,fHeight,0);

            m_Text_Scroll.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_Parent.GetComponent<RectTransform>().sizeDelta = new Vector2(m_Rect_Scroll.rect.width,
                m_Rect_Scroll.rect.height);
            m_Parent.localPosition = new Vector3(0, 0, 0);
            float FirstGroupStartHeight = 110;
            // Shorter text keeps the content at viewport size and offsets the text instead: a
            // preferred height of 50 gives Interval = 18, so y = 128.
            float Interval = -(v2Content.y - 90) * 0.45f;
            m_Text_Scroll.transform.localPosition = new Vector3(0, FirstGroupStartHeight + Interval, 0);
        }

        //重置text, 不然可能无法显示
        m_Text_Scroll.enabled = false;
        m_Text_Scroll.enabled = true;
    }
}
