/*
 * Shows a modal message with either one acknowledge button or a confirm/cancel pair, and runs the
 * caller's callback when a button is pressed. Awake wires the three buttons once, so it must run
 * before ShowOne or ShowTwo, which set the text, store the callbacks in fields and pick the
 * visible buttons. Each click hides the Msg dialog before running its callback. An OK on an
 * account-frozen message also opens the account dialog and quits the game when its login dialog
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgDialogHandler : BaseDialog
{
    GameObject m_BtnOK;
    GameObject m_BtnKonw;
    GameObject m_BtnCancel;
    Text m_Label_Content;

    System.Action m_ActionOK;
    System.Action m_ActionCancel;

    void Awake()
    {
        m_BtnOK = transform.FindChild("Sure").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_BtnOK);
        EventTriggerListener.Get(m_BtnOK).onClick = ClickOK;

        m_BtnKonw = transform.FindChild("Know").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_BtnKonw);
        // Both Sure and Know route to ClickOK, so they share the single m_ActionOK callback.
        EventTriggerListener.Get(m_BtnKonw).onClick = ClickOK;
        m_BtnKonw.SetActive(false);

        m_BtnCancel = transform.FindChild("Cancel").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_BtnCancel);
        EventTriggerListener.Get(m_BtnCancel).onClick = ClickCancel;

        m_Label_Content = transform.FindChild("Text").GetComponent<Text>();
    }

    public void ShowOne(string content, System.Action actionOK)
    {
        gameObject.SetActive(true);
        m_Label_Content.text = content;
        m_ActionOK = actionOK;
        m_BtnOK.SetActive(false);
        m_BtnKonw.SetActive(true);
        m_BtnCancel.SetActive(false);
    }

    public void ShowTwo(string content, System.Action actionOK, System.Action actionCancel)
    {
        gameObject.SetActive(true);
        m_Label_Content.text = content;
        m_ActionOK = actionOK;
        m_ActionCancel = actionCancel;
        m_BtnOK.SetActive(true);
        m_BtnKonw.SetActive(false);
        m_BtnCancel.SetActive(true);
    }

    void ClickOK(GameObject button)
    {
        Global.Instance.Dialog.Hide(DialogType.Msg);

        if (m_ActionOK != null)
        {
            m_ActionOK();
        }

        // The match is on the label text, so only messages containing this exact frozen-state
        // phrase trigger the account switch.
        if (m_Label_Content.text.Contains("处于冻结状态"))
        {
            Global.Instance.Dialog.Show(DialogType.ChangeAccount, 1);
            Global.Instance.MessagePanel.transform.FindChild("Canvas/LoginDialog").GetComponent<LoginDialogHandler>().CloseEvent += this.QuitGame;
        }
    }
    void QuitGame()
    {
        // Assigning null removes every handler on CloseEvent, not just QuitGame.
        Global.Instance.MessagePanel.transform.FindChild("Canvas/LoginDialog").GetComponent<LoginDialogHandler>().CloseEvent = null;
        Application.Quit();
    }
    void ClickCancel(GameObject button)
    {
        Global.Instance.Dialog.Hide(DialogType.Msg);

        if (m_ActionCancel != null)
        {
            m_ActionCancel();
        }
    }
}
