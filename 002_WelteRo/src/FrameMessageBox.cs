/*
 * Shows a message box frame that scales in with a small overshoot and scales out before it hides.
 * The static overloads ask UGUIManager to show the frame, build a MessageBoxParam in the show
 * callback and pass it to the instance ShowMessageBox. That method adds the frame's own handlers
 * to the param's confirm, cancel and blank delegates, so any button or a blank click also hides
 * the frame through HideUI with this frame's id.
 */
using UnityEngine;
using UnityEngine.UI;
using DRAVOLIN.UI;
using DG.Tweening;

public class FrameMessageBox : UGUIBaseFrame
{
    public UIControl_MessageBox _msgbox;

    private float _fScaleDur = 0.2f;
    private float _fMinScale = 0.3f;

    public void ShowMessageBox(UIControl_MessageBox.MessageBoxParam param)
    {
        // The handlers are added with +=, so a caller's own actions already in the param stay and
        // run together with closing the frame.
        param._action_click_cancel += OnActionClickCancel;
        param._action_click_confirm += OnActionClickConfirm;
        param._action_click_blank += OnActionClickBlank;
        _msgbox.ShowMessageBox(param);
    }

	override public void OnFrameShow()
	{
		base.OnFrameShow();
		// Starting at 0.3 scale and killing any running scale tween lets a reopen during a hide
		// restart cleanly from small to full size over 0.2 seconds.
		transform.localScale = Vector3.one * _fMinScale;
		transform.DOKill(false);
		transform.DOScale(Vector3.one, _fScaleDur).SetEase(Ease.OutBack);
	}

	override public void OnFrameHide()
	{
		transform.DOScale(Vector3.one * _fMinScale, _fScaleDur).SetEase(Ease.InBack)
			.OnComplete(()=>
			{
				// The base hide waits for the shrink tween to finish, so the frame stays visible
				// while it scales down.
				base.OnFrameHide();
			});
	}

    // 静态方法显示MessageBox
    public static void ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode btnMode, string strTitle, string strContent, string strContentSmall,
		string strCancelText, string strConfirmText, UIControl_MessageBox.VOIDDELEGATE actionClickConfirm,
		UIControl_MessageBox.VOIDDELEGATE actionClickCancel, UIControl_MessageBox.VOIDDELEGATE actionClickBlank = null, bool bExpandWidth = false, bool bExpandHeight = true)
    {
        UGUIManager.Instance.ShowUI(UGUIFrameID.ID_FrameMessageBox, (iframe) =>
        {
            FrameMessageBox framemsgbox = iframe as FrameMessageBox;
            UIControl_MessageBox.MessageBoxParam param = new UIControl_MessageBox.MessageBoxParam(btnMode, strTitle, strContent, strContentSmall, strCancelText, strConfirmText, bExpandWidth, bExpandHeight, actionClickConfirm, actionClickCancel, actionClickBlank);
            framemsgbox.ShowMessageBox(param);
        });
    }

    public static void ShowMessageBox(UIControl_MessageBox.MessageBoxBtnMode btnMode, string strContent, UIControl_MessageBox.VOIDDELEGATE onClickConfirm = null, 
		UIControl_MessageBox.VOIDDELEGATE onClickCancel = null, UIControl_MessageBox.VOIDDELEGATE onClickBlank = null, bool bExpandWidth = false, bool bExpandHeight = true)
    {
        // The short form leaves title, small content and both button texts empty.
        ShowMessageBox(btnMode, string.Empty, strContent, string.Empty, string.Empty, string.Empty, onClickConfirm, onClickCancel, onClickBlank, bExpandWidth, bExpandHeight);
    }

    // 点击按钮事件

    public void OnBnClickClose()
    {
        UGUIManager.Instance.HideUI(frameId);
    }

    public void OnBnClickBlank()
    {
        UGUIManager.Instance.HideUI(frameId);

    }

    protected void OnActionClickConfirm()
    {
        OnBnClickClose();
    }

    protected void OnActionClickBlank()
    {
        OnBnClickBlank();
    }

    protected void OnActionClickCancel()
    {
        OnBnClickClose();
    }
}
