/*
 * Push-to-talk control built on the voice-frame entry base class. Pressing the small mic icon
 * starts a hold timer, and recording starts after _fDownTriggerDur. Releasing stops the recording,
 * or cancels it if the pointer slid up at least _fCancelDragDistance. Events from the base class
 * drive the center panel's progress and volume display, and a stop event whose time is 1300 or
 * more triggers an upload. The mic icon shows only while the local player is sitting, ready or
 * playing, and is checked again whenever that player's state changes. Start initializes the base
 * class before subscribing to _event, and OnDestroy removes every handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_VoiceRecord : evleren.VoiceFrame.VoiceFrameEntryEntity {

	public Elem_VoiceRecordCenter _center;
	public Elem_VoiceRecordSmallIcon _smallMic;

	bool _bIsDowningSmallIcon = false;
	float _fCurDownDur;

	[Header("按下小图标多长时间之后开始录音")]
	public float _fDownTriggerDur = 0.5f;
	[Header("上滑多少距离算是取消")]
	public float _fCancelDragDistance = 50f;

	bool _bEnable = true;
	Vector3 _posDown = Vector3.zero;

	override protected void Start(){
		// The base class is set up with the manager's maximum duration, voice frame and file cache
		// before any recording can begin.
		base.Init(VoiceRecordPlayMgr.Instance.MaxRecordDur, VoiceRecordPlayMgr.Instance.voiceFrame, VoiceRecordPlayMgr.Instance.fileCache);
		_center.gameObject.SetActive(false);
		CheckShowMicIcon();
		_event._eventOnUpdatingRecordProgress += _event__eventOnUpdatingRecordProgress;
		_event._eventOnStartRecord += _event__eventOnStartRecord;
		_event._eventOnCancelRecord += _event__eventOnCancelRecord;
		_event._eventOnStopRecord += _event__eventOnStopRecord;
		Player.Instance._event._eventOnStateChanged += _event__eventOnStateChanged;
	}

	void _event__eventOnStateChanged (int nUserId, byte cbState)
	{
		// State changes of other players are ignored.
		if ( nUserId == Player.Instance.dwUserID )
			CheckShowMicIcon();
	}

	void _event__eventOnCancelRecord ()
	{
		_center.CancelRecord();
	}

	void _event__eventOnStopRecord (string strFileName, int nTime)
	{
		_center.StopRecord();
		// Recordings whose reported time is below 1300 are not uploaded.
		if ( nTime >= 1300)
			VoiceRecordPlayMgr.Instance.UploadRecord(strFileName, string.Empty);
	}

	void _event__eventOnStartRecord ()
	{
		_center.StartRecord();
	}

	void _event__eventOnUpdatingRecordProgress (float fPercent)
	{
		_center.UpdateRecordProgress(fPercent);
	}

	void OnDestroy(){
		Player.Instance._event._eventOnStateChanged -= _event__eventOnStateChanged;
		_event._eventOnUpdatingRecordProgress -= _event__eventOnUpdatingRecordProgress;
		_event._eventOnStartRecord -= _event__eventOnStartRecord;
		_event._eventOnStopRecord -= _event__eventOnStopRecord;
		_event._eventOnCancelRecord -= _event__eventOnCancelRecord;
	}
	
	// Update is called once per frame
	protected override void Update () {
		Update_WaitToShowCenter();

		base.Update();
	}

	protected override void StartRecord ()
	{
		_center.gameObject.SetActive(true);
		base.StartRecord();
	}

	protected override void StopRecord ()
	{
		base.StopRecord();
		// Clearing the hold flag keeps Update_WaitToShowCenter from starting a new recording while
		// the icon is no longer held.
		_bIsDowningSmallIcon = false;
		_center.gameObject.SetActive(false);
	}

	protected override void CancelRecord ()
	{
		base.CancelRecord();
		_bIsDowningSmallIcon = false;
		_center.gameObject.SetActive(false);
	}

	void Update_WaitToShowCenter(){
		if ( _bIsDowningSmallIcon ){
			// The hold time only grows while nothing is recording, so StartRecord runs once per
			// press.
			if ( !IsRecording ){
				_fCurDownDur += Time.deltaTime;
				if ( _fCurDownDur >= _fDownTriggerDur){
					StartRecord();
				}
			}
		}
	}

	public void EnableRecord(bool bEnable){
		_bEnable = bEnable;
		_smallMic.EnableMic(bEnable);
	}

	public void OnBnDownSmallIcon(){
		// While disabled, a press does not start the hold timer.
		if ( !_bEnable){
			return;
		}

		_posDown = Input.mousePosition;
		_bIsDowningSmallIcon = true;
		_fCurDownDur = 0;
	}

	public void OnBnUpSmallIcon(){
		// Screen y grows upward, so a positive distance means the pointer moved up. For example,
		// pressing at y=100 and releasing at y=170 gives 70, which is 50 or more and cancels.
		float fDistance = Input.mousePosition.y - _posDown.y;
		if ( IsRecording ){
			if ( fDistance < _fCancelDragDistance ){
				StopRecord();
			}else{
				CancelRecord();
			}
		}else{
			// A release before the hold time runs out also calls StopRecord, which clears the hold
			// flag so recording never starts.
			StopRecord();
		}
	}

	void CheckShowMicIcon(){
		PlayerState state = (PlayerState)Player.Instance.m_UserState;
		if ( state == PlayerState.Sit || state == PlayerState.Ready || state == PlayerState.Play){
			_smallMic.gameObject.SetActive(true);
		}
		else
			_smallMic.gameObject.SetActive(false);
	}
}
