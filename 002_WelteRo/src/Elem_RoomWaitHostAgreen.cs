/*
 * Countdown panel shown while waiting for the host to agree. Show sets the seconds and a callback,
 * and Update lowers the count each frame. When the count reaches zero, Update calls the callback
 * once and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomWaitHostAgreen : MonoBehaviour
{
	public Transform _trRoot;
	public Text _lbText;

	float _fCurDur = 0;
	System.Action _actionTimeDown;

	bool _bShowing = false;

	public void Show(int nSec, System.Action actionTimeDown){
		_trRoot.gameObject.SetActive(true);
		_bShowing = true;
		_fCurDur = nSec;
		_actionTimeDown = actionTimeDown;
		// The first text uses the whole seconds passed in; later frames truncate the remaining
		// float to an int.
		_lbText.text = string.Format(Localization.GetValue("zhengzaidengdaifangzhuyunxu", LocaliztionLan.CN), _fCurDur);
	}

	public void Hide(){
		HideProcess();
	}

	void Update () {
		if ( !_bShowing )
			return;
		_fCurDur -= Time.deltaTime;
		// With a null callback the count stops at 0 and the panel stays visible until Hide is
		// called.
		if ( _fCurDur <= 0 && _actionTimeDown != null){
			_actionTimeDown();
			HideProcess();
		}
		_fCurDur = Mathf.Max(0, _fCurDur);
		_lbText.text = string.Format(Localization.GetValue("zhengzaidengdaifangzhuyunxu", LocaliztionLan.CN), (int)_fCurDur);
	}

	void HideProcess(){
		_bShowing = false;
		_trRoot.gameObject.SetActive(false);
	}
}
