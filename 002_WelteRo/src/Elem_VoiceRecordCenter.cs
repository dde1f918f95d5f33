/*
 * Center recording panel: a fill image tracks progress and a simulated volume meter runs from
 * start until stop or cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_VoiceRecordCenter : MonoBehaviour {


	public Image _imgProgress;
	public Elem_RecordVolume _simulateVolume;

	public void StartRecord(){
		SetProgress(0);
		_simulateVolume.StartSimulateRecord();
	}

	public void StopRecord(){
		SetProgress(1);
		_simulateVolume.StopSimulateRecord();
	}

	public void CancelRecord(){
		SetProgress(1);
		_simulateVolume.StopSimulateRecord();
	}

	public void UpdateRecordProgress(float fPercent){
		// The fill shows the share that remains; progress 0.25 gives a fill of 0.75.
		SetProgress(1 - fPercent);
	}

	void SetProgress(float fPercent){
		_imgProgress.fillAmount = fPercent;
	}
}
