/*
 * Room-code entry frame. The on-screen keyboard is set up with CHECK_LENGTH and sends every change
 * to OnInputValueChanged, which copies the text to the display. Once the text is exactly 8
 * characters and parses as an int, it asks enterRoomCtrl to enter that room and locks the
 * keyboard. The enter-room result, which is heard only while the frame is shown, unlocks the
 * keyboard and clears it.
 */
using DRAVOLIN.UI;
using UnityEngine;
using UnityEngine.UI;

public class FrameInputRoomNum : UGUIBaseFrame
{
    private const int CHECK_LENGTH = 8;
    public Elem_KeyBoard _elemKeyboard;
    public Elem_RoomCodeInputed _input;
    private int _nScenId;
    public override void OnFrameShow()
    {
        base.OnFrameShow();
        Init();
        Global.Instance.enterRoomCtrl._event._eventOnResult += _event__eventOnResult;
    }
    public override void OnFrameHide()
    {
        base.OnFrameHide();
        Global.Instance.enterRoomCtrl._event._eventOnResult -= _event__eventOnResult;
    }
    private void Init()
    {
        _elemKeyboard.Init(CHECK_LENGTH, OnInputValueChanged);
        _input.text = string.Empty;
        // Clears the previous entry each time the frame is shown.
        _nScenId = 0;
    }
    private void _event__eventOnResult(EnterGameByRoomCodeCtrl.EnterRoomRusult res)
    {
        switch (res)
        {
            case EnterGameByRoomCodeCtrl.EnterRoomRusult.Success:
            case EnterGameByRoomCodeCtrl.EnterRoomRusult.SearchCodeError:
            case EnterGameByRoomCodeCtrl.EnterRoomRusult.JoinError:
                // After success or either error, the keyboard is unlocked and a Clear key press is
                // simulated, so the next code starts from empty.
                _elemKeyboard.EnableKeyboard(true);
                _elemKeyboard.ClickManual(KeyboardCode.Clear);
                break;
        }
    }
    public void OnBnClickClose()
    {
        SingletonMonoBehaviour<UGUIManager>.Instance.HideUI(frameId);
    }
    private void OnInputValueChanged(string strValue)
    {
        _input.text = strValue;
        if (strValue.Length == CHECK_LENGTH)
        {
            int nRoomCode = 0;
            // For example, "12345678" parses and starts entering the room; an 8-character value
            // that is not an int is only logged, and the keyboard stays enabled.
            bool bRes = int.TryParse(strValue, out nRoomCode);
            if (bRes)
            {
                Global.Instance.enterRoomCtrl.EnterRoom(nRoomCode);
                _elemKeyboard.EnableKeyboard(false);
            }
            else
            {
                Debug.Log("<color=green>[log]</color>---输入非法");
            }
        }
    }
}
