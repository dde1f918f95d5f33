/*
 * On-screen numeric keypad that builds a digit string and reports every change. Init clears the
 * text, re-enables input, stores the length limit and creates twelve key items from _boardKeys,
 * all wired back to OnBnClick. OnBnClick sends each press, whether a real click or one from
 * ClickManual, to the digit, clear or backspace handler. Those handlers edit the shared
 * StringBuilder and raise the change callback only when the text actually changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Elem_KeyBoard : MonoBehaviour
{
    /// <summary>
    /// 按钮列表
    /// </summary>
    public UIControl_List _lstKeys;

    /// <summary>
    /// 按键预制
    /// </summary>
    public Elem_KeyboardKey _prefabKey;

    /// <summary>
    /// 允许开头输入0
    /// </summary>
    public bool _bAllowZeroFront;

    //长度限制
    private int _nLengthLimit;

    private StringBuilder _strText = new StringBuilder();

    /// <summary>
    /// 是否允许点击
    /// </summary>
    private bool _bEnableClick = true;

    /// <summary>
    /// Order of the keys as they are added to the list: 1 to 9, then Clear, 0 and Backspace.
    /// </summary>
    KeyboardCode[] _boardKeys = new KeyboardCode[]
    {
      KeyboardCode.Alpha1,KeyboardCode.Alpha2,KeyboardCode.Alpha3,KeyboardCode.Alpha4,KeyboardCode.Alpha5,KeyboardCode.Alpha6,KeyboardCode.Alpha7,KeyboardCode.Alpha8,KeyboardCode.Alpha9,KeyboardCode.Clear,KeyboardCode.Alpha0,KeyboardCode.Backspace
    };

    Action<string> _actionValueChanged;
    public void Init(int nLengthLimit = -1, Action<string> actionValueChanged = null)
    {
        // Init resets the text silently; the change callback is not raised for this reset.
        if (_strText.Length > 0)
        {
            _strText.Remove(0, _strText.Length);
        }

        EnableKeyboard(true);
        _nLengthLimit = nLengthLimit;

        _lstKeys.ResetContent();

        for (int i = 0; i < _boardKeys.Length; i++)
        {
            Elem_KeyboardKey item = _lstKeys.CreateAndAddItem(_prefabKey) as Elem_KeyboardKey;
            item.Init(_boardKeys[i], GetCodeShowTitleText(_boardKeys[i]), OnBnClick);
        }


        _actionValueChanged = actionValueChanged;
    }

    /// <summary>
    /// 允许按键
    /// </summary>
    /// <param name="bEnable"></param>
    public void EnableKeyboard(bool bEnable)
    {
        _bEnableClick = bEnable;
    }

    /// <summary>
    /// 模拟点击
    /// </summary>
    /// <param name="code"></param>
    public void ClickManual(KeyboardCode code)
    {
        OnBnClick(code);
    }

    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="code"></param>
    void OnBnClick(KeyboardCode code)
    {
        // While disabled, every key press is dropped, including presses sent through ClickManual.
        if (!_bEnableClick)
        {
            return;
        }

        switch (code)
        {
            case KeyboardCode.Backspace:
                {
                    ClickProcess_Backspace();
                    break;
                }
            case KeyboardCode.Clear:
                {
                    ClickProcess_Clear();
                    break;
                }
            default:
                {
                    ClickProcess_Number(code);
                    break;
                }
        }
    }

    void ClickProcess_Number(KeyboardCode code)
    {
        // With a limit of 6 and text "123456", further digits are ignored; the Clear and Backspace
        // keys still work.
        if (_nLengthLimit >= 0 && _strText.Length == _nLengthLimit)
        {
            return;
        }

        if (_strText.Length == 0 && code == KeyboardCode.Alpha0 && !_bAllowZeroFront)
        {
            return;
        }

        // The appended character is the key's display text, so the digits entered are the enum's
        // integer values.
        _strText.Append(GetCodeShowTitleText(code));
        TriggerValueChangedEvent();
    }

    void ClickProcess_Clear()
    {
        // Clearing empty text does nothing and raises no change callback.
        if (_strText.Length == 0)
        {
            return;
        }

        _strText.Remove(0, _strText.Length);
        TriggerValueChangedEvent();
    }

    void ClickProcess_Backspace()
    {
        if (_strText.Length == 0)
        {
            return;
        }

        // Drops the last character; with "120", one press leaves "12".
        _strText = _strText.Remove(_strText.Length - 1, 1);
        TriggerValueChangedEvent();
    }


    void TriggerValueChangedEvent()
    {
        if (_actionValueChanged != null)
        {
            _actionValueChanged(_strText.ToString());
        }
    }

    string GetCodeShowTitleText(KeyboardCode code)
    {
        switch (code)
        {
            case KeyboardCode.Clear:
                {
                    return Localization.GetValue("chongshu");
                }
            case KeyboardCode.Backspace:
                {
                    return Localization.GetValue("shanchu");
                }
            default:
                {
                    // Digit keys show their enum value as text, so each Alpha key's integer value
                    // must equal its digit.
                    return ((int)code).ToString();
                }
        }
    }
}
