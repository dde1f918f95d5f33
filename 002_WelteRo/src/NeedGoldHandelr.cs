/*
 * Dialog whose button switches to the hall scene and then sets the lobby's m_bEnterShop flag;
 * closing hides it through the dialog manager.
 */
using UnityEngine;

public class NeedGoldHandelr : BaseDialog
{
    // Use this for initialization
    void Awake()
    {
        base.Awake();
        GameObject UI_SetButton = gameObject.transform.FindChild("Button").gameObject;
        EventTriggerListener.Get(UI_SetButton).onClick = ClickBtn;

    }
    public void OnClickClose(GameObject go)
    {
        Global.Instance.Dialog.Hide(DialogType.NeedGold);
    }

    void ClickBtn(GameObject btn)
    {
        Global.Instance.SceneManager.ToHallScene();

        LobbyResolveData.Instance.m_bEnterShop = true;
    }
}
