/*
 * Password-change dialog with a new-password field and a repeat field. OnConfrim validates the
 * input with CheckInfo, closes, shows a waiting dialog and asks the network manager to connect for
 * a UserPass request. Send_UpdateLogonPass builds the request from the stored password and the new
 * entry, and UpdateFilePass records the new password locally; both give the player's password as
 * the double hash of the trimmed input. m_blStart, set in Awake, lets show clear both fields
 * before each opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePasswordHandler : BaseDialog
{
    private bool m_blStart;
    GameObject m_password;
    GameObject m_resetPasswrod;
    GameObject m_canel;
    GameObject m_confrim;

    void Awake()
    {
        base.Awake();
        m_blStart = true;
        m_password = gameObject.transform.FindChild("Content/PhoneNumber/InfoContainer").gameObject;
        m_resetPasswrod = gameObject.transform.FindChild("Content/ResetPhoneNumber/InfoContainer").gameObject;
        m_canel = gameObject.transform.FindChild("Content/Btns/Cancel").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_canel);
        m_confrim = gameObject.transform.FindChild("Content/Btns/Confirm").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_confrim);
        GameObject gobjTrendClose = transform.FindChild("Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(gobjTrendClose);

        EventTriggerListener.Get(gobjTrendClose).onClick = OnCanel;
        EventTriggerListener.Get(m_confrim).onClick = OnConfrim;
        EventTriggerListener.Get(m_canel).onClick = OnCanel;
    }

    public void init()
    {
        if (m_blStart)
        {
            m_password.GetComponent<InputField>().text = string.Empty;
            m_resetPasswrod.GetComponent<InputField>().text = string.Empty;
        }
    }

    public void show()
    {
        init();
        gameObject.SetActive(true);
        base.Show();
    }

    public void UpdateFilePass()
    {
        // The file gets the single hash of the trimmed text, while Player.szPassword gets the hash
        // of that hash.
        string passWord = m_password.GetComponent<InputField>().text.Trim();
        string szPassword = GlobalLobby.HashString(passWord);
        Player.Instance.szPassword = GlobalLobby.HashString(szPassword);
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.PassWord, szPassword);
    }

    void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    void OnClickClose(GameObject go)
    {
        Close();
    }

    void OnCanel(GameObject btn)
    {
        Close();
    }

    //发送修改密码请求
    void OnConfrim(GameObject btn)
    {
        // Nothing is sent while any check fails; the dialog stays open with the message shown.
        if (this.CheckInfo())
        {
            Close();
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.UserPass);
        }
    }

    public void Send_UpdateLogonPass()
    {
        CMD_GP_UpdateLogonPass modifyInfoData = new CMD_GP_UpdateLogonPass();
        modifyInfoData.dwUserID = Player.Instance.dwUserID;

        string passwordString = m_password.GetComponent<InputField>().text.Trim();
        // The old value is Player.szPassword as stored, and the new one is hashed twice to match
        // that same form.
        modifyInfoData.szOldPassWord = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 33);
        modifyInfoData.szNewPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(GlobalLobby.HashString(passwordString)), 33);
        modifyInfoData.Init(1, 502);
    }

    /// <summary>
    /// Returns the raw field text; callers trim it themselves.
    /// </summary>
    public string GetPasswordNew()
    {
        return m_password.GetComponent<InputField>().text;
    }

    public string GetRePasswordNew()
    {
        return m_resetPasswrod.GetComponent<InputField>().text;
    }


    bool CheckInfo()
    {
        // Checks run in order and stop at the first failure, showing one message: Chinese
        // characters, length under 6, Chinese in the repeat, then mismatch. For example, " abc12 "
        // trims to 5 characters and is rejected.
        string passWord = GetPasswordNew().Trim();
        if (Assist.HasChinese(passWord))
        {
            Global.Instance.Dialog.ShowOne("密码不能包含中文字符！", null);
            return false;
        }
        if ((passWord.Length) < 6)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passLengthLess6, null);
            return false;
        }

        // 对密码和确认密码进行校验
        string szPassword = GetPasswordNew().Trim();
        string reszPassword = GetRePasswordNew().Trim();
        if (Assist.HasChinese(reszPassword))
        {
            Global.Instance.Dialog.ShowOne("重复密码不能包含中文字符！", null);
            return false;
        }
        if (!(reszPassword.Equals(szPassword)))
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passwordWithRePassword, null);
            return false;
        }

        return true;
    }
}
