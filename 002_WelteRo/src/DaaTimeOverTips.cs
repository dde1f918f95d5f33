/*
 * Shows turn-timeout tips: a plain flag for the local player and, for another player, a tip naming
 * them with a per-second countdown. ShowTimeOverTips writes the name and adds its own text update
 * and empty end handler to the caller's delegates. It then starts a coroutine that counts _TipTime
 * down. isStart marks a running countdown, so a new call stops the old one first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class DaATimeOverTips : MonoBehaviour
{
	public GameObject _timeOverTips;
	public Text _timeOverTips_Text;
	public Text _timeOverNameTips_Text;
	public GameObject _myTimeOverTips;
	public int _TipTime;
	public string _timeUserName;
	public bool isStart = false;

	public delegate void _TimerEvent(int _time);


	_TimerEvent _TimerProssesEvent;//每帧回调委托
	_TimerEvent _TimerEndEvent;//结束回调委托


	public void ShowMyTimeOverTips()
	{
		_myTimeOverTips.gameObject.SetActive(true);
	}

	/// <summary>
	/// 出牌后设置计时器不显示
	/// </summary>
	public void HideMyTimeOverTips()
	{
		_myTimeOverTips.gameObject.SetActive(false);
	}

	/// <summary>
	/// 显示其他玩家的计时器计时  _time时间 ，_prossesEvent每帧调用，_endEvent结束调用
	/// </summary>
	/// <param name="_time">_time时间</param>
    /// <param name="_prossesEvent">每帧调用</param>
    /// <param name="_endEvent">结束调用</param>

	public void ShowTimeOverTips(int _time, string szNames, _TimerEvent _prossesEvent = null, _TimerEvent _endEvent = null)
	{
		_timeUserName = szNames;
		ShowTimeOverNameTips(_timeUserName);
		// += creates combined delegates, so the caller's handlers run along with the text update;
		// with null arguments only the internal handlers remain.
		_prossesEvent += ShowTimerTime;
		_endEvent += TimeEnd;
		_timeOverTips.SetActive(true);
		// While a countdown is already running, it is stopped first so only the new one counts.
		if(isStart){
			//防止计时器反复调用设置时间的时候是被闹钟打断，时间还是初始值时间
			SetTimer(_time);
			SkillTimer();
		}
		StartTimer(_time, _prossesEvent, _endEvent);
	}

	public void HideTimeOverTips()
	{
		_timeOverTips.SetActive(false);
		SkillTimer();
	}
	
	void ShowTimerTime(int _time)
	{
		_timeOverTips_Text.text = string.Format("({0})", _time.ToString());
	}

	void ShowTimeOverNameTips(string name){
		// Formats from _timeUserName, which was just set to the same value as name.
		_timeOverNameTips_Text.text = string.Format(Localization.GetValue("dengdaichupaichaoshijiesanfangjian"), SplitName(_timeUserName,6,"…"));

	}
	void TimeEnd(int time)
	{

	}

	void StartTimer(int _time, _TimerEvent _prossesEvent = null, _TimerEvent _endEvent = null)
	{
		_TipTime = _time;
		_TimerProssesEvent = _prossesEvent;//每帧调用
		_TimerEndEvent = _endEvent;//结束调用

		//开启协程
		StartCoroutine("DA_Timer");
	}

	void SkillTimer()
	{
		isStart = false;
		//关闭协程
		StopCoroutine("DA_Timer");
	}

	IEnumerator DA_Timer()
	{
		isStart = true;
		// Counts like the vote panel's timer: a start of 3 reports 2, 1 and 0, and the end handler
		// runs at 0. isStart stays true after the loop ends, because only SkillTimer clears it.
		while (_TipTime > 0)
		{
			Debug.Log("<color=red>time= </color>" + _TipTime);
			_TipTime--;

			if (_TimerProssesEvent != null) { _TimerProssesEvent(_TipTime); }

			if (_TipTime <= 0)
				if (_TimerEndEvent != null) { _TimerEndEvent(_TipTime); }

			yield return new WaitForSeconds(1);
		}
	}

	void SetTimer(int time)
	{
		_TipTime = time;
	}
	/// <summary>
	/// 文字截取
	/// </summary>
	/// <param name="_name"></param>
	/// <param name="leng"></param>
	/// <param name="replace"></param>
	/// <returns></returns>
	public virtual string SplitName(string _name, int leng, string replace)
	{
		// Trailing '\0' and spaces are removed first. A name longer than leng keeps its first leng
		// characters plus replace, so "abcdefgh" with 6 and "…" gives "abcdef…". A null name
		// throws on TrimEnd.
		string temp = _name.TrimEnd('\0', ' ');
		if (temp.Length > leng)
		{
			temp = temp.Substring(0, leng);
			temp += replace;
		}
		return temp;
	}

}
