/*
 * Panel for voting on dissolving the room. When shown, it subscribes to the vote manager's events
 * and its own yes/no buttons, and fills each seat's row with name, avatar and vote sprite. It
 * writes a top tip naming the requester, or a waiting message for the requester. For a player who
 * has not voted, it shows the buttons and starts a countdown whose end agrees automatically. Each
 * vote result updates that seat's sprite, and a refusal zeroes the countdown and closes the panel
 * after hidePlaneTime seconds with a message. Vote sprites come from _statusSprite and are loaded
 * when a slot is missing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DRAVOLIN.UI;

public class DaARoomDissMissGamePlane : UGUIBaseFrame
{

	[Header("玩家头像结构")]
	public List<DaAFriendDissMissGamePlayerItem> _playeBaseList;
	public GameObject _closeButton;//关闭
	public GameObject _yesButton;//同意
	public GameObject _noButton;//不同意

	[Header("是否同意解散的标记 0:不同意  1:同意    2:未选择 ")]
	public List<Sprite> _statusSprite;

	[Header("提示相关")]
	public Text _topTip;
	public Text _downTip;

	//同意解散倒计时
	private int _tTimer;
	[Header("")]
	public float hidePlaneTime = 1f;
	//委托回调函数
	public delegate void _TimerEvent(int _time);
	_TimerEvent _TimerProssesEvent;//每帧回调委托
	_TimerEvent _TimerEndEvent;//结束回调委托

	public override void OnFrameShow()
	{
		base.OnFrameShow();
		RegisterEvent();
		UpdatePlaneData();
		ShowTopTip();
		ShowDownTip();
		// As the last sibling, the panel draws above the other UI under the same parent.
		transform.SetAsLastSibling();
    }

	public override void OnFrameHide()
	{
		// Stopping the countdown sets _tTimer to 0, so button clicks after hiding fail the timer
		// check.
		SkillTimer();
		UnRegisterEvent();
		base.OnFrameHide();
	}

	public override void OnFrameDestroy()
	{
		base.OnFrameDestroy();
	}

    public override void OnFrameLoad()
    {
        base.OnFrameLoad();
    }



    /// <summary>
    /// 注册消息
    /// </summary>
    void RegisterEvent()
	{
		DaARoomRequestDissManager.Instance.resetEvent += OnReSeatEvent;
		DaARoomRequestDissManager.Instance.leaveInitEvent += OnLeaveInitEvent;
		DaARoomRequestDissManager.Instance.leaveResultEvent += OnLeaveResultEvent;
		EventTriggerListener.Get(_yesButton.gameObject).onClick += YesButtonEvent;
		EventTriggerListener.Get(_noButton.gameObject).onClick += NoButtonEvent;
    }

	/// <summary>
	/// 取消消息注册
	/// </summary>
	void UnRegisterEvent()
	{
		DaARoomRequestDissManager.Instance.resetEvent -= OnReSeatEvent;
		DaARoomRequestDissManager.Instance.leaveInitEvent -= OnLeaveInitEvent;
		DaARoomRequestDissManager.Instance.leaveResultEvent -= OnLeaveResultEvent;
		EventTriggerListener.Get(_yesButton.gameObject).onClick -= YesButtonEvent;
		EventTriggerListener.Get(_noButton.gameObject).onClick -= NoButtonEvent;
	}

	void UpdatePlaneData()
	{
		// Row i is matched to seat i through the manager's user ID list, and its vote comes from
		// the manager's dictionary, where -1 means not voted and shows the unselected sprite.
		// Passing the player record makes SetStatusSprite refill name and avatar, not just the
		// sprite.
		if (_playeBaseList.Count <= 0)
			return;
		int userId = -1;
		tagUserInfoHead _player = null;
		int _status = -1;
		for (int i = 0, len = _playeBaseList.Count; i < len; i++)
		{
			userId = DaARoomRequestDissManager.Instance.GetUserID(i);
			_player = Player.Instance.FindRoomUserById(userId);
			_status = DaARoomRequestDissManager.Instance.GetStatus(userId);
			Debug.LogFormat("<color=red> ========  玩家是否同意</color>  name.length= {0},name = {1}", _player.szNickName.Length, _player.szNickName);
			Debug.LogFormat("<color=red> ========  玩家是否同意   </color> urlleng = {0}      url = {1} ", _player.strUserHeadURL.Length, _player.strUserHeadURL);

			SetStatusSprite(_status, _playeBaseList[i], _player);
		}
	}

	//玩家重连
	void OnReSeatEvent(int indx)
	{
	}

	void OnLeaveInitEvent(CMD_S_HaveThing _haveThing)
	{

	}

	void OnLeaveResultEvent(CMD_S_LeaveResult _leaveResult)
	{
		// Negative chair or user IDs are ignored. Otherwise the vote is drawn on the row at the
		// chair index, and with no player info passed only the sprite changes.
		if (_leaveResult.wChairID < 0) { return; }
		if (_leaveResult.mUserID < 0) { return; }
		SetStatusSprite(_leaveResult.bArgeeLeave, _playeBaseList[_leaveResult.wChairID]);
		//有人拒绝 则结束流程
		if (_leaveResult.bArgeeLeave == 0)
        {
            //防止最后一个人拒绝了之后  因为提示已经发送给后台  服务器自动发同意自己
            _tTimer = 0;

            // The delay lets the refusal sprite stay visible before GameEndLoseEvent shows the
            // message and hides the panel.
            vp_Timer.In(hidePlaneTime, GameEndLoseEvent);
		}
	}

	/// <summary>
	/// 设置同意图片，数据已读取完  可设置同意状态
	/// </summary>
	/// <param name="status"></param>
	/// <param name="_playeBaseitem"></param>
	/// <returns></returns>
	bool SetStatusSprite(int status, DaAFriendDissMissGamePlayerItem _playeBaseitem, tagUserInfoHead infoHead = null)
	{
		// Statuses above 2 are rejected, and negatives map to 2, the unselected slot (-1 gives 2).
		// The method returns true only when a cached sprite is applied right away; the load paths
		// return false even though their callback applies the sprite later. With infoHead the
		// whole row (name, gender, avatar) is refilled; otherwise only the sprite changes.
		if (status > 2)
		{
			return false;
		}

		int temp = (status < 0) ? 2 : status; 
		if (_statusSprite.Count >= 3) {
			if (_statusSprite[temp] != null)
            {
                if (infoHead == null)
                {
    				_playeBaseitem.UpdatePlayerStatus(_statusSprite[temp]);
    				return true;
                }

                _playeBaseitem.ShowDissMissPlanePlayerData(infoHead.szNickName,infoHead.cbGender,_statusSprite[temp],infoHead.strUserHeadURL);
                return true;

			}
            // In a list of at least three, an empty slot is filled by the loaded sprite, so later
            // calls for that status use the cache.
            return LoadSprite(temp, (Sprite sprite) => {
                _statusSprite[temp] = sprite;
                if (infoHead == null)
                {
                    _playeBaseitem.UpdatePlayerStatus(_statusSprite[temp]);
                }
                else
                {
                    _playeBaseitem.ShowDissMissPlanePlayerData(infoHead.szNickName, infoHead.cbGender, sprite, infoHead.strUserHeadURL);
                }

            });
		}

		// With fewer than three sprites, the loaded one is stored only if its index exists; with
		// two entries, status 2 is loaded on every call.
		return LoadSprite(temp, (Sprite sprite) => {
            if (temp < _statusSprite.Count) { _statusSprite[temp] = sprite; }
			if (infoHead == null)
            {
				_playeBaseitem.UpdatePlayerStatus(sprite);
            }
            else
            {
                _playeBaseitem.ShowDissMissPlanePlayerData(infoHead.szNickName, infoHead.cbGender, sprite, infoHead.strUserHeadURL);
            }

        });

	}

	/// <summary>
	/// Uses the same status mapping as SetStatusSprite but hands the sprite to action instead of to
	/// a row. A cached hit calls action directly, and loaded sprites are not stored into
	/// _statusSprite.
	/// </summary>
	bool GetStatusSprite(int status, Action<Sprite> action = null)
	{
		if (status > 2)
		{
			return false;
		}

		int temp = (status < 0) ? 2 : status;
		if (_statusSprite.Count >= 3)
		{
			if (_statusSprite[temp] != null)
            {
				action(_statusSprite[temp]);
                return true;
            }

			return LoadSprite(temp, action);
		}
		return LoadSprite(temp, action);
	}

	bool LoadSprite(int status, Action<Sprite> action = null)
	{
		// The sprite path ends in the mapped status 0, 1 or 2. The sprite arrives through the
		// callback, so this method always returns false.
		Loader.Instance.LoadRealSprite("DaDaA/aFriendRoom", "DissMissGame/DA_friend_dissmiss_userstatus_" + status, action);
        return false;
    }

	//结束流程
	void GameEndLoseEvent()
	{
		// The requester's name comes from the room user list and is cut to six characters through
		// the first row's SplitName.
		int userId = DaARoomRequestDissManager.Instance.mReqUserID;
		string userName = Player.Instance.FindRoomUserById(userId).szNickName;
		FrameMessageSimple.ShowMessageSimple(string.Format("{0}  发起的解散未通过，游戏继续", _playeBaseList[0].SplitName(userName, 6, "…")), Vector3.zero, FrameMessageSimple.MoveType.Simple);
		OnFrameHide();
	}

	//显示Top提示
	void ShowTopTip()
	{
		int userId = DaARoomRequestDissManager.Instance.mReqUserID;
		// The requester sees a waiting message; everyone else sees a question naming the
		// requester.
		if (userId != Player.Instance.dwUserID)
		{
			string userName = Player.Instance.FindRoomUserById(userId).szNickName;
			_topTip.text = string.Format(Localization.GetValue("shenqingjiesanfangjianshifoutongyi"), _playeBaseList[0].SplitName(userName, 6, "…"));
		}
		else
		{
			_topTip.text = Localization.GetValue("dengdaiqitawanjiatongyi");
		}
	}

	//显示Down提示
	void ShowDownTip()
	{
		int userId = DaARoomRequestDissManager.Instance.mReqUserID;
		int totalTime = DaARoomRequestDissManager.Instance.szLeaveTime;
		// Buttons and countdown are hidden for the requester, whom Init records as agreeing, and
		// for anyone with a recorded vote (status 0 or above). Only undecided players get the
		// szLeaveTime-second countdown.
		if ((userId == Player.Instance.dwUserID) || DaARoomRequestDissManager.Instance.GetStatus(Player.Instance.dwUserID) >= 0)
		{
			_yesButton.SetActive(false);
			_noButton.SetActive(false);
			_downTip.gameObject.SetActive(false);
			return;
		}
		_yesButton.SetActive(true);
		_noButton.SetActive(true);
		_downTip.gameObject.SetActive(true);

		StartTimer(totalTime, ProssesEvent, EndEvent);
	}

	void YesButtonEvent(GameObject go)
	{
		// A player whose vote is already recorded cannot vote again.
		if (DaARoomRequestDissManager.Instance.GetStatus(Player.Instance.dwUserID) >= 0)
		{
			return;
		}

		// Clicks are ignored once the countdown is over or a refusal has set the timer to zero; the
		// countdown's own end (no clicked object) agrees unless the buttons are already gone.
		if (go != null ? _tTimer <= 0 : !_yesButton.activeSelf)
		{
			return;
		}
		// Hiding both buttons before sending blocks a second click. The local status changes only
		// when the manager receives the vote result.
		_yesButton.gameObject.SetActive(false);
		_noButton.gameObject.SetActive(false);
		// GetHashCode on an int-backed enum returns its underlying value, which is sent as the
		// vote.
		DaAFriendSendData.Instance.OnSendAgreeRequest(DissMissGameState.Agree.GetHashCode());

	}
	void NoButtonEvent(GameObject go)
	{
		if (DaARoomRequestDissManager.Instance.GetStatus(Player.Instance.dwUserID) >= 0)
		{
			return;
		}

		// Unlike yes, a refusal always needs a running countdown, because the countdown's end only
		// ever agrees.
		if (_tTimer <= 0)
		{
			return;
		}
		_yesButton.gameObject.SetActive(false);
		_noButton.gameObject.SetActive(false);
		DaAFriendSendData.Instance.OnSendAgreeRequest(DissMissGameState.Refuse.GetHashCode());

	}

	void ProssesEvent(int time)
	{
		// The localized format text receives the seconds left.
		_downTip.text = string.Format(Localization.GetValue("houmorentongyi"), time);
	}

	void EndEvent(int time)
	{
		// On timeout the automatic agree goes through the yes button's handler.
		YesButtonEvent(null);
	}



	/// <summary>
	/// 开始计时
	/// </summary>
	/// <param name="_time">_time时间</param>
    /// <param name="_prossesEvent">每帧调用</param>
    /// <param name="_endEvent">结束调用</param>
	void StartTimer(int _time, _TimerEvent _prossesEvent = null, _TimerEvent _endEvent = null)
	{
		// Starting the coroutine by name lets SkillTimer stop it with StopCoroutine and the same
		// name.
		_tTimer = _time;
		_TimerProssesEvent = _prossesEvent;//每帧调用
		_TimerEndEvent = _endEvent;//结束调用

		//开启协程
		StartCoroutine("DA_Timer");
	}

	void SkillTimer()
	{
		_tTimer = 0;
		//关闭协程
		StopCoroutine("DA_Timer");
	}

	IEnumerator DA_Timer()
	{
		// Each pass decrements first and then reports, so a start of 3 reports 2, 1 and 0 at
		// one-second intervals, the first one immediately. The end event fires on the pass that
		// reaches 0. If _tTimer is zeroed from outside, the loop stops without calling the end
		// event.
		while (_tTimer > 0)
		{
			Debug.Log("<color=red>time= </color>" + _tTimer);
			_tTimer--;

			if (_TimerProssesEvent != null) { _TimerProssesEvent(_tTimer); }

			if (_tTimer <= 0)
				if (_TimerEndEvent != null) { _TimerEndEvent(_tTimer); }

			yield return new WaitForSeconds(1);
		}
	}
}
