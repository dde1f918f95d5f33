// UIControl_MessageBox: a message box with title, text and up to three buttons (confirm, cancel, blank area).
using UnityEngine;
using UnityEngine.UI;

public class UIControl_MessageBox : MonoBehaviour
{
    /// <summary>
    /// Confirm is always shown; Cancel appears in the two Cancel modes and the blank area in the
    /// two Blank modes.
    /// </summary>
    public enum MessageBoxBtnMode
    {
        OK,
        OKBlank,
        OKCancel,
        OKCancelBlank,
    }

    public delegate void VOIDDELEGATE();

    /// <summary>
    /// All texts, sizing flags and click actions for one showing; a null or empty text leaves that
    /// label as it is.
    /// </summary>
    public class MessageBoxParam
    {
        public MessageBoxBtnMode _btnMode;
        public string _strTitle, _strContent, _strContentSmall, _strCancelText, _strConfirmText;
        public bool _bExpandWidth, _bExpandHeight;
        public VOIDDELEGATE _action_click_confirm, _action_click_cancel, _action_click_blank;

        public MessageBoxParam(MessageBoxBtnMode btnMode, string strTitle, string strContent, string strContentSmall,
            string strCancelText, string strConfirmText, bool bExpandWidth, bool bExpandHeight,
            VOIDDELEGATE actionClickConfirm, VOIDDELEGATE actionClickCancel, VOIDDELEGATE actionClickBlank)
        {
            _btnMode = btnMode;
            _strTitle = strTitle;
            _strContent = strContent;
            _strContentSmall = strContentSmall;
            _strCancelText = strCancelText;
            _strConfirmText = strConfirmText;
            _bExpandWidth = bExpandWidth;
            _bExpandHeight = bExpandHeight;
            _action_click_confirm = actionClickConfirm;
            _action_click_cancel = actionClickCancel;
            _action_click_blank = actionClickBlank;
        }
    }

    public Text _lbTitle;
    public Text _lbContent;
    public Text _lbContentSmall;
    public Text _lbConfirm;
    public Text _lbCancel;
    public GameObject _btnConfirm;
    public GameObject _btnCancel;
    public GameObject _btnBlank;
    // Background that grows with the text when the param asks for it.
    public RectTransform _rtBackground;
    /// <summary>
    /// Padding added to the content's preferred size, x to the width and y to the height, when the
    /// background grows.
    /// </summary>
    public Vector2 _v2Margin = new Vector2(80, 120);

    /// <summary>
    /// The param of the latest showing.
    /// </summary>
    private MessageBoxParam _param;

    /// <summary>
    /// Fills the labels, sets button visibility and handlers, then sizes the background, and only
    /// then activates the box.
    /// </summary>
    public void ShowMessageBox(MessageBoxParam param)
    {
        _param = param;
        SetText(_lbTitle, param._strTitle);
        SetText(_lbContent, param._strContent);
        SetText(_lbContentSmall, param._strContentSmall);
        SetText(_lbConfirm, param._strConfirmText);
        SetText(_lbCancel, param._strCancelText);

        bool bCancel = param._btnMode == MessageBoxBtnMode.OKCancel || param._btnMode == MessageBoxBtnMode.OKCancelBlank;
        bool bBlank = param._btnMode == MessageBoxBtnMode.OKBlank || param._btnMode == MessageBoxBtnMode.OKCancelBlank;
        // Each action is read from param at click time, so a delegate changed on the param after
        // showing is the one that runs.
        Bind(_btnConfirm, true, () => param._action_click_confirm);
        Bind(_btnCancel, bCancel, () => param._action_click_cancel);
        Bind(_btnBlank, bBlank, () => param._action_click_blank);

        if (_rtBackground != null && _lbContent != null)
        {
            Vector2 size = _rtBackground.sizeDelta;
            // The background only grows: with a preferred width of 500 and margin 80 it becomes
            // 580, but a width of 600 stays, and the size carries over to later showings.
            if (param._bExpandWidth) size.x = Mathf.Max(size.x, _lbContent.preferredWidth + _v2Margin.x);
            if (param._bExpandHeight) size.y = Mathf.Max(size.y, _lbContent.preferredHeight + _v2Margin.y);
            _rtBackground.sizeDelta = size;
        }
        gameObject.SetActive(true);
    }

    // An empty string keeps the label the prefab already has.
    private static void SetText(Text label, string str)
    {
        if (label != null && !string.IsNullOrEmpty(str)) label.text = str;
    }

    private void Bind(GameObject btn, bool bShow, System.Func<VOIDDELEGATE> action)
    {
        if (btn == null) return;
        // A hidden button still gets its handler.
        btn.SetActive(bShow);
        // Assigned rather than added, so each showing replaces the earlier click handler; a null
        // action does nothing on click.
        EventTriggerListener.Get(btn).onClick = (GameObject go) =>
        {
            VOIDDELEGATE d = action();
            if (d != null) d();
        };
    }
}
