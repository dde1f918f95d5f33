/*
 * Frame hosting the message window, opened through the static ShowRoomMessageWindow. That method
 * asks the UI manager to show the frame by ID. In the show callback, it casts the frame and
 * forwards the message, window type and actions to the embedded window.
 */
using UnityEngine;
using System;
using DRAVOLIN.UI;

public class FrameDaARoomShowMessage : UGUIBaseFrame
{

	public FrameDaARoomMessageWindow _FrameDaARoomMessageWindow;

    public enum Window
    {
        DissGame_BeforeGame,  
        DissGame_Play,        
    }

    public override void OnFrameShow()
    {
        base.OnFrameShow();
        // As the last sibling, the frame draws above the UI shown before it.
        transform.SetAsLastSibling();
    }

	public static void ShowRoomMessageWindow(string _message, Window window, Action leftAction = null, Action rightAction = null)
	{
		SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.ShowUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameDaARoomMessageWindow_DA, delegate (DRAVOLIN.UI.IFrame<DRAVOLIN.UI.UGUIFrameID> _frame) {
			FrameDaARoomShowMessage frameDA = _frame as FrameDaARoomShowMessage;
			frameDA.ShowRoomMessage(_message, window, leftAction, rightAction);
		});
	}


	void ShowRoomMessage(string _message, Window window, Action leftAction = null, Action rightAction = null)
	{
		_FrameDaARoomMessageWindow.ShowRoomMessageWindow(_message, window, leftAction, rightAction);
	}

}
