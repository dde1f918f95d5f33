/*
 * Shows a timeout notice and a countdown, starting from a wait given in milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;

using evleren;

public class Elem_TimeOverColdDown : MonoBehaviour {

	public Text _lbInfo;
	public Text _lbCoolDown;

	float _fCurLeftTimeSec = 0;

	public void Init(int nTotalWaitDur){
		// For example, 180000 ms becomes 180 s, and the notice shows 3 minutes.
		_fCurLeftTimeSec = nTotalWaitDur / 1000.0f;
		_lbInfo.text = string.Format(Localization.GetValue("dengdaichupaichaoshitishi", LocaliztionLan.CN), (int)(_fCurLeftTimeSec / 60));
		_lbCoolDown.text = string.Format(Localization.GetValue("dengdaichupaidaojishi", LocaliztionLan.CN), ToolsUseful.GenerateCoolDownTime_ms((int)(_fCurLeftTimeSec)));
	}

	void Update(){
		// The count stops at or just below zero, and (int) truncates a small negative to 0. The
		// label still refreshes every frame.
		if ( _fCurLeftTimeSec > 0 ){
			_fCurLeftTimeSec -= Time.deltaTime;
		}
		_lbCoolDown.text = string.Format(Localization.GetValue("dengdaichupaidaojishi", LocaliztionLan.CN), ToolsUseful.GenerateCoolDownTime_ms((int)(_fCurLeftTimeSec)));
	}

}
