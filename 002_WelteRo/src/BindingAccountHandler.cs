/*
 * Binds a new account name and password to the current player. Awake caches the three input
 * containers and wires the buttons. Confirm validates the input, closes the dialog and starts a
 * BindName connection. Send_UpdateUserName builds the update message from the typed values plus
 * the player's stored password and account. UpdateFileAccountWithPass writes the new name and
 * hashed password through LobbyResolveData and into Player.Instance.szPassword. Hashing once with
 * HashString gives the value saved to file; hashing twice gives the stored player password.
 */
using UnityEngine;
using UnityEngine.UI;

public class BindingAccountHandler : BaseDialog
{
    /// <summary>
    /// Set in Awake, so show clears the account field once the dialog has awoken; the password
    /// fields are not cleared.
    /// </summary>
    bool m_blStart = false;
    private GameObject m_account;
    private GameObject password;
    private GameObject rePassword;
    private GameObject m_canel;
    private GameObject m_confrim;

    void Awake()
    {
        base.Awake();
        m_blStart = true;

        m_account = gameObject.transform.FindChild("Content/Account/InfoContainer").gameObject;
        password = gameObject.transform.FindChild("Content/password/InfoContainer").gameObject;
        rePassword = gameObject.transform.FindChild("Content/repassword/InfoContainer").gameObject;

        m_canel = gameObject.transform.FindChild("Content/Btns/Cancel").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_canel.gameObject);
        m_confrim = gameObject.transform.FindChild("Content/Btns/Confirm").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_confrim.gameObject);

        GameObject Close_Go = transform.FindChild("Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(Close_Go.gameObject);
        EventTriggerListener.Get(Close_Go).onClick = this.OnCanel;
        EventTriggerListener.Get(m_confrim).onClick = this.OnConfrim;
        EventTriggerListener.Get(m_canel).onClick = this.OnCanel;
    }

    public void show()
    {
        if (m_blStart)
        {
            m_account.GetComponent<InputField>().text = string.Empty;
        }

        gameObject.SetActive(true);

        Show();
    }

    public void UpdateFileAccountWithPass()
    {
        // Account names go through Get4scalPassword with 32 and passwords with 33, here and in
        // Send_UpdateUserName.
        string userName = RoomResolveData.Instance.Get4scalPassword(m_account.GetComponent<InputField>().text.Trim(), 32);

        string md5Name = GlobalLobby.HashString(password.GetComponent<InputField>().text.Trim());
        // This overwrites the player's password, and Send_UpdateUserName sends
        // Player.Instance.szPassword as szUserPass. Running this first would therefore make the
        // message carry the new password as the current one.
        Player.Instance.szPassword = GlobalLobby.HashString(md5Name);
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Account, userName);
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.PassWord, md5Name);
    }

    new void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    private void OnClickClose(GameObject go)
    {
        Close();
    }

    void OnCanel(GameObject btn)
    {
        Close();
    }

    void OnConfrim(GameObject btn)
    {
        if (CheckInfo())
        {
            Close();

            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BindName);
        }
    }

    public void Send_UpdateUserName()
    {
        CMD_GP_UpdateUserName msg = new CMD_GP_UpdateUserName();

        msg.dwUserID = Player.Instance.dwUserID;
        // The new password gets the double hash and then Get4scalPassword, matching the value
        // stored in szPassword by UpdateFileAccountWithPass.
        string curPw = GlobalLobby.HashString(password.GetComponent<InputField>().text.Trim());
        msg.newPassword = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(curPw), 33);

        string userPass = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 33);
        msg.szUserPass = userPass;
        string oldName = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szAccounts, 32);
        msg.szOldUserName = oldName;
        // The new name is encoded untrimmed here, while UpdateFileAccountWithPass trims it.
        string newName = RoomResolveData.Instance.Get4scalPassword(m_account.GetComponent<InputField>().text, 32);
        msg.szNewUserName = newName;

        msg.Init(1, 505);

    }

    public string GetAccount()
    {
        return m_account.GetComponent<InputField>().text;
    }

    /// <summary>
    /// Stops at the first failing check. The account and password need at least 6 characters, the
    /// password must contain no Chinese characters, and the repeat must equal the password. All
    /// checks use trimmed text.
    /// </summary>
    bool CheckInfo()
    {
        int accountLen = GetAccount().Trim().Length;
        if (accountLen < 6)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_accountLengthLess6, null);
            return false;
        }
        string pass = password.GetComponent<InputField>().text.Trim();
        if (pass.Length < 6)
        {
            Global.Instance.Dialog.ShowOne("密码长度不能小于6位！", null);
            return false;
        }
        if (Assist.HasChinese(pass))
        {
            Global.Instance.Dialog.ShowOne("密码不能包含中文字符！", null);
            return false;
        }
        if (pass != rePassword.GetComponent<InputField>().text.Trim())
        {
            Global.Instance.Dialog.ShowOne("密码不一致！", null);
            return false;
        }
        return true;
    }

}
