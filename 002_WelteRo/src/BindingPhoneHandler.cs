/*
 * Shows a phone-binding dialog whose Close, Cancel and Confirm buttons only hide it through the
 * dialog manager; nothing is read or sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class BindingPhoneHandler : BaseDialog
{
    private GameObject m_canel;
    private GameObject m_confrim;


    /// <summary>
    /// Unlike the other dialogs, these buttons get no ButtonScal component.
    /// </summary>
    void Start()
    {
        m_canel = gameObject.transform.FindChild("Content/Btns/Cancel").gameObject;
        m_confrim = gameObject.transform.FindChild("Content/Btns/Confirm").gameObject;

        GameObject Close_Go = transform.FindChild("Close").gameObject;
        EventTriggerListener.Get(Close_Go).onClick = this.OnCanel;
        EventTriggerListener.Get(m_confrim).onClick = this.OnConfrim;
        EventTriggerListener.Get(m_canel).onClick = this.OnCanel;
    }

    public void show()
    {
        gameObject.SetActive(true);
        Show();
    }

    new void Close()
    {
        Global.Instance.Dialog.Hide(DialogType.None);
    }

    void OnCanel(GameObject btn)
    {
        Close();
    }

    void OnConfrim(GameObject btn)
    {
        Close();
    }

}
