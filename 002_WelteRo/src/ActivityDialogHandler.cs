/*
 * Runs a dialog whose tab buttons under BtnList switch between the gonggao, weixin and huafei
 * panels. Awake caches the panels, Start wires the tab clicks, and Show(type) opens the dialog by
 * simulating a click on one tab. Show picks tabs by child index while ClickBtn matches them by
 * name, so BtnList's children must be ordered Btn_0, Btn_1, Btn_2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class ActivityDialogHandler : BaseDialog
{
    private Transform UI_Text;

    GameObject m_close;

    Transform m_BtnList;

    GameObject gonggao;
    GameObject weixin;
    GameObject huafei;

    private static Dictionary<string, int> ka;


    void Awake()
    {

        gonggao = transform.FindChild("Content/gonggao").gameObject;
        weixin = transform.FindChild("Content/weixinhaoli").gameObject;
        // Only gonggao starts visible; weixin and huafei appear only when their tab is clicked.
        weixin.SetActive(false);
        huafei = transform.FindChild("Content/zhuangquhuafei").gameObject;
        huafei.SetActive(false);

        m_close = gameObject.transform.FindChild("Return").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_close);
        EventTriggerListener.Get(m_close).onClick = OnClickClose;

        UI_Text = gonggao.transform.FindChild("Content/Text");

        m_BtnList = transform.FindChild("BtnList");
        GameObject UI_btn = transform.FindChild("Return").gameObject;
        Assist.GetComponentForce<ButtonScal>(UI_btn);

    }

    void Start()
    {
        GameObject UI_btn = transform.FindChild("BtnList/Btn_0").gameObject;
        GameObject UI_btn1 = transform.FindChild("BtnList/Btn_1").gameObject;
        GameObject UI_btn2 = transform.FindChild("BtnList/Btn_2").gameObject;
        //按钮点击
        Assist.GetComponentForce<ButtonScal>(UI_btn);
        Assist.GetComponentForce<ButtonScal>(UI_btn2);
        EventTriggerListener.Get(UI_btn2).onClick = ClickBtn;
        EventTriggerListener.Get(UI_btn).onClick = ClickBtn;
        //weixinHaoLi start

        if (Define.m_bShow)
        {
            Assist.GetComponentForce<ButtonScal>(UI_btn1);
            EventTriggerListener.Get(UI_btn1).onClick = ClickBtn;
        }
        else
        {
            UI_btn2.transform.localPosition = UI_btn1.transform.localPosition;
            UI_btn1.SetActive(false);
        }

        //weixinHaoLi end

        UI_btn1.SetActive(false);
        // Together with the line above, this runs on both branches, so after Start Btn_1 is always
        // inactive and Btn_2 sits where Btn_1 was.
        UI_btn2.transform.localPosition = UI_btn1.transform.localPosition;
    }

    public void Show(int type)
    {
        base.Show();
        gameObject.SetActive(true);
        // Types 1 and 2 select their tab only if it is active and otherwise fall back to Btn_0, so
        // once Start has run, type 1 lands on Btn_0; other types only show the dialog.
        if (type==0)
        {
            ClickBtn(m_BtnList.GetChild(0).gameObject);
        }
        else if (type == 1)
        {
            if (m_BtnList.GetChild(1).gameObject.activeSelf == true)
            {
                ClickBtn(m_BtnList.GetChild(1).gameObject);
            }
            else
            {
                ClickBtn(m_BtnList.GetChild(0).gameObject);
            }
        }
        else if (type == 2)
        {
            if (m_BtnList.GetChild(2).gameObject.activeSelf == true)
            {
                ClickBtn(m_BtnList.GetChild(2).gameObject);
            }
            else
            {
                ClickBtn(m_BtnList.GetChild(0).gameObject);
            }
        }
    }

    #region 点击事件



    /// <summary>
    /// 关闭活动
    /// </summary>
    /// <param name="go"></param>
    private void OnClickClose(GameObject go)
    {
        RoomResolveData.Instance.RecordMsg("关闭活动页面");
        Global.Instance.Dialog.Hide(DialogType.Active);
    }

    void ClickBtn(GameObject btn)
    {
        // Every tab is first reset to its normal look (btn_bk shown, Image hidden), and then the
        // clicked one is flipped, so only that tab appears selected.
        foreach (Transform item in m_BtnList)
        {
            item.FindChild("btn_bk").gameObject.SetActive(true);
            item.FindChild("Image").gameObject.SetActive(false);
        }
        btn.transform.FindChild("btn_bk").gameObject.SetActive(false);
        btn.transform.FindChild("Image").gameObject.SetActive(true);

        string url = string.Empty;

        switch (btn.name)
        {
            case "Btn_0":
                
                url = LobbyCmd.ServerPath_Active_Notice;
                weixin.SetActive(false);
                huafei.SetActive(false);
                // The text is downloaded again every time Btn_0 is chosen, and InitData fills the
                // gonggao text when it arrives.
                Global.Instance.ReadFileManager.DownLoadRes(url, InitData, null);
                Debug.Log(url);
                break;
            case "Btn_1":            
                weixin.SetActive(true);
                huafei.SetActive(false);
                break;
            //话费代码
            case "Btn_2":
                weixin.SetActive(false);
                huafei.SetActive(true);

                break;
            default:
                break;
        }
    }


    public void InitData(WWW www)
    {
        Text text = UI_Text.GetComponent<Text>();
        text.text = www.text.TrimStart();
        // Width stays at 540 and height is the preferred height plus 40, so a preferred height of
        // 300 gives a 540 by 340 box.
        Vector2 v1 = new Vector2(540, UI_Text.GetComponent<Text>().preferredHeight + 40);
        UI_Text.GetComponent<RectTransform>().sizeDelta = v1;
    }
    #endregion
}
