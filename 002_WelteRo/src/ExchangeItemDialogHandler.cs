/*
 * Phone-number form for an exchange request. Confirm requires the input to pass
 * Define.IsDigitCheck and be exactly 11 characters long, then sends the Exchange request and shows
 * the waiting dialog. PhoneSucceed hides dialogs and shows the submitted notice, and GetPhone
 * returns the raw input text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeItemDialogHandler : BaseDialog
{

    InputField m_Input;

    void Awake()
    {
        base.Awake();
        m_Input = transform.FindChild("InfoContainer").GetComponent<InputField>();
        GameObject ok = transform.FindChild("Confirm").gameObject;
        ok.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(ok).onClick =ClickSure;

        GameObject clo = transform.FindChild("Close").gameObject;
        clo.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(clo).onClick = ClickClose;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        base.Show();
    }

    void ClickSure(GameObject btn)
    {

        string phone = m_Input.text;
        // Both tests must pass, so a 10-character digit string fails, and so does an 11-character
        // string that fails the digit check. Either way the error notice shows and nothing is
        // sent.
        if (!Define.IsDigitCheck(phone) || phone.Length != 11)
        {
            Global.Instance.Dialog.ShowOne("手机号不正确！", null);
            return;
        }

        Global.Instance.NetworkManager.SendConnect(SceneEnum.Scene_Hall, NetDetailType.Exchange);
        Global.Instance.Dialog.Show(DialogType.Waiting, 0);

    }

    void ClickClose(GameObject btn)
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    public  void PhoneSucceed()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
        Global.Instance.Dialog.ShowOne("已提交！24小时如未到账，请联系客服！", null);
    }

    public string GetPhone()
    {
        return m_Input.text;
    }


}
