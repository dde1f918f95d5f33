/*
 * Asks for the bank password before a withdrawal. Start caches the input field, wires Close and
 * Cancel to hide the dialog, and wires Confirm to validation. Once the trimmed password is long
 * enough, Confirm hides the dialog and starts the BankOp connection. Hiding leaves the field's
 * text in place, and BankDialogHandler later reads it through GetPassword to build the request.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankInputDialog : BaseDialog
{
    /// <summary>
    /// Set in Start; show clears the field only after Start has run, because the field reference is
    /// null before that.
    /// </summary>
    bool m_blStart = false;
    private InputField m_go_BankPassWord;
    private GameObject m_go_Cancel;
    private GameObject m_go_Ok;

    void Start()
    {
        m_blStart = true;
        m_go_BankPassWord = gameObject.transform.FindChild("Content/Password/InputPassword").GetComponent<InputField>();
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

        gameObject.SetActive(true);
        if (m_blStart)
        {
            m_go_BankPassWord.text = string.Empty;
        }
        Show();
    }

    // 确认
    void OnClickOk(GameObject go)
    {
        if (CheckInfo())
        {
            // Close hides the dialog but leaves the field's text, which GetPassword still supplies
            // afterwards.
            Close();


            Global.Instance.Dialog.Show(DialogType.Waiting, 0);
            Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.BankOp);
        }
    }

    // 取消
    public void OnClickCancel(GameObject go)
    {
        Close();
    }

    public new void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public string GetPassword()
    {
        return m_go_BankPassWord.text.Trim();
    }

    bool CheckInfo()
    {
        // Trimmed text shorter than 5 characters is rejected with a message and no connection is
        // made.
        int bankPWLen = GetPassword().Trim().Length;
        if (bankPWLen < 5)
        {
            Global.Instance.Dialog.ShowOne(BeforeLoad.Instance.Chinese.m_passLengthLess6, null);
            return false;
        }
        return true;
    }
}
