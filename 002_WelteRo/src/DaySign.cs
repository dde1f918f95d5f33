/*
 * Five-day sign-in dialog. Create clones a cell template once into five cells named "0" to "4",
 * each tagged with a BaseValue holding its index and a can-sign flag. UpdateDaySign then sets each
 * cell's look and flag from Player.Instance.m_SignIndex and m_bSigned. A cell click reaches
 * ClickSign, which acts only when the flag is true, marks the player signed and sends the sign
 * request. ShowSignEffect shows the reward banner for two seconds. OnClickClose ignores taps until
 * the player has signed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DaySign : BaseDialog
{
    public class SignCell
    {
        public int index;
        public byte bGet;
        public string msg;
        public string title;
    }

    List<SignCell> m_SignList = new List<SignCell>();

    GameObject m_Effect_Sign;
    Text m_Text_Sign;

    GameObject itemRoot;
    GameObject m_close;
    void Awake()
    {
        base.Awake();
        itemRoot = transform.FindChild("Content/ContentList").gameObject;
        m_close = transform.FindChild("Close").gameObject;
        m_close.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(m_close).onClick = OnClickClose;
        // A tap on the dialog's own background goes to the same close handler as the Close button,
        // so it obeys the same not-yet-signed guard.
        EventTriggerListener.Get(gameObject).onClick = OnClickClose;

        m_Effect_Sign = transform.FindChild("coin_up").gameObject;
        m_Text_Sign = m_Effect_Sign.transform.FindChild("qiandaojiangli/Text").GetComponent<Text>();

    }

    bool inited = false;
    void Create()
    {
        // The guard lets UpdateDaySign call Create every time. The template is destroyed after the
        // first run, so a second run would not find it.
        if (inited)
            return;
        inited = true;

        GameObject daySign = itemRoot.transform.FindChild("DaySign").gameObject;
        GameObject t_objContent = transform.FindChild("Content").gameObject;
        t_objContent.GetComponentForce<MyMask>().showMaskGraphic = true;

        for (int i = 0; i < 5; ++i)
        {
            GameObject item = GameObject.Instantiate(daySign) as GameObject;
            item.transform.SetParent(itemRoot.transform, false);
            item.transform.localScale = Vector3.one;
            item.name = i.ToString();
            Button itemBtn = item.GetComponent<Button>();
            itemBtn.onClick.AddListener(() =>
            {
                ClickSign(item);
            });

            BaseValue baseValue = item.AddComponent<BaseValue>();
            baseValue.BaseInt = i;
            baseValue.BaseBool = false;      //表示是否可以签到


            // 设置 金币
            Text t_txtCoin = item.transform.FindChild("Gold").GetComponent<Text>();
            // The reward grows by 250 per day: cell 0 shows 1000, cell 2 shows 1500 and cell 4
            // shows 2000.
            t_txtCoin.text = " " + (1000 + 50 * 5 * i) + "金币";
          
          
            //++     显示对应的titile 

            for (int j = 1; j <= 5; ++j)
            {
                GameObject t_el = item.transform.FindChild("Title_" + j).gameObject;
                if (i + 1 == j)
                {
                    t_el.SetActive(true);
                }
                else
                {
                    t_el.SetActive(false);
                }
            }
            //++end
        }
        GameObject.Destroy(daySign);

        // Destroy takes effect at the end of the frame, so the template's RectTransform can still
        // be read here.
        float width = daySign.transform.GetComponent<RectTransform>().rect.width;
        RectTransform t_root = itemRoot.GetComponent<RectTransform>();
        t_root.sizeDelta = new Vector2(m_SignList.Count * width, t_root.rect.height);
    }

    public void UpdateDaySign()
    {
        Create();
        int day = Player.Instance.m_SignIndex;
        for (int i = 0; i < 5; ++i)
        {
            Transform node = itemRoot.transform.FindChild(i.ToString());
            // Each refresh resets the scale to 0.97, and only the claimable cell is then enlarged
            // to 1.05.
            node.localScale = new Vector3(0.97f, 0.97f, 0.97f);

            GameObject haveGetTag = node.FindChild("Mask").gameObject;
            GameObject futureTag = node.FindChild("Gray").gameObject;
            GameObject canGetEffect = node.FindChild("qiandaotexiao").gameObject;
            Image t_title = node.FindChild("Title_" + (i + 1)).GetComponent<Image>();
            GameObject t_qdEffect = node.FindChild("qiandaodonghua").gameObject;
            t_qdEffect.SetActive(false);

            BaseValue t_BaseValue = node.GetComponent<BaseValue>();
            // Example with m_SignIndex 2 and m_bSigned 0: cells 0 and 1 show as claimed, cell 2 is
            // claimable, and cells 3 and 4 get the future overlay. Once m_bSigned is nonzero, the
            // cell at the index also falls to the last branch.
            if (i < day)            //已经领取过了
            {
                haveGetTag.SetActive(true);
                canGetEffect.SetActive(false);
                futureTag.SetActive(false);
                t_BaseValue.BaseBool = false;
                t_title.color = Color.gray;
            }
            else if (i == day && Player.Instance.m_bSigned == 0)    //今日还没领取
            {
                canGetEffect.SetActive(true);
                t_BaseValue.BaseBool = true;
                futureTag.SetActive(false);
                haveGetTag.SetActive(false);
                t_title.color = Color.white;
                node.localScale = new Vector3(1.05f, 1.05f, 1.05f);
            }
            else
            {
                haveGetTag.SetActive(false);
                canGetEffect.SetActive(false);
                futureTag.SetActive(true);
                t_BaseValue.BaseBool = false;
                t_title.color = Color.white;
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        UpdateDaySign();
        if (Player.Instance.m_bSigned == 0)
        {
            // Close stays hidden while the player is unsigned, and OnClickClose also blocks the
            // background tap.
            m_close.SetActive(false);
        }
        else
        {
            m_close.SetActive(true);
        }
        base.Show();
    }

    //领取奖励
    void ClickSign(GameObject button)
    {
        BaseValue t_BaseValue = button.GetComponent<BaseValue>();
        if (t_BaseValue == null)
            return;
        RoomResolveData.Instance.RecordMsg("name = " + button.name + " 是否可以签到 = " + t_BaseValue.BaseBool);
        if (!t_BaseValue.BaseBool)
            return;

        //+++  点击打开sing 动画
        GameObject t_qdEffect = button.transform.FindChild("qiandaodonghua").gameObject;
        t_qdEffect.SetActive(true);
        //+++end

        Player.Instance.m_bSigned = 1;
        // The player is marked signed just before this request, which unlocks OnClickClose. The
        // cells' BaseBool flags keep their values until UpdateDaySign runs again.
        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Sign_Result);
    }

    void OnClickClose(GameObject go)
    {
        if (Player.Instance.m_bSigned == 0)
            return;
        Global.Instance.Dialog.Hide(DialogType.Sign);
        LobbyResolveData.Instance.ShowActive();
    }

    public void Close()
    {
        Hide();
    }

    public void ShowSignEffect(int gold)
    {
        m_Effect_Sign.SetActive(true);
        m_Text_Sign.text = "恭喜您获得" + gold + "金币！";

        // Invoke finds the method by its name string, so renaming HideSignEffect would stop the
        // banner from hiding, with no error.
        Invoke("HideSignEffect", 2.0f);
    }

    void HideSignEffect()
    {
        m_Effect_Sign.SetActive(false);
    }
}
