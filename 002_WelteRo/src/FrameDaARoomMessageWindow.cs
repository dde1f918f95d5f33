/*
 * A two-button message window. Awake hooks all five buttons once. ShowRoomMessageWindow sets the
 * text and, by window type, shows either the dissolve/return pair or the yes/no pair, storing the
 * two supplied actions for them. Every button runs its stored action, if any, and then hides the
 * window's frame through the UI manager.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class FrameDaARoomMessageWindow : MonoBehaviour
{

	public Text _message;
	public GameObject _closeButton;

	public GameObject _dissButton;
	public GameObject _returnButton;

	public GameObject _yesButton;
	public GameObject _noButton;

	public Action _closeEvent;

	public Action _dissEvent;
	public Action _returnEvent;

	public Action _yesEvent;
	public Action _noEvent;

	public void Awake()
	{
		EventTriggerListener.Get(_closeButton).onClick += CloseButtonEvent;
		EventTriggerListener.Get(_dissButton).onClick += DissButtonEvent;
		EventTriggerListener.Get(_returnButton).onClick += ReturnButtonEvent;
		EventTriggerListener.Get(_yesButton).onClick += YesButtonEvent;
		EventTriggerListener.Get(_noButton).onClick += NoButtonEvent;
	}

	public void ShowRoomMessageWindow(string message, FrameDaARoomShowMessage.Window window, Action leftAction = null, Action rightAction = null)
	{
		_message.text = message;
		if (window == FrameDaARoomShowMessage.Window.DissGame_BeforeGame)
		{
			_yesButton.gameObject.SetActive(false);
			_noButton.gameObject.SetActive(false);
			_dissButton.gameObject.SetActive(true);
			_returnButton.gameObject.SetActive(true);

			// Before the game the left action goes to dissolve and the right to return; during
			// play the right action goes to yes and the left to no.
			_dissEvent = leftAction;
			_returnEvent = rightAction;
		}
		else if (window == FrameDaARoomShowMessage.Window.DissGame_Play)
		{
			_yesButton.gameObject.SetActive(true);
			_noButton.gameObject.SetActive(true);
			_dissButton.gameObject.SetActive(false);
			_returnButton.gameObject.SetActive(false);


			_yesEvent = rightAction;
			_noEvent = leftAction;
		}
	}

	void CloseButtonEvent(GameObject go)
	{
		// _closeEvent is never set in this class; it runs only when assigned from outside. Stored
		// actions are not cleared, so each keeps its value from the last call that set it.
		if (_closeEvent != null)
		{
			_closeEvent();
		}
		HideWindow();
	}
	void DissButtonEvent(GameObject go)
	{
		if (_dissEvent != null)
		{
			_dissEvent();
		}
		HideWindow();
	}
	void ReturnButtonEvent(GameObject go)
	{
		if (_returnEvent != null)
		{
			_returnEvent();
		}
		HideWindow();
	}
	void YesButtonEvent(GameObject go)
	{
		if (_yesEvent != null)
		{
			_yesEvent();
		}
		HideWindow();
	}
	void NoButtonEvent(GameObject go)
	{
		if (_noEvent != null)
		{
			_noEvent();
		}
		HideWindow();
	}

	public void HideWindow()
	{
		// Hiding goes through the frame ID, so the whole message frame closes, not just this
		// component.
		SingletonMonoBehaviour<DRAVOLIN.UI.UGUIManager>.Instance.HideUI(DRAVOLIN.UI.UGUIFrameID.ID_UIFrameDaARoomMessageWindow_DA);
	}
}
