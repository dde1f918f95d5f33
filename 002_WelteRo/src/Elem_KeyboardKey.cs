/*
 * One keypad button: Init chooses its background sprite from the key code and shows a text label
 * only on digit keys, since Clear and Backspace show only their images. OnBnClick sends the stored
 * code back to the keypad callback that was passed in at Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 键盘按钮
/// </summary>
public class Elem_KeyboardKey : UIControl_ListItemBase
{
    private KeyboardCode _code;

    public Image _imgBg;

    public Text _lbTitle;

    public Image _imgNormal;

    public Image _imgClear;

    public Image _imgBackSpace;

    Action<KeyboardCode> _actionClick;

    void Awake()
    {
        // Replaces any Image set in the Inspector with the Image on this object; the background
        // sprites are assigned to it.
        _imgBg = GetComponent<Image>();
    }

    public void Init(KeyboardCode code, string strTitle, Action<KeyboardCode> actionClick)
    {
        _code = code;
        switch (code)
        {
            case KeyboardCode.Clear:
                {
                    _imgBg.sprite = _imgClear.sprite;
                    _lbTitle.enabled = false;
                    break;
                }
            case KeyboardCode.Backspace:
                {
                    _imgBg.sprite = _imgBackSpace.sprite;
                    _lbTitle.enabled = false;
                    break;
                }
            default:
                {
                    _imgBg.sprite = _imgNormal.sprite;
                    _lbTitle.enabled = true;
                    _lbTitle.text = strTitle;
                    break;
                }
        }

        _actionClick = actionClick;
    }

    /// <summary>
    /// Does nothing until Init has supplied a callback.
    /// </summary>
    public void OnBnClick()
    {
        if (_actionClick != null)
        {
            _actionClick(_code);
        }
    }
}
