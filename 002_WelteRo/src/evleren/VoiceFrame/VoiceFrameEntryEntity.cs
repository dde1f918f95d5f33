/*
 * Runs a time-limited voice recording from a Unity component and converts audio samples between
 * float and byte arrays. Start passes a mobile recorder and a file cache to Init. The protected
 * start, cancel and stop methods switch a shared recording flag and forward the call to the
 * recorder. While the flag is set, each frame reports progress and stops the recording once the
 * elapsed time reaches the limit. Listeners learn of each step through the nested event holder,
 * and the finished file name arrives in the recorder's stop callback.
 */
using System;
using UnityEngine;

namespace evleren.VoiceFrame
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class VFUtilityTools
    {
        /// <summary>
        /// 浮点数组转byte[]
        /// </summary>
        /// <param name="fsamples">浮点数组</param>
        /// <returns></returns>
        public static byte[] FloatToByte(float[] fsamples)
        {
            // Each float takes four bytes, so 3 samples give 12 bytes, copied raw in the machine's
            // byte order.
            Byte[] bytes = new Byte[fsamples.Length * 4];
            Buffer.BlockCopy(fsamples, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        //byte[]转浮点数组
        public static float[] ByteToFloat(byte[] bytes)
        {
            // Integer division drops leftover bytes: 10 bytes give 2 floats and the last 2 bytes
            // are ignored.
            float[] samples = new float[bytes.Length / 4];
            Buffer.BlockCopy(bytes, 0, samples, 0, samples.Length * 4);
            return samples;
        }
    }
    public class VoiceFrameEntryEntity : MonoBehaviour
    {
        public VoiceMonoEvent _event = new VoiceMonoEvent();

        /// <summary>
        /// Start replaces this default with 15 seconds through Init.
        /// </summary>
        protected float _fMaxDur = 5;

        protected long _lLimitCacheSize;
        protected IVoiceFrame _vf;
        protected IVFFileCache _fileCache;

        protected string _strCacheFolderName = string.Empty;
        protected string _strLastRecordFile = string.Empty;

        protected bool _bRecording;
        protected float _fCurDur;

        public bool IsRecording
        {
            get
            {
                return _bRecording;
            }
        }

        protected virtual void Start()
        {
            Init(15,
                 new VoiceFrame_Mobile(),
                 new FileCacheVoice(Application.persistentDataPath + "/VoiceCache", 4000000)
           );
        }

        protected virtual void Update()
        {
            Update_CheckAutoStop();
        }

        public virtual void Init(float fMaxRecordDur, IVoiceFrame vf, IVFFileCache fileCache)
        {
            _fMaxDur = fMaxRecordDur;
            _vf = vf;
            _fileCache = fileCache;
        }

        protected virtual void Update_CheckAutoStop()
        {
            if (!_bRecording)
                return;

            // Progress is raised before the time is added, so listeners see the value from the
            // previous frame.
            _event.OnUpdatingRecordProgressEvent(GetRecordingProgress());
            // When the limit is reached, StopRecord clears the flag, so later frames return early.
            if (_fCurDur >= _fMaxDur)
                StopRecord();
            else
                _fCurDur += Time.deltaTime;
        }
        protected virtual float GetRecordingProgress()
        {
            // A zero limit returns 0 instead of dividing by zero; otherwise 7.5 of 15 seconds
            // gives 0.5.
            if (!_bRecording || _fMaxDur == 0)
                return 0;

            return Mathf.Clamp01(_fCurDur / _fMaxDur);
        }


        protected virtual void StartRecord()
        {
            // The cache is cleared before the timer and flag are reset, so this runs before any
            // new recording starts.
            _fileCache.CheckAndClear();

            DRAVOLIN.Debug.Log("<color=green>[log]</color>---开始录音。。。", null);

            _fCurDur = 0;
            _bRecording = true;
            if (_vf != null)
                _vf.StartRecord();
            _event.OnStartRecordEvent();
        }

        protected virtual void CancelRecord()
        {
            if (!_bRecording)
                return;

            // The flag is cleared before the recorder is told, so a second cancel or a stop does
            // nothing, and no stop event is raised.
            _bRecording = false;

            DRAVOLIN.Debug.Log("<color=green>[log]</color>---取消录制。。。", null);

            if (_vf != null)
                _vf.CancelRecord();
            _event.OnCancelRecordEvent();
        }

        protected virtual void StopRecord()
        {
            if (!_bRecording)
                return;

            DRAVOLIN.Debug.Log("<color=green>[log]</color>---录音结束。。。", null);

            // The flag clears at once, but the last file and the stop event only change when the
            // recorder runs the callback. With no recorder, no stop event is raised.
            _bRecording = false;
            if (_vf != null)
            {
                _vf.StopRecord((file, time) =>
                {
                    DRAVOLIN.Debug.Log("<color=green>[log]</color>---录音文件：" + file, null);

                    _strLastRecordFile = file;
                    _event.OnStopRecordEvent(file, time);
                });
            }
        }

        /// <summary>
        /// Each raise method checks for subscribers first, so raising an event that has no
        /// listeners does nothing.
        /// </summary>
        public class VoiceMonoEvent
        {
            public delegate void OnStartRecord();
            public event OnStartRecord _eventOnStartRecord;
            public void OnStartRecordEvent()
            {
                if (_eventOnStartRecord != null)
                    _eventOnStartRecord();
            }

            public delegate void OnStopRecord(string strFileName, int nTime);
            public event OnStopRecord _eventOnStopRecord;
            public void OnStopRecordEvent(string strFileName, int nTime)
            {
                if (_eventOnStopRecord != null)
                    _eventOnStopRecord(strFileName, nTime);
            }

            public delegate void OnUpdatingRecordProgress(float fPercent);
            public event OnUpdatingRecordProgress _eventOnUpdatingRecordProgress;
            public void OnUpdatingRecordProgressEvent(float fPercent)
            {
                if (_eventOnUpdatingRecordProgress != null)
                    _eventOnUpdatingRecordProgress(fPercent);
            }

            public delegate void OnCancelRecord();
            public event OnCancelRecord _eventOnCancelRecord;
            public void OnCancelRecordEvent()
            {
                if (_eventOnCancelRecord != null)
                    _eventOnCancelRecord();
            }
        }
    }
}
