/*
 * Holds the state of one dissolve vote: the requester's chair and user ID, the vote time, and each
 * seat's vote keyed by user ID. Init starts a vote from a CMD_S_HaveThing and Update records one
 * vote from a CMD_S_LeaveResult; each raises an event the vote panel listens to. GetUserID and
 * GetStatus are the read side the panel uses.
 */
using UnityEngine;
using System.Collections.Generic;
public class DaARoomRequestDissManager : Singleton<DaARoomRequestDissManager>
{
	public delegate void Callback<T>(T arg1);

	public int mReqChairID { get; set; }

	public int mReqUserID { get; set; }

	public int szLeaveTime { get; set; }

	//投票 字典 key userid ,value -isState
	public Dictionary<int, int> _leaveResultDic = new Dictionary<int, int>();

	public List<int> _userIDList = new List<int>();

	internal event Callback<CMD_S_LeaveResult> leaveResultEvent;

	internal event Callback<CMD_S_HaveThing> leaveInitEvent;

	internal event Callback<int> resetEvent;


	/// <summary>
	/// 处理HaveThing请求
	/// </summary>
	public void Init(CMD_S_HaveThing _thing)
	{

		// Both collections are cleared before the chair check, so a chair below zero leaves an
		// empty vote and raises no event.
		_leaveResultDic.Clear();
		_userIDList.Clear();
		if (_thing.wChairID < 0)
		{
			return;
		}
		mReqChairID = _thing.wChairID;
		mReqUserID = _thing.m_iUserID[mReqChairID]; 
        szLeaveTime = _thing.szLeaveTime;

		// Five seats are read. Each starts at -1 (no vote), and the requester's seat is set to
		// agree. Two seats with the same user ID would make Dictionary.Add throw.
		for (int i = 0, len = 5; i < len; i++)
		{
			_userIDList.Add(_thing.m_iUserID[i]);
			_leaveResultDic.Add(_thing.m_iUserID[i], -1);
			if (_thing.wChairID == i)
			{
				_leaveResultDic[_thing.m_iUserID[i]] = DissMissGameState.Agree.GetHashCode();
			}
		}

		if (leaveInitEvent != null)
		{
			leaveInitEvent(_thing);
		}
	}

	public void Reset()
	{

		Init(new CMD_S_HaveThing());
		if (resetEvent != null)
		{
			resetEvent(0);
		}
	}

	/// <summary>
	/// 处理CMD_S_LeaveResult请求
	/// </summary>
	public void Update(CMD_S_LeaveResult _thing)
	{
		// Votes from users outside the current vote are logged and dropped without raising
		// leaveResultEvent.
		if (_leaveResultDic.ContainsKey(_thing.mUserID))
		{
			_leaveResultDic[_thing.mUserID] = _thing.bArgeeLeave;
			if (leaveResultEvent != null)
			{
				leaveResultEvent(_thing);
			}
		}
		else
		{
			Debug.LogFormat("<color=red>_leaveResultDic 找不到 mUserID</color>{0}", _thing.mUserID);
		}
	}

	public int GetUserID(int chairID)
	{
		// Returns -1 for a chair outside 0 to 4 or past the stored list, for example after an Init
		// with a negative chair.
		if (chairID < 0)
		{
			return -1;
		}
		if (chairID >= 5)
		{
			return -1;
		}
		if (chairID >= _userIDList.Count)
		{
			return -1;
		}
		return _userIDList[chairID];
	}

	/// <summary>
	/// 解散状态
	/// </summary>
	/// <param name="userID"></param>
	/// <returns></returns>
	public int GetStatus(int userID)
	{
		// -1 means no vote yet or an unknown user; the panel treats any value of 0 or above as
		// already voted.
		int ret = -1;
		if (_leaveResultDic.ContainsKey(userID))
		{
			ret = _leaveResultDic[userID];
		}
		return ret;
	}
}
