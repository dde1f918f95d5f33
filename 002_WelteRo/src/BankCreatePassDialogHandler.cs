/*
 * Takes a new bank password twice, checks it locally, and on success shows a waiting dialog and
 * asks the network manager for a hall connection tagged BankPass_Creat. Send_UpdateBankPass builds
 * the CMD_GP_UpdateBankPass packet from the player's ID, the stored password and the new one.
 * Cancel and Close both only hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 创建保险箱密码页面
/// </summary>
public class BankCreatePassDialogHandler : BaseDialog
{
	GameObject m_go_PassWord;
	GameObject m_go_RePassWord;

	GameObject m_go_Cancel;
	GameObject m_go_Ok;
	void Awake()
	{
        base.Awake();
		m_go_PassWord = gameObject.transform.FindChild ("Content/Password/InputPassword").gameObject;
		m_go_RePassWord = gameObject.transform.FindChild ("Content/RePassword/InputRePassword").gameObject;

		m_go_Cancel = gameObject.transform.FindChild ("Content/Btns/Cancel").gameObject;
		Assist.GetComponentForce<ButtonScal> (m_go_Cancel);

		m_go_Ok = gameObject.transform.FindChild ("Content/Btns/Confirm").gameObject;
		Assist.GetComponentForce<ButtonScal> (m_go_Ok);
		//关闭按钮
		GameObject UI_btn = transform.FindChild("Close").gameObject;
		Assist.GetComponentForce<ButtonScal> (UI_btn);
		EventTriggerListener.Get(UI_btn).onClick = OnClickCancel;

		EventTriggerListener.Get(m_go_Ok).onClick = OnClickOk;
		EventTriggerListener.Get(m_go_Cancel).onClick = OnClickCancel;
	}

    public void show()
    {
        gameObject.SetActive(true);
        base.Show();
    }
    //关闭界面
    void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public string GetPasswordNew()
	{
		return m_go_PassWord.GetComponent<InputField>().text;
	}
	//获得重复密码
	public string GetRePasswordNew()
	{
		return m_go_RePassWord.GetComponent<InputField>().text;
	}

	/// <summary>
	/// 检查信息
	/// </summary>
	/// <returns><c>true</c>, if info was checked, <c>false</c> otherwise.</returns>
	bool CheckInfo()
	{
		// Checks stop at the first failure and show a one-button message for it. The password must
		// have no Chinese characters and at least 6 characters after trimming, and the repeat must
		// have no Chinese characters. For example, "abc12" fails on length.
		string str1 = GetPasswordNew().Trim();
		if (Assist.HasChinese(str1))
        {
			Global.Instance.Dialog.ShowOne("密码不能包含中文字符！", null);
			return false;
		}

		if (str1.Length < 6 )
        {
			Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passLengthLess6, null);
			return false;
		}

		string str2 = GetPasswordNew().Trim();
		string str3 = GetRePasswordNew().Trim();
		if (Assist.HasChinese(str3))
        {
			Global.Instance.Dialog.ShowOne("重复密码不能包含中文字符！", null);
			return false;
		}

		// Both entries are compared after trimming, so "123456 " and "123456" count as equal.
		if (!str2.Equals(str3))
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passwordWithRePassword, null);
            return false;
        }

		return true;
	}

	#region 按钮点击事件
	/// <summary>
	/// 关闭按钮点击事件-回到银柜界面
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickCancel(GameObject go)
	{
		Close();
	}
	/// <summary>
	/// 确定按钮
	/// </summary>
	/// <param name="go">Go.</param>
	public void OnClickOk(GameObject go)
	{
		// When CheckInfo fails, nothing is sent and the user only sees its message.
		if (CheckInfo())
        {
            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BankPass_Creat);
		}
	}
    #endregion


    public void Send_UpdateBankPass()
    {
        CMD_GP_UpdateBankPass pUpdateBankPass = new CMD_GP_UpdateBankPass();
        pUpdateBankPass.dwUserID = Player.Instance.dwUserID;

        string strNewPass = GetPasswordNew();
        pUpdateBankPass.szOldPassWord = RoomResolveData.Instance.Get4scalPassword(Player.Instance.szPassword, 33);
		// The new password is hashed twice with GlobalLobby.HashString and then goes through
		// Get4scalPassword with 33, the same call used on the stored password for szOldPassWord.
		pUpdateBankPass.szNewPassWord = RoomResolveData.Instance.Get4scalPassword(GlobalLobby.HashString(GlobalLobby.HashString(strNewPass)), 33);

        pUpdateBankPass.Init(1, 503);
    }
}
