/*
 * Wraps a voice framework object for recording upload and playback, and adds a FIFO queue of
 * pending play items plus events that other code subscribes to. A lazily created singleton builds
 * a voice file cache and a mobile voice frame, both rooted at one folder under persistentDataPath.
 * Callers enqueue items, which raises an enqueue event, and later take them off with
 * DequeuePlayItem. Playback and upload calls forward to the voice frame and relay its completion
 * callbacks as events.
 */
using evleren.VoiceFrame;
using UnityEngine;

public class VoiceRecordPlayMgr
{
    #region event
    /// <summary>
    /// Each raiser method checks its event for null, so firing with no subscribers does nothing.
    /// </summary>
    public class VoiceRecordPlayMgrEvent
    {
        public delegate void OnEnqueuePlayItem();
        public event OnEnqueuePlayItem _eventOnEnqueuePlayItem;
        public delegate void OnStartPlayVoice(string strPath);
        public event OnStartPlayVoice _eventOnStartPlayVoice;
        public delegate void OnPlayVoiceEnd(int res, string strPath);
        public event OnPlayVoiceEnd _eventOnPlayVoiceEnd;
        public delegate void OnUploadVoiceEnd(int nRes, string strFileURL, string strFileId);
        public event OnUploadVoiceEnd _eventOnUploadVoiceEnd;

        public void OnEnqueuePlayItemEvent()
        {
            if (null != _eventOnEnqueuePlayItem)
            {
                _eventOnEnqueuePlayItem();
            }
        }

        public void OnStartPlayVoiceEvent(string strPath)
        {
            if (null != _eventOnStartPlayVoice)
            {
                _eventOnStartPlayVoice(strPath);
            }
        }

        public void OnPlayVoiceEndEvent(int res, string strPath)
        {
            if (null != _eventOnPlayVoiceEnd)
            {
                _eventOnPlayVoiceEnd(res, strPath);
            }
        }
        
        public void OnUploadVoiceEndEvent(int nRes, string strFileURL, string strFileId)
        {
            if (null != _eventOnUploadVoiceEnd)
            {
                _eventOnUploadVoiceEnd(nRes, strFileURL, strFileId);
            }
        }
    }

    #endregion

    /// <summary>
    /// Queue.Contains compares items by default struct equality over all three fields, so two items
    /// with the same id but different paths count as distinct.
    /// </summary>
    public struct PlayItem
    {
        public PlayItem(int nId, bool bPathIsURL, string strPath)
        {
            _nID 			= nId;
            _bPathIsURL 	= bPathIsURL;
            _strFilePath 	= strPath;
        }

        public int      _nID;
        public bool     _bPathIsURL;
        public string   _strFilePath;

        // none
        public static int INVALID_ID    = -99;
        /// <summary>
        /// Sentinel returned when the queue is empty; callers detect it by comparing _nID against
        /// INVALID_ID (-99).
        /// </summary>
        public static PlayItem none = new PlayItem(INVALID_ID, false, string.Empty);

    }

    public VoiceRecordPlayMgrEvent _event = new VoiceRecordPlayMgrEvent();
    private System.Collections.Generic.Queue<PlayItem> _quePlayItems = new System.Collections.Generic.Queue<PlayItem>();
    
    public VoiceRecordPlayMgr()
    {
        // The cache and the voice frame share one folder, persistentDataPath plus "/VoiceCache".
        // CacheSpaceLimit reads the GameDefine table, so that table must be loaded before Instance
        // is first read.
        string strFolderPath    = UnityEngine.Application.persistentDataPath + "/"+ CacheFolderName;
        if (null == _fileCache)
        {
            _fileCache = new FileCacheVoice(strFolderPath, CacheSpaceLimit);
        }   

        if (null == _voiceFrame)
        {
            _voiceFrame = new VoiceFrame_Mobile();
            _voiceFrame.Init(strFolderPath);
        }  
    }

