/*
 * Account and password dialog for switching login. Awake caches the inputs and buttons. OK runs
 * CheckInfo and, if it passes, shows the waiting dialog, sets LobbyResolveData's IsChangeLogin
 * flag and sends a ChangeLogin request. Cancel and the close icon hide dialogs and then invoke
 * CloseEvent. show(0) makes the dialog closable, and any other value hides both ways out.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
/// <summary>
/// 登录密码框
/// </summary>
public class LoginDialogHandler : BaseDialog
{
    /// <summary>
    /// 点击关闭后的回调
    /// </summary>
    public Action CloseEvent;
    GameObject m_go_InputAccount = null;
    GameObject m_go_InputPassWord = null;
    GameObject m_go_Cancel = null;
    GameObject m_go_Ok = null;
    GameObject m_close = null;
    bool m_blStart;
    void Awake()
    {
        base.Awake();
        m_blStart = true;

        m_go_InputAccount = transform.FindChild("Content/Account/InputAccount").gameObject;
        m_go_InputPassWord = transform.FindChild("Content/Password/InputPassword").gameObject;

        m_go_Cancel = transform.FindChild("Content/Btns/Cancel").gameObject;
        m_go_Cancel.GetComponentForce<ButtonScal>();
        m_go_Ok = transform.FindChild("Content/Btns/Confirm").gameObject;
        m_go_Ok.GetComponentForce<ButtonScal>();
        m_close = transform.FindChild("Close").gameObject;
        m_close.GetComponentForce<ButtonScal>();

        EventTriggerListener.Get(m_close).onClick = OnClickCancel;
        EventTriggerListener.Get(m_go_Ok).onClick = OnClickOk;
        EventTriggerListener.Get(m_go_Cancel).onClick = OnClickCancel;
    }
    public string GetAccount()
    {
        return m_go_InputAccount.GetComponent<InputField>().text;
    }
    public string GetPassword()
    {
        return m_go_InputPassWord.GetComponent<InputField>().text;
    }
    public void OnClickOk(GameObject go)
    {
        if (CheckInfo())
        {
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            LobbyResolveData.Instance.IsChangeLogin = true;
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.ChangeLogin);
        }
    }
    /// <summary>
    /// Checks run in order on trimmed copies and stop at the first failure with a notice. The
    /// account must not trip Assist.HasChinese and must have at least 6 characters; the password
    /// must not trip it and must have at least 5. GetAccount and GetPassword still return the
    /// untrimmed text.
    /// </summary>
    bool CheckInfo()
    {
        string temStr1 = GetAccount().Trim();
        if (Assist.HasChinese(temStr1))
        {
            Global.Instance.Dialog.ShowOne("帐号不能包含中文字符！", null);
            return false;
        }
        if (temStr1.Length < 6)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_accountLengthLess6, null);
            return false;
        }
        string temStr2 = GetPassword().Trim();
        if (Assist.HasChinese(temStr2))
        {
            Global.Instance.Dialog.ShowOne("密码不能包含中文字符！", null);
            return false;
        }
        // The limit is 5, so a 5-character password passes and a 4-character one fails.
        if (temStr2.Length < 5)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passLengthLess6, null);
            return false;
        }
        return true;
    }
    public void OnClickCancel(GameObject go)
    {
        this.Close();
        if (CloseEvent != null)
        {
            CloseEvent();
        }
    }
    public void init()
    {
        // Awake sets m_blStart and no method in this class clears it, so each show empties both
        // fields.
        if (m_blStart)
        {
            m_go_InputAccount.GetComponent<InputField>().text = string.Empty;
            m_go_InputPassWord.GetComponent<InputField>().text = string.Empty;
        }
    }

    public void SetErrorAccount(string account)
    {
        // A null account becomes an empty string; any other value is put back into the field as
        // given.
        m_go_InputAccount.GetComponent<InputField>().text = account == null ? string.Empty : account;
    }

    /// <summary>
    /// 0  表示可以关闭的
    /// </summary>
    /// <param name="otherType"></param>
    public void show(int otherType)
    {
        gameObject.SetActive(true);
        init();
        if (otherType == 0)
        {//表示 可以关闭 
            // Without a close icon this returns before base.Show, which leaves the dialog active
            // without the base show step.
            if (m_close == null)
                return;
            m_close.SetActive(true);
            m_go_Cancel.SetActive(true);
            // With Cancel visible, OK moves to x 150 to sit beside it; in the other branch OK is
            // centred at 0.
            m_go_Ok.transform.localPosition = new Vector3(150, 0, 0);
        }
        else
        {
            //隐藏关闭 
            if (m_close != null)
                m_close.SetActive(false);
            m_go_Cancel.SetActive(false);
            m_go_Ok.transform.localPosition = new Vector3(0, 0, 0);
        }
        base.Show();
    }

    void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }
    void OnClickClose(GameObject go)
    {
        Close();
    }
}
