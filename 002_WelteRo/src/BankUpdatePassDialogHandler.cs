/*
 * Changes the bank password. Start wires the buttons. Confirm runs CheckInfo and, on success,
 * shows the waiting dialog and starts a BankPass_Update connection. Send_UpdateBankPass then reads
 * the old and new fields, hashes each the same way and fills the update message. This dialog is
 * not closed on success, so its fields stay in place for that read.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankUpdatePassDialogHandler : BaseDialog
{
    /// <summary>
    /// Marks that Start has run; show skips clearing the fields before then, because they are still
    /// null.
    /// </summary>
    bool m_blStart = false;
    private GameObject m_go_InputPassWordOld;
    private GameObject m_go_InputPassWordNew;
    private GameObject m_go_InputRePassWordNew;
    private GameObject m_go_Cancel;
    private GameObject m_go_Ok;

    void Start()
    {
        m_blStart = true;
        m_go_InputPassWordOld = gameObject.transform.FindChild("Content/PasswordOld/InputPasswordOld").gameObject;
        m_go_InputPassWordNew = gameObject.transform.FindChild("Content/PasswordNew/InputPasswordNew").gameObject;
        m_go_InputRePassWordNew = gameObject.transform.FindChild("Content/RePasswordNew/InputRePasswordNew").gameObject;
        m_go_Cancel = gameObject.transform.FindChild("Content/Btns/Cancel").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_go_Cancel);
        m_go_Ok = gameObject.transform.FindChild("Content/Btns/Confirm").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_go_Ok);

        GameObject Close_Go = transform.FindChild("Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(Close_Go);
        EventTriggerListener.Get(Close_Go).onClick = this.OnClickCancel;
        EventTriggerListener.Get(m_go_Ok).onClick = this.OnClickOk;
        EventTriggerListener.Get(m_go_Cancel).onClick = this.OnClickCancel;
    }

    public void show()
    {
        if (m_blStart)
        {
            m_go_InputPassWordOld.GetComponent<InputField>().text = string.Empty;
            m_go_InputPassWordNew.GetComponent<InputField>().text = string.Empty;
            m_go_InputRePassWordNew.GetComponent<InputField>().text = string.Empty;
        }
        gameObject.SetActive(true);

        Show();
    }

    new void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    // 确认
    public void OnClickOk(GameObject go)
    {
        // Unlike the input and binding dialogs, OK does not close this dialog before connecting.
        if (CheckInfo())
        {
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BankPass_Update);
        }
    }

    public string GetPasswordOld()
    {
        return m_go_InputPassWordOld.GetComponent<InputField>().text;
    }

    public string GetPasswordNew()
    {
        return m_go_InputPassWordNew.GetComponent<InputField>().text;
    }

    public string GetRePasswordNew()
    {
        return m_go_InputRePassWordNew.GetComponent<InputField>().text;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, showing one message each. The order is:
    /// old password length, Chinese characters in the new password, new password length, Chinese
    /// characters in the repeat, and the repeat matching the new password. All checks use trimmed
    /// text.
    /// </summary>
    bool CheckInfo()
    {
        string PasswordOld = GetPasswordOld().Trim();

        if (PasswordOld.Length < 6)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_oldPassLengthLess6, null);
            return false;
        }

        string pass1 = GetPasswordNew().Trim();

        if (Assist.HasChinese(pass1))
        {
            Global.Instance.Dialog.ShowOne("密码不能包含中文字符！", null);
            return false;
        }

        if (pass1.Length < 6)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_newPassLengthLess6, null);
            return false;
        }
        string pass1_1 = GetPasswordNew().Trim();
        string pass2 = GetRePasswordNew().Trim();
        if (Assist.HasChinese(pass2))
        {
            Global.Instance.Dialog.ShowOne("重复密码不能包含中文字符！", null);
            return false;
        }
        // The repeat is only compared with the new password, so its length is covered by the
        // match.
        if (!pass1_1.Equals(pass2))
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passwordWithRePassword, null);
            return false;
        }

        return true;
    }

    public void OnClickCancel(GameObject go)
    {
        Close();
    }

    public void Send_UpdateBankPass()
    {
        CMD_GP_UpdateBankPass msg = new CMD_GP_UpdateBankPass();
        msg.dwUserID = Player.Instance.dwUserID;
        string PasswordOld = m_go_InputPassWordOld.GetComponent<InputField>().text;
        string PasswordNew = m_go_InputPassWordNew.GetComponent<InputField>().text;

        // Each password is hashed twice with HashString, then passed through Get4scalPassword with
        // 33.
        msg.szOldPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(GlobalLobby.HashString(PasswordOld)), 33);
        msg.szNewPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(GlobalLobby.HashString(PasswordNew)), 33);

        msg.Init(1, 503);

    }
}
