/*
 * Gift bag popup whose close icon, background and button text all run the same close handler. That
 * handler hides the background, asks the dialog manager to hide the GiftBag dialog and then hides
 * itself.
 */
using UnityEngine;

public class GiftBagDialogHandler : BaseDialog
{

    void Awake()
    {
        GameObject temp = null;
        temp = transform.FindChild("close").gameObject;
        temp.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(temp.gameObject).onClick = OnClickClose;

        temp = transform.FindChild("background").gameObject;
        temp.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(temp.gameObject).onClick = OnClickClose;

        temp = transform.FindChild("Button/Text").gameObject;
        temp.GetComponentForce<ButtonScal>();
        EventTriggerListener.Get(temp.gameObject).onClick = OnClickClose;

        Canvas canvas = transform.GetComponentForce<Canvas>();
        // Override sorting with order 10 lets this canvas draw above canvases that have a lower
        // sorting order.
        canvas.overrideSorting = true;
        canvas.sortingOrder = 10;
    }

    public void Show()
    {
        base.Show();
    }

    private void OnClickClose(GameObject go)
    {
        transform.FindChild("background").gameObject.SetActive(false);
        Global.Instance.Dialog.Hide(DialogType.GiftBag);
        this.Hide();
    }

}