    private static VoiceRecordPlayMgr _Instance;
    public static VoiceRecordPlayMgr Instance
    {
        get
        {
            // Created on first read, so the constructor's GameDefine lookups run at that moment
            // rather than at startup.
            if(null == _Instance)
            {
                _Instance = new VoiceRecordPlayMgr();
            }
            return _Instance;
        }
    }

    #region interface

    private evleren.VoiceFrame.IVoiceFrame _voiceFrame;
    public evleren.VoiceFrame.IVoiceFrame voiceFrame
    {
        get { return _voiceFrame; }
    }

    private evleren.VoiceFrame.IVFFileCache _fileCache;
    public evleren.VoiceFrame.IVFFileCache fileCache
    {
        get { return _fileCache; }
    }

    public const int LimitRecordMSec = 1300;                     // 这个时间欠长的录音是不被接受的，需要重录
    public float MaxRecordDur
    {
        // MaxRecordDur and CacheSpaceLimit read slots 0 and 1 of the same voice-record definition
        // entry; the cache limit is truncated to int.
        get { return GameDefine.dic[Define.GameDefineID_VoiceRecord].defineNum[0]; }
    }

    public string CacheFolderName
    {
        get { return "VoiceCache"; }
    }

    public int CacheSpaceLimit
    {
        get { return (int)GameDefine.dic[Define.GameDefineID_VoiceRecord].defineNum[1]; }
    }
    
    #region 播放队列
    /// <summary>
    /// 参数自己组合用来在回调里寻找
    /// 再同一个ID里无法区分，自己去组合
    /// </summary>
    /// <param name="nId"></param>
    /// <param name="bPathIsURL"></param>
    /// <param name="strPath"></param>
    public void EnqueuePlayItem(int nId, bool bPathIsURL, string strPath)
    {
        PlayItem itemNew = new PlayItem(nId, bPathIsURL, strPath);
        // Linear scan of the queue. Enqueuing (5, true, "a") twice logs the warning on the second
        // call and skips both the add and the enqueue event.
        if(_quePlayItems.Contains(itemNew))         // 已经存在的不能再添加，直接提示下
        {
            Debug.LogWarning("<color=orange>[Warning]</color>---队列中已经存在,不能重复添加:" + strPath);
            return;
        }

        _quePlayItems.Enqueue(itemNew);
        _event.OnEnqueuePlayItemEvent();
    }

    public int PlayQueueCount()
    {
        return _quePlayItems.Count;
    }

    public PlayItem DequeuePlayItem()
    {
        // Returns the sentinel instead of letting Queue.Dequeue throw on an empty queue.
        if (_quePlayItems.Count == 0)
            return PlayItem.none;

        PlayItem item = _quePlayItems.Dequeue();

        return item;
    }
    #endregion

    public void Login(string strNickName, string strUserId)
    {
        _voiceFrame.Login(strNickName, strUserId);
    }

    public void UploadRecord(string strFilePath, string strFileId)
    {
        // The callback passes the result code, URL and id through unchanged to upload subscribers.
        _voiceFrame.UploadVoice(strFilePath, strFileId, (int res, string fileURL, string fileId) => 
        {
            _event.OnUploadVoiceEndEvent(res, fileURL, fileId);
        });  
    }

	public void PlayVoiceLocal(string strFilePath)
    {
        // The start event fires before the frame is asked to play. The end event carries the path
        // that the frame reports back, not the argument.
        _event.OnStartPlayVoiceEvent(strFilePath);
        _voiceFrame.PlayVoice(strFilePath, (int res, string strFile) =>
        {
            Debug.Log("<color=blue>[ToDo]播放完毕</color>:");
            _event.OnPlayVoiceEndEvent(res, strFile);
        });  
    }

    public void PlayVoiceURL(string strURL)
    {
        // Same order as local playback: start event first, then the end event from the frame's
        // callback with the URL it returns.
        _event.OnStartPlayVoiceEvent(strURL);
        _voiceFrame.PlayVoiceURL(strURL, (int res, string url) =>
        {
            UnityEngine.Debug.Log("播放完毕~URL");
            _event.OnPlayVoiceEndEvent(res, url);
        });  
    }

    #endregion
}
